/*
 * Shows a role's current stats on the left and a one-star-higher preview on the right, and asks
 * the server to raise the star. Awake caches the child widgets and wires the two buttons. Init
 * must run after Awake with the role to show; it fills both panels from SystemRole and stores the
 * role in showRole. The upgrade button sends a request for that stored role. FHttpShengXing then
 * either opens a shortage panel or refreshes role data and replaces this window with the result
 * window.
 */
using LitJson;
using UnityEngine;

public class UIRoleStar : MonoBehaviour 
{
	private Transform mTransform;

	private GameObject btBack;
	private GameObject btShengXing;

	//上战车信息
	private UILabel fightingLeft;
	private UILabel fightingRight;
	
	private UILabel tankNameLeft;
	private UILabel tankNameRight;
	
	private UILabel tankLvLeft;
	private UILabel tankLvRight;
	
	private UILabel atkLeft;
	private UILabel atkRight;
	
	private UILabel hpLeft;
	private UILabel hpRight;
	
	private UILabel moveSpeedLeft;
	private UILabel moveSpeedRight;
	
	private UILabel bulletSpeedLeft;
	private UILabel bulletSpeedRight;
	
	private UILabel textSkillLeft;
	private UILabel textSkillRight;

    private UISprite chipIco;
    private UILabel price;
	private UIStarLevel starLeft;
	private UIStarLevel starRight;
	private UIStarLevel starBgLeft;
	private UIStarLevel starBgRight;
	private UISprite roleLeft;
	private UISprite roleRight;
    private GameObject btShengXing_caiLiaolack;
	private RoleIndex showRole;
	/// <summary>
	/// Every widget is found by a fixed child path, so a renamed or moved child makes FindChild
	/// return null and the next call throw.
	/// </summary>
	private void Awake()
	{
		mTransform = transform;
		btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		btShengXing = mTransform.FindChild("Container_down").FindChild("Image Button_ShengXing").gameObject;

		Transform left = mTransform.FindChild("TankInfo").FindChild("lefttInfo");
		Transform right = mTransform.FindChild("TankInfo").FindChild("rightInfo");

		roleLeft = mTransform.FindChild("Model").FindChild("Left").FindChild("Left").GetComponent<UISprite>();
		roleRight = mTransform.FindChild("Model").FindChild("Right").FindChild("Right").GetComponent<UISprite>();

		fightingLeft = left.FindChild("fighting_left").GetComponent<UILabel>();
		
		tankNameLeft = left.FindChild("name").GetComponent<UILabel>();
		tankLvLeft = left.FindChild("name").FindChild("level").GetComponent<UILabel>();
		
		atkLeft = left.FindChild("ATKValue").FindChild("attack").GetComponent<UILabel>();
		
		hpLeft = left.FindChild("HpValue").FindChild("hp").GetComponent<UILabel>();

		moveSpeedLeft = left.FindChild("moveSpeedValue").FindChild("speed").GetComponent<UILabel>();

		bulletSpeedLeft = left.FindChild("bulletSpeedValue").FindChild("bulletSpeed").GetComponent<UILabel>();

		starLeft = left.FindChild("Stars").GetComponent<UIStarLevel>();
		starBgLeft = left.FindChild("StarsBg").GetComponent<UIStarLevel>();

		fightingRight = right.FindChild("fighting_right").GetComponent<UILabel>();

		tankNameRight = right.FindChild("name").GetComponent<UILabel>();
		tankLvRight = right.FindChild("name").FindChild("level").GetComponent<UILabel>();
		
		atkRight = right.FindChild("ATKValue").FindChild("attack").GetComponent<UILabel>();
		
		hpRight = right.FindChild("HpValue").FindChild("hp").GetComponent<UILabel>();
		
		moveSpeedRight = right.FindChild("moveSpeedValue").FindChild("speed").GetComponent<UILabel>();
		
		bulletSpeedRight = right.FindChild("bulletSpeedValue").FindChild("bulletSpeed").GetComponent<UILabel>();
		
		textSkillLeft = left.FindChild("skill").GetComponent<UILabel>();
		textSkillRight = right.FindChild("skill").GetComponent<UILabel>();

        price = mTransform.FindChild("Price").GetComponent<UILabel>();
        chipIco = price.transform.FindChild("Sprite").GetComponent<UISprite>();

		starRight = right.FindChild("Stars").GetComponent<UIStarLevel>();
		starBgRight = right.FindChild("StarsBg").GetComponent<UIStarLevel>();

        UIEventListener.Get(btBack).onClick = BtBackCallback;
        UIEventListener.Get(btShengXing).onClick = BtShengXiongCallback;
		
	}
	
