/*
 * Builds the store catalogue from server JSON and runs each kind of purchase as a request followed
 * by a reply handler. InitIAPConfig sorts config rows into five IAP lists by a type letter. The
 * Pay methods read those entries, store the amount to show in a _temp field, and then either call
 * the server directly or hand off to SDKMananger. The matching BuyFinish handler parses the reply
 * and updates player data only when ret is "1000". Failed diamond, month-card and fund replies are
 * retried after 2 seconds, up to a per-kind counter, and fixed tables give tank prices and unlock
 * rules.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Shop manager.商店管理系统.IAP内购为unity基础
/// </summary>
public class ShopManager : MonoBehaviour {
	public delegate void DE_PayMonthCard();
	/// <summary>
	/// Set by PayMonthCard on each call and invoked by MonthCardBuyFinish on a successful reply; a
	/// later call replaces the earlier callback.
	/// </summary>
	public DE_PayMonthCard mPayMonthCard;
	public delegate void DE_PayFightFund();
	public DE_PayFightFund mPayFightFund;
	public delegate void EventListeningDiamond();
	/// <summary>
	/// Invoked after a successful diamond, month-card or fund reply, after that kind's own
	/// callback.
	/// </summary>
	public EventListeningDiamond diamondBuyFinish;

    /// <summary>
    /// Set in Awake, so it is null until a ShopManager has woken, and the last one to wake replaces
    /// any earlier one.
    /// </summary>
    private static ShopManager instance;
    /// <summary>
    /// Changed only in InitIAPConfig, and only to Yi_Dong_Ji_Di when the SDK type is MIGU;
    /// otherwise it keeps its current value.
    /// </summary>
    private IAP_CLIENT iapClient;

    /// <summary>
    /// Filled by InitIAPConfig from each row's type letter: A goes to mIAPDiamond, B to mIAPGold, C
    /// to mIAPLight, G to mMonthCard and H to mFightFund.
    /// </summary>
    public List<IAP> mIAPDiamond = new List<IAP>();
    public List<IAP> mIAPGold = new List<IAP>();
    public List<IAP> mIAPLight = new List<IAP>();
	public List<IAP> mMonthCard = new List<IAP>();
	public List<IAP> mFightFund = new List<IAP>();

    /// <summary>
    /// The Pay methods set these amounts before sending a request so the reply handlers can show
    /// them; a second purchase of the same kind before the reply overwrites the value.
    /// </summary>
    private int _tempBuyGoldCount;
    private int _tempBuyLightCount;
	/// <summary>
	/// Failure counters for the retry loops in the finish handlers; each returns to 0 on success or
	/// after its fifth failure in a row.
	/// </summary>
	private int _tempLoopMonthCardCount;
	private int _tempLoopGrowthFund;
    private int _tempBuyDiamondCount;
    private int _tempLoopDiamondCount;
    string t_orderId = string.Empty;
    /// <summary>
    /// Holds the last IAP passed to PayDiamond(IAP).
    /// </summary>
    IAP t_Dimond;

    static Dictionary<string,int> hm;

    static Dictionary<string,int> hn;

    public static ShopManager Instance {
        get {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

	public void InitIAPConfig(LitJson.JsonData p_jd){
		if(ClickSDK.sdkType == ClickSDKType.MIGU){
			iapClient = IAP_CLIENT.Yi_Dong_Ji_Di;
		}

		// Only these three lists are cleared here; G and H rows are appended to mMonthCard and
		// mFightFund, whose index 0 the month-card and fund purchases read.
		mIAPDiamond.Clear();
		mIAPGold.Clear();
		mIAPLight.Clear();

		// Expects data.iapConfData to be an array; each element needs the tankIapConf_ keys read
		// below, and type A rows also need sendNum.
		LitJson.JsonData config = p_jd["data"]["iapConfData"];
		if(ClickSDK.ADS_ACTIVE){

		}

		for(int i=0;i<config.Count;i++){

			IAP t_iap = new IAP();

			t_iap.name = config[i]["tankIapConf_name"].ToString();
			t_iap.count = (int)config[i]["tankIapConf_num"];
			t_iap.buyId = config[i]["tankIapConf_buyId"].ToString();
			t_iap.price = (int)config[i]["tankIapConf_price"];

			int t_id =(int)config[i]["tankIapConf_Id"];

			// A row whose type is none of A, B, C, G or H is built and then dropped.
			switch (config[i]["tankIapConf_type"].ToString()) {
			case "A":
				t_iap.type = IAPType.diamond;
				t_iap.currencyType = Currency.RMB;
				t_iap.freeCount = (int)config[i]["sendNum"];
				// Bonus over a base rate of 10 diamonds per price unit: price 6 with count 70
				// gives 70 - 60 = 10.
				t_iap.cmpFreeCount = t_iap.count - t_iap.price*10;
				// The icon index is the number of diamond entries already kept, so skipped rows do
				// not advance it; the sixth kept entry and any after it share the last icon.
				t_iap.icoName = GetDiamondIco(mIAPDiamond.Count);
				// The id selects the client: Normal keeps ids below 100 and Yi_Dong_Ji_Di keeps
				// ids above 100, so an id of exactly 100 goes into neither list.
				if(iapClient == IAP_CLIENT.Normal &&t_id<100){
					mIAPDiamond.Add(t_iap);
				}
				if(iapClient == IAP_CLIENT.Yi_Dong_Ji_Di &&t_id>100){
					mIAPDiamond.Add(t_iap);
				}
				break;
			case "B":
				t_iap.type = IAPType.gold;
				t_iap.currencyType = Currency.diamond;
				// Bonus over 80 gold per diamond: price 10 with count 900 gives 900 - 800 = 100.
				t_iap.freeCount = t_iap.count - t_iap.price*80;
				t_iap.icoName = GetGoldIco(mIAPGold.Count);
				mIAPGold.Add(t_iap);
				break;
			case "C":
				t_iap.type = IAPType.lighting;
				t_iap.currencyType = Currency.diamond;
				t_iap.icoName = GetLightIco();
				mIAPLight.Add(t_iap);
				break;
			case "G":
				t_iap.type = IAPType.diamond;
				t_iap.currencyType = Currency.RMB;
				t_iap.icoName = "YueKa";
				mMonthCard.Add(t_iap);
				break;
			case "H":
				t_iap.type = IAPType.diamond;
				t_iap.currencyType = Currency.RMB;
				t_iap.icoName = "JiJin";
				mFightFund.Add(t_iap);
				break;
			}

		}

	}

	/// <summary>
	/// Maps a position to one of six icon names; index 5 and above, and negative values, fall to
	/// the default.
	/// </summary>
	public string GetDiamondIco(int p_index){
		string t_icoName = string.Empty;
		switch (p_index) {
		case 0:
			t_icoName = "diamond_1";
			break;
		case 1:
			t_icoName = "diamond_2";
			break;
		case 2:
			t_icoName = "diamond_3";
			break;
		case 3:
			t_icoName = "diamond_4";
			break;
		case 4:
			t_icoName = "diamond_5";
			break;
		default:
			t_icoName = "diamond_6";
			break;
		}
		return t_icoName;
	}

	public string GetGoldIco(int p_index){
		string t_icoName = string.Empty;
		switch (p_index) {
		case 0:
			t_icoName = "Gold_1";
			break;
		case 1:
			t_icoName = "Gold_2";
			break;
		case 2:
			t_icoName = "Gold_3";
			break;
		case 3:
			t_icoName = "Gold_4";
			break;
		case 4:
			t_icoName = "Gold_5";
			break;
		default:
			t_icoName = "Gold_6";
			break;
		}
		return t_icoName;
	}

	public string GetLightIco(){
		string t_icoName = "Light";
		return t_icoName;
	}

	/// <summary>
	/// 金币购买后的服务器返值
	/// </summary>
	/// <param name="_text">Text.</param>
	private void GoldBuyFinish(string _text)
	{
		Debuger.Log ("GoldBuyFinish>>" + _text);
		LitJson.JsonData _data = LitJson.JsonMapper.ToObject<LitJson.JsonData>(_text);
		// Only ret "1000" updates diamond and gold and shows the alert; any other reply is only
		// logged above and is not retried.
		if (_data ["ret"].ToString () == "1000")
        {
            ServerData.Instance.SetDiamond(_data);
            ServerData.Instance.SetGold (_data);

			UIAlertView t_alertView = PublicUIManager.Instance.CreateAlertView();
			t_alertView.SetLabelText("购买成功");
			t_alertView.SetAbount("恭喜您！购买成功，请收好您的物品！");
			t_alertView.SetItems(new AlertItem[]{ new AlertItem("IapGold_smal", _tempBuyGoldCount,"-1")},UIAlertView.DisplayType.smallIco);
		}

    }

    public void PayGold(IAP _iap)
    {
		// The diamond balance is checked locally before any request; when it is short, the
		// lack-of-diamond panel opens instead.
		if(ServerData.Instance.database.diamondCount>=_iap.price){
			m_TalkingData.Instance.TD_GoldBuy(_iap.name + "(" + _iap.count +")");
			m_TalkingData.Instance.TD_DiamondExpend("购买"+_iap.name+"金币",1,_iap.price);
			_tempBuyGoldCount = _iap.count;
			ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyGold(_iap.buyId), GoldBuyFinish);
		}else{
			PublicUIManager.Instance.LackOfDiamond.SetActive(true);
		}
    }

	private void LightingBuyFinish(string _text){
		Debuger.Log ("LightingBuyFinish>>" + _text);
		LitJson.JsonData _data = LitJson.JsonMapper.ToObject<LitJson.JsonData>(_text);
		if (_data ["ret"].ToString () == "1000")
		{
		        ServerData.Instance.SetDiamond(_data);
		        ServerData.Instance.SetLighting (_data);

			UIAlertView t_alertView = PublicUIManager.Instance.CreateAlertView();
			t_alertView.SetLabelText("购买成功");
			t_alertView.SetAbount("恭喜您！购买成功，请收好您的物品！");
			t_alertView.SetItems(new AlertItem[]{ new AlertItem("resources_lightning", _tempBuyLightCount,"-1")},UIAlertView.DisplayType.smallIco);
		}
	}

	public void PayLighting(IAP p_iap){
		// The total after buying must stay below 300: holding 290 and buying 10 gives 300, so the
		// cap panel opens and nothing is bought.
		if(ServerData.Instance.database.lightingCount+p_iap.count<300){
			if(ServerData.Instance.database.diamondCount>=p_iap.price){
				m_TalkingData.Instance.TD_LightingBuy(p_iap.name + "(" + p_iap.count +")");
				m_TalkingData.Instance.TD_DiamondExpend("购买闪电",1,p_iap.price);
				_tempBuyLightCount = p_iap.count;
				ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyLighting(p_iap.buyId),LightingBuyFinish);
			}else{
				PublicUIManager.Instance.LackOfDiamond.SetActive(true);
			}
		}else{
			MenuSceneUIManager.Instance.lightShangXian.SetActive(true);
		}
	}

	public void PayMonthCard(DE_PayMonthCard p_func){
		mPayMonthCard = p_func;
		m_TalkingData.Instance.TD_buyMonthCard(true);
		// Test sends the purchase straight to the server with fixed arguments; every other
		// channel, listed or not, goes through SDKMananger with the first month-card entry, so
		// mMonthCard needs at least one entry.
		switch (IDDataMananger.mChannel) {
		case ChannelType.Test:
			ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyMonthCard(mMonthCard[0].buyId,"121212","110"), MonthCardBuyFinish);
			break;
		case ChannelType.AiBei:
        case ChannelType.XiaoMi:
        case ChannelType.PPHelper:
        case ChannelType.BaiDu91:
        case ChannelType.Itools:
        case ChannelType.KuaiYong:
        case ChannelType.AiSi:
        case ChannelType.TongBuTui:
        case ChannelType.XYHelper:
        case ChannelType.IApple:
			SDKMananger.Instance.sdkBuyMonthCard(mMonthCard[0]);
			break;
		default:
			SDKMananger.Instance.sdkBuyMonthCard(mMonthCard[0]);
			break;
		}

	}

	/// <summary>
	/// Server reply for a month-card purchase; on success it refreshes VIP, month-card,
	/// first-charge, diamond, purchase-count, role, gold-level and activity data from the same
	/// reply before the prompt and callbacks.
	/// </summary>
	public void MonthCardBuyFinish(string p_text){
		Debuger.Log ("MonthCardBuyFinish<<"+p_text);
		LitJson.JsonData _data = LitJson.JsonMapper.ToObject<LitJson.JsonData>(p_text);
		if (_data ["ret"].ToString () == "1000") {
			m_TalkingData.Instance.TD_buyMonthCard(false);
			UserData.Instance.mVIPInfo.Init(_data);
			UserData.Instance.InitMonthCard (_data);
			UserData.Instance.mShouChouData.Init(_data);
			ServerData.Instance.SetDiamond(_data);
			God.Instance.buyGoldTimes.setInfo (_data);
			God.Instance.buyLightTimes.setInfo (_data);
			SystemRole.Instance.InitData(_data);
			ServerData.Instance.SetGoldLevelTimes(_data);
			ActiveSystem.Instance.SetActiveInfo_JingJi_Fin (_data);

			UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.BuyMonthCard);

			if(mPayMonthCard!=null){
				mPayMonthCard();
			}

			if(diamondBuyFinish!=null){
				diamondBuyFinish();
			}

			_tempLoopMonthCardCount = 0;
		}else{
			// Counts failures in a row: failures one to four each schedule a retry, and the fifth
			// resets the counter and stops, so at most four retries follow a first failure.
			_tempLoopMonthCardCount++;
			if(_tempLoopMonthCardCount>=5){
				_tempLoopMonthCardCount = 0;
			}else{
				M_UIInputBan.Instance.OpenAni();
				// Invoke finds the method by its name string, so renaming
				// InvokeLoopCallBuyMonthCard silently stops the retry.
				Invoke("InvokeLoopCallBuyMonthCard",2);
			}
		}
	}

	public void PayFightFund(DE_PayFightFund p_func){
		// The purchase proceeds only when UnlockGongNeng reports the FightFund feature as open;
		// otherwise the callback is not stored and nothing is sent.
		if(UserData.Instance.UnlockGongNeng(GongNengType.FightFund,true)){
			m_TalkingData.Instance.TD_buyGrowthFund(true);
			mPayFightFund = p_func;
			switch (IDDataMananger.mChannel) {
			case ChannelType.Test:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyFightFund("121212","110"),FightFundBuyFinish);
				break;
			case ChannelType.AiBei:
            case ChannelType.XiaoMi:
            case ChannelType.PPHelper:
            case ChannelType.BaiDu91:
            case ChannelType.Itools:
            case ChannelType.KuaiYong:
            case ChannelType.AiSi:
            case ChannelType.TongBuTui:
            case ChannelType.XYHelper:
            case ChannelType.IApple:
				// Both the listed channels and the default use the first fund entry, so mFightFund
				// needs at least one entry.
				SDKMananger.Instance.sdkBuyGrowthFund(mFightFund[0]);
				break;
			default:
				SDKMananger.Instance.sdkBuyGrowthFund(mFightFund[0]);
				break;
			}
		}
	}

	public void FightFundBuyFinish(string p_text){
		Debuger.Log ("FightFundBuyFinish<<"+p_text);
		LitJson.JsonData _data = LitJson.JsonMapper.ToObject<LitJson.JsonData>(p_text);
		// Same reply handling as MonthCardBuyFinish, with fund data in place of month-card data
		// and the fund callback and prompt.
		if (_data ["ret"].ToString () == "1000") {
			m_TalkingData.Instance.TD_buyGrowthFund(false);
			UserData.Instance.mFightFund.Init(_data);
			UserData.Instance.mShouChouData.Init(_data);
			ServerData.Instance.SetDiamond(_data);
			UserData.Instance.mVIPInfo.Init(_data);
			God.Instance.buyGoldTimes.setInfo (_data);
			God.Instance.buyLightTimes.setInfo (_data);
			SystemRole.Instance.InitData(_data);
			ServerData.Instance.SetGoldLevelTimes(_data);
			ActiveSystem.Instance.SetActiveInfo_JingJi_Fin (_data);

			UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.BuyFightFund);

			if(mPayFightFund!=null){
				mPayFightFund();
			}

			if(diamondBuyFinish!=null){
				diamondBuyFinish();
			}

			_tempLoopGrowthFund = 0;
		}else{
			_tempLoopGrowthFund++;
			if(_tempLoopGrowthFund>=5){
				_tempLoopGrowthFund = 0;
			}else{
				M_UIInputBan.Instance.OpenAni();
				// The name string must match InvokeLoopCallBuyGrowthFUnd exactly, including its
				// casing.
				Invoke("InvokeLoopCallBuyGrowthFUnd",2);
			}
		}
	}

    /// <summary>
    /// 钻石支付成功后的服务器返值
    /// </summary>
    /// <param name="_text">Text.</param>
    public void DiamondBuyFinish(string _text)
    {
        Debuger.Log("DiamondBuyFinish>>" + _text);
        LitJson.JsonData _data = LitJson.JsonMapper.ToObject<LitJson.JsonData>(_text);
        if (_data["ret"].ToString() == "1000")
        {
            m_TalkingData.Instance.TD_SetChargeSuccess();
			ServerData.Instance.SetDiamond (_data);
			UserData.Instance.mShouChouData.Init(_data);
			UserData.Instance.mVIPInfo.Init(_data);
			UIAlertView t_alertView = PublicUIManager.Instance.CreateAlertView();
			t_alertView.SetLabelText("购买成功");
			t_alertView.SetAbount("恭喜您！购买成功，请收好您的物品！");
			t_alertView.SetItems(new AlertItem[]{ new AlertItem("IapDiamond_smal", _tempBuyDiamondCount,"-1")},UIAlertView.DisplayType.smallIco);
			if(diamondBuyFinish!=null){
				diamondBuyFinish();
			}
			_tempLoopDiamondCount = 0;
        }
		else
        {
            _tempLoopDiamondCount++;
            if (_tempLoopDiamondCount>= 5)
            {
				_tempLoopDiamondCount = 0;
            }
            else
            {
				M_UIInputBan.Instance.OpenAni ();
                Invoke("InvokeLoopCallBuyDiamond", 2f);
            }
        }
    }

    /// <summary>
    /// Runs 2 seconds after a failed diamond reply: it closes the input block the handler opened
    /// and asks SDKMananger to repeat its purchase-finished callback.
    /// </summary>
    public void InvokeLoopCallBuyDiamond()
    {
        M_UIInputBan.Instance.Close();
        SDKMananger.Instance.sdkBuyDiamondFinishedCallBack();
    }

	public void InvokeLoopCallBuyMonthCard()
	{
		M_UIInputBan.Instance.Close();
		SDKMananger.Instance.sdkBuyMonthCardFinishedCallBack();
	}

	public void InvokeLoopCallBuyGrowthFUnd()
	{
		M_UIInputBan.Instance.Close();
		SDKMananger.Instance.sdkBuyGrowthFundFinishedCallBack();
	}
    /// <summary>
    /// 支付钻石
    /// </summary>
    /// <param name="_iap">_iap表示购买ID</param>
    public void PayDiamond(string _iap)
    {
		IAP _realIAP = null;
		// Searches the singleton's list rather than this object's; with duplicate buyIds the last
		// match wins.
		for(int i=0;i<Instance.mIAPDiamond.Count;i++){
			if(_iap == Instance.mIAPDiamond[i].buyId){
				_realIAP = Instance.mIAPDiamond[i];
			}
		}

		bool _isBuy=false;
		// A buyId found in the first-charge sendList gets only the base count, without the bonus.
		for(int i=0;i<UserData.Instance.mShouChouData.sendList.Count;i++){
			if(_iap == UserData.Instance.mShouChouData.sendList[i]){
				_isBuy = true;
				break;
			}
		}

		if(_isBuy){
			_tempBuyDiamondCount = _realIAP.count;
		}else{
			// Example: count 60 and freeCount 6 give 66 when the id is not in sendList.
			_tempBuyDiamondCount = _realIAP.count + _realIAP.freeCount;
		}
		// This overload always goes straight to the server, whatever the channel.
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyDiamond(_iap),DiamondBuyFinish);
    }

    /// <summary>
    /// 支付钻石
    /// </summary>
    /// <param name="_iap">_iap表示常规iap支付</param>
    public void PayDiamond(IAP _iap)
    {
		t_Dimond  = _iap;
		bool _isBuy=false;
		for(int i=0;i<UserData.Instance.mShouChouData.sendList.Count;i++){
			if(_iap.buyId == UserData.Instance.mShouChouData.sendList[i]){
				_isBuy = true;
				break;
			}
		}
		if(_isBuy){
			_tempBuyDiamondCount = _iap.count;
		}else{
			_tempBuyDiamondCount = _iap.count + _iap.freeCount;
		}
		m_TalkingData.Instance.TD_SetChargeRequest (_iap.name, _iap.price, _iap.count);
        m_TalkingData.Instance.TD_DiamondBuy(_iap.name + "(" + _iap.count + ")");

		// Only Test and the listed channels start a purchase; for any other channel the method
		// ends after setting the display count and making the TD_ calls.
		switch (IDDataMananger.mChannel) {
		case ChannelType.Test:
			ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyDiamond(_iap.buyId),DiamondBuyFinish);
			break;
		case ChannelType.AiBei:
        case ChannelType.XiaoMi:
        case ChannelType.PPHelper:
        case ChannelType.BaiDu91:
        case ChannelType.Itools:
        case ChannelType.KuaiYong:
        case ChannelType.AiSi:
        case ChannelType.TongBuTui:
        case ChannelType.XYHelper:
        case ChannelType.IApple:
			SDKMananger.Instance.sdkBuyDiamond(_iap);
			break;
		}
			
    }

		public void PayById(string pid){

		}
		
		/// <summary>
		/// Logs whether a payment succeeded; a success also switches on the product id.
		/// </summary>
		void PayFunc( string pid , bool isSuccess ){
			
			if( isSuccess){
				Debug.Log ( "===PayFunc=== : Pay Success" );

				switch( pid ){
				case "gotc006" :
					break;
				case "gotc018":
					break;
				case "gotc030":
					break;
				case "gotc068":
					break;
				case "gotc168":
					break;
				case "gotc328":
					break;
					
				}
			}else{
				Debug.Log ( "===PayFunc=== : Pay Failed" );
			}
		}


	/// <summary>
	/// 获得坦克解锁购买价格
	/// </summary>
	/// <returns>The tank open condition.</returns>
	public TankOpenCondition PriceOfOpenTank(TankKind p_tank){
		// Returns a fixed unlock price per tank as currency type, amount and label; tanks not
		// listed return null, so callers must check for it.
		TankOpenCondition t_condition;
		switch (p_tank) {
		case TankKind.ShengHuaZZ:
			t_condition = new TankOpenCondition(PriceType.Gold,120000,string.Empty);
			break;
		case TankKind.HuanYingJG:
			t_condition = new TankOpenCondition(PriceType.Diamond,3900,string.Empty);
			break;
		case TankKind.JiDongZS:
			t_condition = new TankOpenCondition(PriceType.Gold,840000,string.Empty);
			break;
		case TankKind.HunDunFY:
			t_condition = new TankOpenCondition(PriceType.Gold,1680000,string.Empty);
			break;
		case TankKind.GangTieYX:
			t_condition = new TankOpenCondition(PriceType.Diamond,7200,string.Empty);
			break;
		case TankKind.HeJinDT:
			t_condition = new TankOpenCondition(PriceType.Gold,120000,string.Empty);
			break;
		case TankKind.HunDunZZ:
			// This tank has no price; by default its label marks it as a first-charge gift, and if
			// that purchase was made and the tank's level is still 0 or less, the label changes to
			// a claim prompt.
			t_condition = new TankOpenCondition(PriceType.Null,0,"首充赠送");
			if(UserData.Instance.mShouChouData.isBuy){
				Tank t_hundunzz = God.Instance.tankM.GetTankInfo(TankKind.HunDunZZ);
				if(t_hundunzz.curLv<=0){
					t_condition = new TankOpenCondition(PriceType.Null,0,"点击领取");
				}
			}
			// When the first-charge activity entry is missing, the label is blanked, overriding
			// both earlier choices.
			if(ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShouChongSongLi)==null){
				t_condition = new TankOpenCondition(PriceType.Null,0,string.Empty);
			}
			break;
		default:
			t_condition = null;
			break;
		}
		return t_condition;


	}

	/// <summary>
	/// 获得坦克解锁条件
	/// </summary>
	/// <returns>The tank un lock condition.</returns>
	/// <param name="p_tank">坦克类型</param>
	public TankUnLockCondition UnLockTankBuy(TankKind p_tank){
		// Returns the requirement a tank must meet before it can be bought: the kind of goal, its
		// threshold and a message; tanks not listed return null.
		TankUnLockCondition t_condition;
		switch (p_tank) {
		case TankKind.HuanYingJG:
			// The message wraps the threshold in the colour from GetColorValue("lv"), and [ffffff]
			// switches the text back to white.
			t_condition = new TankUnLockCondition(UnLockType.LevelStar,200,"关卡模式收集"+Global.Instance.GetColorValue("lv")+"200[ffffff]颗星，可以解锁购买！");
			break;
		case TankKind.JiDongZS:
			t_condition = new TankUnLockCondition(UnLockType.Fighting,10000,"战力达到"+Global.Instance.GetColorValue("lv")+"10000[ffffff]，可以解锁购买！");
			break;
		case TankKind.HunDunFY:
			t_condition = new TankUnLockCondition(UnLockType.Fighting,26000,"战力达到"+Global.Instance.GetColorValue("lv")+"26000[ffffff]，可以解锁购买！");
			break;
		case TankKind.GangTieYX:
			t_condition = new TankUnLockCondition(UnLockType.LevelStar,300,"关卡模式收集"+Global.Instance.GetColorValue("lv")+"300[ffffff]颗星，可以解锁购买！");
			break;
		case TankKind.HeJinDT:
			t_condition = new TankUnLockCondition(UnLockType.Elite,20,"通过精英第"+Global.Instance.GetColorValue("lv")+"20[ffffff]关，可以解锁购买！");
			break;
		case TankKind.HunDunZZ:
			t_condition = new TankUnLockCondition(UnLockType.ShouChong,1,"首冲任意钻石包，立即激活混沌蜘蛛！");
			break;
		case TankKind.ShengHuaZZ:
			t_condition = new TankUnLockCondition(UnLockType.Null,1,"活动中心完成任务可免费开启！");
			break;
		default:
			t_condition = null;
			break;
		}
		return t_condition;
	}
}

/// <summary>
/// Tank open condition.坦克购买条件类
/// </summary>
public class TankOpenCondition{

	/// <summary>
	/// The kind of price, with count as the amount in that currency (0 when type is Null) and
	/// abount as a display label, empty when none applies.
	/// </summary>
	public PriceType type;
	public int count;
	public string abount;

	public TankOpenCondition(PriceType p_type,int p_count,string p_abount){
		type = p_type;
		count = p_count;
		abount = p_abount;
	}
}

/// <summary>
/// Tank un lock condition.坦克解锁条件类
/// </summary>
public class TankUnLockCondition{
	/// <summary>
	/// The unlock goal kind, with count as its threshold (stars, power, stage number or 1) and
	/// abount as the message shown to the player.
	/// </summary>
	public UnLockType type;
	public int count;
	public string abount;

	public TankUnLockCondition(UnLockType p_type,int p_count,string p_abount){
		type = p_type;
		count = p_count;
		abount = p_abount;
	}
}
