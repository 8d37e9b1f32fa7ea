/*
 * Gift-pack popup. Create adds the Panel_IAPGift prefab under the public UI root and calls Set.
 * Set runs Init to find the buttons and image, then picks the picture and button state for the
 * given gift id. For firstGift, the get button either claims the pack or routes to its purchase;
 * for any other id it starts a payment. When OnShouChongLingQuFinish or OnBuySuccess gets ret
 * "1000", the rewards are saved and an alert is shown; confirming the alert runs Prompt_CaiLiao.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 内购礼包
/// </summary>
public class UIIAPGift : MonoBehaviour {
	/// <summary>
	/// Empty until Set runs. Every button callback branches on this id, so Set must run before any
	/// click.
	/// </summary>
	private string giftId = string.Empty;

	private Transform _transform;
	private GameObject _btGet;
	private GameObject _btClose;
	private GameObject _btCheck;
	private UISprite _image;

	/// <summary>
	/// Reassigned on each Init, so Instance refers to the most recently set-up popup.
	/// </summary>
	private static UIIAPGift instance;

	/// <summary>
	/// 获取实例
	/// </summary>
	public static UIIAPGift Instance { get { return instance; } }

	/// <summary>
	/// Fetched in Init for the ShouChongSongLi activity. Its award list supplies the first-purchase
	/// rewards and alert items.
	/// </summary>
	private ActiveSystem.ActiveItemInfo activeInfo;
	
	/// <summary>
	/// 初始化
	/// </summary>
	private void Init() {
		instance = this;

		_transform = transform.Find("ani");
		_btGet = _transform.Find("Button_Get").gameObject;
		_btClose = _transform.Find("Button_Close").gameObject;
		_btCheck = _transform.Find("Button_check").gameObject;
		_image = _transform.Find("Image").GetComponent<UISprite>();

		UIEventListener.Get(_btGet).onClick = BtGetCallback;
		UIEventListener.Get(_btClose).onClick = BtCloseCallback;
		UIEventListener.Get(_btCheck).onClick = BtCheckCallback;
		
		activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShouChongSongLi);

		// The tank model and shop tanks stay hidden while the popup is open; the firstGift get
		// path and the close button restore them.
		Tank2DModelManager.Instance.SetHideTank();
		if(UIShop.Instance){
			UIShop.Instance.tanks.SetActive(false);
		}
	}

	/// <summary>
	/// 领取按钮
	/// </summary>
	/// <param name="p_bt">P_bt.</param>
	private void BtGetCallback(GameObject p_bt){
		// If the first-purchase pack is already bought, it is claimed from the server. Otherwise
		// the popup closes and the shop opens on its IAP page; when no PropShopManager exists, the
		// menus are reset and the Shop UI is created first.
		if(giftId == "firstGift"){
			Tank2DModelManager.Instance.EnableTank();
			if(UIShop.Instance){
				UIShop.Instance.tanks.SetActive(true);
			}
			if(UserData.Instance.mShouChouData.isBuy){
				ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPGetBuyShouChou(), OnShouChongLingQuFinish);
			}else{
				Destroy(gameObject);
				if(!PropShopManager.Instance){
					UIMananger.Instance.DestroyAll();
					MenuSceneUIManager.Instance.HideAll();
					MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
					MenuSceneUIManager.Instance.mainGUI.SetActive(false);
					UIMananger.Instance.InstantiateUI(GameUI.Shop);
				}

				//直接显示IAP
				UIPropItemShop.Instance.mShowUIType = UIPropItemShop.EnumPropItemUI.eIAP;
				PropShopManager.Instance.exchangeUI(UIPropItemShop.EnumPropItemUI.eIAP);

			}
		}else{
			ClickSDK.Instance.Pay(giftId);
		}
	}

	/// <summary>
	/// 首充领取回调
	/// </summary>
	/// <param name="_text">Text.</param>
	private void OnShouChongLingQuFinish(string _text) {
		// The popup is destroyed before the reply is checked, so any ret other than "1000" just
		// closes it.
		Destroy(gameObject);
		Debuger.Log("OnShouChongLingQuFinish>>" + _text);
		JsonData jsonData = LitJson.JsonMapper.ToObject(_text);
		if (jsonData["ret"].ToString() == "1000") {
			// Award entries 1 and 2 are saved to the warehouse here, while the alert below lists
			// every entry of the award list.
			ServerData.Instance.SaveBoundsObjects(activeInfo.award[1]["attachType"].ToString(), 
			                                      (int)activeInfo.award[1]["attachCount"], OnRefreshWarehouseFinish);
			
			ServerData.Instance.SaveBoundsObjects(activeInfo.award[2]["attachType"].ToString(), 
			                                      (int)activeInfo.award[2]["attachCount"], OnRefreshWarehouseFinish);
			
			UIAlertView t_alert = PublicUIManager.Instance.CreateAlertView();
			t_alert.SetLabelText("完成系统活动");
			t_alert.SetAbount("恭喜您！您已完成系统活动！\n请收好您的奖品！");
			int count = activeInfo.award.Count;
			AlertItem[] t_items = new AlertItem[count];
			for (int i=0; i < count; i++) {
				Debuger.Log("邮件物品ID>>" + activeInfo.award[i]["attachType"].ToString() );
				string t_spriteName = ServerData.Instance.GetItemIconName(activeInfo.award[i]["attachType"].ToString());
				t_items[i] = new AlertItem(t_spriteName, 
				                           (int)activeInfo.award[i]["attachCount"],
				                           activeInfo.award[i]["attachType"].ToString());
			}
			t_alert.SetItems(t_items, UIAlertView.DisplayType.smallIco);
			t_alert.SetEnterDelegate(Prompt_CaiLiao);
		}
	}

	/// <summary>
	/// Runs when the reward alert is confirmed. firstGift unlocks HunDunZZ at level 1. gift_2
	/// unlocks HuanYingJG if it is not yet owned. An open item shop is destroyed and the Shop UI is
	/// created again.
	/// </summary>
	private void Prompt_CaiLiao(string p_text) {
		if(giftId == "firstGift"){
			ServerData.Instance.SetTankLevel(TankKind.HunDunZZ, 1);
			UIOpenTank.Instance.SetOpenTank(TankKind.HunDunZZ);
		}
		if(giftId == "gift_2"){
			if(God.Instance.tankM.GetTankInfo(TankKind.HuanYingJG).curLv <= 0){
				ServerData.Instance.SetTankLevel(TankKind.HuanYingJG, 1);
				// CloseTankShow runs as the callback after the HuanYingJG unlock, then unlocks
				// HunDunFY if needed; if HuanYingJG is already owned, it is called at once.
				UIOpenTank.Instance.SetOpenTank(TankKind.HuanYingJG,CloseTankShow);
			}else{
				CloseTankShow();
			}
		}
		if(UIPropItemShop.Instance){
			Destroy(UIPropItemShop.Instance.gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.Shop);
		}
	}

	private void CloseTankShow() {
		if(God.Instance.tankM.GetTankInfo(TankKind.HunDunFY).curLv <= 0){
			ServerData.Instance.SetTankLevel(TankKind.HunDunFY, 1);
			UIOpenTank.Instance.SetOpenTank(TankKind.HunDunFY);
		}
	}

	private void OnRefreshWarehouseFinish(string _text) {
		Debuger.Log("OnRefreshWarehouseFinish>>" + _text);
	}

	private void BtCloseCallback(GameObject p_bt){
		Tank2DModelManager.Instance.EnableTank();
		if(UIShop.Instance){
			UIShop.Instance.tanks.SetActive(true);
		}
		Destroy(gameObject);
	}

	private void BtCheckCallback(GameObject p_bt){
		Destroy(gameObject);
		//VIP
		UIMananger.Instance.DestroyAll();
		MenuSceneUIManager.Instance.HideAll();
		MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
		MenuSceneUIManager.Instance.mainGUI.SetActive(false);
		if(PropShopManager.Instance)
		{
			UIMananger.Instance.DestroyUI(PropShopManager.Instance.gameObject);
		}
		UIMananger.Instance.InstantiateUI(GameUI.VIP);
	}

	/// <summary>
	/// 购买回调
	/// </summary>
	/// <param name="p_text">P_text.</param>
	public void OnBuySuccess(string p_text) {
		Debug.Log(p_text);
		Destroy(gameObject);
		
		JsonData jsonData = LitJson.JsonMapper.ToObject(p_text);
		// The reward list comes from the gift config for giftId and is read before ret is checked.
		List<PropShopConf.PropShopGift> list = GiftManager.pkgShopConfList_dic[giftId].gift;

		if(jsonData["ret"].ToString() == "1000" ){ 
			God.Instance.user.InitGiftBuyTimes(jsonData);
			UMengData.Instance.Pay(giftId);
			// gift_1 also sets VIP level 1 and reloads purchase counts, role data, driver
			// position, gold level times and activity info from the same reply.
			if(giftId == "gift_1"){
				UserData.Instance.mVIPInfo.vipLv = 1;
				God.Instance.buyGoldTimes.setInfo(jsonData);
				God.Instance.buyLightTimes.setInfo(jsonData);
				SystemRole.Instance.InitData(jsonData);
				SystemRole.Instance.SetDriverPos(jsonData);
				ServerData.Instance.SetGoldLevelTimes(jsonData);
				ActiveSystem.Instance.SetActiveInfo_JingJi_Fin(jsonData);
				if(UIRole.Instance){
					UIRole.Instance.RefreshShow();
				}
			}
			for(int i=0;i<list.Count;i++){
				ServerData.Instance.SaveBoundsObjects (list[i].id, list[i].count, OnRefreshWarehouseFinish);
			}
			UIAlertView t_alert = PublicUIManager.Instance.CreateAlertView();
			t_alert.SetLabelText("完成系统活动");
			t_alert.SetAbount("恭喜您！您已完成系统活动！\n请收好您的奖品！");
			int count = list.Count;
			AlertItem[] t_items = new AlertItem[count];
			for (int i=0; i < count; i++) {
				string t_spriteName = ServerData.Instance.GetItemIconName(list[i].id);
				t_items[i] = new AlertItem(t_spriteName, list[i].count,list[i].id);
			}			
			t_alert.SetItems(t_items, UIAlertView.DisplayType.smallIco);
			t_alert.SetEnterDelegate(Prompt_CaiLiao);
		}
	}

	public void Set(string p_giftId){
		Init();

		giftId = p_giftId;
		string spriteName = string.Empty;
		// The check button is hidden by default; only gift_1 shows it, and it leads to the VIP UI.
		// An id outside the listed cases leaves spriteName empty.
		_btCheck.SetActive(false);

		switch(giftId){
			case "gift_1":
			spriteName = "img_gift_vip";
			_btCheck.SetActive(true);
			break;

			case "gift_2":
			spriteName = "img_gift_tank";
			break;

			case "gift_3":
			spriteName = "img_gift_gold";
			break;
		
			case "gift_4":
			spriteName = "img_gift_material";
			break;
		
			case "gift_5":
			spriteName = "img_gift_new";
			break;
		
			case "firstGift":
			spriteName = "img_gift_firstBuy";
			// The button label differs depending on whether the first-purchase pack is already
			// bought.
			if(UserData.Instance.mShouChouData.isBuy){
				_btGet.transform.Find("Label").GetComponent<UILabel>().text = "立即领取";
			}else{
				_btGet.transform.Find("Label").GetComponent<UILabel>().text = "立即获得";
			}
			break;
		}
		
		_image.spriteName = spriteName;
		_image.MakePixelPerfect();
	}

	public static void Create(string p_giftId) {
		// The popup goes under the first child of the public UI manager. Set must follow, because
		// it is the only path that runs Init.
		GameObject t_object = NGUITools.AddChild(PublicUIManager.Instance.transform.GetChild(0).gameObject, (GameObject) Resources.Load("GUI/Panel_IAPGift"));
		t_object.transform.localPosition = new Vector3(0, 0, -200);
		t_object.GetComponent<UIIAPGift>().Set(p_giftId);
	}
}
