/*
 * Connects the game's login and payment results to a native iOS SDK bridge for the channel chosen
 * at startup. A login runs from Login, which opens the native login view, to
 * IOSBelveVelLoginCallBack, which routes the SDK's string to the channel's callback parser. That
 * parser stores the uid and session and calls LoginVerify, which sends the channel's verify
 * request with FHttpVerify as the handler. FHttpVerify continues only on ret "1000" and passes the
 * JSON to the channel's verifier, which either hands a prefixed user id to UILogin.SDKLogin or
 * reopens the reset-login UI. _uid and _sessionId are shared along this path: some verifiers read
 * the uid saved by the callback, while others take it from the server reply.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Used as a singleton: Awake stores the most recently awakened instance in _instance, and nothing
/// else in the class assigns it.
/// </summary>
public class IOSSDKManager : MonoBehaviour
{
    //instance
    private static IOSSDKManager _instance;

    //调用商店的相关参数，付款的时候必须使用
    private string _uid = string.Empty;
    /// <summary>
    /// The callback parsers that split a uid|token string store the token here, and Login clears it
    /// together with _uid.
    /// </summary>
    private string _sessionId = string.Empty;

    /// <summary>
    /// Returns null until some instance has run Awake.
    /// </summary>
    public static IOSSDKManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // Order matters here: the instance is published first, then the channel is set, and only
        // after that can initIOSSDK switch on the channel.
        _instance = this;
        SetChanelID();
        initIOSSDK();
    }

    /// <summary>
    /// Sets the channel from the x code channel.
    /// </summary>
    public void SetChanelID()
    {
        // Test is the fallback. Only in the iPhone player is it replaced by the native channel
        // number cast to ChannelType, so elsewhere every channel switch in this class takes its
        // default branch.
        IDDataMananger.mChannel = ChannelType.Test;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            IDDataMananger.mChannel = (ChannelType)IOSForXcodeManager.getXcodeChannel();
    }

    /// <summary>
    /// Every case, including default, only breaks, so calling this changes no state.
    /// </summary>
    public void initIOSSDK()
    {

        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:
                break;
            case ChannelType.PPHelper:
                break;
            case ChannelType.BaiDu91:
                break;
            case ChannelType.Itools:
                break;
            case ChannelType.KuaiYong:
                break;
            case ChannelType.AiSi:
                break;
            case ChannelType.TongBuTui:
                break;
            case ChannelType.AiBei:
                break;
            case ChannelType.XYHelper:
                break;
            case ChannelType.IApple:
                break;
            default:
                break;

        }

    }

    /// <summary>
    /// 登录
    /// </summary>
    public void Login()
    {
        Debug.Log("IOSSDKManager Login");
        // Clears the ids from any earlier login, so a verifier that reads _uid cannot pick up a
        // stale value before the new callback stores one.
        _uid = string.Empty;
        _sessionId = string.Empty;
        IOSForXcodeManager.showLoginView();
    }

    /// <summary>
    /// 登录的时候验证是否成功登录
    /// </summary>
    /// <param name='uid'>
    /// Uid.
    /// </param>
    /// <param name='session'>
    /// Session.
    /// </param>
    public void LoginVerify(string uid, string session)
    {
        // Sends the channel's verify request with FHttpVerify as the response handler. Which of
        // uid and session each request uses differs by channel. Channels with an empty case, or no
        // case, send nothing, so FHttpVerify never runs for them.
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:
                break;
            case ChannelType.PPHelper:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyPPHelper(uid), FHttpVerify);
                break;
            case ChannelType.BaiDu91:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyBaiDu91(uid, session), FHttpVerify);
                break;
            case ChannelType.Itools:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyItools(session), FHttpVerify);
                break;
            case ChannelType.KuaiYong:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyKuaiYong(uid), FHttpVerify);
                break;
            case ChannelType.AiSi:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyAiSi(uid), FHttpVerify);
                break;
            case ChannelType.TongBuTui:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyTongBuTui(session), FHttpVerify);
                break;
            case ChannelType.AiBei:
                break;
            case ChannelType.XYHelper:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyXYHelper(uid, session), FHttpVerify);
                break;
            case ChannelType.IApple:
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginVerifyIApple(uid, session), FHttpVerify);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// 登录验证平台返回结果
    /// </summary>
    /// <param name='p_text'>
    /// P_text.
    /// </param>
    private void FHttpVerify(string p_text)
    {
        Debuger.Log("FHttpVerify<<" + p_text);
        JsonData t_jd = JsonMapper.ToObject(p_text);
        // The reply must be JSON with a top-level "ret", compared as text. Any value other than
        // "1000" shows the reset-login UI instead of continuing.
        if (t_jd["ret"].ToString() == "1000")
        {
            // The expected success code handed to each verifier. Only the first two verifiers in
            // the switch compare against it; the rest check fixed values of their own.
            string t_winId = string.Empty;
            switch (IDDataMananger.mChannel)
            {
                case ChannelType.XiaoMi:
                    break;
                case ChannelType.PPHelper://PP助手
                    t_winId = "1";
                    PPHelperLoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.BaiDu91://91助手
                    t_winId = "1";
                    BaiDu91LoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.Itools://ITools
                    t_winId = "1";
                    ItoolsLoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.KuaiYong://快用
                    t_winId = "0";
                    KuaiYongLoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.AiSi://AiSi
                    t_winId = "0";
                    AiSiLoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.TongBuTui://同步推
                    t_winId = "1";
                    TongBuTuiLoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.AiBei://爱贝
                    t_winId = "1";
                    AiBeiLoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.XYHelper://XYHelper
                    t_winId = "0";
                    XYHelperLoginVerify(t_jd, t_winId);
                    break;
                case ChannelType.IApple:
                    t_winId = "1";
                    IAppleLoginVerify(t_jd, t_winId);
                    break;
                default:
                    break;
            }
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// PPHelper登录平台返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void PPHelperLoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("PPHelperLoginVerify:" + t_jd.ToJson());
        // Success needs data.state.code equal to t_winId ("1"). The raw accountId is kept in _uid,
        // and only the id sent to UILogin gets the two-letter prefix, so accountId 42 logs in as
        // the prefix followed by 42.
        if (t_jd["data"]["state"]["code"].ToString() == t_winId)
        {
            string t_uid = t_jd["data"]["data"]["accountId"].ToString();
            this._uid = t_uid;
            t_uid = "PP" + t_uid;
            UILogin.Instance.SDKLogin(t_uid);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// PPHelper登录回调
    /// </summary>
    /// <param name="paramNoti"></param>
    private void PPHelperLoginCallBack(string paramNoti)
    {
        Debug.Log("PPHelperLoginCallBack:" + paramNoti);
        // The whole callback string is taken as the uid, and no session is passed.
        LoginVerify(paramNoti, null);
    }

    /// <summary>
    /// 91登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void BaiDu91LoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("BaiDu91LoginVerify:" + t_jd.ToJson());
        // bool.Parse accepts "true" or "false" in any letter case and throws FormatException on
        // anything else. A missing or non-boolean res therefore ends verification with an
        // exception rather than the reset UI.
        bool t_isOk = bool.Parse(t_jd["data"]["res"].ToString());
        if (t_isOk)
        {
            if (t_jd["data"]["msg"]["ErrorCode"].ToString() == t_winId)
            {
                // The uid comes from _uid as saved by the matching login callback, not from the
                // reply, so that callback must have run first.
                string t_uid = "BD" + this._uid;
                UILogin.Instance.SDKLogin(t_uid);
            }
            else
            {
                MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
            }
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// 91登录回调
    /// </summary>
    /// <param name="str"></param>
    private void BaiDu91LoginCallBack(string str)
    {
        // Expects "uid|session". A string without '|' splits into one element, so strInfo[1]
        // throws IndexOutOfRangeException; any parts after the second are ignored.
        string[] strInfo = str.Split('|');
        Debug.Log("BaiDu91LoginCallBack:" + strInfo[0] + " session:" + strInfo[1]);
        this._uid = strInfo[0];
        this._sessionId = strInfo[1];
        LoginVerify(strInfo[0], strInfo[1]);
    }

    /// <summary>
    /// Itools登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void ItoolsLoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("ItoolsLoginVerify:" + t_jd.ToJson());
        if (t_jd["data"]["status"].ToString() == "success")
        {
            // As in the other verifiers that read _uid, this relies on the uid saved by the
            // callback before verification.
            string t_uid = this._uid;
            t_uid = "IT" + t_uid;
            UILogin.Instance.SDKLogin(t_uid);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// Itools登录回调
    /// </summary>
    /// <param name="str"></param>
    private void ItoolsLoginCallBack(string str)
    {
        string[] strInfo = str.Split('|');
        Debug.Log("TongBuTuiLoginCallBack:" + strInfo[0] + " token:" + strInfo[1]);
        this._uid = strInfo[0];
        this._sessionId = strInfo[1];
        LoginVerify(strInfo[0], strInfo[1]);
    }

    /// <summary>
    /// 快用登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void KuaiYongLoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("KuaiYongLoginVerify:" + t_jd.ToJson());
        // Here the reply carries the uid in data.data.guid, which overwrites _uid before the
        // prefixed id goes to UILogin.
        if (t_jd["data"]["code"].ToString() == "0")
        {
            string t_uid = t_jd["data"]["data"]["guid"].ToString();
            this._uid = t_uid;
            t_uid = "KY" + t_uid;
            UILogin.Instance.SDKLogin(t_uid);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// 快用登录回调
    /// </summary>
    /// <param name="str"></param>
    private void KuaiYongLoginCallBack(string str)
    {
        // Passes the whole string as the uid, with a null session.
        LoginVerify(str, null);
    }

    /// <summary>
    /// AiSi登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void AiSiLoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("AiSiLoginVerify:" + t_jd.ToJson());
        if (t_jd["data"]["status"].ToString() == "0")
        {
            // The userid from the reply replaces _uid, as in the other verifiers that take the uid
            // from the server.
            string t_uid = t_jd["data"]["userid"].ToString();
            this._uid = t_uid;
            t_uid = "AS" + t_uid;
            UILogin.Instance.SDKLogin(t_uid);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// AiSi登录回调
    /// </summary>
    /// <param name="str"></param>
    private void AiSiLoginCallBack(string str)
    {
        LoginVerify(str, null);
    }

    /// <summary>
    /// 同步推登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void TongBuTuiLoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("TongBuTuiLoginVerify:" + t_jd.ToJson());
        // The code field serves as both the result and the user id. "0" and "-1" mean failure, and
        // any other value becomes the uid. Example: code "10025" stores 10025 in _uid and logs in
        // as the prefix plus 10025.
        if (t_jd["data"]["code"].ToString() != "0" && t_jd["data"]["code"].ToString() != "-1")
        {
            string t_uid = t_jd["data"]["code"].ToString();
            this._uid = t_uid;
            t_uid = "TB" + t_uid;
            UILogin.Instance.SDKLogin(t_uid);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// TongBuTui登录回调
    /// </summary>
    /// <param name="str"></param>
    private void TongBuTuiLoginCallBack(string str)
    {
        string[] strInfo = str.Split('|');
        Debug.Log("TongBuTuiLoginCallBack:" + strInfo[0] + " token:" + strInfo[1]);
        this._uid = strInfo[0];
        this._sessionId = strInfo[1];
        LoginVerify(strInfo[0], strInfo[1]);
    }

    /// <summary>
    /// 爱贝登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void AiBeiLoginVerify(JsonData t_jd, string t_winId)
    {
        // Only logs the reply. Neither SDKLogin nor the reset UI is triggered, so the login screen
        // stays as it was.
        Debug.Log("AiBeiLoginVerify:" + t_jd.ToJson());
    }

    /// <summary>
    /// 爱贝登录回调 没有回调,需要通过webview交互
    /// </summary>
    /// <param name="str"></param>
    private void AiBeiLoginCallBack(string str)
    {
    }

    /// <summary>
    /// XYHelper登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void XYHelperLoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("XYHelperLoginVerify:" + t_jd.ToJson());
        // Success is data.ret equal to "0", and t_winId is not consulted.
        if (t_jd["data"]["ret"].ToString() == "0")
        {
            string t_uid = this._uid;
            t_uid = "XY" + t_uid;
            UILogin.Instance.SDKLogin(t_uid);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// XYHelper登录回调
    /// </summary>
    /// <param name="str"></param>
    private void XYHelperLoginCallBack(string str)
    {
        string[] strInfo = str.Split('|');
        Debug.Log("XYHelperLoginCallBack:" + strInfo[0] + " token:" + strInfo[1]);
        this._uid = strInfo[0];
        this._sessionId = strInfo[1];
        LoginVerify(strInfo[0], strInfo[1]);
    }

    /// <summary>
    /// IApple登录返回
    /// </summary>
    /// <param name="t_jd"></param>
    /// <param name="t_winId"></param>
    private void IAppleLoginVerify(JsonData t_jd, string t_winId)
    {
        Debug.Log("IAppleLoginVerify:" + t_jd.ToJson());
        // Success is data.status equal to "1", and the uid comes from the earlier callback.
        if (t_jd["data"]["status"].ToString() == "1")
        {
            string t_uid = this._uid;
            t_uid = "IA" + t_uid;
            UILogin.Instance.SDKLogin(t_uid);
        }
        else
        {
            MenuSceneUIManager.Instance.resetLoginGameUI.SetActive(true);
        }
    }

    /// <summary>
    /// IOS登录回调
    /// </summary>
    /// <param name="str"></param>
    private void IAppleLoginCallBack(string str)
    {
        // Uses the same uid|token split as the other callbacks and fails the same way when '|' is
        // missing.
        string[] strInfo = str.Split('|');
        Debug.Log("IAppleLoginCallBack:" + strInfo[0] + " token:" + strInfo[1]);
        this._uid = strInfo[0];
        this._sessionId = strInfo[1];
        LoginVerify(strInfo[0], strInfo[1]);
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="result"></param>
    private void IOSBelveVelPayCallBack(string result)
    {
        // Only the exact lowercase string "true" counts as success. "True", an empty string or
        // null are all reported as failure.
        if ("true".Equals(result))
        {
            SDKMananger.Instance.sdkPayResult(true);
        }
        else
        {
            SDKMananger.Instance.sdkPayResult(false);
        }
    }

    /// <summary>
    /// 登录回调
    /// </summary>
    /// <param name="str"></param>
    private void IOSBelveVelLoginCallBack(string str)
    {
        // Receives the native login result. The channel decides which parser reads the string,
        // because the formats differ: some channels send a bare uid, others uid|token.
        switch (IDDataMananger.mChannel)
        {
            case ChannelType.XiaoMi:
                break;
            case ChannelType.PPHelper:
                PPHelperLoginCallBack(str);
                break;
            case ChannelType.BaiDu91:
                BaiDu91LoginCallBack(str);
                break;
            case ChannelType.Itools:
                ItoolsLoginCallBack(str);
                break;
            case ChannelType.KuaiYong:
                KuaiYongLoginCallBack(str);
                break;
            case ChannelType.AiSi:
                AiSiLoginCallBack(str);
                break;
            case ChannelType.TongBuTui:
                TongBuTuiLoginCallBack(str);
                break;
            case ChannelType.AiBei:
                AiBeiLoginCallBack(str);
                break;
            case ChannelType.XYHelper:
                XYHelperLoginCallBack(str);
                break;
            case ChannelType.IApple:
                IAppleLoginCallBack(str);
                break;
            default:
                break;

        }

    }

    /// <summary>
    /// 登出
    /// </summary>
    public void IOSBelveVelLogout()
    {
        Debug.Log("IOSBelvevelLogout");
        // Forwards the SDK's logout to UILogout.SDKLogout without clearing _uid or _sessionId.
        UILogout.SDKLogout();
    }

    /// <summary>
    /// 注销
    /// </summary>
    public void loginOut()
    {
        // Outside the iPhone player this is skipped entirely, with no fallback and no log.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("loginOut");
            IOSForXcodeManager.loginOut();
        }
    }

    /// <summary>
    /// 显示SDK的工具栏（主要显示官方论坛等其他功能的按钮）
    /// </summary>
    public void IOSShowToolBar()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("IOSShowToolBar");
            IOSForXcodeManager.showToolBar();
        }
    }

    /// <summary>
    /// 隐藏SDK的工具栏（主要显示官方论坛等其他功能的按钮）
    /// </summary>
    public void IOSHideToolBar()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("IOSHideToolBar");
            IOSForXcodeManager.hideToolBar();
        }
    }

    /// <summary>
    /// 向SDK注册推送ID是为了更好的发送定向推送服务（main.m文件中的宏kUMessageAppKey必须正确）
    /// </summary>
    /// <param name="userId">当前登录的玩家ID</param>
    public void IOSRegistPushUserId(string userId)
    {
        // As with the toolbar calls, the id reaches the native side only in the iPhone player and
        // is dropped silently elsewhere.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("IOSRegistPushUserId");
            IOSForXcodeManager.registPushUserId(userId);
        }
    }
}
