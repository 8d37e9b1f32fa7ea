using UnityEngine;
using System;

/// <summary>
/// Cool-down on a mask sprite in game time: the fill runs from 1 down to 0 and the label shows the
/// whole seconds left; at the end the label is hidden and mEnd is called once. Get reuses the
/// object's SkillCDEffect and starts it again.
/// </summary>
public class SkillCDEffect : MonoBehaviour
{
	public delegate void EndDelegate();
	public EndDelegate mEnd;

	private UISprite mMask;
	private UILabel mLabel;
	private float mTotal;
	private float mLeft;

	public static SkillCDEffect Get(GameObject go, UILabel label, int seconds)
	{
		SkillCDEffect effect = go.GetComponent<SkillCDEffect>();
		if (effect == null) effect = go.AddComponent<SkillCDEffect>();
		effect.mMask = go.GetComponent<UISprite>();
		effect.mLabel = label;
		effect.mTotal = seconds;
		effect.mLeft = seconds;
		effect.mEnd = null;
		effect.enabled = true;
		if (label != null) label.gameObject.SetActive(true);
		effect.Show();
		return effect;
	}

	void Update()
	{
		mLeft -= Time.deltaTime;
		if (mLeft <= 0f)
		{
			mLeft = 0f;
			Show();
			if (mLabel != null) mLabel.gameObject.SetActive(false);
			enabled = false;
			if (mEnd != null) mEnd();
			return;
		}
		Show();
	}

	private void Show()
	{
		if (mMask != null) mMask.fillAmount = mTotal > 0f ? mLeft / mTotal : 0f;
		if (mLabel != null) mLabel.text = ((int)Math.Ceiling(mLeft)).ToString();
	}
}
