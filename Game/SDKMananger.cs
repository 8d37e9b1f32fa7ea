/*
 * Runs login and in-app purchase flows, picking each branch by IDDataMananger.mChannel. Login asks
 * the Android activity to start a login; uid and session id arrive through two callbacks, and once
 * both are set a verification request goes to the game server, whose reply either logs in through
 * UILogin or shows the reset-login UI. A purchase stores its IAP data and two delegates, requests
 * an order id, passes that id to the payment call, and on a successful sdkPayResult sends the
 * order to the server so ShopManager can finish it. These fields are shared, so one login and one
 * purchase are tracked at a time.
 */
using UnityEngine;
using LitJson;

public class SDKMananger : MonoBehaviour
{
    /// <summary>
    /// Receives the IAP data once the server has returned an order id; the second delegate runs
    /// after payment succeeds.
    /// </summary>
    public delegate void EventHandlerGetCpOrderCallBack(IAP iapInfo);
    public delegate void EventHandlerPayFinishedCallBack();

    /// <summary>
    /// Set only in Awake, so Instance is null until an SDKMananger component has woken, and with
    /// several components the last Awake wins.
    /// </summary>
    private static SDKMananger instance;
    /// <summary>
    /// _iapInfo and the two callbacks hold the purchase in progress; a new sdkBuy call overwrites
    /// all three, replacing any earlier purchase still waiting.
    /// </summary>
    private IAP _iapInfo;
    private EventHandlerGetCpOrderCallBack _getCpOrderIdCallBack;
    private EventHandlerPayFinishedCallBack _payFinishedCallBack;



    public static SDKMananger Instance
    {
        get
        {
            return instance;
        }
    }


    void Awake()
    {

        SDKMananger.instance = this;

    }




    /// <summary>
    /// uid and sessionId are filled by the login callbacks below; _cpOrderId is set by
    /// getCpOrderIdCallBack and cleared when payment fails.
    /// </summary>
    private string uid = string.Empty;
    private string sessionId = string.Empty;
    private string _cpOrderId = string.Empty;

    public void RegisterXinGe(string p_id)
	{
	}

	public void HideToolBar()
	{
		
	}

	public void ShowToolBar()
	{
	}

	public bool LoginUI()
	{
		bool _bol = false;

		return _bol;
	}

