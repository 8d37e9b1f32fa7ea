/*
 * End-of-match PVP screen. Win or Fail sets the title and tag sprites, reports the result through
 * m_TalkingData and posts it to the server, and plays two clips. FHttpOver then shows rewards
 * worked out as the difference between the server's new totals and the cached ones before handing
 * the reply on. Init reveals the title, the tags and the continue button in timed steps. The panel
 * stays almost transparent until the reply arrives. Continue destroys the screen and exits the
 * game.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class PVPOver : MonoBehaviourBase {

    private static PVPOver instance;
    public static PVPOver Instance { get { return instance; } }

    Transform mTransform;
    GameObject btContinue;

    UISprite title;

    UISprite leftTag;
    UISprite rightTag;

    UISprite leftTankIco;
    UISprite rightTankIco;

    UILabel leftUserName;
    UILabel rightUserName;

    UISprite[] icoList;

    Transform titleBg;


    void Awake() {

        // A second copy destroys itself and keeps the existing instance, so Win and Fail always
        // reach the first one.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = this;

        mTransform = transform;
        btContinue = mTransform.FindChild("ani").FindChild("ButtonContinue").gameObject;
        title = mTransform.FindChild("ani").FindChild("IcoTitle").GetComponent<UISprite>();
        leftTag = mTransform.FindChild("ani").FindChild("SpriteTag01").GetComponent<UISprite>();
        rightTag = mTransform.FindChild("ani").FindChild("SpriteTag02").GetComponent<UISprite>();
        leftTankIco = mTransform.FindChild("ani").FindChild("icoLeft").GetComponent<UISprite>();
        rightTankIco = mTransform.FindChild("ani").FindChild("icoRight").GetComponent<UISprite>();
        leftUserName = mTransform.FindChild("ani").FindChild("Label_mName").GetComponent<UILabel>();
        rightUserName = mTransform.FindChild("ani").FindChild("Label_itName").GetComponent<UILabel>();
        titleBg = mTransform.FindChild("ani").FindChild("TitleBg");

        Transform iTransform = mTransform.FindChild("ani").FindChild("materialIco");
        // Slots follow the child order under materialIco. Slot 0 shows bonus points, slot 1 shows
        // gold or diamonds, and later slots are hidden in Init.
        icoList = new UISprite[iTransform.childCount];
        for (int i = 0; i < iTransform.childCount; i++) {
            icoList[i] = iTransform.GetChild(i).GetComponent<UISprite>();
        }

        UIEventListener.Get(btContinue).onClick = BT_ContinueCallback;

        AudioManager.Instance.StopBG();

        // At alpha 0.01 the panel is practically invisible until Init sets it to 1 after a valid
        // reply.
        GetComponent<UIPanel>().alpha = 0.01f;
    }

    void FHttpOver(string p_text) {
        Debuger.Log("FHttpOver<<" + p_text);
        JsonData jd = JsonMapper.ToObject(p_text);
        // Any other ret never starts Init, so the panel stays at 0.01 alpha.
        if (jd["ret"].ToString() == "1000") {
            int goldCount = (int)jd["data"]["goldCount"];
            int diamondCount = (int)jd["data"]["diamondCount"];
            // The point gain is the reply total minus the cached value. For example, 120 from the
            // server against 100 cached shows 20. This must run before pvpInfo.SetInfo receives
            // the reply.
            icoList[0].transform.FindChild("Label").GetComponent<UILabel>().text = ((int)jd["data"]["bounsPoint"] - God.Instance.pvpInfo.bounsPoint).ToString();
            // Gold comes first. If gold rose from 500 to 650, slot 1 shows 150 gold even if
            // diamonds also rose. If neither rose, the slot is hidden.
            if (goldCount > ServerData.Instance.database.goldCount) {
                icoList[1].transform.FindChild("Label").GetComponent<UILabel>().text = (goldCount - ServerData.Instance.database.goldCount).ToString();
                icoList[1].spriteName = "resources_Gold";
            } else if (diamondCount > ServerData.Instance.database.diamondCount) {
                icoList[1].transform.FindChild("Label").GetComponent<UILabel>().text = (diamondCount - ServerData.Instance.database.diamondCount).ToString();
                icoList[1].spriteName = "resources_diamond";
            } else {
                icoList[1].gameObject.SetActive(false);
            }

            // These calls come after the differences above, which read the ServerData totals from
            // before this reply.
            ServerData.Instance.SetDiamond(jd);

            ServerData.Instance.SetGold(jd);
            God.Instance.pvpInfo.SetInfo(jd);
            StartCoroutine("Init");
        }
    }

    IEnumerator Init() {
        GetComponent<UIPanel>().alpha = 1; ;
        title.gameObject.SetActive(false);
        leftTag.gameObject.SetActive(false);
        rightTag.gameObject.SetActive(false);
        leftTankIco.spriteName = IcoInfo.TankIco_Small(God.Instance.tankM.curSelectTank);

        // The loop starts at 2, so slots 0 and 1 keep the state set in FHttpOver.
        for (int i = 2; i < icoList.Length; i++) {
            icoList[i].gameObject.SetActive(false);
        }
        btContinue.gameObject.SetActive(false);
        // The title appears at 1 second, both tags at 2 seconds, and the continue button at 2.5
        // seconds.
        yield return new WaitForSeconds(1);
        title.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        leftTag.gameObject.SetActive(true);
        rightTag.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        btContinue.SetActive(true);
    }

    void BT_ContinueCallback(GameObject p_bt) {
        Destroy(gameObject);

        GameManager.Instance.GameExit();
    }

    public void Win() {
        // Win leaves the title background unrotated. Fail turns it 180 degrees about the Y axis.
        titleBg.localRotation = Quaternion.identity; ;
        title.spriteName = "PVP_win_2";
        leftTag.spriteName = "PVP_win_1";
        rightTag.spriteName = "PVP_lose_1";
        m_TalkingData.Instance.TD_passPKMission(God.Instance.pvpInfo.pvpLevelIndex, 1);
        // The result is sent as 1 for a win and 0 for a loss, both here and in the m_TalkingData
        // call above.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_PVPOver(1), FHttpOver);
        AudioManager.Instance.Play(Resources.Load("Audio/winOfPeople") as AudioClip, transform, false).Play();
        AudioManager.Instance.Play(Resources.Load("Audio/music_victory") as AudioClip, transform, false).Play();
    }

    public void Fail() {
        titleBg.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        title.spriteName = "PVP_lose_2";
        leftTag.spriteName = "PVP_lose_1";
        rightTag.spriteName = "PVP_win_1";
        m_TalkingData.Instance.TD_passPKMission(God.Instance.pvpInfo.pvpLevelIndex, 0);
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_PVPOver(0), FHttpOver);
        AudioManager.Instance.Play(Resources.Load("Audio/music_lose") as AudioClip, transform, false).Play();
        AudioManager.Instance.Play(Resources.Load("Audio/failOfPeople") as AudioClip, transform, false).Play();
    }
}
