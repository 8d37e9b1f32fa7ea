/*
 * Starts Umeng analytics when this object wakes, then forwards the app's pause, resume and quit
 * events to it.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour
{
    void Awake()
    {
        // Surviving scene loads keeps these callbacks reporting for the whole session.
        DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", ClickSDK.sdkType.ToString());
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
