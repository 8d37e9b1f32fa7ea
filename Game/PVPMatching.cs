/*
 * PVP matchmaking screen. After a random wait it asks the server for an opponent and slides in the
 * rival's tank icon, tank name and player info. It then loads one of four PVP scenes. Awake finds
 * every widget by child name, so the prefab must contain those children. The matched rival is also
 * stored in God.Instance.pvpInfo for the match itself. Cancel closes the screen and brings back
 * the account panel and the PVP main UI.
 */
using UnityEngine;
using LitJson;

public class PVPMatching : MonoBehaviourBase {
    Transform mTransform;

    GameObject rightInfo;

    GameObject matchingAnimation;

    GameObject btCancel;

    UISprite tankIcoLeft;
    UILabel tankNameLeft;
    UISprite userIcoLeft;
    UILabel userInfoLeft;

    UISprite tankIcoRight;
    UILabel tankNameRight;
    UISprite userIcoRight;
    UILabel userInfoRight;

    void Awake() {

        mTransform = transform;
        rightInfo = mTransform.FindChild("rightInfo").gameObject;
        matchingAnimation = mTransform.FindChild("finAni").gameObject;
        tankIcoLeft = mTransform.FindChild("pvpLeft").GetComponent<UISprite>();
        tankNameLeft = mTransform.FindChild("Label_TankNameLeft").GetComponent<UILabel>();
        userIcoLeft = mTransform.FindChild("IcoLeft").GetComponent<UISprite>();
        userInfoLeft = mTransform.FindChild("Label_LeftInfo").GetComponent<UILabel>();

        tankIcoRight = mTransform.FindChild("rightInfo").FindChild("pvpRight").GetComponent<UISprite>();
        tankNameRight = mTransform.FindChild("rightInfo").FindChild("Label_TankNameRight").GetComponent<UILabel>();
        userIcoRight = mTransform.FindChild("rightInfo").FindChild("IcoRight").GetComponent<UISprite>();
        userInfoRight = mTransform.FindChild("rightInfo").FindChild("Label_RightInfo").GetComponent<UILabel>();
        btCancel = mTransform.FindChild("BT_cancel").gameObject;

        // The cancel handler is wired once here. The button is hidden later in SetRival.
        UIEventListener.Get(btCancel).onClick = BT_CancelCallback;
    }

    void Start() {
        // The wait is chosen once, anywhere from 3 to 9 seconds, before the match request is sent.
        InvokeTE(matching, Random.Range(3f, 9f));
    }

    void matching() {
        // The player's PVP level index picks the request path. The reply is handled by
        // FHttpMathing.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_PVPMatching(God.Instance.pvpInfo.pvpLevelIndex), FHttpMathing);
    }

    void FHttpMathing(string p_text) {
        Debuger.Log("FHttpMathing<<" + p_text);
        JsonData jd = JsonMapper.ToObject(p_text);
        // Only a ret of "1000" is handled. Any other reply leaves the matching animation and the
        // cancel button in place.
        if (jd["ret"].ToString() == "1000") {
            AudioManager.Instance.Play(Resources.Load("Audio/MissionStart") as AudioClip, transform, false).Play();
            GameObject obj = Instantiate(Resources.Load("Skill_show"), Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // LitJson's int casts require these fields to be JSON integers. A missing key or
            // another type throws here.
            TankKind tank = God.Instance.tankM.GetTank_OfID((int)jd["data"]["matchPlayerInfo"]["tankId"]);
            int fight = (int)jd["data"]["matchPlayerInfo"]["fightValue"];
            string name = jd["data"]["matchPlayerInfo"]["nickName"].ToString();
            int level = (int)jd["data"]["matchPlayerInfo"]["tankLv"];
            SetRival(tank, fight, name);
            // The rival's level goes only into pvpInfo. The name label in SetRival shows curLv
            // from the local tank data for that tank kind.
            God.Instance.pvpInfo.pvpRival.SetInfo(tank, level, fight, name);
        }
    }

    void SetRival(TankKind p_tank, int p_fight, string p_userName) {



        // Resetting before PlayForward makes the slide-in start from the tween's beginning even if
        // it has played before.
        rightInfo.GetComponent<TweenPosition>().ResetToBeginning();
        rightInfo.SetActive(true);
        rightInfo.GetComponent<TweenPosition>().PlayForward();

        matchingAnimation.SetActive(false);
        // After a rival is shown, cancel is no longer offered, and only JoinPVP closes the screen.
        btCancel.SetActive(false);

        tankIcoRight.spriteName = IcoInfo.TankIco_Big(p_tank);
        tankIcoRight.MakePixelPerfect();
        tankNameRight.text = God.Instance.tankM.GetTankInfo(p_tank).nickName + " Lv." + God.Instance.tankM.GetTankInfo(p_tank).curLv;
        userIcoRight.spriteName = IcoInfo.TankIco_Small(p_tank);
        userInfoRight.text = Global.Instance.GetColorValue("lv") + p_userName + "[-]\n" + "战力 " + p_fight;


        // The rival stays on screen for 3 seconds before loading starts.
        InvokeTE(JoinPVP, 3);

    }

    void JoinPVP() {
        UIMananger.Instance.DestroyUI(gameObject);
        // Game data is reset before the scene loads, so no values carry over from a previous
        // match.
        GameingDataSystem.Instance.ResetData();
        // The integer Range excludes its maximum, giving 0 to 3. Each of the four scenes is
        // equally likely.
        int cha = Random.Range(0, 4);
        switch (cha) {
            case 0: Loading.Instance.Open("PVP_1"); break;
            case 1: Loading.Instance.Open("PVP_2"); break;
            case 2: Loading.Instance.Open("PVP_3"); break;
            case 3: Loading.Instance.Open("PVP_4"); break;
        }
    }


    void BT_CancelCallback(GameObject p_bt) {
        UIMananger.Instance.DestroyUI(gameObject);
        UIAccount.Instance.gameObject.SetActive(true);
        UIMananger.Instance.InstantiateUI(GameUI.PvpMain);
    }
}
