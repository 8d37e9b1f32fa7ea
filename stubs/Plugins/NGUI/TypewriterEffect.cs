// Stand-in for NGUI (Tasharen Entertainment): TypewriterEffect, which reveals its label's text a few
// characters at a time over game time.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	UILabel mLabel;
	string mFullText;  // the text being revealed; null until taken from the label
	float mShown;      // characters shown so far
	bool mActive = true;

	// True while the text is still being revealed.
	public bool isActive { get { return mActive; } }

	// Starts over: the label's text (as it is at the next Update) is revealed from its first character.
	public void ResetToBeginning()
	{
		mFullText = null;
		mShown = 0f;
		mActive = true;
	}

	// Shows the whole text at once.
	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (mFullText != null && Label() != null) mLabel.text = mFullText;
	}

	UILabel Label()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		return mLabel;
	}

	void Update()
	{
		if (!mActive || Label() == null) return;
		if (mFullText == null) { mFullText = mLabel.text; mShown = 0f; }
		mShown += charsPerSecond * Time.deltaTime;
		int n = (int)mShown;
		if (n >= mFullText.Length) { mLabel.text = mFullText; mActive = false; }
		else mLabel.text = mFullText.Substring(0, n);
	}
}
