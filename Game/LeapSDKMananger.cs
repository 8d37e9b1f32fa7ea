using UnityEngine;

/// <summary>
/// Channel SDK for QQ and WeChat sign-in and its ad view. Every call goes to the native activity by
/// method name, and the activity answers a sign-in by method name (LoginQQFinish, LoginWeiXinFinish).
/// _isLogin says whether the channel account is signed in; SignOut clears it.
/// </summary>
public class LeapSDKMananger : SDKBase
{
    private static LeapSDKMananger instance;
    public static LeapSDKMananger Instance
    {
        get { return instance; }
    }

    public bool _isLogin = false;
    private bool _isQQ;
    private string _uid;

    void Awake()
    {
        instance = this;
    }

    public void LoginQQ()
    {
        CSharpToJava("LoginQQ");
    }

    public void LoginWeiXin()
    {
        CSharpToJava("LoginWeiXin");
    }

    /// <summary>
    /// Called by native code by method name with the id of the QQ account that signed in.
    /// </summary>
    void LoginQQFinish(string p_uid)
    {
        LoginFinish(true, p_uid);
    }

    /// <summary>
    /// Called by native code by method name with the id of the WeChat account that signed in.
    /// </summary>
    void LoginWeiXinFinish(string p_uid)
    {
        LoginFinish(false, p_uid);
    }

    /// <summary>
    /// Logs the game in with the signed-in account; while it is logged in with another account or the
    /// other platform, asks whether to switch instead.
    /// </summary>
    void LoginFinish(bool p_isQQ, string p_uid)
    {
        if (_isLogin && p_isQQ != _isQQ)
        {
            UISDKLoginPrompt.Create(p_isQQ ? LoginPromptType.QQdifferentPlatforms : LoginPromptType.WXdifferentPlatforms);
        }
        else if (_isLogin && p_uid != _uid)
        {
            UISDKLoginPrompt.Create(p_isQQ ? LoginPromptType.QQdifferentAccount : LoginPromptType.WXdifferentAccount);
        }
        else
        {
            _isLogin = true;
            _isQQ = p_isQQ;
            _uid = p_uid;
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_TencentLogin(p_uid), UILogin.Instance.LoginFinish);
        }
    }

    /// <summary>
    /// Starts the channel sign-in again, after a sign-out or when the player keeps the game's
    /// account.
    /// </summary>
    public void JoinGame()
    {
        CSharpToJava("JoinGame");
    }

    public void SignOut()
    {
        _isLogin = false;
        CSharpToJava("SignOut");
    }

    public void AdSdkStartAdView()
    {
        CSharpToJava("AdSdkStartAdView");
    }

    public void AdSdkPauseAdview()
    {
        CSharpToJava("AdSdkPauseAdview");
    }
}
