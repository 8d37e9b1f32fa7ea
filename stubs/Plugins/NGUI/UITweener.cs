// Stand-in for NGUI (Tasharen Entertainment): the tweens (UITweener, TweenPosition, TweenScale, TweenRotation,
// TweenAlpha, UIPlayTween, SpringPanel). An enabled tween plays over game time in its Update (after its
// delay) and disables itself when it arrives.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut }

	public float delay;
	public float duration = 1f;
	public Method method = Method.Linear;

	float mFactor;          // 0 at from, 1 at to
	float mDirection = 1f;  // +1 forward, -1 reverse
	float mWait = -1f;      // delay left; below 0 until the play starts

	public void PlayForward() { Play(1f); }
	public void PlayReverse() { Play(-1f); }

	void Play(float direction)
	{
		mDirection = direction;
		mWait = -1f;
		enabled = true;
	}

	// Back to the start of the current direction, shown at once; the delay counts again.
	public void ResetToBeginning()
	{
		mFactor = mDirection > 0f ? 0f : 1f;
		mWait = -1f;
		Sample(mFactor);
	}

	void Update()
	{
		if (mWait < 0f) mWait = delay;
		if (mWait > 0f) { mWait -= Time.deltaTime; if (mWait > 0f) return; mWait = 0f; }
		mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
		bool done = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		if (done) mFactor = mDirection > 0f ? 1f : 0f;
		Sample(mFactor);
		if (done) { mWait = -1f; enabled = false; }
	}

	void Sample(float factor)
	{
		float f = method == Method.EaseInOut ? factor * factor * (3f - 2f * factor) : factor;
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float f);

	protected static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	// Tweens go's scale from its present scale to the given one over duration seconds.
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null) tween = go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.PlayForward();
		tween.ResetToBeginning();
		return tween;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from; // Euler angles
	public Vector3 to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

// Fades the object's widget, or its panel.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) { w.alpha = Lerp(from, to, f); return; }
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = Lerp(from, to, f);
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget; // the object whose tweens play; this object when none is set

	// Plays every tween on the target forward or in reverse.
	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		foreach (UITweener tween in go.GetComponents<UITweener>())
		{
			if (forward) tween.PlayForward();
			else tween.PlayReverse();
		}
	}
}

// Moves its object (a scroll view's panel) toward target over game time, faster with more strength; the
// panel's clip offset follows the move, as a scrolled panel's does. onFinished is called on arrival.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public OnFinished onFinished;
	float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		float k = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		bool arrived = Vector3.Distance(before, target) < 0.01f || k >= 1f;
		Vector3 after = arrived ? target : Vector3.Lerp(before, target, k);
		t.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 offset = panel.clipOffset;
			panel.clipOffset = new Vector2(offset.x - (after.x - before.x), offset.y - (after.y - before.y));
		}
		if (arrived)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}