	public void Login()
	{
        // Clearing both values first stops a previous login's uid or session id from satisfying
        // the check in LoginVerify.
        uid = string.Empty;
        sessionId = string.Empty;

        // Only the first case starts a native login; the other listed channel and any unlisted
        // channel do nothing here.
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:

                // Both Java references sit in using blocks so they are disposed once the
                // activity's Login method has been called.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("Login");
                    }
                }

                break;
            case ChannelType.PPHelper:

                break;
        }
    }

	public void LoginOut()
	{
	}
	
	/// <summary>
	/// 登录验证
	/// </summary>
	public void LoginVerify(string p_uid, string p_sessionId)
	{
        // Verification runs only in the first case; all other channels return without a request.
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:
                // Tests the stored fields, not the parameters, so the request goes out only when
                // both the uid and the session id callbacks have delivered a value, whichever
                // arrives second.
                if (uid == string.Empty || sessionId == string.Empty)
                    return;
                // The server's reply is handed to FHttpVerify.
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyXiaoMi(p_uid, p_sessionId), FHttpVerify);
                break;
            case ChannelType.PPHelper:
 
                break;
        }
    }

    /// <summary>
    /// Parses the login-verification reply and either continues to the channel's verify step or
    /// shows the reset-login UI.
    /// </summary>
    void FHttpVerify(string p_text)
    {
        Debuger.Log("FHttpVerify<<" + p_text);
        JsonData jd = JsonMapper.ToObject(p_text);
        // "1000" is the server's success code; any other value opens the reset-login UI.
        if (jd["ret"].ToString() == "1000")
        {
            // winId is the errcode the next step expects in the reply's data object; a mismatch
            // there also shows the reset-login UI.
            string winId = string.Empty;
            switch (IDDataMananger.mChannel)
            {
                case ChannelType.XiaoMi:
                    winId = "200";
                    XiaoMiLoginVerify(jd, winId);
                    break;
                case ChannelType.PPHelper:

                    break;
            }
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// Compares data.errcode in the reply with t_winId and, on a match, logs in with the stored
    /// uid.
    /// </summary>
    void XiaoMiLoginVerify(JsonData t_jd, string t_winId)
    {
        if (t_jd["data"]["errcode"].ToString() == t_winId)
        {
            // The login name is "XM" followed by the uid, so uid "123" becomes "XM123".
            string str = "XM" + uid;
            UILogin.Instance.SDKLogin(str);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }

    }

    /// <summary>
    /// Each of the two callbacks stores its part and calls LoginVerify, so the request fires after
    /// both parts have arrived.
    /// </summary>
    void LoginFinish_GetUid(string p_info)
	{
        uid = p_info;

        LoginVerify(uid, sessionId);
	}

	void LoginFinish_GetSessionId(string p_info)
	{
        sessionId = p_info;

        LoginVerify(uid, sessionId);
	}

	/// <summary>
	/// Any login error code leads to the same reset-login UI; the code itself is not inspected.
	/// </summary>
	void LoginFinish_Error(string p_errorCode)
	{
        MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
	}

    /// <summary>
    /// Stores the item and the diamond-specific callbacks, then requests an order id; the payment
    /// starts only from getCpOrderIdCallBack once that id arrives.
    /// </summary>
    public void sdkBuyDiamond(IAP iapInfo)
    {
        _iapInfo = iapInfo;
        _getCpOrderIdCallBack = sdkBuyDiamondCallBack;
        _payFinishedCallBack = sdkBuyDiamondFinishedCallBack;
        getCpOrderId();
    }
    /// <summary>
    /// The first case is empty, so no payment starts for that channel; every other listed channel
    /// makes the same belveVelPay call.
    /// </summary>
    public void sdkBuyDiamondCallBack(IAP iapInfo)
    {
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:

                break;
            case ChannelType.PPHelper:

                // Passes the order id from the server, the player's name and id, the item's buyId,
                // name and price, and the selected server's index as a string.
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());

                break;
            case ChannelType.BaiDu91:

                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.Itools:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.KuaiYong:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.AiSi:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.TongBuTui:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.AiBei:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.XYHelper:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.IApple:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
        }
    }
    /// <summary>
    /// Runs from sdkPayResult(true); reads _iapInfo and _cpOrderId as stored for this purchase.
    /// </summary>
    public void sdkBuyDiamondFinishedCallBack()
    {
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:

                break;
            case ChannelType.PPHelper:
            case ChannelType.BaiDu91:
            case ChannelType.Itools:
            case ChannelType.KuaiYong:
            case ChannelType.AiSi:
            case ChannelType.TongBuTui:
            case ChannelType.AiBei:
            case ChannelType.XYHelper:
            case ChannelType.IApple:
                // Reports buyId and the order id to the server;
                // ShopManager.Instance.DiamondBuyFinish handles the reply.
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyDiamond(_iapInfo.buyId, _cpOrderId), new ServerManager.EventHandlerServerFinish(ShopManager.Instance.DiamondBuyFinish));
                break;
        }
    }

    /// <summary>
    /// Same sequence as sdkBuyDiamond, with the month-card callbacks stored instead.
    /// </summary>
    public void sdkBuyMonthCard(IAP iapInfo)
    {
        _iapInfo = iapInfo;
        _getCpOrderIdCallBack = sdkBuyMonthCardCallBack;
        _payFinishedCallBack = sdkBuyMonthCardFinishedCallBack;
        getCpOrderId();
    }
    /// <summary>
    /// Makes the same payment call as the diamond flow for each channel; the first case again does
    /// nothing.
    /// </summary>
    public void sdkBuyMonthCardCallBack(IAP iapInfo)
    {
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:

                break;
            case ChannelType.PPHelper:

                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());

                break;
            case ChannelType.BaiDu91:

                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.Itools:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.KuaiYong:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.AiSi:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.TongBuTui:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.AiBei:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.XYHelper:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.IApple:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
        }
    }
    public void sdkBuyMonthCardFinishedCallBack()
    {
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:
                break;
            case ChannelType.PPHelper:
            case ChannelType.BaiDu91:
            case ChannelType.Itools:
            case ChannelType.KuaiYong:
            case ChannelType.AiSi:
            case ChannelType.TongBuTui:
            case ChannelType.AiBei:
            case ChannelType.XYHelper:
            case ChannelType.IApple:
                // Unlike the diamond request this also sends the channel's enum member name,
                // produced by ToString, and routes the reply to MonthCardBuyFinish.
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyMonthCardApple(_iapInfo.buyId, _cpOrderId, IDDataMananger.mChannel.ToString()), new ServerManager.EventHandlerServerFinish(ShopManager.Instance.MonthCardBuyFinish));
                break;
        }
    }

    /// <summary>
    /// Same sequence as sdkBuyDiamond, with the growth-fund callbacks stored instead.
    /// </summary>
    public void sdkBuyGrowthFund(IAP iapInfo)
    {
        _iapInfo = iapInfo;
        _getCpOrderIdCallBack = sdkBuyGrowthFundCallBack;
        _payFinishedCallBack = sdkBuyGrowthFundFinishedCallBack;
        getCpOrderId();
    }
    /// <summary>
    /// Makes the same payment call as the diamond flow for each channel; the first case again does
    /// nothing.
    /// </summary>
    public void sdkBuyGrowthFundCallBack(IAP iapInfo)
    {
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:

                break;
            case ChannelType.PPHelper:

                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());

                break;
            case ChannelType.BaiDu91:

                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.Itools:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.KuaiYong:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.AiSi:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.TongBuTui:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.AiBei:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.XYHelper:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
            case ChannelType.IApple:
                IOSForXcodeManager.belveVelPay(_cpOrderId, ServerManager.UserName, ServerManager.UserID, iapInfo.buyId, iapInfo.name, iapInfo.price, SystemServer.Instance.selectZong.index.ToString());
                break;
        }
    }
    public void sdkBuyGrowthFundFinishedCallBack()
    {
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:
                break;
            case ChannelType.PPHelper:
            case ChannelType.BaiDu91:
            case ChannelType.Itools:
            case ChannelType.KuaiYong:
            case ChannelType.AiSi:
            case ChannelType.TongBuTui:
            case ChannelType.AiBei:
            case ChannelType.XYHelper:
            case ChannelType.IApple:
                // This request sends only the order id and channel name, without buyId, and routes
                // the reply to FightFundBuyFinish.
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyGrowthFundApple(_cpOrderId, IDDataMananger.mChannel.ToString()), new ServerManager.EventHandlerServerFinish(ShopManager.Instance.FightFundBuyFinish));
                break;
        }
    }


    /// <summary>
    /// Maps the current channel to the purchase-verify type the server expects; the default case
    /// leaves the type empty.
    /// </summary>
    public void getCpOrderId() 
    {
        string purchaseVerifyType = string.Empty;
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:
                purchaseVerifyType = "XiaoMiPurchaseVerify";
                break;
            case ChannelType.PPHelper:
                purchaseVerifyType = "PPHelperPurchaseVerify";
                break;
            case ChannelType.BaiDu91:
                purchaseVerifyType = "BaiDuPurchaseVerify";
                break;
            case ChannelType.Itools:
                purchaseVerifyType = "IToolsPurchaseVerify";
                break;
            case ChannelType.KuaiYong:
                purchaseVerifyType = "KuaiYongPurchaseVerify";
                break;
            case ChannelType.AiSi:
                purchaseVerifyType = "AiSiPurchaseVerify";
                break;
            case ChannelType.TongBuTui:
                purchaseVerifyType = "TongBuTuiPurchaseVerify";
                break;
            case ChannelType.AiBei:
                purchaseVerifyType = "AiBeiPurchaseVerify";
                break;
            case ChannelType.XYHelper:
                purchaseVerifyType = "XYHelperPurchaseVerify";
                break;
            case ChannelType.IApple:
                purchaseVerifyType = "IApplePurchaseVerify";
                break;
            default:
                break;
        }
        Debug.Log("getCpOrderId :" + purchaseVerifyType);
        // With no type, no request is made, so the stored callbacks never run and the purchase
        // ends here.
        if (purchaseVerifyType == string.Empty)
            return;

        // The reply goes to getCpOrderIdCallBack, which starts the payment.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.createCpOrderId(purchaseVerifyType), new ServerManager.EventHandlerServerFinish(getCpOrderIdCallBack));
    }
    /// <summary>
    /// On a ret other than "1000" nothing happens: no order id is stored and no payment call is
    /// made.
    /// </summary>
    public void getCpOrderIdCallBack(string jsonString)
    {
        JsonData jd = JsonMapper.ToObject(jsonString);
        if (jd["ret"].ToString() == "1000")
        {
            _cpOrderId = jd["data"]["cpOrderId"].ToString();
            Debug.Log("getCpOrderIdCallBack:" + _cpOrderId);
            // Requires a prior sdkBuy call, since that is what sets _getCpOrderIdCallBack and
            // _iapInfo.
            _getCpOrderIdCallBack(_iapInfo);
        }
    }

    /// <summary>
    /// Must follow a purchase started by an sdkBuy method, because success invokes
    /// _payFinishedCallBack, which only those methods set.
    /// </summary>
    public void sdkPayResult(bool result)
    {
        if (result)
        {
            _payFinishedCallBack();
        }
        else
        {
            // Clearing the order id on failure leaves no id for a later finished callback to send.
            _cpOrderId = string.Empty;
        }
    }
}
