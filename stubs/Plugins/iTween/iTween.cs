// Stand-in for iTween (Pixelplacement), the tween library: each call adds an iTween component to the target
// that moves, turns, scales or shakes it over game time in its Update, then sends its "oncomplete" message by
// SendMessage to the target and removes itself. Hash keys are read whatever their case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCirc, easeOutBounce }
	public enum LoopType { pingPong }

	enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo, ShakePosition, ShakeRotation }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	bool started, isLocal, pingPong, forward = true;
	string ease = "linear";
	Vector3 from, to;
	Vector3[] path; // MoveTo along points, from where the object is

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.ShakePosition, Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, Kind.ShakeRotation, Hash("amount", amount, "time", time)); }
	public static void DrawPath(Vector3[] path) { } // an editor gizmo: nothing is drawn here

	// A new tween replaces a running one that moves (turns, scales) the same object.
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null) return;
		foreach (iTween old in target.GetComponents<iTween>())
			if (Group(old.kind) == Group(kind)) { old.enabled = false; Destroy(old); }
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		if (tween.Has("time")) tween.time = tween.Float("time");
		if (tween.Has("delay")) tween.delay = tween.Float("delay");
		if (tween.Has("easetype")) tween.ease = tween.args["easetype"].ToString();
		if (tween.Has("looptype")) tween.pingPong = string.Equals(tween.args["looptype"].ToString(), "pingPong", StringComparison.OrdinalIgnoreCase);
		if (tween.Has("islocal")) tween.isLocal = (bool)tween.args["islocal"];
	}

	static Kind Group(Kind k) { return k == Kind.MoveBy ? Kind.MoveTo : k == Kind.RotateBy ? Kind.RotateTo : k; }

	bool Has(string key) { return args.ContainsKey(key) && args[key] != null; }
	float Float(string key) { return Convert.ToSingle(args[key]); }

	// The target value: the key's Vector3 (or Transform's value), else x/y/z on top of the given start.
	Vector3 Value(string key, Vector3 start, Func<Transform, Vector3> of)
	{
		if (Has(key)) return args[key] is Transform ? of((Transform)args[key]) : (Vector3)args[key];
		if (Has("x")) start.x = Float("x");
		if (Has("y")) start.y = Float("y");
		if (Has("z")) start.z = Float("z");
		return start;
	}

	Vector3 Position { get { return isLocal ? transform.localPosition : transform.position; } set { if (isLocal) transform.localPosition = value; else transform.position = value; } }
	Vector3 Euler { get { return (isLocal ? transform.localRotation : transform.rotation).eulerAngles; } set { if (isLocal) transform.localRotation = Quaternion.Euler(value); else transform.rotation = Quaternion.Euler(value); } }

	// Reads where the object is and where it goes; runs once the delay is over.
	void Begin()
	{
		switch (kind)
		{
			case Kind.MoveTo:
				from = Position;
				if (Has("path"))
				{
					Vector3[] points = args["path"] as Vector3[] ?? Array.ConvertAll((Transform[])args["path"], t => t.position);
					path = new Vector3[points.Length + 1];
					path[0] = from;
					points.CopyTo(path, 1);
				}
				else to = Value("position", from, t => isLocal ? t.localPosition : t.position);
				break;
			case Kind.MoveBy:
				from = Position;
				to = from + Value("amount", Vector3.zero, t => t.position);
				break;
			case Kind.RotateTo:
				from = Euler;
				to = Value("rotation", from, t => t.rotation.eulerAngles);
				to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
				break;
			case Kind.RotateBy:
				from = Euler;
				to = from + Value("amount", Vector3.zero, t => t.rotation.eulerAngles) * 360f; // amounts in turns
				break;
			case Kind.ScaleTo:
				from = transform.localScale;
				to = Value("scale", from, t => t.localScale);
				break;
			case Kind.ShakePosition: from = Position; to = (Vector3)args["amount"]; break;
			case Kind.ShakeRotation: from = Euler; to = (Vector3)args["amount"]; break;
		}
		if (Has("speed")) time = Length() / Float("speed");
	}

	// The angle equal to b (mod 360) that is the shorter way round from a.
	static float Nearest(float a, float b) { return a + ((b - a) % 360f + 540f) % 360f - 180f; }

	float Length()
	{
		if (path == null) return Vector3.Distance(from, to);
		float length = 0f;
		for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
		return length;
	}

	void Update()
	{
		if (delay > 0f) { delay -= Time.deltaTime; if (delay > 0f) return; }
		if (!started) { started = true; Begin(); }
		elapsed += Time.deltaTime;
		bool done = time <= 0f || elapsed >= time;
		float p = done ? 1f : elapsed / time;
		Apply(forward ? Ease(p) : 1f - Ease(p), done);
		if (!done) return;
		if (pingPong) { forward = !forward; elapsed = 0f; return; }
		enabled = false;
		Destroy(this);
		if (Has("oncomplete")) gameObject.SendMessage(args["oncomplete"].ToString(), Has("oncompleteparams") ? args["oncompleteparams"] : null);
	}

	void Apply(float e, bool done)
	{
		switch (kind)
		{
			case Kind.MoveTo:
				Position = path == null ? Vector3.Lerp(from, to, e) : AlongPath(e);
				break;
			case Kind.MoveBy: Position = Vector3.Lerp(from, to, e); break;
			case Kind.RotateTo:
			case Kind.RotateBy: Euler = Vector3.Lerp(from, to, e); break;
			case Kind.ScaleTo: transform.localScale = Vector3.Lerp(from, to, e); break;
			case Kind.ShakePosition: Position = done ? from : from + Shake(); break;
			case Kind.ShakeRotation: Euler = done ? from : from + Shake(); break;
		}
	}

	// A random offset within the amount, shrinking as the shake runs out.
	Vector3 Shake()
	{
		float fade = 1f - elapsed / time;
		return new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * fade;
	}

	// The point at fraction e of the path's length, on straight lines between its points.
	Vector3 AlongPath(float e)
	{
		float left = e * Length();
		for (int i = 1; i < path.Length; i++)
		{
			float d = Vector3.Distance(path[i - 1], path[i]);
			if (left <= d && d > 0f) return Vector3.Lerp(path[i - 1], path[i], left / d);
			left -= d;
		}
		return path[path.Length - 1];
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case "easeOutCirc": t -= 1f; return (float)Math.Sqrt(1f - t * t);
			case "easeOutBounce":
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			case "easeInOutExpo":
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
			case "easeInOutBack":
				const float s = 1.70158f * 1.525f;
				if (t < 0.5f) { float u = 2f * t; return 0.5f * u * u * ((s + 1f) * u - s); }
				else { float u = 2f * t - 2f; return 0.5f * (u * u * ((s + 1f) * u + s) + 2f); }
			default: return t;
		}
	}
}
