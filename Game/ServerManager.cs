/*
 * Builds the HTTP addresses and form bodies the game sends to its login, game, center and pay
 * servers, and runs those requests. Most Port_ methods join a base address, an action name,
 * usually UserID, and the arguments with slashes. Signed ones end with an MD5 of the key constant
 * plus the same values. Form_ methods pack extra data into a WWWForm. A caller passes the URL and
 * optional form to HTTP_ConnectionServer on the single Instance, which retries until a request
 * succeeds or times out, then base64-decodes and gunzips the reply, shows prompts for known ret
 * codes and hands the JSON text to the callback. UserID, Token and the base addresses are static
 * state read at the moment each URL is built.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ICSharpCode.SharpZipLib.GZip;

public class ServerManager : MonoBehaviour
{
    /// <summary>
    /// Value returned by GongGaoIndex and appended by Port_Notice as the last segment of the
    /// system-show config path.
    /// </summary>
    public const string GongGaoIndex_Android = "1";
    public const string GongGaoIndex_IOS = "0";
    /// <summary>
    /// Used only as the first part of the text hashed by Encoders.Md5Sum. Paths carry the resulting
    /// hash, never this value.
    /// </summary>
    private const string key = "YOUR_SIGNING_KEY";
    /// <summary>
    /// Set in Awake. The HTTP_ConnectionServer methods are instance methods that start coroutines,
    /// so callers reach them through Instance.
    /// </summary>
    private static ServerManager instance;

    /// <summary>
    /// Read each time a Port_ method runs, so it must hold the logged-in user's id before those
    /// methods are called. An empty value gives paths with an empty segment, such as
    /// "getWareHouse/" with nothing after it.
    /// </summary>
    public static string UserID = string.Empty;
    public static string UserName = string.Empty;
    /// <summary>
    /// Sent as the Solvovextoken request header by HTTPConnectionServer. While it equals
    /// string.Empty, no token header is added.
    /// </summary>
    public static string Token = string.Empty;
    /// <summary>
    /// Takes the place of UserID in the model-config requests. For example, Port_LoginBoundList
    /// signs key + appID + "seriesLogin" and puts appID in the path.
    /// </summary>
    public static string appID = "YOUR_APP_ID";
    /// <summary>
    /// These initializers read the server addresses from IDDataMananger once, when the class is
    /// first used; afterwards only ResetIP rewrites the ones it lists. Each base ends with '/', so
    /// action names are appended directly.
    /// </summary>
    private static string urlBasicOfUserData = IDDataMananger.IPGameServer() + "UserData/";
    private static string urlBasicOfGamePlayer = IDDataMananger.IPLoginServer() + "GamePlayer/";
    private static string urlBasicOfUserTankData = IDDataMananger.IPGameServer() + "UserTankData/";
    private static string urlBasicOfUserEquip = IDDataMananger.IPGameServer() + "UserEquip/";
    private static string urlBasicOfDiscovery = IDDataMananger.IPGameServer() + "Discovery/";
    private static string urlBasicOfGameMail = IDDataMananger.IPGameServer() + "GameMail/";
    private static string urlBasicOfUserSystemData = IDDataMananger.IPGameServer() + "UserSystemData/";
    private static string urlBasicOfServiceConf = IDDataMananger.IPCenterServer() + "ServiceConf/";
    private static string urlBasicOfServiceConfOfGame = IDDataMananger.IPGameServer() + "ServiceConf/";
    private static string urlBasicOfMission = IDDataMananger.IPGameServer() + "Mission/";
    private static string urlBasicOfIAPManager = IDDataMananger.IPGameServer() + "IAPManager/";
    private static string urlBasicOfRank = IDDataMananger.IPGameServer() + "Rank/";
    private static string urlBasicOfFirend = IDDataMananger.IPGameServer() + "UserFriend/";
    private static string urlBasicOfAccomplishment = IDDataMananger.IPGameServer() + "Accomplishment/";
    private static string urlBasicOfUserTask = IDDataMananger.IPGameServer() + "UserTask/";
    /// <summary>
    /// Base for the pay-callback and order-id paths built in the Other region.
    /// </summary>
    private static string urlBasicOfUC = IDDataMananger.IPPayServer() + "UCPurchaseVerify/";
    private static string urlBasicOfActivity = IDDataMananger.IPCenterServer() + "Activity/";
    private static string urlBasicOfActivityGame = IDDataMananger.IPGameServer() + "Activity/";
    private static string urlBasicOfGamePVP = IDDataMananger.IPGameServer() + "GamePVP/";
    private static string urlBasicOfGameDriver = IDDataMananger.IPGameServer() + "GameDriver/";
    private static string urlBasicOfBounsPointShop = IDDataMananger.IPGameServer() + "BounsPointShop/";
    private static string urlBasicOfServerConf = IDDataMananger.IPCenterServer() + "ServerConf/";
    /// <summary>
    /// Per-channel login verification bases. The Port_LoginVerify methods append the channel's ids
    /// or tokens without a signature. Of this group, ResetIP rebuilds only this first one.
    /// </summary>
    private static string urlBasicOfXiaoMiPurchaseVerify = IDDataMananger.IPPayServer() + "XiaoMiPurchaseVerify/verifySession/";
    private static string urlBasicOfPPHelperPurchaseVerify = IDDataMananger.IPPayServer() + "PPHelperPurchaseVerify/verifySession/";
    private static string urlBasicOfBaiDu91PurchaseVerify = IDDataMananger.IPPayServer() + "BaiDuPurchaseVerify/verifySession/";
    private static string urlBasicOfItoolsPurchaseVerify = IDDataMananger.IPPayServer() + "IToolsPurchaseVerify/verifySession/";
    private static string urlBasicOfKuaiYongPurchaseVerify = IDDataMananger.IPPayServer() + "KuaiYongPurchaseVerify/verifySession/";
    private static string urlBasicOfAiSiPurchaseVerify = IDDataMananger.IPPayServer() + "AiSiPurchaseVerify/verifySession/";
    private static string urlBasicOfTongBuTuiPurchaseVerify = IDDataMananger.IPPayServer() + "TongBuTuiPurchaseVerify/verifySession/";
    private static string urlBasicOfAiBeiPurchaseVerify = IDDataMananger.IPPayServer() + "AiBeiPurchaseVerify/verifySession/";
    private static string urlBasicOfXYHelperPurchaseVerify = IDDataMananger.IPPayServer() + "XYHelperPurchaseVerify/verifySession/";
    private static string urlBasicOfIApplePurchaseVerify = IDDataMananger.IPPayServer() + "IApplePurchaseVerify/verifySession/";
    /// <summary>
    /// Bare pay-server address. createCpOrderId appends a caller-supplied segment and
    /// "/createCpOrderId" to it.
    /// </summary>
    private static string urlBasicOfCreateCpOrderId = IDDataMananger.IPPayServer();
    private static string urlBasicOfPropItemShop = IDDataMananger.IPGameServer() + "PropShop/";
    public static string ServerAppID = "YOUR_APP_ID";
    public static string ServerLotteryModelName = "lotterySys";
    /// <summary>
    /// Both fields hold the same getModelConf address. Port_Weather and Port_TankActive build on
    /// urlContinualConf. ResetIP rebuilds neither field.
    /// </summary>
    public static string urlLotteryConf = IDDataMananger.IPCenterServer() + "ServiceConf/getModelConf/";
    public static string urlContinualConf = IDDataMananger.IPCenterServer() + "ServiceConf/getModelConf/";
    /// <summary>
    /// ResetIP rebuilds these four public addresses along with the private bases.
    /// </summary>
    public static string urlUpdateActive = IDDataMananger.IPGameServer() + "UserData/updateActivity/";
    public static string uploadContinual = IDDataMananger.IPGameServer() + "UserData/updateRegisterLogin/";
    public static string uploadTeachStep = IDDataMananger.IPGameServer() + "UserData/updateTeachStep/";
    public static string urlTeachOfProps = IDDataMananger.IPGameServer() + "UserData/updateTeachItemStep/";
    public static long FirstLonginTime = 0L;
    public static long FirstLonginTime_Zone = 0L;

    public static ServerManager Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        // A second component that wakes while another is live destroys only itself (the component,
        // not its GameObject), so one target remains for StartCoroutine calls. Under Unity's ==
        // operator, an earlier instance that has been destroyed compares equal to null, so a new
        // component takes its place.
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }
    #region 游戏公告设定
    /// <summary>
    /// Always returns GongGaoIndex_Android, whatever the platform.
    /// </summary>
    public static string GongGaoIndex()
    {
        string p_gongGaoIndex = GongGaoIndex_Android;

        return p_gongGaoIndex;
    }
    #endregion


    #region 服务器IP重载
    /// <summary>
    /// Recomputes the base addresses from IDDataMananger, so Port_ methods called afterwards point
    /// at the current servers; URLs built before the call keep the old addresses. The pay-server
    /// verify bases other than the first, urlBasicOfCreateCpOrderId, urlLotteryConf and
    /// urlContinualConf are not touched here and keep their class-load values.
    /// </summary>
    public void ResetIP()
    {
        urlBasicOfUserData = IDDataMananger.IPGameServer() + "UserData/";
        urlBasicOfGamePlayer = IDDataMananger.IPLoginServer() + "GamePlayer/";
        urlBasicOfUserTankData = IDDataMananger.IPGameServer() + "UserTankData/";
        urlBasicOfUserEquip = IDDataMananger.IPGameServer() + "UserEquip/";
        urlBasicOfDiscovery = IDDataMananger.IPGameServer() + "Discovery/";
        urlBasicOfGameMail = IDDataMananger.IPGameServer() + "GameMail/";
        urlBasicOfUserSystemData = IDDataMananger.IPGameServer() + "UserSystemData/";
        urlBasicOfServiceConf = IDDataMananger.IPCenterServer() + "ServiceConf/";
        urlBasicOfServiceConfOfGame = IDDataMananger.IPGameServer() + "ServiceConf/";
        urlBasicOfMission = IDDataMananger.IPGameServer() + "Mission/";
        urlBasicOfIAPManager = IDDataMananger.IPGameServer() + "IAPManager/";
        urlBasicOfRank = IDDataMananger.IPGameServer() + "Rank/";
        urlBasicOfFirend = IDDataMananger.IPGameServer() + "UserFriend/";
        urlBasicOfAccomplishment = IDDataMananger.IPGameServer() + "Accomplishment/";
        urlBasicOfUserTask = IDDataMananger.IPGameServer() + "UserTask/";
        urlBasicOfUC = IDDataMananger.IPPayServer() + "UCPurchaseVerify/";
        urlBasicOfActivity = IDDataMananger.IPCenterServer() + "Activity/";
        urlBasicOfActivityGame = IDDataMananger.IPGameServer() + "Activity/";
        urlBasicOfGamePVP = IDDataMananger.IPGameServer() + "GamePVP/";
        urlBasicOfGameDriver = IDDataMananger.IPGameServer() + "GameDriver/";
        urlBasicOfBounsPointShop = IDDataMananger.IPGameServer() + "BounsPointShop/";
        urlBasicOfServerConf = IDDataMananger.IPCenterServer() + "ServerConf/";
        urlUpdateActive = IDDataMananger.IPGameServer() + "UserData/updateActivity/";
        uploadContinual = IDDataMananger.IPGameServer() + "UserData/updateRegisterLogin/";
        uploadTeachStep = IDDataMananger.IPGameServer() + "UserData/updateTeachStep/";
        urlTeachOfProps = IDDataMananger.IPGameServer() + "UserData/updateTeachItemStep/";
        urlBasicOfXiaoMiPurchaseVerify = IDDataMananger.IPPayServer() + "XiaoMiPurchaseVerify/verifySession/";
        urlBasicOfPropItemShop = IDDataMananger.IPGameServer() + "PropShop/";
    }
    #endregion

    #region 分数商店接口

    /// <summary>
    /// Signed pattern shared by most methods below: the MD5 of key + UserID + arguments, in path
    /// order, becomes the last path segment. Because key is a string, an int is appended as decimal
    /// text rather than added. With UserID "42" and p_id 7, the hash covers key + "427" and the
    /// path ends "buyBounsPointItem/42/7/&lt;hash&gt;".
    /// </summary>
    public static string Port_ScoreShopBuyItem(int p_id)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_id);
        string p_port = urlBasicOfBounsPointShop + "buyBounsPointItem/" + UserID + "/" + p_id + "/" + p_key;
        Debuger.Log("Port_ScoreShopBuyItem>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// Signs only key + UserID, so for one user every call yields the same URL. The manual refresh
    /// below differs only in its refreshBounsPointShopHandler action.
    /// </summary>
    public static string Port_ScoreShopAutoRefresh()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfBounsPointShop + "refreshBounsPointShop/" + UserID + "/" + p_key;
        Debuger.Log("Port_ScoreShopAutoRefresh>>" + p_port);
        return p_port;
    }

    public static string Port_ScoreShopHandRefresh()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfBounsPointShop + "refreshBounsPointShopHandler/" + UserID + "/" + p_key;
        Debuger.Log("Port_ScoreShopHandRefresh>>" + p_port);
        return p_port;
    }
    #endregion

    #region 极速购物接口

    /// <summary>
    /// Prop-shop calls share urlBasicOfPropItemShop and differ by action name. Item ids are signed
    /// as given and placed in the path as given.
    /// </summary>
    public static string Port_GetPropShopUI()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfPropItemShop + "getPropShopUI/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetPropShopUI>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// For itemId "p3" and UserID "42", the hash covers key + "42p3" and the path ends
    /// "buyPropShopGoods/42/p3/&lt;hash&gt;".
    /// </summary>
    public static string Port_PropShopBuyProp(string itemId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + itemId);
        string p_port = urlBasicOfPropItemShop + "buyPropShopGoods/" + UserID + "/" + itemId + "/" + p_key;
        Debuger.Log("Port_PropShopBuyProp>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// Same shape as the prop purchase; only the buyPkgShopGoods action segment differs.
    /// </summary>
    public static string Port_PropShopBuyPkg(string itemId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + itemId);
        string p_port = urlBasicOfPropItemShop + "buyPkgShopGoods/" + UserID + "/" + itemId + "/" + p_key;
        Debuger.Log("Port_PropShopBuyPkg>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// Same shape again, with the buyVIPShopGoods action.
    /// </summary>
    public static string Port_PropShopBuyVIP(string itemId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + itemId);
        string p_port = urlBasicOfPropItemShop + "buyVIPShopGoods/" + UserID + "/" + itemId + "/" + p_key;
        Debuger.Log("Port_PropShopBuyVIP>>" + p_port);
        return p_port;
    }
    #endregion

    #region 活动商店接口
    /// <summary>
    /// Hot-goods purchase uses the prop-shop base with the buyHotGoods action and the usual key +
    /// UserID + itemId signature.
    /// </summary>
    public static string Port_PropShopBuyHotGoods(string itemId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + itemId);
        string p_port = urlBasicOfPropItemShop + "buyHotGoods/" + UserID + "/" + itemId + "/" + p_key;
        Debuger.Log("Port_PropShopBuyHotGoods>>" + p_port);
        return p_port;   
    }
    #endregion

    #region 竞技场商店接口
    /// <summary>
    /// Challenge-shop purchase shares the prop-shop base, signature and path shape. Only the
    /// buyChallengeShopGoods segment separates it from the other shop purchases.
    /// </summary>
    public static string Port_PropShopBuyChallengeGoods(string itemId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + itemId);
        string p_port = urlBasicOfPropItemShop + "buyChallengeShopGoods/" + UserID + "/" + itemId + "/" + p_key;
        Debuger.Log("Port_PropShopBuyChallengeGoods>>" + p_port);
        return p_port; 
    }

    /// <summary>
    /// Same URL and signature shape as the purchases, so the action segment is the only thing that
    /// distinguishes using a gift package from buying.
    /// </summary>
    public static string Port_PropShopUseGiftPkgProp(string itemId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + itemId);
        string p_port = urlBasicOfPropItemShop + "useGiftPkgProp/" + UserID + "/" + itemId + "/" + p_key;
        Debuger.Log("Port_PropShopUseGiftPkgProp>>" + p_port);
        return p_port; 
    }

    /// <summary>
    /// Automatic and manual challenge-shop refreshes both sign key + UserID. They differ only in
    /// the Handler suffix on the action.
    /// </summary>
    public static string Port_PropChallengeShopRefresh()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfPropItemShop + "refreshChallengeShop/" + UserID + "/" + p_key;
        Debuger.Log("Port_PropChallengeShopRefresh>>" + p_port);
        return p_port; 
    }

    public static string Port_PropChallengeShopRefreshHandler()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfPropItemShop + "refreshChallengeShopHandler/" + UserID + "/" + p_key;
        Debuger.Log("Port_PropChallengeShopRefreshHandler>>" + p_port);
        return p_port; 
    }
    #endregion

    #region 一键扫荡
    /// <summary>
    /// Signs hardLevel, missionNum and sweepTimes in the same order they appear in the path. Values
    /// 2, 5 and 10 append "2510" after UserID in the hashed text.
    /// </summary>
    public static string Port_SweepMission(SweepData data)
    {
        string p_key = Encoders.Md5Sum(key + UserID + data.hardLevel + data.missionNum + data.sweepTimes);
        string p_port = urlBasicOfMission + "oneKeySweepMission/" + UserID + "/" + data.hardLevel + "/" + data.missionNum + "/" + data.sweepTimes + "/" + p_key;
        Debuger.Log("Port_SweepMission>>" + p_port);
        return p_port; 
    }
    #endregion

    #region 名将接口

    /// <summary>
    /// Driver calls identify the driver by p_index alone. Open, upgrade and up-star differ only in
    /// action name.
    /// </summary>
    public static string Port_DriverOpen(int p_index)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_index);
        string p_port = urlBasicOfGameDriver + "openDriver/" + UserID + "/" + p_index + "/" + p_key;
        Debuger.Log("Port_DriverOpen>>" + p_port);
        return p_port;
    }

    public static string Port_DriverUpGrade(int p_index)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_index);
        string p_port = urlBasicOfGameDriver + "updateDriver/" + UserID + "/" + p_index + "/" + p_key;
        Debuger.Log("Port_DriverUpGrade>>" + p_port);
        return p_port;
    }

    public static string Port_DriverUpStar(int p_index)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_index);
        string p_port = urlBasicOfGameDriver + "updateDriverStar/" + UserID + "/" + p_index + "/" + p_key;
        Debuger.Log("Port_DriverUpStar>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// With p_index 3 and p_pos 1, the hash covers key + UserID + "31" and the path ends
    /// "setDriverSeat/&lt;UserID&gt;/3/1/&lt;hash&gt;". The next method builds the unSetDriverSeat
    /// path the same way.
    /// </summary>
    public static string Port_SetDriverPosition(int p_index, int p_pos)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_index + p_pos);
        string p_port = urlBasicOfGameDriver + "setDriverSeat/" + UserID + "/" + p_index + "/" + p_pos + "/" + p_key;
        Debuger.Log("Port_SetDriverPosition>>" + p_port);
        return p_port;
    }

    public static string Port_CannelDriverPosition(int p_index,int p_pos)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_index + p_pos);
        string p_port = urlBasicOfGameDriver + "unSetDriverSeat/" + UserID + "/" + p_index + "/" + p_pos + "/" + p_key;
        Debuger.Log("Port_DriverPosition>>" + p_port);
        return p_port;
    }

    #endregion

    #region PVP接口

    /// <summary>
    /// p_index is signed and sent as one path segment under the startPVP action.
    /// </summary>
    public static string Port_PVPMatching(int p_index)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_index);
        string p_port = urlBasicOfGamePVP + "startPVP/" + UserID + "/" + p_index + "/" + p_key;
        Debuger.Log("Port_PVPMatching>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// p_isWin is an int in both path and signature, so the caller chooses the number sent.
    /// </summary>
    public static string Port_PVPOver(int p_isWin)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_isWin);
        string p_port = urlBasicOfGamePVP + "passPVP/" + UserID + "/" + p_isWin + "/" + p_key;
        Debuger.Log("Port_PVPOver>>" + p_port);
        return p_port;
    }

    #endregion

    #region 账号登入验签
    /// <summary>
    /// Ports the login verify xiao mi.
    /// </summary>
    /// <returns>The login verify xiao mi.</returns>
    /// <param name="p_uid">P_uid.</param>
    /// <param name="p_sessionId">P_session identifier.</param>
    public static string Port_LoginVerifyXiaoMi(string p_uid, string p_sessionId)
    {
        // Channel login verification has no signature: the uid and the session id are joined with
        // one slash after the verifySession base.
        string p_port = urlBasicOfXiaoMiPurchaseVerify + p_uid + "/" + p_sessionId;
        Debuger.Log("Port_LoginVerifyXiaoMi>>" + p_port);
        return p_port;
    }
    #endregion

    #region PP助手

    /// <summary>
    /// The verify methods in the following regions follow the same unsigned pattern, taking one or
    /// two channel-issued values. When there are two, they appear in parameter order separated by a
    /// slash.
    /// </summary>
    public static string Port_LoginVerifyPPHelper(string sId)
    {
        string p_port = urlBasicOfPPHelperPurchaseVerify + sId;
        Debuger.Log("Port_LoginVerifyPPHelper>>" + p_port);
        return p_port;
    }

    #endregion

    #region 百度多酷

    public static string Port_LoginVerifyBaiDu91(string uId,string sessionId)
    { 
        string p_port = urlBasicOfBaiDu91PurchaseVerify + uId + "/" + sessionId;
        Debuger.Log("Port_LoginVerifyBaiDu91>>" + p_port);
        return p_port;
    }

    #endregion

    #region iTools

    public static string Port_LoginVerifyItools(string sessionId)
    {
        string p_port = urlBasicOfItoolsPurchaseVerify + sessionId;
        Debuger.Log("Port_LoginVerifyItools>>" + p_port);
        return p_port;
    }

    #endregion

    #region 快用

    public static string Port_LoginVerifyKuaiYong(string token)
    {
        string p_port = urlBasicOfKuaiYongPurchaseVerify + token;
        Debuger.Log("Port_LoginVerifyKuaiYong>>" + p_port);
        return p_port;
    }

    #endregion

    #region 爱思

    public static string Port_LoginVerifyAiSi(string token)
    {
        string p_port = urlBasicOfAiSiPurchaseVerify + token;
        Debuger.Log("Port_LoginVerifyAiSi>>" + p_port);
        return p_port;
    }

    #endregion

    #region 同步推
    public static string Port_LoginVerifyTongBuTui(string session)
    {
        string p_port = urlBasicOfTongBuTuiPurchaseVerify + session;
        Debuger.Log("Port_LoginVerifyTongBuTui>>" + p_port);
        return p_port;
    }

    #endregion

    #region 爱贝

    public static string Port_LoginVerifyAiBei(string token)
    {
        string p_port = urlBasicOfAiBeiPurchaseVerify + token;
        Debuger.Log("Port_LoginVerifyAiBei>>" + p_port);
        return p_port;
    }

    #endregion

    #region PP摇一摇

    public static string Port_LoginVerifyXYHelper(string uId,string token)
    {
        string p_port = urlBasicOfXYHelperPurchaseVerify + uId + "/" + token;
        Debuger.Log("Port_LoginVerifyXYHelper>>" + p_port);
        return p_port;
    }


    #endregion

    #region apple

    public static string Port_LoginVerifyIApple(string uId, string token)
    {
        string p_port = urlBasicOfIApplePurchaseVerify + uId + "/" + token;
        Debuger.Log("Port_LoginVerifyIApple>>" + p_port);
        return p_port;
    }

    #endregion

    #region Other

    /// <summary>
    /// Pay-callback and order-id addresses use urlBasicOfUC, which ResetIP rebuilds.
    /// createCpOrderId below instead uses the bare pay-server address, which ResetIP leaves as it
    /// is.
    /// </summary>
    public static string Port_PayCallback()
    {
        string p_port = urlBasicOfUC + "notifyReceiveOrder";
        Debuger.Log("Port_PayCallback>>" + p_port);
        return p_port;
    }

    public static string Port_CpOrderId()
    {
        string p_port = urlBasicOfUC + "createCpOrderId";
        Debuger.Log("Port_CpOrderId>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// sdkUrl sits between the pay-server address and "/createCpOrderId"; passing "abc" gives
    /// "&lt;pay server&gt;abc/createCpOrderId".
    /// </summary>
    public static string createCpOrderId(string sdkUrl)
    {
        string p_port = urlBasicOfCreateCpOrderId + sdkUrl + "/createCpOrderId";
        Debuger.Log("createCpOrderId>>" + p_port);
        return p_port;
    }
    #endregion

    #region 用户接口
    #region 账号系统

    #region 用户注册

    /// <summary>
    /// 用户注册接口.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_Register()
    {
        // Registration and login paths use the login-server base and carry no signature. The
        // credentials travel in the form from Form_Register or Form_Login.
        string p_port = urlBasicOfGamePlayer + "playerRegister";
        Debuger.Log("Port_Register>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 用户注册Form.
    /// </summary>
    /// <returns>WWW表单.</returns>
    /// <param name="_name">用户名.</param>
    /// <param name="_key">用户密码.</param>
    public static WWWForm Form_Register(string _name, string _key)
    {
        // Only the user name is logged; the password goes into the form unchanged.
        Debuger.Log("Form_Register>>" + "[name]" + _name);
        WWWForm m_form = new WWWForm();
        m_form.AddField("username", _name);
        m_form.AddField("password", _key);
        // Registration also sends the device identifier from SystemInfo; Form_Login does not.
        m_form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        return m_form;
    }

    #endregion

    #region 用户登录
    /// <summary>
    /// 用户登录.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_Login()
    {
        string p_port = urlBasicOfGamePlayer + "playerLogin";
        Debuger.Log("Port_Login>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 游客登录.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_TouristLogin()
    {
        // Guest login puts SystemInfo.deviceUniqueIdentifier in the path. The overload below and
        // the method after it build the same playerFastLogin path from a supplied id instead.
        string p_port = urlBasicOfGamePlayer + "playerFastLogin/" +  SystemInfo.deviceUniqueIdentifier;
        Debuger.Log("Port_TouristLogin>>" + p_port);
        return p_port;
    }

    public static string Port_TouristLogin(string p_id)
    {
        string p_port = urlBasicOfGamePlayer + "playerFastLogin/" + p_id;
        Debuger.Log("Port_TouristLogin>>" + p_port);
        return p_port;
    }

    public static string Port_TencentLogin(string uniqueId)
    {
        string p_port = urlBasicOfGamePlayer + "playerFastLogin/" + uniqueId;
        Debuger.Log("Port_TouristLogin>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 用户登录Form.
    /// </summary>
    /// <returns>WWW表单.</returns>
    /// <param name="_name">用户名.</param>
    /// <param name="_key">用户密码.</param>
    public static WWWForm Form_Login(string _name, string _key)
    {
        Debuger.Log("Form_Login>>" + "[name]" + _name);
        WWWForm m_form = new WWWForm();
        m_form.AddField("username", _name);
        m_form.AddField("password", _key);
        return m_form;
    }
    #endregion
    #endregion

    #region 玩家数据接口

    public static string Port_GetMainUIInfo()
    {
        // Unsigned read of the main UI data for UserID.
        string p_port = urlBasicOfUserData + "getRefreshUIByUserId/" + UserID;
        Debuger.Log("Port_GetMainUIInfo>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 获取基本信息
    /// </summary>
    /// <param name="p_serverId"></param>
    /// <returns>The get basic info.</returns>
    public static string Port_GetBasicInfo( int p_serverId)
    {
        // p_serverId is both signed and sent, after UserID. Server 3 for UserID "42" hashes key +
        // "423".
        string p_key = Encoders.Md5Sum(key + UserID + p_serverId);
        string p_port = urlBasicOfUserData + "getUserGameData/" + UserID + "/" + p_serverId + "/" + p_key;
        Debuger.Log("Port_GetBasicInfo>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 设置用户阵营
    /// </summary>
    /// <returns>The faction.</returns>
    /// <param name="p_faction">Faction.</param>
    public static string Port_SelectFaction(int p_faction)
    {
        // The faction number follows UserID in both hash and updateBattleArray path.
        string p_key = Encoders.Md5Sum(key + UserID + p_faction);
        string p_port = urlBasicOfUserData + "updateBattleArray/" + UserID + "/" + p_faction + "/" + p_key;
        Debuger.Log("Port_SelectFaction>>" + p_port);
        return p_port;
    }

    public static string Port_ChangeNickname(string _nickname)
    {
        // The nickname is signed but not placed in the path; it travels in the nickName field from
        // Form_ChangeNickname. Pass the same string to both methods so the signature covers the
        // text that is actually sent.
        string p_key = Encoders.Md5Sum(key + UserID + _nickname);
        string p_port = urlBasicOfUserData + "updateName/" + UserID + "/" + p_key;
        Debuger.Log("Port_ChangeNickname>>" + p_port);
        return p_port;
    }

    public static WWWForm Form_ChangeNickname(string _nickname)
    {
        Debuger.Log("Form_ChangeNickname>>" + "[nickname]" + _nickname);
        WWWForm m_form = new WWWForm();
        m_form.AddField("nickName", _nickname);
        return m_form;
    }
    #endregion

    #region 仓库

    public static string Port_GetWarahouseList()
    {
        // Unsigned warehouse read keyed only by UserID.
        string p_port = urlBasicOfUserData + "getWareHouse/" + UserID;
        Debuger.Log("Port_GetWarahouseList>>" + p_port);
        return p_port;
    }
    #endregion

    #region 系统设置

    public static string Port_Notice()
    {
        // Uses the game-server ServiceConf base, whereas Port_LoginNotice below uses the
        // center-server one.
        string p_port = urlBasicOfServiceConfOfGame + "getSystemShowConf/" + GongGaoIndex();
        Debuger.Log("Port_Notice>>" + p_port);
        return p_port;
    }

    public static string Port_LoginNotice()
    {
        string p_port = urlBasicOfServiceConf + "getLoginSystemShowConf";
        Debuger.Log("Port_LoginNotice>>" + p_port);
        return p_port;
    }
    #endregion
    #endregion

    #region 起初动态Tank配置表

    #region 获取服务器列表
    /// <summary>
    /// 获取服务器列表
    /// </summary>
    /// <returns></returns>
    public static string Port_GetServerList()
    {
        // No UserID is involved, so the signature is the hash of key alone and every call yields
        // the same URL until ResetIP changes the base.
        string p_key = Encoders.Md5Sum(key);
        string p_port = urlBasicOfServerConf + "getServerList/" + p_key;
        Debuger.Log("Port_GetServerList>>" + p_port);
        return p_port;
    }
    #endregion
    #endregion

    #region 坦克

    #region 坦克信息

    public static TankKind GetTank_OfID(int p_index)
    {
        // Forwards to God.Instance.tankM, so God.Instance must exist before any tank Port_ method
        // runs.
        return God.Instance.tankM.GetTank_OfID(p_index);
    }

    private static int GetTankID_Server(TankKind p_tank)
    {
        // Converts the client tank kind into the server-side id used in tank paths and signatures.
        int id = God.Instance.tankM.GetTankInfo(p_tank).serverId;
        return id;
    }
    #endregion

    #region 坦克参战

    public static string Port_TankEnable(TankKind _tankIndex)
    {
        // Tank calls sign and send the server id from GetTankID_Server, not the TankKind value
        // itself.
        int p_severTankIndex = GetTankID_Server(_tankIndex);

        string p_key = Encoders.Md5Sum(key + UserID + p_severTankIndex);
        string p_port = urlBasicOfUserTankData + "buyTank/" + UserID + "/" + p_severTankIndex + "/" + p_key;
        Debuger.Log("Port_TankEnable>>" + p_port);
        return p_port;
    }

    #endregion

    #region 坦克升级
    /// <summary>
    /// Same server-id conversion and signature as Port_TankEnable, with the updateTank action.
    /// </summary>
    public static string Port_TankLevelUp(TankKind _tankIndex)
    {
        int p_severTankIndex = GetTankID_Server(_tankIndex);

        string p_key = Encoders.Md5Sum(key + UserID + p_severTankIndex);
        string p_port = urlBasicOfUserTankData + "updateTank/" + UserID + "/" + p_severTankIndex + "/" + p_key;
        Debuger.Log("Port_TankLevelUp>>" + p_port);
        return p_port;
    }

    public static string Port_TankUpStar(TankKind _tankIndex)
    {
        int p_severTankIndex = GetTankID_Server(_tankIndex);
        string p_key = Encoders.Md5Sum(key + UserID + p_severTankIndex);
        string p_port = urlBasicOfUserTankData + "updateTankStar/" + UserID + "/" + p_severTankIndex + "/" + p_key;
        Debuger.Log("Port_TankUpStar>>" + p_port);
        return p_port;
    }

    #endregion

    #region 坦克选择
    /// <summary>
    /// 坦克选择
    /// </summary>
    /// <returns>The tank selected.</returns>
    /// <param name="_tank">坦克索引.</param>
    public static string Port_TankSelected(TankKind _tank, int p_fightingValue)
    {
        // Server tank id and fighting value are signed in path order: id 12 and value 3400 append
        // "123400" to the hashed text.
        int p_severTankIndex = GetTankID_Server(_tank);

        string p_key = Encoders.Md5Sum(key + UserID + p_severTankIndex + p_fightingValue);
        string p_port = urlBasicOfUserTankData + "selectTank/" + UserID + "/" + p_severTankIndex + "/" + p_fightingValue + "/" + p_key;
        Debuger.Log("Port_TankSelected>>" + p_port);
        return p_port;
    }


    /// <summary>
    /// Serializes the RankData with LitJson, base64-encodes it through GetBase64 and stores it in
    /// uploadData. Form_TankFightRefresh and Form_RankUpScore use the same field name and steps.
    /// </summary>
    public static WWWForm Form_TankSelected(RankData p_rankData)
    {
        WWWForm m_form = new WWWForm();
        string p_json = JsonMapper.ToJson(p_rankData);
        string p_testJson = GetBase64(p_json);
        m_form.AddField("uploadData", p_testJson);
        Debuger.Log("Form_TankSelected>>" + m_form.ToString());
        return m_form;
    }
    #endregion

    #region 刷新战斗力
    /// <summary>
    /// 刷新战斗力
    /// </summary>
    /// <returns>The tank fight refresh.</returns>
    public static string Port_TankFightRefresh(int p_fightingValue)
    {
        // Only the fighting value is in this path; the RankData travels in the form from
        // Form_TankFightRefresh.
        string p_key = Encoders.Md5Sum(key + UserID + p_fightingValue);
        string p_port = urlBasicOfUserTankData + "updateTankFightValue/" + UserID + "/" + p_fightingValue + "/" + p_key;
        Debuger.Log("Port_TankFightRefresh>>" + p_port);
        return p_port;
    }

    public static WWWForm Form_TankFightRefresh(RankData p_rankData)
    {
        WWWForm m_form = new WWWForm();
        string p_json = JsonMapper.ToJson(p_rankData);
        string p_testJson = GetBase64(p_json);
        m_form.AddField("uploadData", p_testJson);
        Debuger.Log("Form_TankFightRefresh>>" + m_form.ToString());
        return m_form;
    }
    #endregion
    #endregion

    #region 装备接口

    #region 装配Ports

    /// <summary>
    /// Maps the equipment kind to an action name. Any other kind leaves p_url empty, giving a path
    /// of base + "/" + UserID + "/" + id. The kind is not signed, so only the action segment
    /// separates the four slots.
    /// </summary>
    public static string Port_EquipInstall(EnumData.EquipKind _kind, string _id)
    {
        string p_url = string.Empty;

        switch (_kind)
        {
            case EnumData.EquipKind.Cannon:
                p_url = "equippingCannon";
                break;
            case EnumData.EquipKind.HuJia:
                p_url = "equippingArmoured";
                break;
            case EnumData.EquipKind.LvDai:
                p_url = "equippingTrack";
                break;
            case EnumData.EquipKind.PaoTong:
                p_url = "equippingBarrel";
                break;
        }

        string p_key = Encoders.Md5Sum(key + UserID + _id);
        string p_port = urlBasicOfUserEquip + p_url + "/" + UserID + "/" + _id + "/" + p_key;
        Debuger.Log("Port_EquipInstall>>" + p_port);
        return p_port;
    }

    #endregion

    #region 卸载Ports

    /// <summary>
    /// Same kind-to-action mapping and empty-action case as Port_EquipInstall, using the uninstall
    /// actions.
    /// </summary>
    public static string Port_UnloadEquip(EnumData.EquipKind _kind, string _id)
    {
        string p_url = string.Empty;
        switch (_kind)
        {
            case EnumData.EquipKind.Cannon:
                p_url = "uninstallCannon";
                break;
            case EnumData.EquipKind.HuJia:
                p_url = "uninstallArmoured";
                break;
            case EnumData.EquipKind.LvDai:
                p_url = "uninstallTrack";
                break;
            case EnumData.EquipKind.PaoTong:
                p_url = "uninstallBarrel";
                break;
        }

        string p_key = Encoders.Md5Sum(key + UserID + _id);
        string p_port = urlBasicOfUserEquip + p_url + "/" + UserID + "/" + _id + "/" + p_key;
        Debuger.Log("Port_UnloadEquip>>" + p_port);
        return p_port;
    }

    #endregion

    #region 升级装备
    /// <summary>
    /// 升级装备接口.
    /// </summary>
    /// <returns>接口地址.</returns>
    /// <param name="_id">装备ID.</param>
    public static string Port_LvlUpEquip(EnumData.EquipKind _kind, string _id, bool p_ads)
    {
        // Same four-way mapping with the strengthenEquip actions.
        string p_url = string.Empty;
        switch (_kind)
        {
            case EnumData.EquipKind.Cannon:
                p_url = "strengthenEquip_Cannon";
                break;
            case EnumData.EquipKind.HuJia:
                p_url = "strengthenEquip_Armoured";
                break;
            case EnumData.EquipKind.LvDai:
                p_url = "strengthenEquip_Track";
                break;
            case EnumData.EquipKind.PaoTong:
                p_url = "strengthenEquip_Barrel";
                break;
        }

        string p_key = Encoders.Md5Sum(key + UserID + _id);
        // When p_ads is true, an "ads_3/" segment goes before the signature, but the signature is
        // computed the same way with or without it. For id "e9", the path ends "/e9/ads_3/<hash>"
        // or "/e9/<hash>".
        string p_port = urlBasicOfUserEquip + p_url + "/" + UserID + "/" + _id + "/" + (p_ads ? "ads_3/" : string.Empty) + p_key;
        Debuger.Log("Port_LvlUpEquip>>" + p_port);
        return p_port;
    }
    #endregion

    #region 卖装备
    /// <summary>
    /// 卖装备接口.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_SellEquip()
    {
        // No equipment id appears in this path or its signature, which covers key + UserID only.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserEquip + "saleEquip/" + UserID + "/" + p_key;
        Debuger.Log("Port_SellEquip>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 升级装备Form.
    /// </summary>
    /// <returns>WWW表单.</returns>
    /// <param name="_PaoDans">炮弹List.</param>
    /// <param name="_HuJias">护甲List.</param>
    /// <param name="_LvDais">履带List.</param>
    /// <param name="_PaoTongs">List.</param>
    public static WWWForm Form_Equip(List<Equip> _PaoDans, 
        List<Equip> _HuJias, 
        List<Equip> _LvDais, 
        List<Equip> _PaoTongs,
        List<Equip> _CaiLiaos)
    {
        // Builds five fields, each a JSON-style array of item IDs written by hand. Two items with
        // IDs "a" and "b" become ["a","b"], and an empty list becomes []. The five loops are
        // identical apart from the list each one reads.
        WWWForm m_form = new WWWForm();
        string m_List_PaoDan = string.Empty;
        string m_List_HuJia = string.Empty;
        string m_List_LvDai = string.Empty;
        string m_List_PaoTong = string.Empty;
        string m_List_CaiLiao = string.Empty;

        m_List_PaoDan += "[";
        for (int i = 0; i < _PaoDans.Count; i++)
        {
            // A comma precedes every ID except the first, so no trailing comma is left.
            if (i != 0)
            {
                m_List_PaoDan += ",";
            }
            m_List_PaoDan += "\"";
            m_List_PaoDan += _PaoDans[i].ID;
            m_List_PaoDan += "\"";
        }
        m_List_PaoDan += "]";

        m_List_HuJia += "[";
        for (int i = 0; i < _HuJias.Count; i++)
        {
            if (i != 0)
            {
                m_List_HuJia += ",";
            }
            m_List_HuJia += "\"";
            m_List_HuJia += _HuJias[i].ID;
            m_List_HuJia += "\"";
        }
        m_List_HuJia += "]";

        m_List_LvDai += "[";
        for (int i = 0; i < _LvDais.Count; i++)
        {
            if (i != 0)
            {
                m_List_LvDai += ",";
            }
            m_List_LvDai += "\"";
            m_List_LvDai += _LvDais[i].ID;
            m_List_LvDai += "\"";
        }
        m_List_LvDai += "]";

        m_List_PaoTong += "[";
        for (int i = 0; i < _PaoTongs.Count; i++)
        {
            if (i != 0)
            {
                m_List_PaoTong += ",";
            }
            m_List_PaoTong += "\"";
            m_List_PaoTong += _PaoTongs[i].ID;
            m_List_PaoTong += "\"";
        }
        m_List_PaoTong += "]";

        m_List_CaiLiao += "[";
        for (int i = 0; i < _CaiLiaos.Count; i++)
        {
            if (i != 0)
            {
                m_List_CaiLiao += ",";
            }
            m_List_CaiLiao += "\"";
            m_List_CaiLiao += _CaiLiaos[i].ID;
            m_List_CaiLiao += "\"";
        }
        m_List_CaiLiao += "]";

        Debuger.Log("Form_Equip>>" + "[cannonList:]" + m_List_PaoDan + "[armouredList:]" + m_List_HuJia + "[trackList:]" + m_List_LvDai + "[barrelList:]" + m_List_PaoTong + "[itemList:]" + m_List_CaiLiao);

        // _PaoDans fills cannonList, _HuJias armouredList, _LvDais trackList, _PaoTongs barrelList
        // and _CaiLiaos itemList.
        m_form.AddField("cannonList", m_List_PaoDan);
        m_form.AddField("armouredList", m_List_HuJia);
        m_form.AddField("trackList", m_List_LvDai);
        m_form.AddField("barrelList", m_List_PaoTong);
        m_form.AddField("itemList", m_List_CaiLiao);

        return m_form;
    }
    #endregion

    #region 合成装备
    /// <summary>
    /// 合成装备接口.
    /// </summary>
    /// <returns>接口地址.</returns>
    /// <param name="_kind">种类索引.</param>
    /// <param name="_id01">装备ID列列表.</param>
    public static string Port_ForgeEquip(EnumData.EquipKind _kind, string _id01)
    {
        // Same kind mapping with the syntheticEquip actions. _id01 is signed and sent as one
        // segment, and the equipment list goes in the equipArray field from Form_ForgeEquip.
        string p_url = string.Empty;
        switch (_kind)
        {
            case EnumData.EquipKind.Cannon:
                p_url = "syntheticEquip_Cannon";
                break;
            case EnumData.EquipKind.HuJia:
                p_url = "syntheticEquip_Armoured";
                break;
            case EnumData.EquipKind.LvDai:
                p_url = "syntheticEquip_Track";
                break;
            case EnumData.EquipKind.PaoTong:
                p_url = "syntheticEquip_Barrel";
                break;
        }
        string p_key = Encoders.Md5Sum(key + UserID + _id01);
        string p_port = urlBasicOfUserEquip + p_url + "/" + UserID + "/" + _id01 + "/" + p_key;
        Debuger.Log("Port_ForgeEquip>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 合成装备Form.
    /// </summary>
    /// <returns>WWW表单.</returns>
    public static WWWForm Form_ForgeEquip(List<Equip> p_list)
    {
        // Collects only the IDs, serializes them with LitJson and base64-encodes the ASCII bytes,
        // the same steps GetBase64 performs. A single ID "5" becomes ["5"] and then WyI1Il0=.
        List<string> m_ids = new List<string>();
        for (int i = 0; i < p_list.Count; i++)
        {
            Debug.Log("p_list[i].ID<<" + p_list[i].ID);
            m_ids.Add(p_list[i].ID);
        }
        string jd = JsonMapper.ToJson(m_ids);
        MonoBehaviour.print("json<<" + jd);
        // Encoding.ASCII turns any character outside ASCII into '?' before the base64 step.
        Encoding utf8 = Encoding.ASCII;
        byte[] nUtf8 = utf8.GetBytes(jd);

        jd = Convert.ToBase64String(nUtf8, 0, nUtf8.Length);
        MonoBehaviour.print("json<<" + jd);

        WWWForm p_form = new WWWForm();
        p_form.AddField("equipArray", jd);
        Debuger.Log("Form_endGoldLevel>>" + p_form.ToString());
        return p_form;
    }

    #endregion
    #endregion

    #region 探索接口

    #region 探索ports

    #region 探索十次接口.
    /// <summary>
    /// 探索十次接口
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_ExploreTen()
    {
        // Explore calls take no argument beyond UserID; the ten-draw and single-draw calls differ
        // only in action name.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfDiscovery + "discoveryTen/" + UserID + "/" + p_key;
        Debuger.Log("Port_ExploreTen>>" + p_port);
        return p_port;
    }
    #endregion

    #region 探索一次接口.
    /// <summary>
    /// 探索一次接口
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_ExploreOne()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfDiscovery + "discoveryOne/" + UserID + "/" + p_key;
        Debuger.Log("Port_ExploreOne>>" + p_port);
        return p_port;
    }
    #endregion
    #endregion
    #endregion

    #region 内购接口

    #region 商店内购

    /// <summary>
    /// 礼包内购.
    /// </summary>
    /// <returns>The I AP buy gift.</returns>
    /// <param name="_index">Index.</param>
    public static string Port_IAPBuyGift(string _index, string p_orderId)
    {
        // Signature order is orderId then _index, matching the path rather than the parameter
        // list. With _index "3" and order "X", the hashed text ends "X3".
        string p_key = Encoders.Md5Sum(key + UserID + p_orderId + _index);
        string p_port = urlBasicOfIAPManager + "buyGiftPkg/" + UserID + "/" + p_orderId + "/" + _index + "/" + p_key;
        Debuger.Log("Port_IAPBuyGift>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyLevel(int _index, int p_targetStar, int p_curStar)
    {
        // Three ints are appended as text in path order: index 4, target star 3 and current star 1
        // give "431".
        string p_key = Encoders.Md5Sum(key + UserID + _index + p_targetStar + p_curStar);
        string p_port = urlBasicOfIAPManager + "buyUnLockLevel/" + UserID + "/" + _index + "/" + p_targetStar + "/" + p_curStar + "/" + p_key;
        Debuger.Log("Port_IAPBuyLevel>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// Gold and lightning purchases sign and send one index string after UserID.
    /// </summary>
    public static string Port_IAPBuyGold(string _index)
    {
        string p_key = Encoders.Md5Sum(key + UserID + _index);
        string p_port = urlBasicOfIAPManager + "buyGold/" + UserID + "/" + _index + "/" + p_key;
        Debuger.Log("Port_IAPBuyGold>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyLighting(string _index)
    {
        string p_key = Encoders.Md5Sum(key + UserID + _index);
        string p_port = urlBasicOfIAPManager + "buyLighting/" + UserID + "/" + _index + "/" + p_key;
        Debuger.Log("Port_IAPBuyLighting>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// The VIP level is signed and sent as one segment.
    /// </summary>
    public static string Port_GetVIPGift(int p_vipLv)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_vipLv );
        string p_port = urlBasicOfIAPManager + "getVIPGift/" + UserID + "/" + p_vipLv + "/" + p_key;
        Debuger.Log("Port_GetVIPGift>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// The three month-card variants differ only in action segment (buyMonthCard,
    /// buyMonthCardAndroid, buyMonthCardApple). Each signs its three values in path order after
    /// UserID.
    /// </summary>
    public static string Port_IAPBuyMonthCard(string p_monthCardIndex, string p_orderId, string p_channelId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_monthCardIndex + p_orderId + p_channelId);
        string p_port = urlBasicOfIAPManager + "buyMonthCard/" + UserID + "/" + p_monthCardIndex + "/" + p_orderId + "/" + p_channelId + "/" + p_key;
        Debuger.Log("Port_IAPBuyMonthCard>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyMonthCardAndroid(string buyId, string p_orderId, string p_channelId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + buyId + p_orderId + p_channelId);
        string p_port = urlBasicOfIAPManager + "buyMonthCardAndroid/" + UserID + "/" + buyId + "/" + p_orderId + "/" + p_channelId + "/" + p_key;
        Debuger.Log("Port_IAPBuyMonthCard>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyMonthCardApple(string buyId, string p_orderId, string p_channelId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + buyId + p_orderId + p_channelId);
        string p_port = urlBasicOfIAPManager + "buyMonthCardApple/" + UserID + "/" + buyId + "/" + p_orderId + "/" + p_channelId + "/" + p_key;
        Debuger.Log("Port_IAPBuyMonthCard>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// The three growth-fund variants share the orderId + channelId signature and differ only in
    /// the buyGrowthFund action suffix.
    /// </summary>
    public static string Port_IAPBuyFightFund(string p_orderId, string p_channelId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_orderId + p_channelId);
        string p_port = urlBasicOfIAPManager + "buyGrowthFund/" + UserID + "/" + p_orderId + "/" + p_channelId + "/" + p_key;
        Debuger.Log("Port_IAPBuyFightFund>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyGrowthFundAndroid(string p_orderId, string p_channelId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_orderId + p_channelId);
        string p_port = urlBasicOfIAPManager + "buyGrowthFundAndroid/" + UserID + "/" + p_orderId + "/" + p_channelId + "/" + p_key;
        Debuger.Log("Port_IAPBuyFightFund>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyGrowthFundApple(string p_orderId, string p_channelId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_orderId + p_channelId);
        string p_port = urlBasicOfIAPManager + "buyGrowthFundApple/" + UserID + "/" + p_orderId + "/" + p_channelId + "/" + p_key;
        Debuger.Log("Port_IAPBuyFightFund>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// Prop purchase by int index; index 2 appends "2" after UserID.
    /// </summary>
    public static string Port_IAPBuyProp(int _index)
    {
        string p_key = Encoders.Md5Sum(key + UserID + _index);
        string p_port = urlBasicOfIAPManager + "buyPropItem/" + UserID + "/" + _index + "/" + p_key;
        Debuger.Log("Port_IAPBuyProp>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// The overloads pick the action by argument count. Code only calls buyDiamond, code + order
    /// calls buyAppleDiamond, and code + order + channel calls buyAndroidDiamond. Each signs
    /// exactly the values in its own path.
    /// </summary>
    public static string Port_IAPBuyDiamond(string _codeId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + _codeId);
        string p_port = urlBasicOfIAPManager + "buyDiamond/" + UserID + "/" + _codeId + "/" + p_key;
        Debuger.Log("Port_IAPBuyDiamond>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyDiamond(string _codeId, string _orderId, string _channelId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + _codeId + _orderId + _channelId);
        string p_port = urlBasicOfIAPManager + "buyAndroidDiamond/" + UserID + "/" + _codeId + "/" + _orderId + "/" + _channelId + "/" + p_key;
        Debuger.Log("Port_IAPBuyDiamond>>" + p_port);
        return p_port;
    }

    public static string Port_IAPBuyDiamond(string _codeId, string _orderId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + _codeId + _orderId);
        string p_port = urlBasicOfIAPManager + "buyAppleDiamond/" + UserID + "/" + _codeId + "/" + _orderId + "/" + p_key;
        Debuger.Log("Port_IAPBuyDiamond>>" + p_port);
        return p_port;
    }

    public static string Port_IAPGetBuyShouChou()
    {
        // The current UnixTimeStempNow value goes into both the path and the signature, so every
        // call produces a different URL. Its unit is 100-nanosecond ticks.
        string p_nowTime = UnixTimeStempNow().ToString();
        string p_key = Encoders.Md5Sum(key + UserID + p_nowTime);
        string p_port = urlBasicOfIAPManager + "getFirstIapReward/" + UserID + "/" + p_nowTime + "/" + p_key;
        Debuger.Log("Port_IAPBuyProp>>" + p_port);
        return p_port;
    }
    #endregion

    #endregion

    #region 闯关接口

    #region 关卡游戏闯关

    /// <summary>
    /// 关卡游戏开始
    /// </summary>
    /// <returns>The level game.</returns>
    public static string Port_StartLevelGame()
    {
        // The sent level is curLevelIndex + 1, so index 0 goes out as 1.
        int lv = God.Instance.levelDataM.curLevelIndex;
        lv++;

        // The level kind is sent as 0 for puTongLevel, 1 for jingYingLevel and 2 for any other
        // kind. Port_EndLevelGame repeats this mapping, so a change must be made in both places.
        int p_kind = 0;
        if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel)
        {
            p_kind = 0;
        }
        else if (God.Instance.levelDataM.curKind == LevelKind.jingYingLevel)
        {
            p_kind = 1;
        }
        else
        {
            p_kind = 2;
        }

        MonoBehaviour.print("startt_lvIndex<<" + lv);

        string p_key = Encoders.Md5Sum(key + UserID + lv + p_kind);
        string p_port = urlBasicOfMission + "startMission/" + UserID + "/" + lv + "/" + p_kind + "/" + p_key;
        Debuger.Log("Port_StartLevelGame>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 关卡游戏结束
    /// </summary>
    /// <returns>The level game.</returns>
    public static string Port_EndLevelGame(int _reviveTimes, int _goldOfAll, int _goldOfGet, int _DiamondExpense, int _cannonExpense, int _bomberExpense, int _tieQiaoExpense, EnumData.OverKind _overType, int _bossDie)
    {
        // Reads the level index and kind from levelDataM as they stand when this URL is built,
        // using the same +1 and kind mapping as Port_StartLevelGame.
        int lv = God.Instance.levelDataM.curLevelIndex;
        lv++;

        LevelKind curKind = God.Instance.levelDataM.curKind;
        int p_kind;
        if (curKind == LevelKind.puTongLevel)
        {
            p_kind = 0;
        }
        else if (curKind == LevelKind.jingYingLevel)
        {
            p_kind = 1;
        }
        else
        {
            p_kind = 2;
        }

        int p_win;

        // Only OverKind.Win maps to 1; every other outcome is sent as 0.
        if (_overType == EnumData.OverKind.Win)
        {
            p_win = 1;
        }
        else
        {
            p_win = 0;
        }

        MonoBehaviour.print("endt_lvIndex<<" + lv);

        // Signed values follow the path order: level, revive times, the two gold values, diamond
        // expense, kind, win flag and _bossDie.
        string p_key = Encoders.Md5Sum(key + UserID + lv + _reviveTimes + _goldOfAll + _goldOfGet + _DiamondExpense + p_kind + p_win + _bossDie);
        string p_port = urlBasicOfMission + "passMission/" + UserID + "/" + lv + "/"
                      + _reviveTimes + "/" + _goldOfAll + "/" + _goldOfGet + "/" + _DiamondExpense + "/" + p_kind + "/" + p_win + "/" + _bossDie + "/" + p_key;
        Debuger.Log("Port_EndLevelGame>>" + p_port);
        return p_port;
    }

    #endregion

    #region 挂机模式

    /// <summary>
    /// 挂机模式闯关开始
    /// </summary>
    /// <returns>The ji jie start game.</returns>
    public static string Port_StartJingJiGame(int _levelID)
    {
        // Arena start signs and sends the level id after UserID.
        string p_key = Encoders.Md5Sum(key + UserID + _levelID);
        string p_port = urlBasicOfMission + "startArenaMission/" + UserID + "/" + _levelID + "/" + p_key;
        Debuger.Log("Port_StartJingJiGame>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 挂机模式闯关结束
    /// </summary>
    /// <returns>The ji jie start game.</returns>
    public static string Port_JingJiEndGame(int _levelCount, int _goldOfGet)
    {
        // Level count and gold are signed in path order: 5 and 300 append "5300".
        string p_key = Encoders.Md5Sum(key + UserID + _levelCount + _goldOfGet);
        string p_port = urlBasicOfMission + "passArenaMission/" + UserID + "/" + _levelCount + "/" + _goldOfGet + "/" + p_key;
        Debuger.Log("Port_JingJiEndGame>>" + p_port);
        return p_port;
    }

    #endregion

    #region 无尽模式

    /// <summary>
    /// 开始无尽.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_StartEndlessLevel()
    {
        // Endless start carries only UserID and its signature.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfMission + "startInfiteMission/" + UserID + "/" + p_key;
        Debuger.Log("Port_StartEndlessLevel>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 结束无尽.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_EndEndlessLevel(int _reviveTimes,
       int _score, int _levelCount, int _xiangziCount,
       int _goldCount, int _boxCount, int _dimondCount, int _cannonCount, int _bomberCount, int _tieQiaoCount, int _bossCount)
    {
        // Hash and path use the same order, in which _boxCount comes before _goldCount even though
        // the parameters list them the other way round. Keep both in step when reordering.
        string p_key = Encoders.Md5Sum(key + UserID + _reviveTimes + _score + _levelCount + _xiangziCount + _boxCount + _goldCount + _dimondCount);
        string p_port = urlBasicOfMission + "passInfiteMission/" + UserID + "/"
                      + _reviveTimes + "/" + _score + "/" + _levelCount + "/" + _xiangziCount + "/"
                      + _boxCount + "/" + _goldCount + "/" + _dimondCount + "/" + p_key;
        Debuger.Log("Port_EndEndlessLevel>>" + p_port);
        return p_port;
    }

    #endregion
    #region 闯关重置接口

    //重置闯关
    public static string Port_resetMissionTimes(int hardLv, int missionNum)
    {
        // Hard level and mission number are signed and sent in that order.
        string p_key = Encoders.Md5Sum(key + UserID + hardLv + missionNum);
        string p_port = urlBasicOfMission + "resetMissionTimes/" + UserID + "/" + hardLv + "/" + missionNum + "/" + p_key;
        Debuger.Log("Port_resetMissionTimes>>" + p_port);
        return p_port;         
    }
    #endregion

    #region 世界征途结算
    /// <summary>
    /// 闯关结束
    /// </summary>
    /// <returns>The form_ level mode settlement.</returns>
    public static WWWForm Form_LevelModeSettlement(int p_tankCount, int p_rocketCarCount, int p_kaQiuShaCount, int p_diaoBaoCount,
                                                    int p_guangLiangTaCount, int p_xueBao, int p_kuangBao, int p_huDun, int p_timeStop,
                                                    int p_tieQiao, int p_heroHP, int p_stars, int p_curStars, int p_muXiangZi, int p_expendGold)
    {
        // Field names are the server keys, not the parameter names: p_tankCount goes to taskTank1,
        // p_xueBao to taskProp1, and so on. fightValue is read from God.Instance.user at call time
        // rather than passed in.
        WWWForm m_form = new WWWForm();
        m_form.AddField("taskTank1", p_tankCount);
        m_form.AddField("taskTank2", p_rocketCarCount);
        m_form.AddField("taskTank3", p_kaQiuShaCount);
        m_form.AddField("taskBattery", p_diaoBaoCount);
        m_form.AddField("taskCurer", p_guangLiangTaCount);
        m_form.AddField("taskProp1", p_xueBao);
        m_form.AddField("taskProp2", p_kuangBao);
        m_form.AddField("taskProp3", p_huDun);
        m_form.AddField("taskProp4", p_timeStop);
        m_form.AddField("taskProp5", p_tieQiao);
        m_form.AddField("taskHp", p_heroHP);
        m_form.AddField("taskMaxStar", p_stars);
        m_form.AddField("star", p_curStars);
        m_form.AddField("taskWoodBox", p_muXiangZi);
        m_form.AddField("fightValue", God.Instance.user.fightValue);
        m_form.AddField("costCoinNum", p_expendGold);
        Debuger.Log("Form_LevelModeSettlement>>" + m_form.ToString());
        return m_form;
    }
    #endregion

    #region 无尽征途结算

    /// <summary>
    /// 结束无尽Form
    /// </summary>
    /// <returns>The form_ end endless settlement.</returns>
    public static WWWForm Form_EndEndlessSettlement(int p_tankCount, int p_rocketCarCount, int p_kaQiuShaCount, int p_diaoBaoCount,
                                                        int p_guangLiangTaCount, int p_xueBao, int p_kuangBao, int p_huDun, int p_timeStop,
                                                        int p_tieQiao, int p_taskViolent, int p_muXiangZi, int p_goldChip, int p_roleChip)
    {
        // Shares the taskTank, taskProp and taskWoodBox fields with Form_LevelModeSettlement, adds
        // taskViolent, boxChip and chipsCount, and sends no fightValue.
        WWWForm m_form = new WWWForm();
        m_form.AddField("taskTank1", p_tankCount);
        m_form.AddField("taskTank2", p_rocketCarCount);
        m_form.AddField("taskTank3", p_kaQiuShaCount);
        m_form.AddField("taskBattery", p_diaoBaoCount);
        m_form.AddField("taskCurer", p_guangLiangTaCount);
        m_form.AddField("taskProp1", p_xueBao);
        m_form.AddField("taskProp2", p_kuangBao);
        m_form.AddField("taskProp3", p_huDun);
        m_form.AddField("taskProp4", p_timeStop);
        m_form.AddField("taskProp5", p_tieQiao);
        m_form.AddField("taskViolent", p_taskViolent);
        m_form.AddField("taskWoodBox", p_muXiangZi);
        m_form.AddField("boxChip", p_goldChip);
        m_form.AddField("chipsCount", p_roleChip);
        Debuger.Log("Form_EndEndlessSettlement>>" + m_form.ToString());
        return m_form;
    }
    #endregion

    #region 金币关

    /// <summary>
    /// Ports the start gold level.
    /// </summary>
    /// <returns>The start gold level.</returns>
    public static string Port_StartGoldLevel(int p_level)
    {
        // Gold-level start signs and sends the level number.
        string p_key = Encoders.Md5Sum(key + UserID + p_level);
        string p_port = urlBasicOfMission + "startGoldArenaMission/" + UserID + "/" + p_level + "/" + p_key;
        Debuger.Log("Port_StartGoldLevel>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 魂光再现结束
    /// </summary>
    /// <returns>The form_ end endless settlement.</returns>
    public static string Port_EndGoldLevel(int p_getCoin, int p_getDiamond)
    {
        // Coins and diamonds are signed in path order; the spent-item counts travel separately in
        // Form_EndGoldLevel.
        string p_key = Encoders.Md5Sum(key + UserID + p_getCoin + p_getDiamond);
        string p_port = urlBasicOfMission + "passGoldArenaMission/" + UserID + "/"
                                             + p_getCoin + "/" + p_getDiamond + "/" + p_key;
        Debuger.Log("Port_EndGoldLevel>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 魂光再现结束Form
    /// </summary>
    /// <returns>The form_ end endless settlement.</returns>
    public static WWWForm Form_EndGoldLevel(int p_cannon, int p_bomber, int p_tieQiao)
    {
        WWWForm m_form = new WWWForm();
        m_form.AddField("costCannonCount", p_cannon);
        m_form.AddField("costBomberCount", p_bomber);
        m_form.AddField("costTieQiaoCount", p_tieQiao);
        Debuger.Log("Form_endGoldLevel>>" + m_form.ToString());
        return m_form;
    }

    #endregion
    #endregion

    #region 每日登陆奖励接口

    /// <summary>
    /// 获取奖励列表.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_LoginBoundList()
    {
        // Model-config requests sign key + appID + model name instead of UserID, so they do not
        // depend on UserID being set.
        string p_key = Encoders.Md5Sum(key + appID + "seriesLogin");
        string p_port = urlBasicOfServiceConf + "getModelConf/" + appID + "/seriesLogin/" + p_key;
        Debuger.Log("Port_LoginBoundList>>" + p_port);
        return p_port;
    }
    #endregion

    #region 系统服务接口

    #region 跑马灯获取

    /// <summary>
    /// 获取跑马灯.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetPaoMaDeng()
    {
        // Broadcast message list, signed over key + UserID.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserSystemData + "getBrodCastMsgList/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetPaoMaDeng>>" + p_port);
        return p_port;
    }

    #endregion

    #region 十连抽

    /// <summary>
    /// 十连抽接口
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_Lottery(bool p_ads)
    {
        // Unlike Port_LvlUpEquip, the ads marker here is in the signature as well as the path.
        // With p_ads, the hash covers key + UserID + "ads_2" and the path ends "/ads_2/<hash>";
        // without it, both leave the marker out.
        string p_key = Encoders.Md5Sum(key + UserID + (p_ads ? "ads_2" : string.Empty));
        string p_port = urlBasicOfUserSystemData + "getLottery/" + UserID + "/" + (p_ads ? "ads_2/" : string.Empty) + p_key;
        Debuger.Log("Port_Lottery>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 用免费礼券开宝箱
    /// </summary>
    /// <returns></returns>
    public static string Port_getLotteryBox(string boxId)
    {
        // boxId follows UserID in both hash and path.
        string p_key = Encoders.Md5Sum(key + UserID + boxId);
        string p_port = urlBasicOfUserSystemData + "getLotteryBox/" + UserID + "/" + boxId + "/" + p_key;
        Debuger.Log("Port_Lottery>>" + p_port);
        return p_port;
    }

    #region 刷新十连抽

    /// <summary>
    /// 刷新十连抽接口
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_AutoRefreshLotteryBounds()
    {
        // Automatic and manual lottery refreshes differ only by the Handler suffix on the action.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserSystemData + "refreshLottery/" + UserID + "/" + p_key;
        Debuger.Log("Port_AutoRefreshLotteryBounds>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 手动刷新十连抽
    /// </summary>
    /// <returns></returns>
    public static string Port_RefreshLotteryBounds()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserSystemData + "refreshLotteryHandler/" + UserID + "/" + p_key;
        Debuger.Log("Port_RefreshLotteryBounds>>" + p_port);
        return p_port;
    }

    #endregion
    #endregion

    #region 月卡奖励领取

    /// <summary>
    /// 领取月卡奖励.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetMonthCard()
    {
        // Month-card reward claim signs key + UserID only.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserSystemData + "getMonthCardReward/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetMonthCard>>" + p_port);
        return p_port;
    }
    #endregion

    #region 基金领取

    /// <summary>
    /// 基金接口.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetFightFund(int p_index)
    {
        // The fund index is signed and sent after UserID.
        string p_key = Encoders.Md5Sum(key + UserID + p_index);
        string p_port = urlBasicOfUserSystemData + "getGrowthFundReward/" + UserID + "/" + p_index + "/" + p_key;
        Debuger.Log("Port_GetFightFund>>" + p_port);
        return p_port;
    }

    #endregion

    #region 登陆领取
    /// <summary>
    /// 更新登陆奖励.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_UpdateLoginBound()
    {
        // Login reward claim signs key + UserID only.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserSystemData + "seriesLoginReward/" + UserID + "/" + p_key;
        Debuger.Log("Port_LoginBound>>" + p_port);
        return p_port;
    }
    #endregion

    #region 活动领取

    /// <summary>
    /// 获取活动信息
    /// </summary>
    /// <returns>The actives info.</returns>
    public static string Port_ActivesInfo()
    {
        // Activity status read, signed over key + UserID.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserSystemData + "getActivitesituation/" + UserID + "/" + p_key;
        Debuger.Log("Port_ActivesInfo>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 领取活动奖励.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_UpdateActivesBound()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserSystemData + "getActivitiesReward/" + UserID + "/" + p_key;
        Debuger.Log("Port_ActivesBound>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 活动开启条件配置
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetActivesBounds()
    {
        // Same model-config pattern as Port_LoginBoundList with the activityCount model;
        // ServerManager.appID and appID are the same field.
        string p_key = Encoders.Md5Sum(key + ServerManager.appID + "activityCount");
        string p_port = urlBasicOfServiceConf + "getModelConf/" + appID + "/activityCount/" + p_key;
        Debuger.Log("Port_GetActivesBounds>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 获取活动配置
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetActiveConf()
    {
        // Unsigned read from the game-server Activity base; Port_GetActiveComplete below adds
        // UserID.
        string p_port = urlBasicOfActivityGame + "getAllActivityConf";
        Debuger.Log("Port_GetActiveConf>>" + p_port);
        return p_port;
    }
    /// <summary>
    /// 获取玩家活动目前已完成信息
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetActiveComplete()
    {
        string p_port = urlBasicOfActivityGame + "getUserActiveComplete/" + UserID;
        Debuger.Log("Port_GetActiveComplete>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 完成活动领取奖励
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetActiveGift(string p_index, string p_id)
    {
        // p_index then p_id, in both hash and path.
        string p_key = Encoders.Md5Sum(key + UserID + p_index +p_id);
        string p_port = urlBasicOfActivityGame + "getUserActivityGift/" + UserID + "/" + p_index + "/" + p_id + "/" + p_key;
        Debuger.Log("Port_GetActiveGift>>" + p_port);
        return p_port;
    }
    #endregion
    #endregion

    #region CdKey接口
    #region 检测开启
    /// <summary>
    /// 检测开启
    /// </summary>
    /// <returns></returns>
    public static string Port_IsOpenCDKey()
    {
        // Model-config read of exCodeSwitch, signed over key + appID + model name.
        string p_key = Encoders.Md5Sum(key + appID + "exCodeSwitch");
        string p_port = urlBasicOfServiceConf + "getModelConf/" + appID + "/exCodeSwitch/" + p_key;
        Debuger.Log("Port_IsOpenCDKey>>" + p_port);
        return p_port;
    }
    #endregion


    public static string Port_AllConf()
    {
        // Signs key + appID and calls getGameConfClient on the center-server ServiceConf base.
        string p_key = Encoders.Md5Sum(key + ServerManager.appID);
        string p_port = urlBasicOfServiceConf + "getGameConfClient/" + ServerManager.appID + "/" + p_key;
        Debuger.Log("Port_AllConf>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// CD码兑换.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_CDKey()
    {
        // Unsigned redemption path; the code itself goes in the exchangeCode field from
        // Form_CDKey.
        string p_port = urlBasicOfServiceConfOfGame + "exchangeCode/" + UserID;
        Debuger.Log("Port_CDKey>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// CDKey兑换Form.
    /// </summary>
    /// <returns>WWW表单.</returns>
    /// <param name="_exchangeCode">兑换码.</param>
    public static WWWForm Form_CDKey(string _exchangeCode)
    {
        Debuger.Log("Form_CDKey>>" + "[exchangeCode]" + _exchangeCode);
        WWWForm m_form = new WWWForm();
        m_form.AddField("exchangeCode", _exchangeCode);
        return m_form;
    }
    #endregion

    #region 站内邮件接口

    /// <summary>
    /// 系统邮件.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetEmailOfSystem()
    {
        // System and private mail reads differ only in action name.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfGameMail + "getSystemMail/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetEmailOfSystem>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 私人邮件.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetEmailOfPrivate()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfGameMail + "getPrivateMail/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetEmailOfPrivate>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 邮件删除.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_DeleteEmail(string _id)
    {
        // The mail id comes before UserID in both the path and the hash, the reverse of the usual
        // order. With id "m1" and UserID "42", the hash covers key + "m142".
        string p_key = Encoders.Md5Sum(key + _id + UserID);
        string p_port = urlBasicOfGameMail + "removeMailById/" + _id + "/" + UserID + "/" + p_key;
        Debuger.Log("Port_DeleteEmail>>" + p_port);
        return p_port;
    }

    #endregion

    #region 战斗力排行榜

    /// <summary>
    /// 上传分数
    /// </summary>
    /// <returns>The rank up score.</returns>
    public static string Port_RankUpScore(RankData p_rankData)
    {
        // Signs the plain JSON of the RankData, while Form_RankUpScore sends the base64 of that
        // JSON. Build both from the same object in the same state so LitJson produces identical
        // text.
        string p_key = Encoders.Md5Sum(key + UserID + JsonMapper.ToJson(p_rankData));
        string p_port = urlBasicOfRank + "uploadScoreToRank/" + UserID + "/" + p_key;
        Debuger.Log("Port_RankUpScore>>" + p_port);
        return p_port;
    }

    public static WWWForm Form_RankUpScore(RankData p_rankData)
    {
        WWWForm m_form = new WWWForm();
        m_form.AddField("uploadData", GetBase64(JsonMapper.ToJson(p_rankData)));
        return m_form;
    }
    #endregion

    #region 排行榜
    /// <summary>
    /// 获取排行榜.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetListOfWorld()
    {
        // World rank and fighting-value rank differ only in action name.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfRank + "getWorldRank/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetListOfWorld>>" + p_port);
        return p_port;
    }

    public static string Port_GetZhanLiOfWorld()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfRank + "getFightValueRank/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetZhanLiOfWorld>>" + p_port);
        return p_port;
    }
    #endregion


    #region 好友系统

    #region 好友列表
    /// <summary>
    /// 获取好友列表.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetListOfFirends()
    {
        // Unsigned friend list keyed only by UserID.
        string p_port = urlBasicOfFirend + "getFriendDataByUserId/" + UserID;
        Debuger.Log("Port_GetListOfFirends>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 获取好友排行榜.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetListOfFirends_OfRank()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfFirend + "getFriendRankData/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetListOfFirends_OfRank>>" + p_port);
        return p_port;
    }

    #endregion

    #region 好友操作

    /// <summary>
    /// 添加好友.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_AddFirend()
    {
        // The friend's name is neither in the path nor signed; it travels in the friendName field
        // from Form_AddFirend.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfFirend + "addFriendByNameToSendMsg/" + UserID + "/" + p_key;
        Debuger.Log("Port_AddFirend>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 删除好友.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_DeleteFirend(string p_friendId)
    {
        string p_key = Encoders.Md5Sum(key + UserID + p_friendId);
        string p_port = urlBasicOfFirend + "removeFriendByUserId/" + UserID + "/" + p_friendId + "/" + p_key;
        Debuger.Log("Port_DeleteFirend>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 添加好友Form.
    /// </summary>
    /// <returns>WWW表单.</returns>
    /// <param name="_nick">昵称.</param>
    public static WWWForm Form_AddFirend(string _nick)
    {
        WWWForm m_form = new WWWForm();
        m_form.AddField("friendName", _nick);
        return m_form;
    }

    /// <summary>
    /// 回复邀请。
    /// </summary>
    /// <returns>接口地址 .</returns>
    /// <param name="p_val">p_val: 回复值 通过：确认添加  拒绝： 取消.</param>
    /// <param name="p_firedId">P_fired identifier.</param>
    /// <param name="p_msgId">P_msg identifier.</param>
    public static string Port_ReplyFriendInvite(int p_val, string p_firedId, string p_msgId)
    {
        // Hash order is friend id, message id, reply value, matching the path. p_val is passed
        // through as an int.
        string p_key = Encoders.Md5Sum(key + UserID + p_firedId + p_msgId + p_val);
        string p_port = urlBasicOfFirend + "confirmAddFriend/" + UserID + "/" + p_firedId + "/" + p_msgId + "/" + p_val + "/" + p_key;
        Debuger.Log("Port_ReplyFriendInvite>>" + p_port);
        return p_port;
    }

    #endregion

    #region 好友点亮

    /// <summary>
    /// 点亮.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GiveLight(string p_friendId)
    {
        // The friend id follows UserID in both hash and path.
        string p_key = Encoders.Md5Sum(key + UserID + p_friendId);
        string p_port = urlBasicOfFirend + "sendLightingToFriend/" + UserID + "/" + p_friendId + "/" + p_key;
        Debuger.Log("Port_GiveLight>>" + p_port);
        return p_port;
    }

    #endregion

    #region 帮助

    /// <summary>
    /// 获取帮助信息
    /// </summary>
    /// <returns>The friend help.</returns>
    public static string Port_FriendHelp()
    {
        // Reads the current help target from HelpSystem.Instance.mHelpInfo: isFriend true sends
        // index 0 and false sends 1, together with the stored fight value.
        return Port_FriendHelp(HelpSystem.Instance.mHelpInfo.userId, HelpSystem.Instance.mHelpInfo.isFriend ? 0 : 1, HelpSystem.Instance.mHelpInfo.fight);
    }

    public static string Port_FriendHelp(string p_friendId, int p_index, int p_fight)
    {
        // Friend id, index and fight value are signed in path order. Id "f7", index 0 and fight
        // 900 append "f70900".
        string p_key = Encoders.Md5Sum(key + UserID + p_friendId + p_index +p_fight);
        string p_port = urlBasicOfFirend + "friendHelpFight/" + UserID + "/" + p_friendId+ "/" + p_index + "/" + p_fight + "/" + p_key;
        Debuger.Log("Port_FriendHelp>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 获取随机帮助列表
    /// </summary>
    /// <returns>The friend help.</returns>
    public static string Port_StrangerHelpList()
    {
        // Stranger help list, signed over key + UserID.
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfFirend + "getStrangerHelpData/" + UserID + "/" + p_key;
        Debuger.Log("Port_StrangerHelpList>>" + p_port);
        return p_port;
    }

    #endregion

    #endregion

    #region 成就进度

    /// <summary>
    /// 获取成就列表
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetChengJiu()
    {
        // Unsigned config read whose path ends with a slash and no further segment.
        string p_port = urlBasicOfAccomplishment + "getAllAccomplishmentConf/";
        Debuger.Log("Port_GetChengJiu>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 领取成就.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetChengJiuBounds(string p_id)
    {
        // Claims one accomplishment by p_id, signed after UserID.
        string p_key = Encoders.Md5Sum(key + UserID + p_id);
        string p_port = urlBasicOfAccomplishment + "getUserAccomplishmentByUserId/" + UserID + "/" + p_id + "/" + p_key;
        Debuger.Log("Port_GetChengJiuBounds>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 成就进度.
    /// </summary>
    /// <returns>接口地址.</returns>
    public static string Port_GetChengJiuJinDu()
    {
        // Unsigned progress read keyed only by UserID.
        string p_port = urlBasicOfAccomplishment + "getUserAccomplishment/" + UserID;
        Debuger.Log("Port_GetChengJiuJinDu>>" + p_port);
        return p_port;
    }
    #endregion

    #region 任务列表

    /// <summary>
    /// 获取当前任务信息.
    /// </summary>
    /// <returns>The current task.</returns>
    public static string Port_GetCurrentTask()
    {
        // Unsigned task read; the claim below signs key + UserID.
        string p_port = urlBasicOfUserTask + "getUserTask/" + UserID;
        Debuger.Log("Port_GetCurrentTask>>" + p_port);
        return p_port;
    }

    /// <summary>
    /// 领取任务奖励.
    /// </summary>
    /// <returns>The task bound.</returns>
    public static string Port_GetTaskBound()
    {
        string p_key = Encoders.Md5Sum(key + UserID);
        string p_port = urlBasicOfUserTask + "getTaskReward/" + UserID + "/" + p_key;
        Debuger.Log("Port_GetTaskBound>>" + p_port);
        return p_port;
    }
    #endregion

    #region 服务器配置
    public static string Port_Weather()
    {
        // urlContinualConf already ends in getModelConf/, so only appID, the model name and the
        // signature are added, as in the other model-config reads.
        string p_key = Encoders.Md5Sum(key + appID + "weatherSwitch");
        string p_port = urlContinualConf + appID + "/weatherSwitch/" + p_key;
        Debuger.Log("Port_Weather>>" + p_port);
        return p_port;
    }

    public static string Port_TankActive()
    {
        string p_key = Encoders.Md5Sum(key + appID + "tankOpen");
        string p_port = urlContinualConf + appID + "/tankOpen/" + p_key;
        Debuger.Log("Port_TankActive>>" + p_port);
        return p_port;
    }
    #endregion

    #region Function

    #region GetBase64
    /// <summary>
    /// Gets the base64.
    /// </summary>
    /// <returns>The base64.</returns>
    /// <param name="p_jd">P_jd.</param>
    public static string GetBase64(string p_jd)
    {
        // Encoding.ASCII maps every non-ASCII character to '?', so the decoded text holds '?'
        // where such characters were. "[1]" becomes WzFd.
        Encoding utf8 = Encoding.ASCII;
        byte[] nUtf8 = utf8.GetBytes(p_jd);
        return Convert.ToBase64String(nUtf8, 0, nUtf8.Length);
    }
    #endregion

    #region GetServerDate
    /// <summary>
    /// Gets the server date.
    /// </summary>
    /// <returns>The server date.</returns>
    /// <param name="seconds">Seconds.</param>
    public static DateTime GetServerDate(long seconds)
    {
        // Adds the seconds to midnight on 1 January 1970 and then a fixed 8 hours. 0 gives
        // 1970-01-01 08:00, and 86400 gives 1970-01-02 08:00. The result has
        // DateTimeKind.Unspecified.
        DateTime myTime = new DateTime(1970, 1, 1);
        DateTime myTime2 = myTime.AddSeconds((double)(seconds)).AddHours(8);
        return myTime2;
    }

    #endregion

    public static long UnixTimeStempNow()
    {
        // The difference in 100-nanosecond ticks between the local clock and 1970-01-01 parsed as
        // a local date; one second is 10,000,000 ticks.
        return DateTime.Now.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks;
    }

    /// <summary>
    /// Https the connection server.
    /// </summary>
    /// <param name="_port">_port.</param>
    /// <param name="_finshImageCallback">_finsh image callback.</param>
    /// <param name="p_path">P_path.</param>
    public void HTTP_ConnectionServer(string _port, EventHandlerServerFinish_Image _finshImageCallback, string p_path, string p_tag)
    {
        // Image overload with no text callback, so HTTPConnectionServer skips decompression and
        // hands the downloaded texture, with p_path and p_tag passed through, to the callback.
        StartCoroutine(HTTPConnectionServer(_port, null, null, _finshImageCallback, p_path, p_tag));
    }
    /// <summary>
    /// Https the connection server.
    /// </summary>
    /// <param name="_port">_port.</param>
    /// <param name="_finshCallback">_finsh callback.</param>
    public void HTTP_ConnectionServer(string _port, EventHandlerServerFinish _finshCallback)
    {
        // No form: the request goes out with null post data, and the callback receives the
        // decompressed JSON text.
        StartCoroutine(HTTPConnectionServer(_port, null, _finshCallback, null, string.Empty, string.Empty));
    }

    /// <summary>
    /// Https the connection server.
    /// </summary>
    /// <param name="_port">_port.</param>
    /// <param name="_form">_form.</param>
    /// <param name="_finshCallback">_finsh callback.</param>
    public void HTTP_ConnectionServer(string _port, WWWForm _form, EventHandlerServerFinish _finshCallback)
    {
        // Sends the form's bytes as the body. All three overloads start the coroutine on this
        // component, so its GameObject must be active.
        StartCoroutine(HTTPConnectionServer(_port, _form, _finshCallback, null, string.Empty, string.Empty));
    }
    #endregion

    #region IDictionary

    /// <summary>
    /// Returns true only when data is a non-null JSON object holding the key; arrays, primitives
    /// and null all give false. The IDictionary cast relies on LitJson's JsonData implementing that
    /// interface.
    /// </summary>
    public static bool JsonDataContainsKey(JsonData data, string key)
    {
        bool result = false;
        if (data == null)
        {
            return result;
        }
        if (!(data.IsObject))
        {
            return result;
        }

        IDictionary dictionary = (IDictionary)data;
        if (dictionary == null)
        {
            return result;
        }
        if (dictionary.Contains(key))
        {
            result = true;
        }

        return result;
    }

    #endregion

    /// <summary>
    /// Writes each byte as two uppercase hex digits: {0x0A, 0xFF} gives "0AFF", and null or an
    /// empty array gives an empty string.
    /// </summary>
    public static string byteToHexStr(byte[] bytes)
    {
        string returnStr = string.Empty;
        if (bytes != null)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                returnStr += bytes[i].ToString("X2");
            }
        }
        return returnStr;
    }

    #region HTTP_ConnectionServer

    #region 委托

    /// <summary>
    /// 请求回调
    /// </summary>
    /// <param name="_text">_text.</param>
    public delegate void EventHandlerServerFinish(string _text);

    /// <summary>
    /// 图片请求回调
    /// </summary>
    /// <param name="_text">_text.</param>
    public delegate void EventHandlerServerFinish_Image(Texture _text, string p_path, string p_tag);

    /// <summary>
    /// 请求超时回调
    /// </summary>
    private delegate void EventHandlerServerTimeOut();
    #endregion

    /// <summary>
    /// Https the connection server.
    /// </summary>
    /// <returns>The https connection server.</returns>
    /// <param name="_port">_port.</param>
    /// <param name="_form">_form.</param>
    /// <param name="_finshCallback">_finsh callback.</param>
    /// <param name="_finshImageCallback">_finsh image callback.</param>
    /// <param name="p_value">P_value.</param>
    private IEnumerator HTTPConnectionServer(string _port, WWWForm _form, EventHandlerServerFinish _finshCallback, 
        EventHandlerServerFinish_Image _finshImageCallback, string p_value, string p_tag)
    {
        // Shows the network indicator if one exists. It is closed on success or by NetworkTimeOut,
        // but stays open while retries continue.
        if ((UINetworking.Instance))
        {
            UINetworking.Instance.Open();
        }

        // Loop flag that stays true until a request comes back without an error.
        bool isPort_Stop = true;

        // This form exists only to obtain a header dictionary; its one field is never sent. The
        // same dictionary, with the token header when Token is set, is reused for every attempt.
        WWWForm mForm = new WWWForm();
        mForm.AddField("name", "value");
        Dictionary<string, string> mMetaHeaders = mForm.headers;

        if (Token != string.Empty)
        {
            mMetaHeaders["Solvovextoken"] = Token;
        }

        int failTime = 0;

        while (isPort_Stop)
        {
            WWW request_httpPostVid;

            // With a form, the raw form bytes become the body; without one, null post data is
            // passed.
            if (_form != null)
            {
                request_httpPostVid = new WWW(_port, _form.data, mMetaHeaders);
            }
            else
                request_httpPostVid = new WWW(_port, null, mMetaHeaders);

            // Suspends the coroutine until the WWW finishes or fails.
            yield return request_httpPostVid;

            if (request_httpPostVid.error != null)
            {
                failTime++;
                // The thirteenth consecutive failure calls NetworkTimeOut, which stops this
                // component's coroutines and so ends the loop at its next yield. Failures 1 to 12
                // are only logged and retried.
                if (failTime > 12)
                    NetworkTimeOut();

                Debuger.Log("[Error:]" + request_httpPostVid.error + "[Port:]" + _port);
            }
            else
            {
                Debuger.Log("network End......");
                /* 网络优化 */
                if ((UINetworking.Instance))
                {
                    UINetworking.Instance.Close();
                }

                // Success ends the loop after this pass. CancelInvoke removes any NetworkTimeOut
                // scheduled with Invoke on this component.
                isPort_Stop = false;
                CancelInvoke("NetworkTimeOut");

                Debuger.Log("Log<<" + request_httpPostVid.text);

                // Text replies are read as base64 of gzip data; image requests skip this whole
                // block.
                if (_finshImageCallback == null)
                {
                    #region GZip解压
                    // Base64 text becomes bytes, SharpZipLib gunzips them in 4096-byte reads until
                    // Read returns 0, and the bytes become a string via Encoding.Default, which
                    // LitJson parses. A reply that is not valid base64 or gzip throws here, ending
                    // the coroutine without a callback.
                    byte[] base64Decode = Convert.FromBase64String(request_httpPostVid.text);
                    GZipInputStream uncompGzip = new GZipInputStream(new MemoryStream(base64Decode));
                    MemoryStream outputStream = new MemoryStream(4096);
                    byte[] buffer = new byte[4096];

                    int nRead;
                    while ((nRead = uncompGzip.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outputStream.Write(buffer, 0, nRead);
                    }

                    byte[] uncompBytes = outputStream.ToArray();
                    string uncomp_jd = System.Text.Encoding.Default.GetString(uncompBytes);
                    JsonData mJsonData = JsonMapper.ToObject(uncomp_jd);
                    #endregion
                    #region switch
                    // Each JSON reply's ret value, as a string, selects a prompt below. The
                    // callback still runs afterwards for every code except -1026 and -1027.
                    string p_ret = mJsonData["ret"].ToString();

                    if (p_ret != null)
                    {
                        switch (p_ret)
                        {
                            // On success, a non-empty data.accomplishMsg is shown in a function
                            // prompt. JsonDataContainsKey only checks that data is an object
                            // holding that key.
                            case "1000"://成功时提示信息
                                if (JsonDataContainsKey(mJsonData["data"], "accomplishMsg"))
                                {
                                    Debuger.Log("成就达成《《" + mJsonData["data"]["accomplishMsg"].ToString());
                                    if (mJsonData["data"]["accomplishMsg"].ToString() != String.Empty)
                                    {
                                        UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_GongNeng).GetComponent<UIPromptInfo_GongNeng>().SetPrompt(mJsonData["data"]["accomplishMsg"].ToString());
                                    }
                                }
                                break;
                            case "-1025":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.NickNameBuHeFa);
                                break;
                            // These two codes show a prompt, stop every coroutine on this
                            // component and yield, so this coroutine never resumes and the finish
                            // callback is not called.
                            case "-1026":
                                UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.NetworkError);
                                StopAllCoroutines();
                                yield return null;
                                break;
                            case "-1027":
                                UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.ZhangHaoChongFu);
                                StopAllCoroutines();
                                yield return null;
                                break;
                            // -2007 and -3003 both open the LightBuy UI.
                            case "-2007":
                                UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
                                break;
                            case "-3003":
                                UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
                                break;
                            // -3004 activates the shared LackOfDiamond object instead of creating
                            // a prompt.
                            case "-3004":
                                PublicUIManager.Instance.LackOfDiamond.SetActive(true);
                                break;
                            // The remaining codes each create a PromptInfo panel with a fixed
                            // message; -3021 and -3022 share the same message. Codes not listed
                            // show nothing here.
                            case "-3016":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfChengJiuYiGet);
                                break;
                            case "-3017":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfChengJiu);
                                break;
                            case "-3018":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfMedel);
                                break;
                            case "-3019":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfJingJiTimes);
                                break;
                            case "-3020":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfTankUpStar);
                                break;
                            case "-3021":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfUpDriverChip);
                                break;
                            case "-3022":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfUpDriverChip);
                                break;
                            case "-3023":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfUpDriverTimes);
                                break;
                            case "-3024":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfTimes);
                                break;
                            case "-3025":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfInteral);
                                break;
                            case "-3026":
                                UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfLightGet);
                                break;
                            default:
                                break;
                        }
                    }
                    #endregion

                    // The callback gets the decompressed JSON text, which callers parse again
                    // themselves.
                    if (_finshCallback != null)
                    {
                        _finshCallback(uncomp_jd);
                    }
                }

                // Image requests pass the WWW texture and the two pass-through strings. When both
                // callbacks are set, only this one runs, because the text block was skipped.
                if (_finshImageCallback != null)
                {
                    _finshImageCallback(request_httpPostVid.texture, p_value, p_tag);
                }
            }
        }

        yield break;

    }
    #region 网络重连

    /// <summary>
    /// 网络连接统一超时回调,弹出激活窗口
    /// </summary>
    private void NetworkTimeOut()
    {
        // Closes the indicator, stops every coroutine on this component, including other requests
        // still in flight, and then shows the network-error prompt.
        Debuger.Log("[OnHTTPTimeOut]");

        if ((UINetworking.Instance))
        {
            UINetworking.Instance.Close();
        }

        StopAllCoroutines();
        if ((UIFriendlyPrompt.Instance))
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.NetworkError);
        }
    }
    #endregion
    #endregion
}
