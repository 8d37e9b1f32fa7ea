/*
 * Friend-request confirmation popup. SetShow fills in a player's icon, rank, name and combat
 * power, and the confirm button sends an add-friend HTTP request whose result code picks a prompt
 * before the popup hides. While enabled it hides the shop's tank display, which both the close
 * path and OnDisable restore. The request callback and the close button both clear HelpSystem's
 * current help info.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class UIBaoDaTie : MonoBehaviour {

	public UILabel la_Title;
	public UISprite sp_JunXian;
	public UISprite sp_TankIco;

	public UILabel la_Name;
	public UILabel la_Abount;
	public GameObject bt_Affirm;
	public GameObject bt_Close;

	JsonData info;

	static Dictionary<string, int> ht;

	void Awake ()
	{
		UIEventListener.Get(bt_Affirm).onClick = BT_AffirmCallback;
		UIEventListener.Get(bt_Close).onClick = BT_CloseCallback;
	}

	void OnEnable ()
	{
		// There is no null check, so UIShop.Instance must exist whenever this popup is shown or
		// hidden.
		UIShop.Instance.tanks.SetActive(false);
	}


	void OnDisable ()
	{
		UIShop.Instance.tanks.SetActive(true);
	}
	
	public void SetShow (ListInfo p_info) {
		
		// Tank kinds not listed here leave the previous icon sprite in place.
		switch (p_info.tank) {
			case TankKind.NaMiTK : 
				sp_TankIco.spriteName = "tankIcoOfNaMi";
			break;
			case TankKind.ShengHuaZZ :
				sp_TankIco.spriteName = "tankIcoOfZhiZhu";
			break;
			case TankKind.HuanYingJG :
				sp_TankIco.spriteName = "tankIcoOfHuanYing";
			break;
			case TankKind.JiDongZS :
				sp_TankIco.spriteName = "tankIcoOfGaoDa";
			break;
			case TankKind.HunDunFY :
				sp_TankIco.spriteName = "tankIcoOfFeiJi";
			break;
			case TankKind.GangTieYX :
				sp_TankIco.spriteName = "tankIcoOfGangTieXia";
			break;
			case TankKind.HunDunZZ:
				sp_TankIco.spriteName = "tankIcoOfHongZhiZhu";
			break;
			case TankKind.HeJinDT:
				sp_TankIco.spriteName = "tankIcoOfHeJin";
			break;
		}
		
		la_Title.text = "是否添加 " + p_info.nickName + " 为你的好友?";
		la_Name.text = p_info.nickName;
		// The N0 format adds group separators and no decimals, so 1234567 shows as 1,234,567 under
		// an English-style culture.
		la_Abount.text = Global.Instance.GetColorValue("la") + "总战力 " + p_info.fight.ToString("N0");
		sp_JunXian.spriteName = Global.Instance.JunXianImageName(p_info.rank);
	}

	void BT_AffirmCallback (GameObject _bt) {
		// The friend name comes from HelpSystem's current info, not from the ListInfo passed to
		// SetShow.
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_AddFirend(), ServerManager.Form_AddFirend(HelpSystem.Instance.mHelpInfo.nickName), HTTP_AddFriendFinish);
	}

	void HTTP_AddFriendFinish (string p_text) {
		Debuger.Log("HTTP_AddFriendFinish>>" + p_text);
		HelpSystem.Instance.mHelpInfo = null;
		JsonData jsonConf = JsonMapper.ToObject(p_text);
		
		// Codes 1000 and -1023 show the same request-sent prompt; any other code shows no prompt
		// but still hides the popup.
		switch (jsonConf["ret"].ToString()) {
		case "1000":
			UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.AddFirendRequestOver);
            break;
		case "-1019":
			UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.UserNone);
			break;
		case "-1020":
			UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.IsFirend);
			break;
		case "-1022":
			UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.IsSelf);
			break;
		case "-1023":
			UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.AddFirendRequestOver);
			break;
		}
		gameObject.SetActive(false);
	}
	
	void BT_CloseCallback (GameObject _bt) {
		UIShop.Instance.tanks.SetActive(true);
		HelpSystem.Instance.mHelpInfo = null;
		this.gameObject.SetActive(false);
	}
}
