using UnityEngine;

/// <summary>
/// Makes the object's sprite flare by switching it between two sprite names every interval
/// seconds until the component is destroyed. Get reuses the object's component, so destroying
/// what Get returns stops the flare.
/// </summary>
public class TE_NGUI_Flare_Imange : MonoBehaviour
{
	public float interval = 0.5f;

	private UISprite mSprite;
	private string mNameA;
	private string mNameB;
	private bool mShowB;
	private float mTime;

	public static TE_NGUI_Flare_Imange Get(GameObject go, string nameA, string nameB)
	{
		TE_NGUI_Flare_Imange flare = go.GetComponent<TE_NGUI_Flare_Imange>();
		if (flare == null) flare = go.AddComponent<TE_NGUI_Flare_Imange>();
		flare.mSprite = go.GetComponent<UISprite>();
		flare.mNameA = nameA;
		flare.mNameB = nameB;
		flare.mShowB = false;
		flare.mTime = 0f;
		return flare;
	}

	void Update()
	{
		mTime += Time.deltaTime;
		if (mTime < interval || mSprite == null) return;
		mTime = 0f;
		mShowB = !mShowB;
		mSprite.spriteName = mShowB ? mNameB : mNameA;
	}
}
