// Stand-in for NGUI (Tasharen Entertainment): panels and lists (UIPanel, UIScrollView, UIGrid, UIWrapContent).
// Values are kept; UIGrid lays its children out; nothing is clipped or drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }
	public Vector2 clipOffset { get; set; }
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onMomentumMove; // no drags happen here, so it is never called
	public bool ShouldMove = true;            // the project's own addition to its NGUI copy

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void ResetPosition() { } // no content bounds here: the view stays where it is
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	bool mReposition;

	// Set to lay the children out on the next Update.
	public bool repositionNow { get { return mReposition; } set { mReposition = value; } }

	void Update()
	{
		if (mReposition) { mReposition = false; Reposition(); }
	}

	// Places the active children in sibling order, one cell apart in a row (cellWidth along x, row at y 0).
	public void Reposition()
	{
		Transform t = transform;
		int n = 0;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(cellWidth * n, 0f, child.localPosition.z);
			n++;
		}
	}
}

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem; // no scrolling here, so rows are never recycled
}
