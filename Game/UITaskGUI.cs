/*
 * Shows the player's current task from ServerData taskData each time the panel is enabled. The
 * action button either claims the reward or hides the panel and switches to a menu screen chosen
 * by taskType. A claim runs in steps: the server call returns to F_HTTP_GetBound, which keeps the
 * finished task in t_jd_reward, saves its reward, swaps in the next task and redraws.
 * F_HTTP_SaveBound then shows the reward alert, whose confirm button runs TaskLingQuFinish. The
 * action button's label text is both what the player sees and the state that picks between
 * claiming and navigating.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class UITaskGUI : MonoBehaviour {
    /// <summary> 显示每日任务目标的标签 </summary>
    public UILabel la_Target;

    /// <summary> 显示填写任务内容的标签 </summary>
    public UILabel la_Prompt;

    /// <summary> 用于显示任务的奖品的图标 </summary>
    public UISprite sp_BoundIco;

    /// <summary> 用于显示奖品数量的标签 </summary>
    public UILabel la_BoundCount;

    public GameObject bt_Close;

    public GameObject bt_Get;

    /// <summary>
    /// Its text is read back by BT_GetCallback, so the two label strings set in SetTaskShow must
    /// match the one compared there.
    /// </summary>
    private UILabel la_btGet;

    /// <summary> 正在完成的任务的数据 </summary>
    private JsonData t_jd_reward;
    
    /// <summary>
    /// bt_Close and bt_Get are assigned in the inspector, and the button label is its child named
    /// "Label".
    /// </summary>
    void Awake() {
        UIEventListener.Get(bt_Close).onClick = BT_CloseCallback;
        UIEventListener.Get(bt_Get).onClick = BT_GetCallback;
        la_btGet = bt_Get.transform.FindChild("Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Redraws on every show, so the panel always reflects the task ServerData holds at that
    /// moment.
    /// </summary>
    void OnEnable() {
        SetTaskShow(ServerData.Instance.database.taskData);
    }

    /// <summary> 设置UI </summary>
    private void SetTaskShow(JsonData p_jd) {
        // Expects name, taskType, times, count, rewardId, rewardCount and prompt in the task data.
        la_Target.text = p_jd["name"].ToString();
        // The progress suffix is added only for task types listed in jinduId. For example, times 3
        // and count 5 gives "(3/5)" after the GetColorValue("lv") prefix.
        for (int i = 0; i < jinduId.Length; i++) {
            if (jinduId[i] == p_jd["taskType"].ToString()) {
                la_Target.text += Global.Instance.GetColorValue("lv") + "(" + p_jd["times"].ToString() + "/" + p_jd["count"].ToString() + ")";
                break;
            }
        }
        sp_BoundIco.spriteName = ServerData.Instance.GetItemIconName(p_jd["rewardId"].ToString());
        la_BoundCount.text = "x" + p_jd["rewardCount"].ToString();
        // The task counts as done when times reaches count. For example, 5 of 5 shows the
        // completed prompt and the claim label.
        if ((int)p_jd["times"] >= (int)p_jd["count"]) {
            la_Prompt.text = Global.Instance.GetColorValue("hu") + "任务已完成";
            la_btGet.text = "领取奖励";
        }
        else {
            la_Prompt.text = p_jd["prompt"].ToString();
            la_btGet.text = "前往";
        }
    }

    /// <summary>
    /// Ends the tutorial dialogue before hiding, so a running tutorial does not stay on screen.
    /// </summary>
    private void BT_CloseCallback(GameObject p_bt) {
        UITeachSay.Instance.TeachEnd();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Both branches end the tutorial dialogue first. Claiming keeps the panel open so the
    /// refreshed task and the reward alert appear over it.
    /// </summary>
    private void BT_GetCallback(GameObject p_bt) {
        if (la_btGet.text == "领取奖励") {
            UITeachSay.Instance.TeachEnd();
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetTaskBound(), F_HTTP_GetBound);
        }
        else { // 前往
            UITeachSay.Instance.TeachEnd();
            gameObject.SetActive(false);
            // The type is read from ServerData's taskData, the same object SetTaskShow drew. A
            // type not listed here leaves the panel hidden with no other screen opened.
            switch (ServerData.Instance.database.taskData["taskType"].ToString()) { // 注意任务类型不需要与游戏的类型通用
                case "enterMission"://进入指定关卡
                    CutGUI_LevelSelect();
                    break;
                case "addFriend"://添加好友
                    CutGUI_FriendList();
                    break;
                case "buyCoin"://购买金币
                    CutGUI_Shop();
                    break;
                case "buyItem"://购买道具
                    CutGUI_Prop();
                    break;
                case "exceedScore"://超越好友积分
                    CutGUI_RankList();
                    break;
                case "fullHpPassMission"://未受伤的情况下通过指定关卡
                    CutGUI_LevelSelect();
                    break;
                case "getActivity"://获得活跃度
                    CutGUI_Active();
                    break;
                case "getEquip"://获得弹药
                    CutGUI_Help();
                    break;
                case "getInfiteMissionCoin"://无限战获取的军饷
                    CutGUI_Help();
                    break;
                case "getItem"://获得道具
                    CutGUI_Help();
                    break;
                case "getMissionCoin"://关卡获得军饷
                    CutGUI_LevelSelect();
                    break;
                case "getMissionStar"://获得关卡星星
                    CutGUI_LevelSelect();
                    break;
                case "getTank"://获得指定坦克
                    CutGUI_TankBase();
                    break;
                case "haveDiscovery"://拥有探索
                    CutGUI_TanSuo();
                    break;
                case "haveEquip"://拥有弹药数量
                    CutGUI_TankBase();
                    break;
                case "haveFriend"://拥有好友数量
                    CutGUI_FriendList();
                    break;
                case "haveLvEquip"://拥有指定等级的弹药
                    CutGUI_TankBase();
                    break;
                case "installEquip"://装备弹药
                    CutGUI_TankBase();
                    break;
                case "installFullLvEquip"://装备满级弹药
                    CutGUI_TankBase();
                    break;
                case "inviteFriendHelp"://邀请好友接受帮助
                    CutGUI_Help();
                    break;
                case "killBattery"://摧毁庞大机器人的次数
                    CutGUI_Help();
                    break;
                case "killCurer"://击毁维修平台的次数
                    CutGUI_Help();
                    break;
                case "killMissionBoss"://关卡中击败BOSS
                    CutGUI_Help();
                    break;
                case "killTank"://无限战击毁机器人次数
                    CutGUI_Help();
                    break;
                case "killWoodBox"://击毁木箱次数
                    CutGUI_Help();
                    break;
                case "passEliteMission"://通过精英关卡
                    CutGUI_LevelSelect();
                    break;
                case "passInfiteMission"://通关无限战
                    CutGUI_Help();
                    break;
                case "passInfiteViolent"://无限战强暴模式
                    CutGUI_Help();
                    break;
                case "passMission"://通过任意关卡
                    CutGUI_LevelSelect();
                    break;
                case "receiveLight"://获得指定好友的援助
                    CutGUI_Email();
                    break;
                case "sendLight"://援助指定好友
                    CutGUI_FriendList();
                    break;
                case "strengthenEquip"://弹药强化
                    CutGUI_QiangHua();
                    break;
                case "updateEquip"://弹药进阶
                    CutGUI_JinJie();
                    break;
                case "updateMiliRank"://晋升军衔
                    CutGUI_Help();
                    break;
                case "updateTank"://坦克升星
                    CutGUI_TankBase();
                    break;
                case "useItem"://使用道具
                    CutGUI_RankList();
                    break;
            }
        }
    }

    /// <summary>
    /// Each CutGUI method except CutGUI_Shop hides mainGUI before showing its target screen.
    /// </summary>
    private void CutGUI_FriendList() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(true);
        UIList.Instance.SetShow(UIList.ListShowGUI.FriendGUI);
    }

    /// <summary>
    /// Opens the shop on its gold page without hiding mainGUI.
    /// </summary>
    private void CutGUI_Shop() {
        UIShop.Instance.SetShow(UIShop.IAPType.gold);
    }

    /// <summary> 切换道具UI </summary>
    private void CutGUI_Prop() {
        // Sets the level kind to puTongLevel before the prop screen opens.
        God.Instance.levelDataM.curKind = LevelKind.puTongLevel;
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.propGUI.SetActive(true);
    }

    /// <summary> 切换HelpFriend (排行榜)UI </summary>
    public void CutGUI_RankList() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(true);
        UIList.Instance.SetShow(UIList.ListShowGUI.HelpFriendGUI);
    }

    /// <summary>
    /// 切换世界排行榜UI.
    /// </summary>
    public void CutGUI_WorldRankList() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(true);
        UIList.Instance.SetShow(UIList.ListShowGUI.RankGUI);
    }

    /// <summary> 切换副本选择UI </summary>
    public void CutGUI_LevelSelect() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.levelSelectGUI.SetActive(true);
    }

    private void CutGUI_Active() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.activenessGUI.SetActive(true);
    }

    private void CutGUI_Help() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(true);
        UIList.Instance.SetShow(UIList.ListShowGUI.HelpFriendGUI);
    }

    /// <summary> 切换坦克组装UI </summary>
    public void CutGUI_TankBase() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
    }

    private void CutGUI_Email() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.emailGUI.SetActive(true);
    }

    /// <summary> 切换到弹药强化UI </summary>
    private void CutGUI_QiangHua() {
        // tankGUI is activated and then deactivated in the same call, so its enable and disable
        // callbacks both run before qiangHuaGUI is shown.
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
        MenuSceneUIManager.Instance.tankGUI.SetActive(false);
        MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true);
    }

    /// <summary> 切换到弹药进阶UI </summary>
    private void CutGUI_JinJie() {
        // Same sequence as CutGUI_QiangHua, ending on advanceGUI.
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
        MenuSceneUIManager.Instance.tankGUI.SetActive(false);
        MenuSceneUIManager.Instance.advanceGUI.SetActive(true);
    }

    private void CutGUI_TanSuo() {
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.tanSuoGUI.SetActive(true);
    }

    /// <summary> 领取任务奖励 </summary>
    private void F_HTTP_GetBound(string p_text) {
        // Acts only on ret 1000. Any other reply leaves the task and the panel unchanged.
        Debuger.Log("F_HTTP_GetBound>>" + p_text);
        JsonData get = JsonMapper.ToObject(p_text);
        if (get["ret"].ToString() == "1000") {
            t_jd_reward = ServerData.Instance.database.taskData;
            ServerData.Instance.SaveBoundsObjects(ServerData.Instance.database.taskData["rewardId"].ToString(), (int)ServerData.Instance.database.taskData["rewardCount"], F_HTTP_SaveBound);
            ServerData.Instance.database.taskData = get["data"]["userTask"];
            // Redraws with the next task, so the button label returns to its state for that task.
            SetTaskShow(ServerData.Instance.database.taskData);
        }
    }

    /// <summary>
    /// Ignores the reply text and builds the alert from t_jd_reward. The reward item is added with
    /// the tag "-1".
    /// </summary>
    private void F_HTTP_SaveBound(string p_text) {

        var t_alert = PublicUIManager.Instance.CreateAlertView();
        t_alert.SetLabelText("任务达成");
        t_alert.SetAbount("恭喜您完成使命，奖励请收好！\n不要松懈，继续努力哦！");
        t_alert.SetEnterDelegate(TaskLingQuFinish);
        t_alert.SetItems(new AlertItem[]{
           new AlertItem(ServerData.Instance.GetItemIconName(t_jd_reward["rewardId"].ToString()),(int)t_jd_reward["rewardCount"],"-1")
        },UIAlertView.DisplayType.smallIco);
    }

    private void TaskLingQuFinish(string p_tag) {
        // Runs when the alert is confirmed, and calls SetScale on the UIScaleAnimation of the
        // "ani" child. The tag is ignored.
        transform.FindChild("ani").GetComponent<UIScaleAnimation>().SetScale();
    }

    /// <summary>
    /// Task types whose title shows a (times/count) suffix. Only membership is checked, so order
    /// does not matter.
    /// </summary>
    private string[] jinduId = new string[]{
        "killTank",//击毁机器人
        "addFriend",//添加好友
        "strengthenEquip",//弹药强化
        "getItem",//获得道具
        "killBattery",//摧毁庞大机器人
        "killWoodBox",//击毁木箱
        "haveFriend",//拥有好友
        "killCurer",//击毁维修平台
        "sendLight",//发送光粒
        "receiveLight",//收到
        "useItem",//使用道具
        "killMissionBoss",//击毁关卡BOSS
        "getItem",// 获得道具 
        "getInfiteMissionCoin",//获取无限战军饷
        "getMissionCoin",// 获取关卡军饷
        "inviteFriendHelp"// 邀请好友接受帮忙
    };

    private static Dictionary<string, int> hx;
}
