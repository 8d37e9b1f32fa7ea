using UnityEngine;

/// <summary>
/// The scrolling notice banner: GGLabel moves left at speed units a second from where it starts
/// until it has passed the banner's width plus its own, then starts over with whatever text it
/// holds. SetPrompt shows a new text from the start.
/// </summary>
public class NoticeRoll : MonoBehaviour
{
	public static NoticeRoll instance;

	public UILabel GGLabel;
	public float speed = 100f;
	public float rollWidth = 800f;

	private Vector3 mStart;

	public static NoticeRoll Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
		mStart = GGLabel.transform.localPosition;
	}

	public void SetPrompt(string text)
	{
		GGLabel.text = text;
		GGLabel.transform.localPosition = mStart;
	}

	void Update()
	{
		Vector3 pos = GGLabel.transform.localPosition;
		pos.x -= speed * Time.deltaTime;
		if (pos.x < mStart.x - rollWidth - GGLabel.width)
		{
			pos.x = mStart.x;
		}
		GGLabel.transform.localPosition = pos;
	}
}
