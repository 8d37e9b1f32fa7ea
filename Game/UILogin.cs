/*
 * Drives the login screen and the chain of requests after a successful login. Button handlers and
 * SDK callbacks send either a tourist login or a name and key login, and every path ends in
 * LoginFinish, which on ret 1000 stores the session values and requests the server list.
 * InitBasicInfo fetches notices and the CD-key flag; the notice reply loads config and asks for
 * user basic info, whose callback opens either the nickname screen or the account screen and login
 * bonus check. curLoginType, set by whichever handler started the login, is read later when
 * reporting the account type.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;
using System.Collections.Generic;

public class UILogin : MonoBehaviour
{
    enum LoginType
    {
        YouKe = 0,
        ZhuCe = 1,
    }

    /// <summary>
    /// Set in Awake, so Instance returns the last UILogin that woke, or null before any has.
    /// </summary>
    static UILogin instance;

    public UIInput userNameForLogin;
    public UIInput userKeyForLogin;

    public GameObject buttonLogin;
    public GameObject buttonRegisterUI;
    public GameObject buttonKuaiSuKaiShi;
    public GameObject loginUI;
    public GameObject touchLoginUI;
    public GameObject buttonLoginGuest;
    public GameObject buttonLoginQQ;
    public GameObject buttonLoginWeiXin;
    public GameObject buttonStart;

    public static UILogin Instance
    {
        get
        {
            return instance;
        }
    }

    public bool isLogout = false;

    /// <summary>
    /// Each login path overwrites this before sending its request.
    /// </summary>
    private LoginType curLoginType = LoginType.ZhuCe;
    private JsonData _tempOfBasicInfo;
    static Dictionary<string, int> hv;

    void Awake()
    {
        instance = this;
        UIEventListener.Get(buttonLogin).onClick = OnLoginCallback;
        UIEventListener.Get(buttonRegisterUI).onClick = OnRegisterUICallback;
        UIEventListener.Get(buttonKuaiSuKaiShi).onClick = OnKuaiSuKaiShiCallback;

        // The QQ and WeiXin buttons are wired only when the guest button is assigned, so all three
        // are expected together.
        if (buttonLoginGuest != null)
        {
            UIEventListener.Get(buttonLoginGuest).onClick = OnKuaiSuKaiShiCallback;
            UIEventListener.Get(buttonLoginQQ).onClick = OnLoginQQCallback;
            UIEventListener.Get(buttonLoginWeiXin).onClick = OnLoginWeiXinCallback;
        }

        UIEventListener.Get(buttonStart).onClick = OnStartCallback;
    }

    /// <summary>
    /// Each time this object is enabled it sends a tourist login at once and then disables itself,
    /// which also runs OnDisable.
    /// </summary>
    void OnEnable()
    {
        OnKuaiSuKaiShiCallback(null);
        gameObject.SetActive(false);
    }

    void OnStartCallback(GameObject _button)
    {
        SDKMananger.Instance.LoginUI();
    }

    void OnDisable()
    {
        MIXAdapter.DismissMIX();
    }

    void OnRegisterUICallback(GameObject _button)
    {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.registerGUI.SetActive(true);
    }

    /// <summary>
    /// Used by the guest button and by OnEnable; the argument is ignored, so null is accepted.
    /// </summary>
    public void OnKuaiSuKaiShiCallback(GameObject _button)
    {
        curLoginType = LoginType.YouKe;

        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_TouristLogin(), LoginFinish);
    }
    public void OnLoginQQCallback(GameObject pSender)
    {
        Debuger.Log("QQ登录");
        // QQ and WeiXin logins are recorded as YouKe too, so FUserBasicInfo reports them with
        // AccountType.TYPE1.
        curLoginType = LoginType.YouKe;
        LeapSDKMananger.Instance.LoginQQ();
    }
    public void OnLoginWeiXinCallback(GameObject pSender)
    {
        Debuger.Log("微信登录");
        curLoginType = LoginType.YouKe;
        LeapSDKMananger.Instance.LoginWeiXin();
    }

    /// <summary>
    /// Tourist login carrying an id from the SDK; its reply goes to LoginFinish like the other
    /// paths.
    /// </summary>
    public void SDKLogin(string p_id)
    {
        curLoginType = LoginType.YouKe;
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager
            .Port_TouristLogin(p_id), LoginFinish);
    }

    /// <summary>
    /// Copies the registered name and key into the input fields and reuses the normal login path,
    /// so the empty-field checks still run.
    /// </summary>
    public void RegisterSuccessLogin()
    {
        UserData.Instance.controlModel = UserData.Instance.controlType[0];

        userNameForLogin.value = Global.Instance.UserName;
        userKeyForLogin.value = Global.Instance.UserKey;

        OnLoginCallback(gameObject);
    }

    /// <summary>
    /// An empty name is reported before an empty key; a ZhuCe login is sent only when both fields
    /// are filled.
    /// </summary>
    void OnLoginCallback(GameObject _button)
    {
        if (userNameForLogin.value == string.Empty)
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.UserNull);
        }
        else if (userKeyForLogin.value == string.Empty)
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.KeyNull);
        }
        else
        {
            curLoginType = LoginType.ZhuCe;
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_Login(), ServerManager.Form_Login(userNameForLogin.value, userKeyForLogin.value), LoginFinish);
        }
    }

    /// <summary>
    /// Only ret codes -1014, -1002 and 1000 are handled; any other code is only logged.
    /// </summary>
    public void LoginFinish(string _text)
    {
        JsonData data = JsonMapper.ToObject(_text);
        Debuger.Log("LoginFinish>>" + data["ret"].ToString());

        switch (data["ret"].ToString())
        {
            case "-1014":
                UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.UserBan);
                break;
            case "-1002":
                UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.KeyError);
                // Only the key-error case closes the UINetworking panel.
                UINetworking.Instance.Close();
                break;
            case "1000":
                ServerManager.UserID = data["data"]["_id"].ToString();
                ServerManager.UserName = data["data"]["username"].ToString();
                ServerManager.Token = data["data"]["token"].ToString();
                // serverId and registerTime are cast straight from JsonData, so their JSON values
                // must be int and long or LitJson throws.
                SystemServer.Instance.recordSelectZoneIndex = (int)data["data"]["serverId"];
                // For tourist and SDK logins these are whatever the input fields currently hold.
                Global.Instance.UserName = userNameForLogin.value;
                Global.Instance.UserKey = userKeyForLogin.value;
                ServerManager.FirstLonginTime = (long)data["data"]["registerTime"];
                gameObject.SetActive(false);
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetServerList(), FHttpServerInfo);
                break;
        }
    }

    void FHttpServerInfo(string p_text)
    {
        Debuger.Log("FHttpServerInfo<<" + p_text);
        JsonData returnData = JsonMapper.ToObject(p_text);
        SystemServer.Instance.Init(returnData);
    }
    #region ReLogin Function

    void ReLogin()
    {
        UINetworking.Instance.Close();

        UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.NetworkError);

        Debuger.Log(" 网络连接失败！！！ ");
        StopAllCoroutines();
    }

    #endregion

    /// <summary>
    /// Sends two requests back to back; their replies can arrive in either order, since the notice
    /// reply leads on to user info while the CD-key reply only sets a flag.
    /// </summary>
    public void InitBasicInfo()
    {
        // 活动信息
        ActiveSystem.Instance.GetActiveInfo();

        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_Notice(), GetConfigFinish);
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IsOpenCDKey(), FHttpOpenCDKey);
    }

    void FHttpOpenCDKey(string p_text)
    {
        JsonData data = JsonMapper.ToObject(p_text);
        if (data["ret"].ToString() == "1000")
        {
            // The CD-key feature is on only when confData.code is exactly 1; a reply other than
            // 1000 leaves the flag unchanged.
            ServerData.Instance.database.openCDKey = (int)data["data"]["confData"]["code"] == 1;
        }
    }

    void GetConfigFinish(string p_text)
    {
        UserData.Instance.SetAllConfig(p_text);
        God.Instance.GetUserBasicInfo();
        // FUserBasicInfo runs when God raises userBasicInfo; each call here adds one more
        // subscription.
        God.Instance.userBasicInfo += FUserBasicInfo;
    }

    void FUserBasicInfo()
    {
        // When hasNickName is 0, the account type is reported (ZhuCe as REGISTERED, YouKe as
        // TYPE1) and the nickname screen opens; otherwise the account screen opens and the login
        // bonus check runs.
        if (God.Instance.user.hasNickName == 0)
        {
            switch (curLoginType)
            {
                case LoginType.ZhuCe:
                    m_TalkingData.Instance.TD_SetAccoundName(ServerManager.UserName);
                    m_TalkingData.Instance.TD_SetAccountType(AccountType.REGISTERED);
                    break;
                case LoginType.YouKe:
                    m_TalkingData.Instance.TD_SetAccoundName(ServerManager.UserName);
                    m_TalkingData.Instance.TD_SetAccountType(AccountType.TYPE1);
                    break;
            }
            MenuSceneUIManager.Instance.nickNameGUI.SetActive(true);
        }
        else
        {
            MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
            Instance.LoginBounds();
        }
    }

    public void LoginBounds()
    {
        // When HasLoginBound is true the bonus panel opens at landDayCount; otherwise gongGaoGUI
        // opens directly.
        if (God.Instance.user.loginInfo.HasLoginBound())
        {
            UILoginBounds.Instance.OpenLoginBounds(God.Instance.user.loginInfo.landDayCount);
        }
        else
        {
            MenuSceneUIManager.Instance.gongGaoGUI.SetActive(true);
        }
    }
}
