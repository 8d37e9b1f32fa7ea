/*
 * Builds the first-charge diamond-return activity screen. Awake looks up the activity info, loads
 * the banner, and fills a scroll grid with one reward row per day, or with a single promotional
 * row when the user's first-charge count is zero. Per-day amounts come from
 * ShouChongActive_DiamondCount, a table keyed by mShouChouData.count and a zero-based day index.
 * Each day row's button sends a claim request through ServerManager, and the response handler
 * updates diamonds and mShouChouData before showing an alert with the amount. The back button
 * destroys this screen and reopens the activity center.
 */
using System;
using UnityEngine;
using LitJson;


/// <summary>
/// 描    述：首充钻石返还
/// </summary>
public class UIActive_ShouChongFanZuan_TE : MonoBehaviourBase {

	/// <summary>
	/// Awake sets this to the first live instance. A later copy destroys its own GameObject, and
	/// this reference keeps pointing at the first.
	/// </summary>
	private static UIActive_ShouChongFanZuan_TE instance;

	public UIActive_ShouChongFanZuan_TE(){}
	public static  UIActive_ShouChongFanZuan_TE Instance{
		get{ return instance; }
	}

	private GameObject bt_back;
	private UIScrollView parentScroll;

	private UITexture banner;
	/// <summary>
	/// Awake sizes these label arrays and bts to the row count it chooses, so index i always refers
	/// to the i-th row added to the grid.
	/// </summary>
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
	/// Activity record for ShouChongFanZuan. Its banner path feeds the banner texture, and its
	/// index and id form the gift claim request.
	/// </summary>
	private ActiveSystem.ActiveItemInfo activeInfo;
	private void Awake(){
		if (instance != null && instance != this) {
			GameObject.Destroy (this.gameObject);
		}else{
			instance = this;
		}
		
		activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShouChongFanZuan);
		
