/*
 * Lets the player choose a nickname. The dice button fills the input with a random first part, a
 * last part and an entry from UserData.nickList, and confirm sends a non-empty name to the server.
 * On ret 1000 the server's name is stored, tanks is shown again and the faction panel opens; ret
 * -1013 shows a retry prompt. Enabling the panel hides tanks.
 */
using UnityEngine;
using LitJson;

public class UINickName : MonoBehaviour
{
    public UIInput nickName;

    public GameObject buttonAffirm;

    public GameObject tanks;

    public GameObject btShaiZi;

    private string[] firstName = new string[] 
    {"潜行","机械","突击","狙击","风语",
     "枪骑","断罪","狩猎","爆破","工程",
     "捍卫","守望","掠夺","收割","放逐",
     "咆哮","巡游"};

    private string[] lastName = new string[] { "者", "侠", "客", "帝", "王", "神", "兵" };

    void Awake()
    {
        UIEventListener.Get(buttonAffirm).onClick = OnAffirmCallback;
        UIEventListener.Get(btShaiZi).onClick = BtShaiZiCallback;
    }

    void OnEnable()
    {
        tanks.SetActive(false);
    }

    private void BtShaiZiCallback(GameObject p_bt)
    {
        // Int Random.Range excludes the maximum, e.g. the 17 first parts give indices 0-16; an
        // empty nickList would make the index access throw.
        string t_frist = firstName[Random.Range(0, firstName.Length)];
        string t_last = lastName[Random.Range(0, lastName.Length)];
        nickName.value = t_frist + t_last + UserData.Instance.nickList[Random.Range(0, UserData.Instance.nickList.Count)];
    }

    void OnAffirmCallback(GameObject _button)
    {
        // Only an exactly empty string is rejected; whitespace-only names are sent as typed.
        if(nickName.value == string.Empty)
        {
            UIFriendlyPrompt.Instance.SetPrompt (UIFriendlyPrompt.PromptKind.UserNull);
            return;
        }

        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_ChangeNickname(nickName.value), ServerManager.Form_ChangeNickname(nickName.value), OnChangeNicknameFinsh);
    }

    void OnChangeNicknameFinsh(string _text)
    {
        Debuger.Log("OnChangeNicknameFinsh>>" + _text);

        JsonData jsonData = JsonMapper.ToObject(_text);
        if(jsonData["ret"].ToString() == "1000")
        {
            // Stores the name returned by the server, not the typed value.
            ServerData.Instance.database.nickName = jsonData["data"]["name"].ToString();

            tanks.SetActive(true);
            gameObject.SetActive(false);
            MenuSceneUIManager.Instance.factionGUI.SetActive(true);
        }
        else if (jsonData["ret"].ToString() == "-1013")
        {
            UIFriendlyPrompt.Instance.SetPrompt (UIFriendlyPrompt.PromptKind.NickRedo);
        }
    }
}
