using UnityEngine;

/// <summary>
/// Slides the object along the axis of dir from offset from to offset to (in units along that
/// axis, measured from where it first stood) over duration seconds, then hides it if hide is
/// set. SetTargetPoint(Vector3.zero, 0, 0, false) puts it back home.
/// </summary>
public class ToolsMoveTo : MonoBehaviour
{
	public float duration = 0.3f;

	private Vector3 mHome;
	private Vector3 mFrom;
	private Vector3 mTo;
	private bool mHide;
	private float mTime;
	private bool mMoving;
	private bool mHasHome;

	void Awake()
	{
		SetHome();
	}

	// Home is taken once, at Awake or at the first call if that comes before the object is ever
	// active.
	private void SetHome()
	{
		if (mHasHome) return;
		mHome = transform.localPosition;
		mHasHome = true;
	}

	public void SetTargetPoint(Vector3 dir, int from, int to, bool hide)
	{
		SetHome();
		Vector3 axis = new Vector3(Mathf.Abs(dir.x), Mathf.Abs(dir.y), Mathf.Abs(dir.z));
		mFrom = mHome + axis * from;
		mTo = mHome + axis * to;
		mHide = hide;
		mTime = 0f;
		mMoving = true;
		transform.localPosition = mFrom;
	}

	void Update()
	{
		if (!mMoving) return;
		mTime += Time.deltaTime;
		float t = duration > 0f ? mTime / duration : 1f;
		if (t >= 1f)
		{
			transform.localPosition = mTo;
			mMoving = false;
			if (mHide) gameObject.SetActive(false);
			return;
		}
		transform.localPosition = Vector3.Lerp(mFrom, mTo, t);
	}
}
