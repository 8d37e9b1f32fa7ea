/*
 * Shows the first-charge gift activity as one row whose three icons and counts come from the
 * activity's first three award entries. When mShouChouData.isBuy is false, the row's button opens
 * the diamond shop; otherwise it sends the IAP claim request. A successful response saves the
 * second and third awards, lists all awards in an alert and, on confirm, sets the HunDunZZ tank to
 * level 1. Button styling depends on isBuy and that tank's level, and it is reapplied whenever
 * ShopManager raises diamondBuyFinish; Awake subscribes to that event and OnDestroy unsubscribes.
 */
using UnityEngine;
using LitJson;


/// <summary>
/// 描    述：首充礼包
/// </summary>
public class UIActive_ShouChong_TE : MonoBehaviourBase {

	/// <summary>
	/// Holds the first live instance. A later copy destroys its own GameObject.
	/// </summary>
	private static UIActive_ShouChong_TE instance;

	public UIActive_ShouChong_TE(){}
	public static  UIActive_ShouChong_TE Instance{
		get{ return instance; }
	}

	private GameObject bt_back;
	private UIScrollView parentScroll;

	private UITexture banner;
	private UILabel[] titles;
	private UILabel[] abounts;
	private UILabel[] rewardCounts;
	private UILabel abount;
	private UILabel title;
	private UISprite ico01;
	private UISprite ico02;
	private UISprite ico03;
	private UILabel count01;
	private UILabel count02;
	private UILabel count03;
	private GameObject btBuy;

	private GameObject[] bts;

	#region Function
	
	/// <summary>
	/// Activity record for ShouChongSongLi. Awake reads award[0] to award[2] and Info[0] from it,
	/// so it needs at least three award entries and one info entry.
	/// </summary>
	private ActiveSystem.ActiveItemInfo activeInfo;
	private void Awake(){
		if (instance != null && instance != this) {
			GameObject.Destroy (this.gameObject);
		}else{
			instance = this;
		}
		
		activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShouChongSongLi);
		
		bt_back = base.transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		parentScroll = base.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		banner = base.transform.FindChild("Banner").GetComponent<UITexture>();

