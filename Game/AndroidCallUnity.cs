/*
 * Bridges the game and the Android activity: purchase and ad requests go out through the current
 * UnityPlayer activity, and results come back as JSON text to AndroidSdkResult. Both Pay overloads
 * turn a product key into a numeric goods id and share DoBuy. On the VIVO SDK type, DoBuy records
 * the id with ClickSDK before calling Java. The singleton is set in Awake and survives scene
 * loads, so the Java side can keep reaching the same object.
 */
using UnityEngine;
using LitJson;
using System;

public class AndroidCallUnity : SDKBase
{
    static AndroidCallUnity _instance;

    public static AndroidCallUnity Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Callers set this, and it runs only when a REWARD_VIDEO result arrives with code "200"; if it
    /// is null, a successful reward does nothing here.
    /// </summary>
    public Action event_reward_vide_callback = null;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Pay(IAP p_iap, string p_name)
    {
        // Any buyId not listed keeps 0, and DoBuy is still called with 0; for example
        // "diamond_360" sends 7.
        int tmp_googsId = 0;
        switch (p_iap.buyId)
        {
            case "diamond_2000": tmp_googsId = 10; break;
            case "diamond_1500": tmp_googsId = 9; break;
            case "diamond_900": tmp_googsId = 8; break;
            case "diamond_360": tmp_googsId = 7; break;
            case "diamond_200": tmp_googsId = 6; break;
            case "diamond_60": tmp_googsId = 5; break;
        }
        DoBuy(tmp_googsId, p_name);
    }
    public void Pay(string p_giftId, string p_name)
    {
        int tmp_googsId = 0;
        switch (p_giftId)
        {
            case "gift_1": tmp_googsId = 3; break;
            case "gift_2": tmp_googsId = 1; break;
            case "gift_3": tmp_googsId = 4; break;
            case "gift_4": tmp_googsId = 2; break;
            case "gift_5": tmp_googsId = 11; break;
        }
        DoBuy(tmp_googsId, p_name);
    }
    void DoBuy(int p_id, string p_name)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The activity reference is disposed when the using block ends, right after the Java call.
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            if (ClickSDK.sdkType == ClickSDKType.VIVO)
            {
                // Registered before doBuy, so ClickSDK already holds the id when the Java purchase
                // starts.
                ClickSDK.Instance.AddRequestId(p_id+"");
            }
            jo.Call("doBuy", p_id, p_name);
        }
    }

    public void BuySuccess(string p_id)
    {
        ClickSDK.Instance.ClickPayCallback(p_id);
    }

    public void Logout()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("logout");
        }
    }

    public void ShowInteractionAD(int p_id, string p_des)
    {
        if (!ClickSDK.ADS_ACTIVE)
            return;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("showInteractionAD", p_id, p_des);
        }
    }

    public void ShowRewardVideo(int p_id, string p_des)
    {
        if (!ClickSDK.ADS_ACTIVE)
            return;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("showRewardVideo", p_id, p_des);
        }

    }

    public void LoadFullScreenVideo()
    {
        CSharpToJava("LoadFullScreenAd", "FULLSCREEN_AD_SLOT_ID");
    }

    public void PlayFullScreenVideo()
    {
        CSharpToJava("PlayFullScreenVideo");
    }

    public void LoadRewardadAd(string p_id)
    {
        CSharpToJava("LoadRewardadAd", p_id);
    }

    public void PlayRewardVideo()
    {
        CSharpToJava("PlayRewardVideo");
    }

    public void AndroidSdkResult(string p_text)
    {
        // Expects an object with "type" and "code" fields that convert to strings, and an
        // unmatched type does nothing. Example: {"type":"PAY","code":"200"} pays out
        // Global.Instance.PayGoodsId, not an id taken from the message.
        JsonData tmp_jd = JsonMapper.ToObject(p_text);
        switch (tmp_jd["type"].ToString())
        {
            case "REWARD_VIDEO":
                if (tmp_jd["code"].ToString() == "200")
                {
                    if (event_reward_vide_callback != null)
                        event_reward_vide_callback();
                }
                break;
            case "PAY":
                if (tmp_jd["code"].ToString() == "200")
                {
                    ClickSDK.Instance.ClickPayCallback(Global.Instance.PayGoodsId);
                }

                // On VIVO this clears the request after any PAY result, whether it succeeded or
                // not.
                if (ClickSDK.sdkType == ClickSDKType.VIVO)
                {
                    ClickSDK.Instance.RemoveRequestId("");
                }
                    break;
        }
    }
}
