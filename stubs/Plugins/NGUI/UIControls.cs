// Stand-in for NGUI (Tasharen Entertainment): the controls (UIButton, UIToggle, UIInput, UIProgressBar,
// UITextList). Each keeps the values the scripts give it; a toggle also answers a tap.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> shown = new List<UIToggle>();

	public int group; // set in the scene; 0: in no group
	public bool startsActive;
	public bool value { get; set; }

	void OnEnable() { shown.Add(this); }
	void OnDisable() { shown.Remove(this); }

	// A tap switches a toggle of a group on and the others of its group off; one in no group flips.
	void OnClick()
	{
		value = group == 0 ? !value : true;
		foreach (UIToggle other in shown)
			if (other != this && group != 0 && other.group == group) other.value = false;
	}
}

public class UIInput : MonoBehaviour
{
	string mValue = "";
	public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}

public class UITextList : MonoBehaviour
{
	public UIProgressBar scrollBar;
	List<string> mLines = new List<string>();

	public void Add(string text) { mLines.Add(text); }
	public void Clear() { mLines.Clear(); }
}
