using UnityEngine;

/// <summary>
/// SetScale pops the object up from nothing to the scale it first had over duration seconds.
/// </summary>
public class UIScaleAnimation : MonoBehaviour
{
	public float duration = 0.3f;

	private Vector3 mScale;
	private float mTime = -1f;
	private bool mHasScale;

	void Awake()
	{
		KeepScale();
	}

	private void KeepScale()
	{
		if (mHasScale) return;
		mScale = transform.localScale;
		mHasScale = true;
	}

	public void SetScale()
	{
		KeepScale();
		mTime = 0f;
		transform.localScale = Vector3.zero;
	}

	void Update()
	{
		if (mTime < 0f) return;
		mTime += Time.deltaTime;
		if (mTime >= duration)
		{
			transform.localScale = mScale;
			mTime = -1f;
			return;
		}
		transform.localScale = mScale * (mTime / duration);
	}
}
