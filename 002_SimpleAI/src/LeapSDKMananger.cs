using UnityEngine;

/// <summary>
/// Channel SDK for QQ and WeChat sign-in and its ad view. Every call goes to the native activity by
/// method name. _isLogin says whether the channel account is signed in; SignOut clears it.
/// </summary>
public class LeapSDKMananger : SDKBase
{
    private static LeapSDKMananger instance;
    public static LeapSDKMananger Instance
    {
        get { return instance; }
    }

    public bool _isLogin = false;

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
