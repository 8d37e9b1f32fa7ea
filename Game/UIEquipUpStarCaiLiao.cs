/*
 * Shows how many of each equipment star-up material the player holds: four columns, 0 to 3, across
 * three grade rows, Item02 to Item04. Awake caches the twelve count labels by fixed hierarchy
 * paths and hooks the back button. OnEnable runs on each activation and, because Awake has already
 * run by then, can use those labels. It sets the star rows, writes the counts from SystemCaiLiao
 * by material ID and attaches prompt info with the same IDs to each icon. Back hides this panel
 * and shows tankStarGUI.
 */
using UnityEngine;

public class UIEquipUpStarCaiLiao : MonoBehaviour
{
    /// <summary>
    /// Star rows set to 2, 3 and 4 stars in OnEnable; star03 and star04 need at least as many
    /// entries as star02, whose length drives the loop.
    /// </summary>
    public UIStarLevel[] star02;
    public UIStarLevel[] star03;
    public UIStarLevel[] star04;

    /// <summary>
    /// Count labels cached in Awake; the grid row (Item02, Item03 or Item04) and column (0 to 3)
    /// pick each one.
    /// </summary>
    private UILabel countHuoKongGreen;
    private UILabel countHuoKongBlue;
    private UILabel countHuoKongPurple;

    private UILabel countFangYuGreen;
    private UILabel countFangYuBlue;
    private UILabel countFangYuPurple;

    private UILabel countTongXinGreen;
    private UILabel countTongXinBlue;
    private UILabel countTongXinPurple;

    private UILabel countZhenTuGreen;
    private UILabel countZhenTuBlue;
    private UILabel countZhenTuPurple;

    private GameObject btBack;
	// Awake is called once when the script starts execution
	void Awake () {

        // Each path must exist in the prefab; a missing child makes FindChild return null, and the
        // next call on it throws.
        Transform t_parent = transform.FindChild("Scroll View").FindChild("Grid");

        countHuoKongGreen = t_parent.FindChild("Item02").FindChild("0").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countHuoKongBlue = t_parent.FindChild("Item03").FindChild("0").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countHuoKongPurple = t_parent.FindChild("Item04").FindChild("0").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        countFangYuGreen = t_parent.FindChild("Item02").FindChild("1").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countFangYuBlue = t_parent.FindChild("Item03").FindChild("1").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countFangYuPurple = t_parent.FindChild("Item04").FindChild("1").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        countTongXinGreen = t_parent.FindChild("Item02").FindChild("2").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countTongXinBlue = t_parent.FindChild("Item03").FindChild("2").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countTongXinPurple = t_parent.FindChild("Item04").FindChild("2").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        countZhenTuGreen = t_parent.FindChild("Item02").FindChild("3").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countZhenTuBlue = t_parent.FindChild("Item03").FindChild("3").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();
        countZhenTuPurple = t_parent.FindChild("Item04").FindChild("3").FindChild("SpriteIco").FindChild("count").GetComponent<UILabel>();

        btBack = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        UIEventListener.Get(btBack).onClick = BtBackCallback;
	}

    void OnEnable()
    {
        // The same index is used on all three arrays, so each pass sets the 2-, 3- and 4-star rows
        // together.
        for (int i = 0; i < star02.Length; i++)
        {
            star02[i].SetStarLevel(2);
            star03[i].SetStarLevel(3);
            star04[i].SetStarLevel(4);
        }
        // Counts are read again each time the panel is enabled, so they match SystemCaiLiao when
        // it opens; each label gets the material ID written beside it.
        countHuoKongGreen.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM002").ToString();
        countHuoKongBlue.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM003").ToString();
        countHuoKongPurple.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM004").ToString();

        countFangYuGreen.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM006").ToString();
        countFangYuBlue.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM007").ToString();
        countFangYuPurple.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM008").ToString();

        countTongXinGreen.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM010").ToString();
        countTongXinBlue.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM011").ToString();
        countTongXinPurple.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM012").ToString();

        countZhenTuGreen.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM014").ToString();
        countZhenTuBlue.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM015").ToString();
        countZhenTuPurple.text = SystemCaiLiao.Instance.GetEquipMaterialCount("EM016").ToString();

        // The label's parent is the SpriteIco object, so the prompt info attaches to the icon,
        // with the same ID as its count and 0 as the second argument.
        UISpritePromptInfo.Get(countHuoKongGreen.transform.parent.gameObject).SetInfo("EM002", 0);
        UISpritePromptInfo.Get(countHuoKongBlue.transform.parent.gameObject).SetInfo("EM003", 0);
        UISpritePromptInfo.Get(countHuoKongPurple.transform.parent.gameObject).SetInfo("EM004", 0);

        UISpritePromptInfo.Get(countFangYuGreen.transform.parent.gameObject).SetInfo("EM006", 0);
        UISpritePromptInfo.Get(countFangYuBlue.transform.parent.gameObject).SetInfo("EM007", 0);
        UISpritePromptInfo.Get(countFangYuPurple.transform.parent.gameObject).SetInfo("EM008", 0);

        UISpritePromptInfo.Get(countTongXinGreen.transform.parent.gameObject).SetInfo("EM010", 0);
        UISpritePromptInfo.Get(countTongXinBlue.transform.parent.gameObject).SetInfo("EM011", 0);
        UISpritePromptInfo.Get(countTongXinPurple.transform.parent.gameObject).SetInfo("EM012", 0);

        UISpritePromptInfo.Get(countZhenTuGreen.transform.parent.gameObject).SetInfo("EM014", 0);
        UISpritePromptInfo.Get(countZhenTuBlue.transform.parent.gameObject).SetInfo("EM015", 0);
        UISpritePromptInfo.Get(countZhenTuPurple.transform.parent.gameObject).SetInfo("EM016", 0);
    }

    void BtBackCallback(GameObject p_bt)
    {
        // Hiding this panel runs before tankStarGUI is shown again, and the counts are refreshed
        // the next time this panel is enabled.
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.tankStarGUI.SetActive(true);
    }
}