		// One row prefab is added under the grid. Every lookup below takes child 0, which relies
		// on that row being the grid's first child.
		NGUITools.AddChild(this.parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_C"));

		Transform tempGrid = this.parentScroll.transform.GetChild(0);

		this.ico01 = tempGrid.GetChild(0).FindChild("ico01").GetComponent<UISprite>();
		this.ico02 = tempGrid.GetChild(0).FindChild("ico02").GetComponent<UISprite>();
		this.ico03 = tempGrid.GetChild(0).FindChild("ico03").GetComponent<UISprite>();

		this.count01 = tempGrid.GetChild(0).FindChild("count01").GetComponent<UILabel>();
		this.count02 = tempGrid.GetChild(0).FindChild("count02").GetComponent<UILabel>();
		this.count03 = tempGrid.GetChild(0).FindChild("count03").GetComponent<UILabel>();
		
		this.title = tempGrid.GetChild(0).FindChild("title").GetComponent<UILabel>();
		this.abount = tempGrid.GetChild(0).FindChild("content").GetComponent<UILabel>();
		this.btBuy = tempGrid.GetChild(0).FindChild("btView").gameObject;
		// The first award shows only its icon and a fixed count of "1"; its attachCount is not
		// displayed.
		ico01.spriteName = God.Instance.goodsInfoM.goodsInfoList[activeInfo.award[0]["attachType"].ToString()].icoName;
		ico01.MakePixelPerfect();
		count01.text = "1";

		// The second and third awards show their attachCount. They get a tap info prompt only when
		// IsWareHouseId accepts their id.
		string _tempID = activeInfo.award[1]["attachType"].ToString();
		ico02.spriteName = God.Instance.goodsInfoM.goodsInfoList[_tempID].icoName;
		if(ServerData.Instance.IsWareHouseId(_tempID)){
			UISpritePromptInfo.Get(ico02.gameObject).SetInfo(_tempID,0);
		}
		count02.text = activeInfo.award[1]["attachCount"].ToString();

		_tempID = activeInfo.award[2]["attachType"].ToString();
		ico03.spriteName = God.Instance.goodsInfoM.goodsInfoList[_tempID].icoName;
		if(ServerData.Instance.IsWareHouseId(_tempID)){
			UISpritePromptInfo.Get(ico03.gameObject).SetInfo(_tempID,0);
		}
		count03.text = activeInfo.award[2]["attachCount"].ToString();

		this.title.text = activeInfo.Info[0].title;
		this.abount.text = activeInfo.Info[0].abount;

		UIEventListener.Get(this.btBuy).onClick = this.BT_BuyCallback;
		// Without a purchase the button keeps the prefab's look. After a purchase, a HunDunZZ
		// level of 0 or less gets the YiWanCheng style and any higher level gets the YiLingQu
		// style, so the level 1 set by Prompt_CaiLiao leads to YiLingQu.
		if (UserData.Instance.mShouChouData.isBuy) {
			if (God.Instance.tankM.GetTankInfo (TankKind.HunDunZZ).curLv <= 0) {
				ActiveSystem.Instance.SetBT_ActiveYiWanCheng (this.btBuy);
			} else {
				ActiveSystem.Instance.SetBT_ActiveYiLingQu (this.btBuy);
			}
			
		}
		
		// The banner loads in a coroutine, so the texture can appear after Awake has returned.
		StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));
		this.parentScroll.ResetPosition();

		UIEventListener.Get(this.bt_back).onClick = this.BT_ExitCallback;
		// This subscription pairs with the removal in OnDestroy, so the shop event stops calling
		// RefreshInfo once this screen is destroyed.
		ShopManager.Instance.diamondBuyFinish += RefreshInfo;
	}
    void OnDestroy()
    {
        ShopManager.Instance.diamondBuyFinish -= RefreshInfo;
    }
	/// <summary>
	/// Repeats Awake's button styling after a diamond purchase. It changes nothing while isBuy
	/// stays false.
	/// </summary>
	void RefreshInfo(){
		if (UserData.Instance.mShouChouData.isBuy) {
			if (God.Instance.tankM.GetTankInfo (TankKind.HunDunZZ).curLv <= 0) {
				ActiveSystem.Instance.SetBT_ActiveYiWanCheng (this.btBuy);
			} else {
				ActiveSystem.Instance.SetBT_ActiveYiLingQu (this.btBuy);
			}
		}
	}
	#endregion
    /// <summary>
    /// Sends the gift claim with the activity's index and id, then restyles the button before the
    /// response arrives.
    /// </summary>
    void BT_LingQuCallback(GameObject p_bt) {
        //领取
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetActiveGift(activeInfo.index, activeInfo.id),
            new ServerManager.EventHandlerServerFinish(this.FHTTP_GetGift));
        ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
    }
    /// <summary>
    /// On ret "1000", refreshes diamonds and first-charge data, then shows one alert item whose
    /// amount is looked up for day - 1 after Init(jd). Example: count 190 and day 2 gives
    /// ShouChongActive_DiamondCount(1) = 40.
    /// </summary>
    void FHTTP_GetGift(string p_text) {
        Debuger.Log(p_text);
        JsonData jd = JsonMapper.ToObject(p_text);
        if (jd["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetDiamond(jd);
            UserData.Instance.mShouChouData.Init(jd);
            UIAlertView uiAlertView = PublicUIManager.Instance.CreateAlertView();
            uiAlertView.SetLabelText("完成系统活动");
            uiAlertView.SetAbount("恭喜您！您已完成系统活动！\n请收好您的奖品！");
            AlertItem[] alertItems = new AlertItem[1];
            for (int m = 0; m < alertItems.Length; m++)
            {
                string iconName = ServerData.Instance.GetItemIconName("002");
                var good = ShouChongActive_DiamondCount(UserData.Instance.mShouChouData.day - 1);
                alertItems[m] = new AlertItem(iconName, good, "-1");
            }
            uiAlertView.SetItems(alertItems, UIAlertView.DisplayType.smallIco);
        }
    }
	/// <summary>
	/// 退出回调
	/// </summary>    
	private  void BT_ExitCallback(GameObject p_bt){
		// After the screen is destroyed, a lastUI value of 0 reopens the activity center,
		// initialized from IsGiftActive for this activity's typeID. Any other value re-enables the
		// main GUI instead.
		UIMananger.Instance.DestroyUI(this.gameObject);
		if ((int)UIMananger.Instance.lastUI == 0) {
			UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init (ActiveSystem.Instance.IsGiftActive(activeInfo.typeID));
		} else {
			MenuSceneUIManager.Instance.mainGUI.SetActive (true);
		}

	}

	/// <summary>
	/// 购买回调
	/// </summary>
	private void BT_BuyCallback(GameObject p_bt){
		// After a purchase, the button is restyled before the claim request is sent. If isBuy is
		// false, the shop opens on its diamond page and this screen stays open.
		if (UserData.Instance.mShouChouData.isBuy) {
			ActiveSystem.Instance.SetBT_ActiveYiLingQu (p_bt);
			ServerManager.Instance.HTTP_ConnectionServer (
				ServerManager.Port_IAPGetBuyShouChou (),
				new ServerManager.EventHandlerServerFinish (OnShouChongLingQuFinish));
		} else {
			UIShop.Instance.SetShow (UIShop.IAPType.diamond);

		}
	}

	/// <summary>
	/// This callback only logs each save result.
	/// </summary>
	private void OnRefreshWarehouseFinish(string _text){
		Debuger.Log ("OnRefreshWarehouseFinish>>" + _text);
	}
	
	/// <summary>
	/// Handles the IAP claim response. Nothing happens unless ret equals "1000".
	/// </summary>
	private void OnShouChongLingQuFinish(string _text){
		Debuger.Log ("OnShouChongLingQuFinish>>" + _text);

		JsonData jd = JsonMapper.ToObject (_text);

		if (jd ["ret"].ToString() == "1000") {
            // Only award[1] and award[2] are saved here, each in its own asynchronous call.
            // award[0] is not saved by this handler but still appears in the alert below.
            ServerData.Instance.SaveBoundsObjects(activeInfo.award[1]["attachType"].ToString(),
                ((int)activeInfo.award[1]["attachCount"]),
                new ServerManager.EventHandlerServerFinish(this.OnRefreshWarehouseFinish));
            ServerData.Instance.SaveBoundsObjects(activeInfo.award[2]["attachType"].ToString(),
                ((int)activeInfo.award[2]["attachCount"]),
                new ServerManager.EventHandlerServerFinish(this.OnRefreshWarehouseFinish));

            UIAlertView uiAlertView = PublicUIManager.Instance.CreateAlertView ();
			uiAlertView.SetLabelText ("完成系统活动");
			uiAlertView.SetAbount ("恭喜您！您已完成系统活动！\n请收好您的奖品！");
			
			// The alert lists every award entry, including award[0], with its attachType icon and
			// attachCount amount.
			int itemsCount = activeInfo.award.Count;
			AlertItem[] alertItems = new AlertItem[itemsCount];
			for(int i = 0; i < itemsCount; i++){
				Debuger.Log("邮件物品ID>>" + activeInfo.award[i]["attachType"].ToString());
				string iconName =ServerData.Instance.GetItemIconName(activeInfo.award[i]["attachType"].ToString());
				alertItems[i] = new AlertItem(iconName, (int)activeInfo.award[i]["attachCount"], activeInfo.award[i]["attachType"].ToString());
				
			}
			uiAlertView.SetItems (alertItems, UIAlertView.DisplayType.smallIco);

			// Confirming the alert runs Prompt_CaiLiao, which sets the tank level that later
			// styling in Awake and RefreshInfo reads.
			uiAlertView.SetEnterDelegate(this.Prompt_CaiLiao);
		}
	}

	/// <summary>
	/// Ignores p_text and sets the HunDunZZ tank to level 1.
	/// </summary>
	private void Prompt_CaiLiao(string p_text){
		ServerData.Instance.SetTankLevel (TankKind.HunDunZZ, 1);
	}

    /// <summary>
    /// Uses the same lookup shape as the table in UIActive_ShouChongFanZuan_TE, with its own
    /// values. The listed days per count are: 60 has 3, 190 has 4, 320 has 5, 750 has 6, 1890 has 8
    /// and 3800 has 10. Unlisted counts and days return 0. Example: count 1890 with day 7 returns
    /// 350.
    /// </summary>
    private int ShouChongActive_DiamondCount(int t_day)
    {

          int _total =0;
          switch (UserData.Instance.mShouChouData.count)
            {
                case 60:
                     if (t_day == 0)
                    {
                        _total = 10;
                     }
                     if (t_day == 1)
                    {
                        _total = 20;
                    }
                     if (t_day == 2)
                    {
                        _total = 30;
                    }
                    break;
                case 190:
                    if (t_day == 0)
                    {
                        _total = 30;
                    }
                    if (t_day == 1)
                    {
                        _total = 40;
                    }
                    if (t_day == 2)
                    {
                        _total = 50;
                    }
                    if (t_day == 3)
                    {
                        _total = 70;
                    }
                    break;
                case 320:
                    if (t_day == 0)
                    {
                        _total = 50;
                    }
                    if (t_day == 1)
                    {
                        _total = 60;
                    }
                    if (t_day == 2)
                    {
                        _total = 70;
                    }
                    if (t_day == 3)
                    {
                        _total = 70;
                    }
                    if (t_day == 4)
                    {
                        _total = 70;
                    }
                    break;
                case 750:
                    if (t_day == 0)
                    {
                        _total = 100;
                    }
                    if (t_day == 1)
                    {
                        _total = 110;
                    }
                    if (t_day == 2)
                    {
                        _total = 120;
                    }
                    if (t_day == 3)
                    {
                        _total = 130;
                    }
                    if (t_day == 4)
                    {
                        _total = 140;
                    }
                    if (t_day == 5)
                    {
                        _total = 150;
                    }
                    break;
                case 1890:
                    if (t_day == 0)
                    {
                        _total = 130;
                    }
                    if (t_day == 1)
                    {
                        _total = 160;
                    }
                    if (t_day == 2)
                    {
                        _total = 190;
                    }
                    if (t_day == 3)
                    {
                        _total = 220;
                    }
                    if (t_day == 4)
                    {
                        _total = 250;
                    }
                    if (t_day == 5)
                    {
                        _total = 280;
                    }
                    if (t_day == 6)
                    {
                        _total = 310;
                    }
                    if (t_day == 7)
                    {
                        _total = 350;
                    }
                    break;
                case 3800:
                    if (t_day == 0)
                    {
                        _total = 200;
                    }
                    if (t_day == 1)
                    {
                        _total = 240;
                    }
                    if (t_day == 2)
                    {
                        _total = 280;
                    }
                    if (t_day == 3)
                    {
                        _total = 320;
                    }
                    if (t_day == 4)
                    {
                        _total = 360;
                    }
                    if (t_day == 5)
                    {
                        _total = 400;
                    }
                    if (t_day == 6)
                    {
                        _total = 440;
                    }
                    if (t_day == 7)
                    {
                        _total = 480;
                    }
                    if (t_day == 8)
                    {
                        _total = 520;
                    }
                    if (t_day == 9)
                    {
                        _total = 560;
                    };
                    break;
                default:
                    break;
          }
        return _total;
    }

}
