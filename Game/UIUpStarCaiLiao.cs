/*
 * Shows how many of each of sixteen star-upgrade materials the player holds, laid out as four rows
 * (Item01 to Item04) by four columns (children "0" to "3"). Awake walks the panel's child
 * hierarchy once and caches one count label per cell, then wires the back button. Every OnEnable
 * pushes star levels 1 to 4 into the four star arrays, reads each material count from
 * SystemCaiLiao.Instance, and attaches a prompt to each icon. The back button hides this panel and
 * shows tankStarGUI again.
 */
using UnityEngine;

public class UIUpStarCaiLiao : MonoBehaviour {

    /// <summary>
    /// The four star arrays are walked together by index in OnEnable, and each array is always
    /// given one fixed star level, from 1 for star01 up to 4 for star04.
    /// </summary>
    public UIStarLevel[] star01;
    public UIStarLevel[] star02;
    public UIStarLevel[] star03;
    public UIStarLevel[] star04;

    /// <summary>
    /// Each label name is a column plus a colour, and the colour picks the row: White is Item01,
    /// Green Item02, Blue Item03 and Purple Item04. The columns go HuoKong "0", FangYu "1", TongXin
    /// "2" and ZhenTu "3".
    /// </summary>
    UILabel countHuoKongWhite;
    UILabel countHuoKongGreen;
    UILabel countHuoKongBlue;
    UILabel countHuoKongPurple;

    UILabel countFangYuWhite;
    UILabel countFangYuGreen;
    UILabel countFangYuBlue;
    UILabel countFangYuPurple;

    UILabel countTongXinWhite;
    UILabel countTongXinGreen;
    UILabel countTongXinBlue;
    UILabel countTongXinPurple;

    UILabel countZhenTuWhite;
    UILabel countZhenTuGreen;
    UILabel countZhenTuBlue;
    UILabel countZhenTuPurple;

	GameObject btBack;


	// Use this for initialization
	void Awake () {
        // Each path below is Grid/ItemNN/column/SpriteIco/count. If any name is missing, FindChild
        // returns null and the next call throws, so the prefab must keep exactly this hierarchy.
        Transform grid = transform.FindChild("Scroll View").FindChild("Grid");

        countHuoKongWhite = grid.FindChild("Item01").FindChild("0").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countHuoKongGreen = grid.FindChild("Item02").FindChild("0").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countHuoKongBlue = grid.FindChild("Item03").FindChild("0").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countHuoKongPurple = grid.FindChild("Item04").FindChild("0").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        countFangYuWhite = grid.FindChild("Item01").FindChild("1").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countFangYuGreen = grid.FindChild("Item02").FindChild("1").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countFangYuBlue = grid.FindChild("Item03").FindChild("1").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countFangYuPurple = grid.FindChild("Item04").FindChild("1").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        countTongXinWhite = grid.FindChild("Item01").FindChild("2").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countTongXinGreen = grid.FindChild("Item02").FindChild("2").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countTongXinBlue = grid.FindChild("Item03").FindChild("2").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countTongXinPurple = grid.FindChild("Item04").FindChild("2").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        countZhenTuWhite = grid.FindChild("Item01").FindChild("3").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countZhenTuGreen = grid.FindChild("Item02").FindChild("3").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countZhenTuBlue = grid.FindChild("Item03").FindChild("3").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countZhenTuPurple = grid.FindChild("Item04").FindChild("3").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        btBack = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		// Registering in Awake instead of OnEnable keeps the handler from being set again each
		// time the panel is shown.
		UIEventListener.Get(btBack).onClick = BtBackCallback;
		
    }

