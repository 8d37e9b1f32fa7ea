/*
 * Runs the result screen after a material level. Start stops the background music, hides the game
 * UI, sends the cleared wave count to the server and plays the victory sound. The reply in
 * FHttpStat updates gold, diamonds and lighting, reveals the animation and fills listGrid with one
 * icon per dropped item. The continue button destroys this screen and exits through GameManager.
 */
using UnityEngine;
using LitJson;

public class UIMaterialLevelOver : MonoBehaviour
{
    private const string IcoPrefabURI = "GUI/ico";

    public GameObject ani;

    public GameObject btContinue;

    public UIGrid listGrid;

    public UILabel descLabel;

    void Start()
    {
        AudioManager.Instance.StopBG();
        PublicUIManager.Instance.GameGUI.SetActive(false);
        ani.SetActive(false);

        // Cleared waves are mWaveCount, minus one while NPCs remain; e.g. 5 waves with 2 NPCs left
        // reports 4.
        int t_sweep = GameingDataSystem.Instance.mWaveCount;
        if (GameingDataSystem.Instance.mNpcSurplusCount > 0)
        {
            t_sweep = GameingDataSystem.Instance.mWaveCount - 1;
        }

        m_TalkingData.Instance.TD_passInstanceMission("材料副本", LevelData.materialLevelIndex);
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_JingJiEndGame(t_sweep, 0), FHttpStat);
        AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/music_victory"), transform).Play();

        UIEventListener.Get(btContinue).onClick = BtContinueCallback;

        // A transformed tank becomes the selected tank, and the field is reset to Null so it is
        // not applied again.
        if (GameingDataSystem.Instance.bianShenTank != TankKind.Null)
        {
            God.Instance.tankM.curSelectTank = GameingDataSystem.Instance.bianShenTank;
            GameingDataSystem.Instance.bianShenTank = TankKind.Null;
        }
    }

    private void FHttpStat(string p_text)
    {
        Debuger.Log("FHttpStat<<" + p_text);
        JsonData jsonData = JsonMapper.ToObject(p_text);
        // On any ret other than 1000 the animation stays hidden and no rewards are listed.
        if (jsonData["ret"].ToString() == "1000")
        {
            ActiveSystem.Instance.SetActiveInfo_JingJi_Fin(jsonData);
            m_TalkingData.Instance.TD_passInstanceMission("经验副本", 0);
            ani.SetActive(true);
            descLabel.text = string.Format("完成了{0}", ActiveSystem.Instance.activeDesc);
            //1, 道具
            ServerData.Instance.SaveBoundsObjectsNormal(jsonData["data"]["dropData"], null);
            ServerData.Instance.SetGold(jsonData);
            ServerData.Instance.SetDiamond(jsonData);
            ServerData.Instance.SetLighting(jsonData);
            createGiftList(jsonData);
        }
    }

    /// <summary>
    /// 创建战役通关奖励道具显示列表
    /// </summary>
    /// <param name="jsonData"></param>
    private void createGiftList(JsonData jsonData)
    {
        // Each dropData entry becomes a child icon with its goods icon and count; the grid is
        // repositioned once, after all icons are added.
        for (int i = 0; i < jsonData["data"]["dropData"].Count; i++)
        {
            var obj = NGUITools.AddChild(listGrid.gameObject, Resources.Load(IcoPrefabURI) as GameObject);
            var isprite = obj.GetComponent<UISprite>();
            string t_type = jsonData["data"]["dropData"][i]["id"].ToString();
            isprite.spriteName = God.Instance.goodsInfoM.goodsInfoList[t_type].icoName;
            var cntlabel = obj.transform.FindChild("count").GetComponent<UILabel>();
            cntlabel.text = jsonData["data"]["dropData"][i]["count"].ToString();
            obj.transform.localScale = Vector3.one;
        }
        listGrid.repositionNow = true;
        listGrid.Reposition();
    }

    private void BtContinueCallback(GameObject p_bt)
    {
        Destroy(gameObject);

        GameManager.Instance.GameExit();
    }
}
