/*
 * Handles logout. Confirming signs out of the SDKs, destroys UIMananger's UI, hides the in-game
 * panels and every child under the menu manager's first child, removes any teach overlay and shows
 * the login screen. The static SDKLogout repeats the same teardown without the sign-out calls.
 */
using UnityEngine;

public class UILogout : MonoBehaviour {

    public GameObject buttonAffirmLogout;
    public GameObject buttonNoLogout;

    void Awake()
    {
        UIEventListener.Get(buttonAffirmLogout).onClick = OnLogoutYesCallback;
        UIEventListener.Get(buttonNoLogout).onClick = OnLogoutNoCallback;
    }

    void OnLogoutNoCallback(GameObject _button)
    {
        gameObject.SetActive(false);
    }

    void OnLogoutYesCallback(GameObject _button)
    {
        LeapSDKMananger.Instance.SignOut();

        UMengData.Instance.LoginOff();
        gameObject.SetActive(false);
        UIMananger.Instance.DestroyAll();

        PublicUIManager.Instance.GameGUI.SetActive(false);
        PublicUIManager.Instance.PauseGUI.SetActive(false);
        PublicUIManager.Instance.OverGUI.SetActive(false);
        PublicUIManager.Instance.TeachSayGUIingame.SetActive(false);
        PublicUIManager.Instance.ReviveGUI.SetActive(false);

        // Hides every screen under the menu manager's first child, so loginGUI is switched on only
        // after this loop.
        for (int a = 0; a < MenuSceneUIManager.Instance.transform.GetChild(0).childCount; a++)
        {
            MenuSceneUIManager.Instance.transform.GetChild(0).GetChild(a).gameObject.SetActive(false);
        }
        // Unity's bool conversion treats a missing or destroyed UITeach_TE instance as false, so
        // the teach cleanup is skipped then.
        if (UITeach_TE.Instance)
        {
            UITeach_TE.Instance.DestoryTeach();
        }
        MenuSceneUIManager.Instance.loginGUI.SetActive(true);
        // SDKMananger's logout runs last, after the login screen is already showing.
        SDKMananger.Instance.LoginOut();
    }
    public static void SDKLogout()
    {
        UIMananger.Instance.DestroyAll();

        PublicUIManager.Instance.GameGUI.SetActive(false);
        PublicUIManager.Instance.PauseGUI.SetActive(false);
        PublicUIManager.Instance.OverGUI.SetActive(false);
        PublicUIManager.Instance.TeachSayGUIingame.SetActive(false);
        PublicUIManager.Instance.ReviveGUI.SetActive(false);

        for (int a = 0; a < MenuSceneUIManager.Instance.transform.GetChild(0).childCount; a++)
        {
            MenuSceneUIManager.Instance.transform.GetChild(0).GetChild(a).gameObject.SetActive(false);
        }
        if (UITeach_TE.Instance)
        {
            UITeach_TE.Instance.DestoryTeach();
        }
        MenuSceneUIManager.Instance.loginGUI.SetActive(true);
    }
}