	/// <summary>
	/// Reads each stat from SystemRole for the current level and star level; the right side only
	/// derives its values from those same numbers.
	/// </summary>
	public void Init(RoleIndex p_index)
	{
		showRole = p_index;
		
		roleLeft.spriteName = SystemRole.Instance.GetIco(p_index);
		roleLeft.MakePixelPerfect();

		roleRight.spriteName = SystemRole.Instance.GetIco(p_index);
		roleRight.MakePixelPerfect();
		
		int lv = SystemRole.Instance.GetLv(showRole);
		int starLv = SystemRole.Instance.GetStarLv(showRole);
		tankNameLeft.text = SystemRole.Instance.GetName(showRole);
		// The left shows the level against itself and the right against lv + 20, so lv 15 gives
		// "Lv.15/15" and "Lv.15/35".
		tankLvLeft.text = "Lv." + lv + "/" + lv;
		textSkillLeft.text = SystemRole.Instance.GetSkillName(showRole) + "Lv." + SystemRole.Instance.GetStarLv(showRole);
		atkLeft.text = SystemRole.Instance.GetATK(showRole, starLv, lv).ToString();
		hpLeft.text = SystemRole.Instance.GetHp(showRole, starLv, lv).ToString();

		starLeft.SetStarLevel(SystemRole.Instance.GetStarLv(showRole));
		// The background row is always set to 5 stars, under the filled current count, so the gap
		// shows the stars still to gain.
		starBgLeft.SetStarLevel(5);


		tankNameRight.text = SystemRole.Instance.GetName(showRole);
		tankLvRight.text = "Lv." + lv + "/" + (lv + 20);
		textSkillRight.text = SystemRole.Instance.GetSkillName(showRole) + "Lv." + (SystemRole.Instance.GetStarLv(showRole) + 1);
		// The preview is 5% higher, cast down to an int, so attack 333 becomes 349.65 and shows as
		// 349.
		atkRight.text = ((int)(SystemRole.Instance.GetATK(showRole, starLv, lv) * 1.05f)).ToString();
		hpRight.text = ((int)(SystemRole.Instance.GetHp(showRole, starLv, lv) * 1.05f)).ToString();

		starRight.SetStarLevel(SystemRole.Instance.GetStarLv(showRole) + 1);
		starBgRight.SetStarLevel(5);

        chipIco.spriteName = SystemRole.Instance.GetChipIco(showRole);
        chipIco.MakePixelPerfect();
        // Built from the chip name, a colour code from Global, the owned chip count, and the count
        // needed for the next star level, shown as "owned/needed".
        price.text = string.Empty + SystemRole.Instance.GetChipName(showRole) + Global.Instance.GetColorValue("lv") + SystemRole.Instance.GetChipCount(showRole) + "/" + SystemRole.Instance.GetNeedChipCount(SystemRole.Instance.GetStarLv(showRole) + 1);
	}
    private void BtBackCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.Driver);
    }

    private void BtShengXiongCallback(GameObject p_bt)
    {
        // The request carries the role's server id, not the RoleIndex, and its reply comes back in
        // FHttpShengXing.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_DriverUpStar(SystemRole.Instance.GetIDOfRole(showRole)), FHttpShengXing);
    }

    /// <summary>
    /// "-3004" opens the diamond shortage panel and leaves this window open. "1000" reloads
    /// SystemRole from the reply, closes this window, hides the account bar and opens the result
    /// window for the same role. UIRoleUpStarWin shows the account bar again on confirm. Any other
    /// code changes nothing.
    /// </summary>
    void FHttpShengXing(string p_text)
    {
        Debuger.Log("FHttpShengXing" + p_text);
        LitJson.JsonData json = LitJson.JsonMapper.ToObject(p_text);
        string state = json["ret"].ToString();
        if (state == "-3004")
        {
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);
        }
        else if (state == "1000")
        {
            SystemRole.Instance.InitData(json);
            UIMananger.Instance.DestroyUI(gameObject);
			
			MenuSceneUIManager.Instance.AccountGUI.SetActive(false);
            UIRoleUpStarWin win = UIMananger.Instance.InstantiateUI(GameUI.DriverUpStarWin).GetComponent<UIRoleUpStarWin>();
            win.SetShow(showRole);
        }
    }
}
