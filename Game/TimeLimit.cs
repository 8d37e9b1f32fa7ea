using UnityEngine;
using System;

/// <summary>
/// Count-down on the object's label, in game time: "mm:ss" (mode 1: "h:mm:ss"), after the intro
/// when one is given. mEnd is called once when the time runs out. Get reuses the object's
/// TimeLimit and starts it again.
/// </summary>
public class TimeLimit : MonoBehaviour
{
	public delegate void EndDelegate();
	public EndDelegate mEnd;

	private UILabel mLabel;
	private float mTime;
	private string mIntro;
	private int mMode;
	private int mShown = -1;

	public static TimeLimit Get(GameObject go, int seconds)
	{
		return Get(go, seconds, null);
	}

	public static TimeLimit Get(GameObject go, int seconds, string intro)
	{
		return Begin(go, seconds, intro, 0);
	}

	public static TimeLimit Get(GameObject go, TimeSpan time, int mode)
	{
		return Begin(go, (float)time.TotalSeconds, null, mode);
	}

	private static TimeLimit Begin(GameObject go, float seconds, string intro, int mode)
	{
		TimeLimit limit = go.GetComponent<TimeLimit>();
		if (limit == null) limit = go.AddComponent<TimeLimit>();
		limit.mLabel = go.GetComponent<UILabel>();
		limit.mTime = Math.Max(0f, seconds);
		limit.mIntro = intro;
		limit.mMode = mode;
		limit.mEnd = null;
		limit.mShown = -1;
		limit.enabled = true;
		limit.Show();
		return limit;
	}

	void Update()
	{
		mTime -= Time.deltaTime;
		if (mTime <= 0f)
		{
			mTime = 0f;
			Show();
			enabled = false;
			if (mEnd != null) mEnd();
			return;
		}
		Show();
	}

	private void Show()
	{
		// Whole seconds left, rounded up, so the label reads 00:00 only at the end.
		int left = (int)Math.Ceiling(mTime);
		if (left == mShown || mLabel == null) return;
		mShown = left;
		string text;
		if (mMode == 1)
		{
			text = (left / 3600) + ":" + (left / 60 % 60).ToString("00") + ":" + (left % 60).ToString("00");
		}
		else
		{
			text = (left / 60).ToString("00") + ":" + (left % 60).ToString("00");
		}
		mLabel.text = string.IsNullOrEmpty(mIntro) ? text : mIntro + "（" + text + "）";
	}
}