		bt_back = base.transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		parentScroll = base.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		banner = base.transform.FindChild("Banner").GetComponent<UITexture>();
		// The banner loads in a coroutine, so the texture can appear after Awake has returned.
		StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));
        // The grid is the scroll view's first child. Rows added below become its children and are
        // then looked up by index, which relies on them being its first children.
        Transform tempGrid = this.parentScroll.transform.GetChild(0);

        // A positive first-charge count switches to the per-day layout. Zero or less shows the
        // single promo row.
        if (UserData.Instance.mShouChouData.count >0)
        {
            // ActiveSystem supplies the row count. If it exceeds the days listed for the current
            // count, the extra rows show "x0".
            int day = ActiveSystem.Instance.ShouChongActive_Day();
            for (int i = 0; i < day; i++)
            {
                NGUITools.AddChild(this.parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_D"));
            }
            this.titles = new UILabel[day];
            this.abounts = new UILabel[day];
            this.rewardCounts = new UILabel[day];
            this.bts = new GameObject[day];
            for (int i = 0; i < day; i++)
            {
                this.titles[i] = tempGrid.GetChild(i).FindChild("title").GetComponent<UILabel>();
                this.abounts[i] = tempGrid.GetChild(i).FindChild("content").GetComponent<UILabel>();
                this.rewardCounts[i] = tempGrid.GetChild(i).FindChild("count01").GetComponent<UILabel>();
                this.bts[i] = tempGrid.GetChild(i).FindChild("btView").gameObject;
            }
            for (int i = 0; i < day; i++)
            {
                titles[i].text = "首充赠送钻石返还第" + (i + 1) + "天";
                abounts[i].text = "首充赠送部分的钻石需要您每天来领取哦！";
                // t_day is zero-based. With count 1800, row 0 shows "x140" and row 7 shows "x220".
                rewardCounts[i].text = "x" + ShouChongActive_DiamondCount(i);

                // Every row's button gets the claim handler. The visibility and styling below
                // decide which buttons the user actually sees in each state.
                UIEventListener.Get(this.bts[i]).onClick = this.BT_LingQuCallback;
                // Both timestamps go through ServerManager.GetServerDate and are compared by
                // calendar date only, so the time of day is ignored.
                DateTime serverTime = ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime);
                DateTime userTime = ServerManager.GetServerDate(UserData.Instance.mShouChouData.getDate);
                // Different dates mean the stored claim date is another day. Example with
                // mShouChouData.day = 2: rows 0 and 1 get the YiLingQu style, row 2 gets the
                // YiWanCheng style, and rows 3 and up are hidden.
                if (serverTime.Date != userTime.Date)
                {
                    if (i > UserData.Instance.mShouChouData.day)
                    {
                        this.bts[i].gameObject.SetActive(false);
                    }
                    else if (i == UserData.Instance.mShouChouData.day)
                    {
                        ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[i]);
                    }
                    else
                    {
                        ActiveSystem.Instance.SetBT_ActiveYiLingQu(this.bts[i]);
                    }
                }
                else
                {
                    // Same date, example with day = 2: rows 0 and 1 get the YiLingQu style and
                    // every later row is hidden, so no row gets the YiWanCheng style.
                    if (i >= UserData.Instance.mShouChouData.day)
                    {
                        this.bts[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        ActiveSystem.Instance.SetBT_ActiveYiLingQu(this.bts[i]);
                    }
                }
            }
        }
        else {
            // The count is fixed at one row. The loops mirror the per-day branch so the same
            // arrays and child-index lookups are reused.
            int day = 1;
            for (int i = 0; i < day; i++)
            {
                NGUITools.AddChild(this.parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_D"));
            }
            this.titles = new UILabel[day];
            this.abounts = new UILabel[day];
            this.rewardCounts = new UILabel[day];
            this.bts = new GameObject[day];
            for (int i = 0; i < day; i++)
            {
                this.titles[i] = tempGrid.GetChild(i).FindChild("title").GetComponent<UILabel>();
                this.abounts[i] = tempGrid.GetChild(i).FindChild("content").GetComponent<UILabel>();
                this.rewardCounts[i] = tempGrid.GetChild(i).FindChild("count01").GetComponent<UILabel>();
                this.bts[i] = tempGrid.GetChild(i).FindChild("btView").gameObject;
            }
            titles[0].text = "钻石双倍返还，充的越多赠的越多！";
            abounts[0].text = "首充任意条目的钻石包，都会获得双倍返钻的机会，月卡和基金不包括在内哦！";
            rewardCounts[0].text = "2x";
            // The promo row hides its button, so no claim request can start from it.
            this.bts[0].SetActive(false);
        }
		
		
		
		// This runs after all rows are added, so the scroll view positions itself against the
		// filled grid.
		this.parentScroll.ResetPosition();

		UIEventListener.Get(this.bt_back).onClick = this.BT_ExitCallback;
	}
    /// <summary>
    /// The button is restyled right after the request is sent, before any response arrives, so its
    /// look changes whatever the server answers.
    /// </summary>
    void BT_LingQuCallback(GameObject p_bt) {
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetActiveGift(activeInfo.index, activeInfo.id),
            new ServerManager.EventHandlerServerFinish(this.FHTTP_GetGift));
        ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
    }
    /// <summary>
    /// Handles the claim response. Nothing happens unless the "ret" field equals "1000".
    /// </summary>
    void FHTTP_GetGift(string p_text) {
        Debuger.Log(p_text);
        JsonData jd = JsonMapper.ToObject(p_text);
        if (jd["ret"].ToString() == "1000")
        {
            // The analytics amount reads mShouChouData.day before Init(jd) below, while the alert
            // reads it after Init. Both use day - 1, but of values read at different times.
            // Example: count 750 and day 3 gives ShouChongActive_DiamondCount(2) = 90.
            m_TalkingData.Instance.TD_productDiamond("首冲返回钻石", ShouChongActive_DiamondCount(UserData.Instance.mShouChouData.day - 1));
            // The diamond balance and the first-charge data are both refreshed from the same
            // response object.
            ServerData.Instance.SetDiamond(jd);
            UserData.Instance.mShouChouData.Init(jd);
            UIAlertView uiAlertView = PublicUIManager.Instance.CreateAlertView();
            uiAlertView.SetLabelText("完成系统活动");
            uiAlertView.SetAbount("恭喜您！您已完成系统活动！\n请收好您的奖品！");
            // There is exactly one alert item. The loop runs once and passes "-1" as the item id.
            AlertItem[] alertItems = new AlertItem[1];
            for (int m = 0; m < alertItems.Length; m++)
            {
                string iconName = ServerData.Instance.GetItemIconName("ME002");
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
		// The screen is destroyed before the activity center is created, and that center is always
		// initialized with true.
		UIMananger.Instance.DestroyUI(this.gameObject);
		UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init (true);
	}

	/// <summary>
	/// 购买回调
	/// </summary>
	private void BT_BuyCallback(GameObject p_bt){
		// With a positive count, the button is restyled first and then the IAP claim request is
		// sent. Its result arrives in OnShouChongLingQuFinish.
		if (UserData.Instance.mShouChouData.count > 0) {
			ActiveSystem.Instance.SetBT_ActiveYiLingQu (p_bt);
			ServerManager.Instance.HTTP_ConnectionServer (
				ServerManager.Port_IAPGetBuyShouChou (),
				new ServerManager.EventHandlerServerFinish (OnShouChongLingQuFinish));

		} else {
			//购买钻石
			Destroy (this.gameObject);
			// Otherwise the screen is destroyed, the main GUI is re-enabled and the shop opens on
			// its diamond page.
			MenuSceneUIManager.Instance.mainGUI.SetActive (true);
			UIShop.Instance.SetShow (UIShop.IAPType.diamond);

		}
	}

	/// <summary>
	/// This callback only logs the warehouse refresh result.
	/// </summary>
	private void OnRefreshWarehouseFinish(string _text){
		Debuger.Log ("OnRefreshWarehouseFinish>>" + _text);
	}
	
	/// <summary>
	/// Handles the IAP claim response. Only ret "1000" refreshes the warehouse and shows the reward
	/// alert.
	/// </summary>
	private void OnShouChongLingQuFinish(string _text){
		Debuger.Log ("OnShouChongLingQuFinish>>" + _text);

		JsonData jd = JsonMapper.ToObject (_text);

		if (jd ["ret"].ToString() == "1000") {
			// The warehouse refresh is asynchronous, and the alert below is built without waiting
			// for it.
			ServerData.Instance.SetWarehouseList (
				new ServerManager.EventHandlerServerFinish (OnRefreshWarehouseFinish));
			
			UIAlertView uiAlertView = PublicUIManager.Instance.CreateAlertView ();
			uiAlertView.SetLabelText ("完成系统活动");
			uiAlertView.SetAbount ("恭喜您！您已完成系统活动！\n请收好您的奖品！");
			
			// The alert gets one item per activity award entry, using each entry's attachType for
			// the icon and id and its attachCount for the amount. An empty award list gives an
			// empty item list.
			int itemsCount = activeInfo.award.Count;
			AlertItem[] alertItems = new AlertItem[itemsCount];
			for(int i = 0; i < itemsCount; i++){
				Debuger.Log("邮件物品ID>>" + activeInfo.award[i]["attachType"].ToString());
				string iconName =ServerData.Instance.GetItemIconName(activeInfo.award[i]["attachType"].ToString());
				alertItems[i] = new AlertItem(iconName, (int)activeInfo.award[i]["attachCount"], activeInfo.award[i]["attachType"].ToString());
				
			}
			uiAlertView.SetItems (alertItems, UIAlertView.DisplayType.smallIco);

            // Confirming the alert calls Prompt_CaiLiao.
            uiAlertView.SetEnterDelegate(this.Prompt_CaiLiao);
        }
	}

	/// <summary>
	/// Ignores p_text and sets the HunDunZZ tank to level 1.
	/// </summary>
	private void Prompt_CaiLiao(string p_text){
		ServerData.Instance.SetTankLevel (TankKind.HunDunZZ, 1);
	}

#endregion

	/// <summary>
	/// Returns the diamonds for one zero-based day from a table chosen by mShouChouData.count. The
	/// listed days per count are: 60 has 3, 320 has 5, 750 has 6, 1800 has 8, 3800 has 10 and 8000
	/// has 15. Any other count, or a day outside the listed range, returns 0. Example: count 320
	/// with day 3 returns 60.
	/// </summary>
	private int ShouChongActive_DiamondCount(int t_day)
    {

        int _total = 0;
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
            case 320:
                if (t_day == 0)
                {
                    _total = 40;
                }
                if (t_day == 1)
                {
                    _total = 50;
                }
                if (t_day == 2)
                {
                    _total = 60;
                }
                if (t_day == 3)
                {
                    _total = 60;
                }
                if (t_day == 4)
                {
                    _total = 70;
                }
                break;
            case 750:
                if (t_day == 0)
                {
                    _total = 70;
                }
                if (t_day == 1)
                {
                    _total = 80;
                }
                if (t_day == 2)
                {
                    _total = 90;
                }
                if (t_day == 3)
                {
                    _total = 110;
                }
                if (t_day == 4)
                {
                    _total = 120;
                }
                if (t_day == 5)
                {
                    _total = 140;
                }
                break;
            case 1800:
                if (t_day == 0)
                {
                    _total = 140;
                }
                if (t_day == 1)
                {
                    _total = 160;
                }
                if (t_day == 2)
                {
                    _total = 170;
                }
                if (t_day == 3)
                {
                    _total = 180;
                }
                if (t_day == 4)
                {
                    _total = 190;
                }
                if (t_day == 5)
                {
                    _total = 200;
                }
                if (t_day == 6)
                {
                    _total = 210;
                }
                if (t_day == 7)
                {
                    _total = 220;
                }
                break;
            case 3800:
                if (t_day == 0)
                {
                    _total = 180;
                }
                if (t_day == 1)
                {
                    _total = 200;
                }
                if (t_day == 2)
                {
                    _total = 220;
                }
                if (t_day == 3)
                {
                    _total = 240;
                }
                if (t_day == 4)
                {
                    _total = 260;
                }
                if (t_day == 5)
                {
                    _total = 280;
                }
                if (t_day == 6)
                {
                    _total = 300;
                }
                if (t_day == 7)
                {
                    _total = 330;
                }
                if (t_day == 8)
                {
                    _total = 360;
                }
                if (t_day == 9)
                {
                    _total = 390;
                };
                break;
            case 8000:
                if (t_day == 0)
                {
                    _total = 260;
                }
                if (t_day == 1)
                {
                    _total = 270;
                }
                if (t_day == 2)
                {
                    _total = 280;
                }
                if (t_day == 3)
                {
                    _total = 290;
                }
                if (t_day == 4)
                {
                    _total = 300;
                }
                if (t_day == 5)
                {
                    _total = 310;
                }
                if (t_day == 6)
                {
                    _total = 320;
                }
                if (t_day == 7)
                {
                    _total = 330;
                }
                if (t_day == 8)
                {
                    _total = 340;
                }
                if (t_day == 9)
                {
                    _total = 350;
                }
                if (t_day == 10)
                {
                    _total = 360;
                }
                if (t_day == 11)
                {
                    _total = 370;
                }
                if (t_day == 12)
                {
                    _total = 380;
                }
                if (t_day == 13)
                {
                    _total = 390;
                }
                if (t_day == 14)
                {
                    _total = 410;
                };
                break;
            default:
                break;
        }
        return _total;
    }
	
}
