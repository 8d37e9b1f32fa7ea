/*
 * Registration form: the register button validates the inputs and shows the prompt for the first
 * failed check, or else sends the name and password to the server. OnRegisterFinish stores the
 * credentials in Global and closes the form on ret 1000, or shows the user-exists prompt on -1009.
 * The back button returns to the login GUI.
 */
using UnityEngine;

public class UIRegister : MonoBehaviour
{
    public GameObject buttonRegisterUser;
    public GameObject buttonBackForRegister;

    public UIInput userNameForRegister;
    public UIInput userKeyForRegister;
    public UIInput userKey2ForRegister;

    void Awake()
    {
        UIEventListener.Get(buttonRegisterUser).onClick = OnRegisterUserCallback;
        UIEventListener.Get(buttonBackForRegister).onClick = OnBackForRegisterCallback;
    }

    void OnRegisterUserCallback(GameObject _button)
    {
        // Checks run in order and stop at the first failure: empty name, password mismatch, empty
        // password, length under 6, then account-name format. Because the mismatch test comes
        // first, one empty and one filled field report a mismatch, and only both fields empty
        // reach KeyNull.
        if (userNameForRegister.value == string.Empty)
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.UserNull);
        }
        else if (userKeyForRegister.value != userKey2ForRegister.value)
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.KeyDifferent);
        }
        else if (userKey2ForRegister.value == string.Empty || userKeyForRegister.value == string.Empty)
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.KeyNull);
        }
        else if (userKeyForRegister.value.Length < 6)
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.KeyLength);
        }
        else if (!InputValidation.IsAccountName(userNameForRegister.value))
        {
			UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent< UIPromptInfo>().SetPrompt(PromptInfo.AccountNameError );
        }
        else
        {
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_Register(), ServerManager.Form_Register(userNameForRegister.value, userKeyForRegister.value), OnRegisterFinish);
        }
    }

    void OnRegisterFinish(string _text)
    {
        Debuger.Log("OnRegisterFinish>>" + _text);
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(_text);
        // Codes other than 1000 and -1009 leave the form as it is and show no prompt.
        switch (data["ret"].ToString())
        {
            case "1000":
                Global.Instance.UserName = userNameForRegister.value;
                Global.Instance.UserKey = userKeyForRegister.value;

                gameObject.SetActive(false);
                UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.ResgisterSuccess);

                break;
            case "-1009":
                UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.UserExitst);
                break;
        }
    }

    void OnBackForRegisterCallback(GameObject _button)
    {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.loginGUI.SetActive(true);
    }
}
