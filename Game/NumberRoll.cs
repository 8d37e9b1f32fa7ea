using UnityEngine;

/// <summary>
/// Rolls the number on the object's label from 0 up to the target over the given game time.
/// Get reuses the object's NumberRoll and starts it again.
/// </summary>
public class NumberRoll : MonoBehaviour
{
	private UILabel mLabel;
	private int mTarget;
	private float mDuration;
	private float mTime;

	public static NumberRoll Get(GameObject go, int target, float duration)
	{
		NumberRoll roll = go.GetComponent<NumberRoll>();
		if (roll == null) roll = go.AddComponent<NumberRoll>();
		roll.mLabel = go.GetComponent<UILabel>();
		roll.mTarget = target;
		roll.mDuration = duration;
		roll.mTime = 0f;
		roll.enabled = true;
		roll.Show();
		return roll;
	}

	void Update()
	{
		mTime += Time.deltaTime;
		Show();
		if (mTime >= mDuration)
		{
			enabled = false;
		}
	}

	private void Show()
	{
		if (mLabel == null) return;
		long value = mTime >= mDuration ? mTarget : (long)(mTarget * (double)(mTime / mDuration));
		mLabel.text = value.ToString();
	}
}
