/*
 * Starts a level when its object is enabled. OnEnable runs StartGame, which clears per-level
 * records, plays a sound, yields once, resets game data and, in level mode, asks the server to
 * start the level. The server reply arrives in JoinGameOfLevel, which opens the loading screen for
 * the level's map and reports the level start to analytics.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UIProp : MonoBehaviour
{
    private static UIProp instance;

    public static UIProp Instance
    {
        get { return UIProp.instance; }
    }

    public AudioClip audioUpgrade;
    public GameObject effect;
    public GameObject effectofLight;

    void Awake()
    {
        // The static Instance points at the most recently awakened UIProp.
        instance = this;
    }

    void OnEnable()
    {
        OnStartCallback(gameObject);
    }

    void OnLightStartCallback(GameObject _button)
    {
    }

    public void OnStartCallback(GameObject _obj)
    {
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        LevelData.ResetDeCodeData();
        LevelData.BossCount_Die = 0;
        LevelData.ClearTaskRecord();
        AudioManager.Instance.Play(audioUpgrade,transform.position,false).Play();
        // WaitForSeconds(0) still yields, so the data reset and the server request run on a later
        // frame than the record clearing.
        yield return new WaitForSeconds(0);
        
        GameingDataSystem.Instance.ResetData();
        if (God.Instance.levelDataM.IsLevelMode)
        {
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_StartLevelGame(), JoinGameOfLevel);
        }
    }

    void JoinGameOfLevel(string _text)
    {
        Debuger.Log("JoinGameOfLevel>>" + _text);
        JsonData data = JsonMapper.ToObject(_text);
        // Only ret 1000 counts as success; any other code is ignored here and no loading screen
        // opens.
        if (data["ret"].ToString() == "1000")
        {
            LevelInfo mLevelInfo=God.Instance.levelDataM.GetLevelInfo();
            Loading.Instance.Open(mLevelInfo.mapIndex);
            UMengData.Instance.StartLevel(God.Instance.levelDataM.curKind + mLevelInfo.levelId.ToString());
            m_TalkingData.Instance.TD_BeginLevel(God.Instance.levelDataM.curLevelIndex.ToString());
        }
    }

    void F_HTTP_BuyHelp(string p_text)
    {
        Debuger.Log("F_HTTP_BuyHelp>>" + p_text);
        JsonData data = JsonMapper.ToObject(p_text);
        // On success, gold, diamonds and help times are updated from the reply before the loading
        // screen opens.
        if (data["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetGold(data);
            ServerData.Instance.SetDiamond(data);
            HelpSystem.Instance.SetHelpTimes(data);
            Loading.Instance.Open(God.Instance.challengeLevelM.GetLevelName());
            m_TalkingData.Instance.TD_BeginLevel("无限");
        }
        else if (data["ret"].ToString() == "-3005")
        {
            PublicUIManager.Instance.LackOfGold.SetActive(true);
        }
        else if (data["ret"].ToString() == "-3005")
        {
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);
        }
    }
}
