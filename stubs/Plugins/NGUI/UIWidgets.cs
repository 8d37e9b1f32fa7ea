// Stand-in for NGUI (Tasharen Entertainment): the widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture,
// UILabel). Nothing is drawn: each widget keeps the values the scripts give it.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public void ResetAndUpdateAnchors() { } // no anchors here: the layout stays as it is
}

public class UIWidget : UIRect
{
	public enum Pivot { Left, Center }

	public Color color { get; set; } = Color.white;
	public int depth { get; set; }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public Pivot pivot { get; set; } = Pivot.Center;

	// The alpha is the color's alpha, kept between 0 and 1.
	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = Mathf.Clamp(value, 0f, 1f); color = c; }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UIBasicSprite : UIWidget
{
	public enum FillDirection { Vertical, Radial360 }

	float mFillAmount = 1f;
	public FillDirection fillDirection { get; set; } = FillDirection.Radial360;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp(value, 0f, 1f); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }
	public void MakePixelPerfect() { } // no atlas here: the size stays as it is
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
	public void MakePixelPerfect() { } // nothing is drawn: the size stays as it is
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get; set; } = 16;
	public int spacingY { get; set; }
	public bool applyGradient { get; set; }
	public Effect effectStyle { get; set; } = Effect.None;
	public Color effectColor { get; set; } = Color.black;
}
