// Stand-in for NGUI (Tasharen Entertainment): the controls (UIButton, UIToggle, UIInput, UIProgressBar,
// UITextList). Each keeps the values the scripts give it.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public bool value { get; set; }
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
