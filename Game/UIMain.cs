/*
 * Drives the main menu screen. Awake finds its right-side buttons under BTS and its bottom buttons
 * under Container_down, and wires each click to a handler. Most handlers hide this object and open
 * another panel through MenuSceneUIManager or UIMananger. Every OnEnable resets the lock icons and
 * red-dot markers from UserData and other singletons, starts the PaoMaDengUpdate coroutine and
 * asks the server for main-screen data; OnHandleEmailRead passes that reply to several systems and
 * sets markers from their state. PaoMaDengUpdate and FHttpPaoMaDeng form a loop: the coroutine
 * drains userPrompt into NoticeRoll, requests more when it is empty, and the reply refills the
 * list and restarts the coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// 主UI
/// </summary>
public class UIMain : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Awake, so it keeps pointing at this component even while the object is
    /// disabled.
    /// </summary>
    static UIMain instance;

    public static UIMain Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// 显示的坦克以及子弹
    /// </summary>
    public RaceTank disTank;
    /// <summary>
    /// Display snaps this frame to downPoint and then tweens it to endPoint.
    /// </summary>
    public GameObject down;//底部的大框
    public Transform leftPoint;//屏幕左方缓存点
    public Transform downPoint;//底部缓存点
    public Transform endPoint;
    public Transform endPoint_up;
    Transform mTransform;

    /// <summary>
    /// 邮件
    /// </summary>
    GameObject btEmail = null;
    /// <summary>
    /// 活跃度
    /// </summary>
    GameObject btAcctiveness = null;
    /// <summary>
    /// 设置
    /// </summary>
    GameObject btSet = null;
    /// <summary>
    /// 探索
    /// </summary>
    GameObject btTanSuo = null;
    /// <summary>
    /// 好友
    /// </summary>
    GameObject btFriends = null;
    /// <summary>
    /// 活动中心
    /// </summary>
    GameObject btActiveCenter = null;

    /// <summary>
    /// Shown or hidden on each OnEnable according to GiftManager.VipSwitch.
    /// </summary>
    GameObject btVIP = null;
    /// <summary>
    /// 首充
    /// </summary>
    GameObject btShouChou = null;
    /// <summary>
    /// 排行榜
    /// </summary>
    GameObject btList = null;
    /// <summary>
    /// 成就
    /// </summary>
    GameObject btChengJiu = null;
    /// <summary>
    /// 编辑坦克
    /// </summary>
    GameObject btBianQiang = null;
    /// <summary>
    /// 商店
    /// </summary>
    GameObject btShop = null;
    //游戏内容按钮

    /// <summary>
    /// 角色形象
    /// </summary>
    public UISprite imageRoleIco;
    /// <summary>
    /// 角色昵称
    /// </summary>
    public UILabel textRoleName;
    /// <summary>
    /// 坦克等级和名称
    /// </summary>
    public UILabel tankName;
    /// <summary>
    /// 坦克最大等级
    /// </summary>
    public UILabel tankMaxLevel;
    /// <summary>
    /// 坦克血量
    /// </summary>
    public UILabel tankHp;
    /// <summary>
    /// 坦克攻击力
    /// </summary>
    public UILabel tankAttack;
    /// <summary>
    /// 坦克子弹飞行速度
    /// </summary>
    public UILabel tankBulletSpeed;
    /// <summary>
    /// 坦克移动速度
    /// </summary>
    public UILabel tankMoveSpeed;//坦克移动速度
    /// <summary>
    /// Filled on each OnEnable with the user's fight value in N0 format, which groups thousands
    /// with the current culture's separator, e.g. 12345 shows as 12,345.
    /// </summary>
    public UILabel tankfightingValue;
    //坦克属性

    /// <summary>
    /// 探测
    /// </summary>
    public GameObject tanHaoOfTanSuo;
    /// <summary>
    /// 邮件
    /// </summary>
    public GameObject tanHaoOfEmail;
    /// <summary>
    /// 活跃度
    /// </summary>
    public GameObject tanHaoOfHuoYueDu;
    /// <summary>
    /// 活动
    /// </summary>
    public GameObject tanHaoOfActive;
    /// <summary>
    /// 免费礼包
    /// </summary>
    public GameObject tanHaoOfGift;

    /// <summary>
    /// 首充
    /// </summary>
    public GameObject tanHaoOfShouChong;
    /// <summary>
    /// 成就
    /// </summary>
    public GameObject tanHaoOfChengJiu;
    //探号,表示可领取

    //最下方的内容按钮们
    GameObject btTankBase = null;
    GameObject btDriver = null;

    GameObject btLevel = null;
    GameObject btEndless = null;
    GameObject btPVP = null;
    GameObject btGiftActive = null;

    /// <summary>
    /// Each lock is a child named lock under its button; OnEnable shows it and then hides it when
    /// UserData reports the matching feature unlocked.
    /// </summary>
    GameObject lockEndless = null;
    GameObject lockPK = null;
    GameObject lockDriver = null;
    GameObject lockXingJiDuoBao = null;



    /// <summary>
    /// World positions of the BTS children, indexed like GetChild, so Display can tween each button
    /// back after pushing it off-screen.
    /// </summary>
    private List<Vector3> recordPos = new List<Vector3>();

    private Vector3 t_posRecord = Vector3.zero;

    /// <summary>
    /// Caches every button and lock by fixed child paths and attaches the click handlers; Transform
    /// lookup returns null for a missing name, so a renamed child makes the following .gameObject
    /// throw and skips the rest of the wiring.
    /// </summary>
    void Awake()
    {

        instance = this;
        mTransform = transform;
        #region 获取游戏内容按钮

        #region 右边的按钮们
        btEmail = mTransform.FindChild("BTS").FindChild("btEmail").gameObject;
        btAcctiveness = mTransform.FindChild("BTS").FindChild("btActiveness").gameObject;
        btSet = mTransform.FindChild("BTS").FindChild("btSet").gameObject;
        btTanSuo = mTransform.FindChild("BTS").FindChild("btTanSuo").gameObject;
        btFriends = mTransform.FindChild("BTS").FindChild("btFriends").gameObject;
        btActiveCenter = mTransform.FindChild("BTS").FindChild("btActive").gameObject;
        // The gift button is found under BTS, although its click handler is attached with the
        // bottom buttons.
        btGiftActive = mTransform.FindChild("BTS").FindChild("btGift").gameObject;
        btVIP = mTransform.FindChild("BTS").FindChild("btVIP").gameObject;
        btShouChou = mTransform.FindChild("BTS").FindChild("btShouChong").gameObject;
        btList = mTransform.FindChild("BTS").FindChild("btList").gameObject;
        btChengJiu = mTransform.FindChild("BTS").FindChild("btChengJiu").gameObject;
        btBianQiang = mTransform.FindChild("BTS").FindChild("btBianQiang").gameObject;
        btShop = mTransform.FindChild("BTS").FindChild("btShop").gameObject;
        UIEventListener.Get(btEmail).onClick = OnEmailCallback;
        UIEventListener.Get(btAcctiveness).onClick = OnActivenessCallback;
        UIEventListener.Get(btSet).onClick = OnSetCallback;
        UIEventListener.Get(btTanSuo).onClick = OnTanSuoCallback;
        UIEventListener.Get(btActiveCenter).onClick = OnActiveCallback;
        UIEventListener.Get(btFriends).onClick = BT_FriendsCallback;
        UIEventListener.Get(btVIP).onClick = BtVIPCallback;
        UIEventListener.Get(btShouChou).onClick = BtShouChongCallback;
        UIEventListener.Get(btList).onClick = BtListCallback;
        UIEventListener.Get(btChengJiu).onClick = BtChengJiuCallback;
        UIEventListener.Get(btBianQiang).onClick = BtBianQiangCallback;
        UIEventListener.Get(btShop).onClick = BtShopCallback;
        // The task button is not kept in a field; only its click handler is attached.
        UIEventListener.Get(mTransform.FindChild("BTS").FindChild("btTask").gameObject).onClick = BT_TaskCallback;

        #endregion

        #region 下方的按钮们
        btTankBase = transform.FindChild("Container_down").FindChild("Image Button_TankBase").gameObject;
        btDriver = transform.FindChild("Container_down").FindChild("Image Button_Pilot").gameObject;

        btLevel = transform.FindChild("Container_down").FindChild("Image Button_LevelModel").gameObject;
        btEndless = transform.FindChild("Container_down").FindChild("Image Button_InfiniteModel").gameObject;
        btPVP = transform.FindChild("Container_down").FindChild("BT_PVP").gameObject;

        lockEndless = btEndless.transform.FindChild("lock").gameObject;
        lockDriver = btDriver.transform.FindChild("lock").gameObject;
        lockPK = btPVP.transform.FindChild("lock").gameObject;
        // Depends on btTanSuo having been found in the block above.
        lockXingJiDuoBao = btTanSuo.transform.FindChild("lock").gameObject;

        UIEventListener.Get(btPVP).onClick = BT_PVPCallback;
        UIEventListener.Get(btEndless).onClick = OnInfiniteModelCallback;
        UIEventListener.Get(btLevel).onClick = OnLevelModelCallback;
        UIEventListener.Get(btTankBase).onClick = OnTankBaseCallback;
        UIEventListener.Get(btDriver).onClick = BtDriverCallback;
        UIEventListener.Get(btGiftActive).onClick = BtGiftCallback;
        #endregion

        #endregion
    }
    /// <summary>
    /// Unity calls Start after the first OnEnable, so this pay check runs once, after the first
    /// screen refresh has started.
    /// </summary>
    void Start()
    {
        ClickSDK.Instance.CheckPayRequest();
    }
    /// <summary>
    /// 跑马灯滚动
    /// </summary>
    /// <returns></returns>
    IEnumerator PaoMaDengUpdate()
    {
        // Each run starts the ad view again after 0.2 s, so every restart from OnEnable or
        // FHttpPaoMaDeng repeats that call.
        yield return new WaitForSeconds(0.2f);
        LeapSDKMananger.Instance.AdSdkStartAdView();
        // Shows one user prompt for 20 s, then a random system prompt for another 20 s when any
        // exist; e.g. three user prompts and no system prompts take 60 s to drain.
        while (true)
        {
            if (userPrompt.Count > 0)
            {
                NoticeRoll.Instance.SetPrompt(userPrompt[0]);
                userPrompt.RemoveAt(0);
                yield return new WaitForSeconds(20);
                if (systemPrompt.Count > 0)
                {
                    // Random.Range with int bounds excludes the maximum, so the index stays within
                    // 0..Count-1.
                    NoticeRoll.Instance.SetPrompt(systemPrompt[UnityEngine.Random.Range(0, systemPrompt.Count)]);
                    yield return new WaitForSeconds(20);
                }
            }
            else
            {
                // With nothing queued, the coroutine waits 10 s, requests new prompts and stops
                // itself by name; the reply handler starts a fresh run when data arrives.
                yield return new WaitForSeconds(10);
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetPaoMaDeng(), FHttpPaoMaDeng);
                StopCoroutine("PaoMaDengUpdate");
            }
        }
    }

    /// <summary>
    /// Read at random between user prompts and cleared on each successful FHttpPaoMaDeng reply.
    /// </summary>
    List<string> systemPrompt = new List<string>();
    /// <summary>
    /// user和系统提示最终拼接后，显示到跑马灯
    /// </summary>
    List<string> userPrompt = new List<string>();
    /// <summary>
    /// On ret 1000 it replaces the queue with the userMsg entries followed by the sysMsg entries,
    /// and restarts the loop only while this object is active, because Unity cannot start a
    /// coroutine on an inactive object. Any other ret leaves the loop stopped until the next
    /// OnEnable.
    /// </summary>
    private void FHttpPaoMaDeng(string p_text)
    {
        Debuger.Log("FHttpPaoMaDeng<<" + p_text);
        JsonData jsonData = JsonMapper.ToObject(p_text);
        if (jsonData["ret"].ToString() == "1000")
        {
            userPrompt.Clear();
            systemPrompt.Clear();
            for (int i = 0; i < jsonData["data"]["userMsg"].Count; i++)
            {
                userPrompt.Add(jsonData["data"]["userMsg"][i].ToString());
            }

            for (int i = 0; i < jsonData["data"]["sysMsg"].Count; i++)
            {
                userPrompt.Add(jsonData["data"]["sysMsg"][i].ToString());
            }

            if (gameObject.activeSelf)
            {
                StartCoroutine("PaoMaDengUpdate");
            }
        }
    }

    /// <summary>
    /// Reply to InitMainUIInfo: on ret 1000 the same JSON goes to each system in turn, and the dots
    /// are set from their resulting state. The email dot is only switched on here, so it relies on
    /// OnEnable having hidden it first.
    /// </summary>
    private void OnHandleEmailRead(string _text)
    {
        Debuger.Log("OnHandleEmailRead<<" + _text);
        JsonData jsonData = JsonMapper.ToObject(_text);
        if (jsonData["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetEmailInfo(jsonData);
            if (ServerData.Instance.database.emailInfo != null && ServerData.Instance.database.emailInfo.IsArray && ServerData.Instance.database.emailInfo.Count > 0)
            {
                tanHaoOfEmail.SetActive(true);
            }
            //HuoYueData
            ModelActiveness.Instance.Init(jsonData);
            // The activeness dot needs rewards left and an activeness value that reaches the next
            // 20-point step; e.g. with mGetTimes 1, ActiveValue must be at least 40.
            if (ModelActiveness.Instance.mGetTimes < ModelActiveness.Instance.mTotalGetTimes && ModelActiveness.Instance.ActiveValue() >= (ModelActiveness.Instance.mGetTimes + 1) * 20)
            {
                tanHaoOfHuoYueDu.SetActive(true);
            }

            //活动
            ServerData.Instance.SetActiveInfo(jsonData);
            ServerData.Instance.SetFirendAddEmail(jsonData);
            // Pending friend requests also turn on the email dot.
            if (ServerData.Instance.database.firendsAddInfo != null && ServerData.Instance.database.firendsAddInfo.Count > 0)
            {
                tanHaoOfEmail.SetActive(true);
            }
            ActiveSystem.Instance.SetComplete(jsonData);
            if (ActiveSystem.Instance.HasGift())
            {
                tanHaoOfActive.SetActive(true);
            }
            else
            {
                tanHaoOfActive.SetActive(false);
            }
            //成就Data
            SystemChengJiu.Instance.SetProgress(jsonData);
            if (SystemChengJiu.Instance.HasBound())
            {
                print("chengjiu");
                tanHaoOfChengJiu.SetActive(true);
            }
            else
            {
                tanHaoOfChengJiu.SetActive(false);
            }

            SystemRole.Instance.SetDriverPos(jsonData);

            ModelActiveness.Instance.Init(jsonData);
            UserData.Instance.InitFightValue(jsonData);

            // If the activeness panel is already open, it refreshes itself from the new data.
            if (MenuSceneUIManager.Instance.activenessGUI.activeSelf)
            {
                MenuSceneUIManager.Instance.activenessGUI.GetComponent<UIActiveness>().OnGetInfo();
            }
        }
    }
    /// <summary>
    /// 主界面上的信息
    /// </summary>
    public void InitMainUIInfo()
    {
        // 大厅邮件，排行（不含世界排行）,探索狩猎和成就数据来源
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetMainUIInfo(), OnHandleEmailRead);
    }

    /// <summary>
    /// Runs each time the main screen is shown: it recomputes the locks, resets and re-derives the
    /// dots, then refreshes the displayed tank, head icon, name and fight value from the current
    /// selection.
    /// </summary>
    void OnEnable()
    {
        btVIP.SetActive(GiftManager.VipSwitch);
        lockDriver.SetActive(true);
        lockEndless.SetActive(true);
        lockXingJiDuoBao.SetActive(true);
        // The PK lock starts hidden, unlike the other three.
        lockPK.SetActive(false);

        if (UserData.Instance.UnlockGongNeng(GongNengType.EndlessLevel))
        {
            lockEndless.SetActive(false);
        }
        if (UserData.Instance.UnlockGongNeng(GongNengType.EquipSystem))
        {
            lockDriver.SetActive(false);
        }
        if (UserData.Instance.UnlockGongNeng(GongNengType.XingJiDuoBao))
        {
            lockXingJiDuoBao.SetActive(false);
        }
        if (UserData.Instance.UnlockGongNeng(GongNengType.PKMode))
        {
            lockPK.SetActive(false);
        }
        // Started by name so that the StopCoroutine call with the same name inside the loop can
        // end it.
        StartCoroutine("PaoMaDengUpdate");

        MIXAdapter.ShowMIX("app_launch");
        ///每次进入主界面刷新主界面再
        InitMainUIInfo();

        #region 初始化所有探号为假

        // Every dot is hidden first; the checks below and the server reply turn the relevant ones
        // back on.
        btTankBase.transform.FindChild("tanHao").gameObject.SetActive(false);
        btDriver.transform.FindChild("tanHao").gameObject.SetActive(false);

        tanHaoOfTanSuo.SetActive(false);
        tanHaoOfHuoYueDu.SetActive(false);
        tanHaoOfEmail.SetActive(false);
        tanHaoOfActive.SetActive(false);
        tanHaoOfGift.SetActive(false);
        tanHaoOfShouChong.SetActive(false);
        tanHaoOfChengJiu.SetActive(false);
        #endregion
        #region 设置探号显示
        {
            // The explore dot needs at least one free or pending draw resource and the
            // XingJiDuoBao feature unlocked; e.g. free lottery draws still on cooldown (freeCD
            // true) do not count on their own.
            if (SystemXunBao.Instance.freeDuoBaoTimes > 0 || God.Instance.user.searchSweep > 0 || ServerData.Instance.database.keyOfChouJiang > 0
                || (UserData.Instance.mLotteryInfo.freeTimes > 0 && !UserData.Instance.mLotteryInfo.freeCD))
            {
                if (UserData.Instance.UnlockGongNeng(GongNengType.XingJiDuoBao))
                {
                    tanHaoOfTanSuo.SetActive(true);
                }
            }
        }
        if (SystemRole.Instance.HasUpgradeRole())
        {
            btDriver.transform.FindChild("tanHao").gameObject.SetActive(true);
        }

        // The first-charge button starts visible. Once the purchase is made, it stays only while
        // the HunDunZZ tank is at level 0 or below and the ShouChongSongLi activity exists. Before
        // the purchase, it hides when that activity is missing.
        btShouChou.SetActive(true);
        if (UserData.Instance.mShouChouData.isBuy)
        {
            tanHaoOfShouChong.SetActive(true);
            if (God.Instance.tankM.GetTankInfo(TankKind.HunDunZZ).curLv <= 0 && ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShouChongSongLi) != null)
            {
                btShouChou.SetActive(true);
            }
            else
            {
                btShouChou.SetActive(false);
            }
        }
        else
        {
            if (ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShouChongSongLi) == null)
            {
                btShouChou.SetActive(false);

            }
        }
        #endregion

        // Records the main menu as MenuSceneUIManager's last menu.
        MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.MainMenu;

        disTank.SetTankAndZiDan(God.Instance.tankM.curSelectTank);
        imageRoleIco.spriteName = SystemRole.Instance.GetHeadIco(SystemRole.Instance.MainDriver);
        TankKind t_tankKind = God.Instance.tankM.curSelectTank;
        // The label reads the tank's nickName, then two spaces, then "Lv." and the level, e.g.
        // "Name  Lv.5".
        textRoleName.text = God.Instance.tankM.GetTankInfo().nickName + "  Lv." + God.Instance.tankM.GetTankInfo().curLv;
        tankfightingValue.text = "战力：" + God.Instance.user.fightValue.ToString("N0");

        // VIP and first gifts are offered only when both ShowTeach and ShowTankGift return false;
        // short-circuiting skips ShowTankGift when ShowTeach returns true.
        if (!SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_main) && !GiftManager.ShowTankGift(false))
        {
            GiftManager.ShowVipGift();
            GiftManager.ShowFirstGift();
        }
        // The SDK toolbar shows on every channel except KuaiYong; OnDisable hides it again.
        if (IDDataMananger.mChannel != ChannelType.KuaiYong)
        {
            SDKMananger.Instance.ShowToolBar();
        }
    }
    /// <summary>
    /// Undoes OnEnable's display effects: dismisses the MIX view, clears the shown tank and hides
    /// the toolbar.
    /// </summary>
    void OnDisable()
    {
        MIXAdapter.DismissMIX();
        disTank.ClearTank();
        SDKMananger.Instance.HideToolBar();
    }
    /// <summary>
    /// 进入游戏主界面播放的入场隐藏动画
    /// </summary>
    /// <returns></returns>
    IEnumerator Display()
    {
        // Waits 0.1 s, snaps the bottom frame to downPoint, then tweens it to endPoint over 0.2 s.
        yield return new WaitForSeconds(0.1f);
        //背景框位置设置到开始位置
        down.transform.position = downPoint.position;//设置到开始位置
        //背景框移动动画
        iTween.MoveTo(down, iTween.Hash("position", endPoint.position, "time", 0.2f, "easeType", iTween.EaseType.linear));
        // Records each BTS child's world position, then shifts the child one screen width left in
        // local space. The tweens back run from the last child to the first, 0.1 s apart; e.g.
        // with 5 children the last tween starts 0.4 s after the first.
        recordPos.Clear();
        //入场隐藏动画
        for (int i = 0; i < mTransform.FindChild("BTS").childCount; i++)
        {
            recordPos.Add(mTransform.FindChild("BTS").GetChild(i).transform.position);
            mTransform.FindChild("BTS").GetChild(i).transform.localPosition -= new Vector3(Screen.width, 0, 0);
        }
        //入场显示动画
        for (int i = mTransform.FindChild("BTS").childCount - 1; i >= 0; i--)
        {
            iTween.MoveTo(mTransform.FindChild("BTS").GetChild(i).gameObject, iTween.Hash("position", recordPos[i], "time", 0.3f, "easeType", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Opens the tank screen as if its button were clicked, passing this object as the sender.
    /// </summary>
    private void TankModel()
    {
        OnTankBaseCallback(gameObject);
    }
    void OnInfiniteModelCallback(GameObject _button)
    {
        if (UserData.Instance.UnlockGongNeng(GongNengType.EndlessLevel, true))
            CutEndlessUI();
    }

    /// <summary>
    /// Endless mode needs a lightingCount of at least 15, otherwise the LightBuy UI opens (e.g. 14
    /// opens it). curKind is set before the warehouse check, so it stays infiniteLevel even when
    /// the full-warehouse panel is shown instead of ChallengeLevel.
    /// </summary>
    void CutEndlessUI()
    {
        if (ServerData.Instance.database.lightingCount < 15)
        {
            UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
        }
        else
        {

            God.Instance.levelDataM.curKind = LevelKind.infiniteLevel;

            int t_cannonW = ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.Cannon).Count;
            int t_huJia = ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.HuJia).Count;
            int t_lvDai = ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.LvDai).Count;
            int t_paoTong = ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.PaoTong).Count;
            int t_wNumber = t_cannonW + t_huJia + t_lvDai + t_paoTong;
            // The count is the sum of four equipment kinds and the check is >=, e.g. 10+10+10+10 =
            // 40 with PackageTopCount 40 blocks entry.
            if (t_wNumber >= UserData.Instance.PackageTopCount)
            {
                MenuSceneUIManager.Instance.lackOfCangKuGUI.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);

                UIMananger.Instance.InstantiateUI(GameUI.ChallengeLevel);
            }
        }
    }

    void OnLevelModelCallback(GameObject _button)
    {
        // The switch runs 0.1 s later through Invoke by method name, so LevelModel must keep that
        // exact name.
        Invoke("LevelModel", 0.1f);
    }

    void LevelModel()
    {
        gameObject.SetActive(false);

        God.Instance.levelDataM.curKind = LevelKind.puTongLevel; ;
        MenuSceneUIManager.Instance.levelSelectGUI.SetActive(true);
    }

    void BtDriverCallback(GameObject p_bt)
    {
        if (UserData.Instance.UnlockGongNeng(GongNengType.EquipSystem, true))
        {
            gameObject.SetActive(false);
            UIWarehouse.Instance.SetDisplayOfNormal();
        }
    }

    void OnTankBaseCallback(GameObject _button)
    {
        // Delayed by 0.1 s through Invoke by name, like the level button.
        Invoke("TankBase", 0.1f);
    }

    void TankBase()
    {
        gameObject.SetActive(false);

        // backTarget is set before the panel is activated, so the panel already holds the value
        // when it enables.
        MenuSceneUIManager.Instance.tankGUI.GetComponent<UITank>().backTarget = 0;
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
    }

    void OnEmailCallback(GameObject _button)
    {
        gameObject.SetActive(false);

        MenuSceneUIManager.Instance.emailGUI.SetActive(true);
    }

    void OnActivenessCallback(GameObject _button)
    {
        gameObject.SetActive(false);

        MenuSceneUIManager.Instance.activenessGUI.SetActive(true);
    }

    void OnHelpCallback(GameObject _button)
    {
        gameObject.SetActive(false);

        MenuSceneUIManager.Instance.helpGUI.SetActive(true);
        MenuSceneUIManager.Instance.AccountGUI.SetActive(false);
    }

    /// <summary>
    /// Opens settings on top of the main screen without hiding it.
    /// </summary>
    void OnSetCallback(GameObject _button)
    {
        MenuSceneUIManager.Instance.setGUI.SetActive(true);
    }

    void OnTanSuoCallback(GameObject _button)
    {
        // In the editor the unlock check is skipped; short-circuiting means UnlockGongNeng is not
        // called there.
        if (Application.isEditor || UserData.Instance.UnlockGongNeng(GongNengType.XingJiDuoBao, true))
        {
            gameObject.SetActive(false);
            UIMananger.Instance.InstantiateUI(GameUI.XunBao);
        }
    }

    void OnActiveCallback(GameObject _button)
    {
        gameObject.SetActive(false);
        GameObject t_bt = UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter);
        // Opens the ActiveCenter with Init(false); the gift button opens the same UI with
        // Init(true).
        t_bt.GetComponent<UIActive_TE>().Init(false);
    }

    void BtGiftCallback(GameObject p_bt)
    {
        gameObject.SetActive(false);
        GameObject t_bt = UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter);
        t_bt.GetComponent<UIActive_TE>().Init(true);
    }

    void BT_TaskCallback(GameObject p_bt)
    {
        // Ends the current teaching dialogue before opening tasks, and leaves the main screen
        // active.
        UITeachSay.Instance.TeachEnd();

        MenuSceneUIManager.Instance.taskGUI.SetActive(true);
    }

    void BT_FriendsCallback(GameObject p_bt)
    {
        // Hides the main GUI through MenuSceneUIManager; the friend view shares listGUI with the
        // ranking button and differs only in the ListShowGUI value.
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(true);
        UIList.Instance.SetShow(UIList.ListShowGUI.FriendGUI);
    }

    void BT_PVPCallback(GameObject p_bt)
    {
        // The PVP button instantiates the Shop UI.
        gameObject.SetActive(false);
        UIMananger.Instance.InstantiateUI(GameUI.Shop);
    }

    void BtVIPCallback(GameObject p_bt)
    {
        gameObject.SetActive(false);
        UIMananger.Instance.InstantiateUI(GameUI.VIP);
    }

    void BtShouChongCallback(GameObject p_bt)
    {
        // giftToShop is set before the shop opens, and the first-charge IAP gift is created after
        // it.
        GiftManager.giftToShop = true;
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        UIMananger.Instance.InstantiateUI(GameUI.Shop);
        UIIAPGift.Create("firstGift");
    }

    void BtShopCallback(GameObject p_bt)
    {
        gameObject.SetActive(false);
        UIMananger.Instance.InstantiateUI(GameUI.Shop);
    }

    void BtListCallback(GameObject p_bt)
    {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(true);
        UIList.Instance.SetShow(UIList.ListShowGUI.RankWorldGUI);
    }

    void BtChengJiuCallback(GameObject p_bt)
    {
        gameObject.SetActive(false);
        UIMananger.Instance.InstantiateUI(GameUI.ChengJiuUI);
    }
    void BtBianQiangCallback(GameObject p_bt)
    {
        gameObject.SetActive(false);
        UIMananger.Instance.InstantiateUI(GameUI.BianQiangUI);
    }
}