	void OnEnable ()
	{
        // The loop bound comes from star01 alone, so star02, star03 and star04 must each be at
        // least as long as star01 or the indexing throws.
        for (int i = 0; i < star01.Length; i++)
        {
            star01[i].SetStarLevel(1);
            star02[i].SetStarLevel(2);
            star03[i].SetStarLevel(3);
            star04[i].SetStarLevel(4);
        }
		// The material id is column × 4 + row + 1, zero-padded to three digits. For example,
		// FangYu (column 1) Blue (row Item03, index 2) gives 1×4+2+1 = 7, so US007. The counts are
		// read again on every enable, so a reopened panel shows current totals.
		countHuoKongWhite.text = SystemCaiLiao.Instance.GetMaterialCount("US001").ToString();
        countHuoKongGreen.text = SystemCaiLiao.Instance.GetMaterialCount("US002").ToString();
        countHuoKongBlue.text = SystemCaiLiao.Instance.GetMaterialCount("US003").ToString();
        countHuoKongPurple.text = SystemCaiLiao.Instance.GetMaterialCount("US004").ToString();

        countFangYuWhite.text = SystemCaiLiao.Instance.GetMaterialCount("US005").ToString();
        countFangYuGreen.text = SystemCaiLiao.Instance.GetMaterialCount("US006").ToString();
        countFangYuBlue.text = SystemCaiLiao.Instance.GetMaterialCount("US007").ToString();
        countFangYuPurple.text = SystemCaiLiao.Instance.GetMaterialCount("US008").ToString();

        countTongXinWhite.text = SystemCaiLiao.Instance.GetMaterialCount("US009").ToString();
        countTongXinGreen.text = SystemCaiLiao.Instance.GetMaterialCount("US010").ToString();
        countTongXinBlue.text = SystemCaiLiao.Instance.GetMaterialCount("US011").ToString();
        countTongXinPurple.text = SystemCaiLiao.Instance.GetMaterialCount("US012").ToString();

        countZhenTuWhite.text = SystemCaiLiao.Instance.GetMaterialCount("US013").ToString();
        countZhenTuGreen.text = SystemCaiLiao.Instance.GetMaterialCount("US014").ToString();
        countZhenTuBlue.text = SystemCaiLiao.Instance.GetMaterialCount("US015").ToString();
        countZhenTuPurple.text = SystemCaiLiao.Instance.GetMaterialCount("US016").ToString();

        // The prompt is attached to the label's parent, the SpriteIco object, so the whole icon
        // carries the prompt for the same material id that was used for its count.
        UISpritePromptInfo.Get(countHuoKongWhite.transform.parent.gameObject).SetInfo("US001", 0);
        UISpritePromptInfo.Get(countHuoKongGreen.transform.parent.gameObject).SetInfo("US002", 0);
        UISpritePromptInfo.Get(countHuoKongBlue.transform.parent.gameObject).SetInfo("US003", 0);
        UISpritePromptInfo.Get(countHuoKongPurple.transform.parent.gameObject).SetInfo("US004", 0);

        UISpritePromptInfo.Get(countFangYuWhite.transform.parent.gameObject).SetInfo("US005", 0);
        UISpritePromptInfo.Get(countFangYuGreen.transform.parent.gameObject).SetInfo("US006", 0);
        UISpritePromptInfo.Get(countFangYuBlue.transform.parent.gameObject).SetInfo("US007", 0);
        UISpritePromptInfo.Get(countFangYuPurple.transform.parent.gameObject).SetInfo("US008", 0);

        UISpritePromptInfo.Get(countTongXinWhite.transform.parent.gameObject).SetInfo("US009", 0);
        UISpritePromptInfo.Get(countTongXinGreen.transform.parent.gameObject).SetInfo("US010", 0);
        UISpritePromptInfo.Get(countTongXinBlue.transform.parent.gameObject).SetInfo("US011", 0);
        UISpritePromptInfo.Get(countTongXinPurple.transform.parent.gameObject).SetInfo("US012", 0);

        UISpritePromptInfo.Get(countZhenTuWhite.transform.parent.gameObject).SetInfo("US013", 0);
        UISpritePromptInfo.Get(countZhenTuGreen.transform.parent.gameObject).SetInfo("US014", 0);
        UISpritePromptInfo.Get(countZhenTuBlue.transform.parent.gameObject).SetInfo("US015", 0);
        UISpritePromptInfo.Get(countZhenTuPurple.transform.parent.gameObject).SetInfo("US016", 0);
		
	}
    /// <summary>
    /// Hiding the panel, rather than destroying it, keeps the cached labels for the next OnEnable.
    /// </summary>
    void BtBackCallback(GameObject p_bt)
    {
        this.gameObject.SetActive(false);
        MenuSceneUIManager.Instance.tankStarGUI.SetActive(true);
		
    }
}
