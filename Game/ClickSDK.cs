using UnityEngine;


public class ClickSDK : MonoBehaviour
{
    private static ClickSDK _instance;
    //记录App的sdk目标用户
    public static ClickSDKType sdkType = ClickSDKType.HUAV;
    //具云广告sdk控制开关(true=开，false=关)
    public static bool ADS_ACTIVE = false;
    public static ClickSDK Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
        if (sdkType == ClickSDKType.OPPO || sdkType == ClickSDKType.VIVO || sdkType == ClickSDKType.TongYong)
        {
            ADS_ACTIVE = true;
        }
    }

    void Update()
    {
#if UNITY_ANDROID
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                switch (sdkType)
                {
                    case ClickSDKType.OPPO:
                        AndroidCallUnity.Instance.Logout();
                        break;
                    case ClickSDKType.VIVO:
                        AndroidCallUnity.Instance.Logout();
                        break;
                    case ClickSDKType.BAIDU:
                        break;
                    case ClickSDKType.JINLI:
                        break;
                    case ClickSDKType.MIGU:
                        jo.Call("exitGame");
                        break;
                    default:
                        if (MenuSceneUIManager.Instance)
                            MenuSceneUIManager.Instance.quitGUI.SetActive(true);
                        break;
                }
            }
        }
#endif
    }

    public void Pause()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            switch (sdkType)
            {
                case ClickSDKType.BAIDU:
                    jo.Call("GamePause");
                    break;
                default:
                    break;
            }
        }

    }

    public void Pay(IAP p_iap)
    {
        _iap = p_iap;

        p_goodsIdCache = p_iap.buyId;


        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            object[] parameters = new object[6];

            switch (sdkType)
            {
                case ClickSDKType.OPPO:
                    AndroidCallUnity.Instance.Pay(p_iap, p_iap.name);
                    break;
                case ClickSDKType.VIVO:
                    AndroidCallUnity.Instance.Pay(p_iap, p_iap.name);
                    break;
                case ClickSDKType.HUAV:
                    jo.Call("Pay", p_iap.buyId, p_iap.name, p_iap.name, (float)p_iap.price);
                    break;
                case ClickSDKType.MEIZU:
                    jo.Call("Pay", p_iap.buyId, p_iap.name, p_iap.price.ToString());
                    break;
                case ClickSDKType.BAIDU:
                    parameters[0] = p_iap.buyId;
                    parameters[1] = p_iap.price.ToString();
                    parameters[2] = p_iap.name;
                    parameters[3] = 1;
                    parameters[4] = p_iap.name;
                    parameters[5] = base.transform.name;
                    jo.Call("Pay", parameters);
                    break;
                case ClickSDKType.JINLI:
                    parameters[0] = p_iap.buyId;
                    parameters[1] = p_iap.price.ToString();
                    parameters[2] = p_iap.name;
                    parameters[3] = 1;
                    parameters[4] = p_iap.name;
                    parameters[5] = base.transform.name;
                    jo.Call("Pay", parameters);
                    break;
                case ClickSDKType.MIGU:
                    jo.Call("Pay", "1", GetOrderId_MIGU(p_iap));
                    break;
                case ClickSDKType.TongYong:
                    jo.Call("Pay", SystemInfo.deviceUniqueIdentifier, p_iap.name, GetOrderId_AIBEI(p_iap), (float)p_iap.price);
                    break;
            }
        }

    }

    public void ClickPayCallback(string p_iap)
    {
        p_goodsIdCache = string.Empty;
        if (sdkType == ClickSDKType.HUAV || sdkType == ClickSDKType.MEIZU || sdkType == ClickSDKType.VIVO)
        {
            Umeng.Analytics.Event(p_iap);
            if (p_iap.Length > 7)
                ShopManager.Instance.PayDiamond(p_iap);
            else
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyGift(p_iap, string.Empty), UIIAPGift.Instance.OnBuySuccess);
        }
        else
        {
            if (_iap != null)
            {
                Umeng.Analytics.Event(_iap.buyId);
                ShopManager.Instance.PayDiamond(_iap);
            }
            else
            {
                Umeng.Analytics.Event(_curGiftId);
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyGift(_curGiftId, string.Empty), UIIAPGift.Instance.OnBuySuccess);
            }
        }
    }
    public void SuccessPay(string payid)
    {
        ClickPayCallback(payid);
    }
    public void FailPay(string data)
    {
        try
        {
        }
        catch
        {
        }
    }

    public void Pay(string p_giftId)
    {
        _iap = null;
        _curGiftId = p_giftId;
        int price = 0;
        string name = string.Empty;
        string ch_name = string.Empty;

        switch (p_giftId)
        {
            case "gift_1":
                price = 200;
                name = "至尊礼包";
                ch_name = "至尊礼包";
                break;
            case "gift_2":
                price = 300;
                name = "装甲大礼包";
                ch_name = "装甲大礼包";
                break;
            case "gift_3":
                price = 40;
                name = "财富大礼包";
                ch_name = "财富大礼包";
                break;
            case "gift_4":
                price = 100;
                name = "装甲素材大礼包";
                ch_name = "装甲素材大礼包";
                break;
            case "gift_5":
                price = 10;
                name = "新手礼包";
                ch_name = "新手礼包";
                break;
        }

        p_goodsIdCache = p_giftId;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            object[] parameters = new object[6];

            switch (sdkType)
            {
                case ClickSDKType.OPPO:
                    AndroidCallUnity.Instance.Pay(p_giftId, name);
                    break;
                case ClickSDKType.VIVO:
                    AndroidCallUnity.Instance.Pay(p_giftId, name);
                    break;
                case ClickSDKType.HUAV:
                    jo.Call("Pay", p_giftId, name, name, (float)(price / 10));
                    break;
                case ClickSDKType.MEIZU:
                    jo.Call("Pay", p_giftId, name, (price / 10).ToString());
                    break;
                case ClickSDKType.BAIDU:
                    parameters[0] = p_giftId;
                    parameters[1] = (price / 10).ToString();
                    parameters[2] = name;
                    parameters[3] = 1;
                    parameters[4] = ch_name;
                    parameters[5] = base.transform.name;
                    jo.Call("Pay", parameters);
                    break;
                case ClickSDKType.JINLI:
                    parameters[0] = p_giftId;
                    parameters[1] = (price / 10).ToString();
                    parameters[2] = name;
                    parameters[3] = 1;
                    parameters[4] = ch_name;
                    parameters[5] = base.transform.name;
                    jo.Call("Pay", parameters);
                    break;
                case ClickSDKType.MIGU:
                    jo.Call("Pay", GetOrderType_MIGU(p_giftId), GetOrderId_MIGU(p_giftId));
                    break;
                case ClickSDKType.TongYong:
                    jo.Call("Pay", SystemInfo.deviceUniqueIdentifier, name, GetOrderId_AIBEI(p_giftId), (float)price);
                    break;
                default:
                    break;
            }
        }
    }

    public void AddRequestId(string p_requestId)
    {
        Global.Instance.PayRequestId = p_requestId;
        Global.Instance.PayGoodsId = p_goodsIdCache;
    }

    public void RemoveRequestId(string p_requestId)
    {
        Global.Instance.PayRequestId = string.Empty;
    }

    public void CheckPayRequest()
    {
        if (Global.Instance.PayRequestId != string.Empty)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                switch (sdkType)
                {
                    case ClickSDKType.HUAV:
                        jo.Call("OrderDetail", Global.Instance.PayRequestId, Global.Instance.PayGoodsId);
                        break;
                    case ClickSDKType.VIVO:
                        RemoveRequestId("");
                        ClickSDK.Instance.ClickPayCallback(Global.Instance.PayGoodsId);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    string GetOrderId_MIGU(IAP p_iap)
    {
        string result = string.Empty;
        switch (p_iap.buyId)
        {
            case "diamond_s_1":
                result = "005";
                break;
            case "diamond_s_2":
                result = "006";
                break;
            case "diamond_s_3":
                result = "007";
                break;
            case "diamond_s_4":
                result = "008";
                break;
            case "diamond_s_5":
                result = "009";
                break;
            case "diamond_s_6":
                result = "010";
                break;
        }

        return result;
    }

    string GetOrderId_MIGU(string p_giftId)
    {
        string result = string.Empty;
        switch (p_giftId)
        {
            case "gift_1":
                result = "003";
                break;
            case "gift_2":
                result = "001";
                break;
            case "gift_3":
                result = "004";
                break;
            case "gift_4":
                result = "002";
                break;
            case "gift_5":
                result = "011";
                break;
        }

        return result;
    }

    string GetOrderType_MIGU(string p_giftId)
    {
        string result = string.Empty;
        switch (p_giftId)
        {
            case "gift_1":
                result = "0";
                break;
            case "gift_2":
                result = "0";
                break;
            case "gift_3":
                result = "1";
                break;
            case "gift_4":
                result = "1";
                break;
            case "gift_5":
                result = "0";
                break;
        }

        return result;
    }

    int GetOrderId_AIBEI(IAP p_iap)
    {
        int result = 0;
        switch (p_iap.buyId)
        {
            case "diamond_2000":
                result = 10;
                break;
            case "diamond_1500":
                result = 9;
                break;
            case "diamond_900":
                result = 8;
                break;
            case "diamond_360":
                result = 7;
                break;
            case "diamond_200":
                result = 6;
                break;
            case "diamond_60":
                result = 5;
                break;
        }
        return result;
    }

    int GetOrderId_AIBEI(string p_giftId)
    {
        int result = 0;
        switch (p_giftId)
        {
            case "gift_1":
                result = 3;
                break;
            case "gift_2":
                result = 1;
                break;
            case "gift_3":
                result = 4;
                break;
            case "gift_4":
                result = 2;
                break;
            case "gift_5":
                result = 11;
                break;
        }

        return result;
    }

    IAP _iap = null;
    string _curGiftId = string.Empty;
    string p_goodsIdCache = string.Empty;
}
