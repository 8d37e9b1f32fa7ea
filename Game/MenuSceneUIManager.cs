/*
 * Holds inspector references to the menu scene's panels and chooses which ones show when the scene
 * starts. Awake keeps only the first instance and puts the panels into their starting state. Start
 * reads God's level data to pick the landing screen: the login notice when no level kind is set,
 * and otherwise the account bar plus a level, tank, driver or activity screen after level mode.
 * After an infinite level it opens the light purchase or challenge screen, and after gold or
 * material levels it opens the daily activity screen. HideAll switches off the main panels, and
 * the left-bar callbacks swap between them.
 */
using UnityEngine;

public class MenuSceneUIManager : MonoBehaviour
{

    #region PVP

    public GameObject PVPRule;

    #endregion
    #region 异界玩法

    public GameObject EndlessRule;

    #endregion
    #region 排行榜玩法

    public GameObject RankListRule;

    #endregion
    #region 任务

    public GameObject TanSuoRule;

    #endregion

    #region 各个部位关卡主界面

    public GameObject LevelRule;

    #endregion
    #region 图纸讲解

    public GameObject equipUpGradeRule;
    public GameObject equipJinJieRule;
    public GameObject tankUpStarRule;

    #endregion

    #region 坦克强化等群

    public GameObject upStarCaiLiaoGUI;
    public GameObject tankStarGUI;
    public GameObject factionGUI;

    #endregion
    #region 宝箱界面

    public GameObject baoDaTieGUI;

    #endregion
    #region 每日任务界面

    public GameObject taskGUI;

    #endregion
    #region 邀请好友

    public GameObject yaoqingFirendGUI;

    #endregion
    #region 可享受优惠

    public GameObject loginGUI;

    #endregion
    #region 账号界面

    public GameObject registerGUI;
    public GameObject loginBoundsGUI;
    public GameObject AccountGUI;
    public GameObject wareHouseGUI;
    public GameObject qiangHuaGUI;
    public GameObject advanceGUI;
    public GameObject nickNameGUI;

    #endregion
    #region 个人界面

    public GameObject userSpaceGUI;
    public GameObject shouchongLingQu;

    #endregion

    #region 设置界面

    public GameObject setGUI;

    #endregion
    #region 探索界面

    public GameObject tanSuoGUI;
    public GameObject tanSuoOverGUI;

    #endregion
    #region 公告界面

    public GameObject gongGaoGUI;

    #endregion
    #region 购买弹窗界面
    public GameObject lackOfLevelGUI;
    public GameObject lackOfTimesGUI;
    public GameObject lackOfCangKuGUI;
    public GameObject lackOfCangKuGUIOfTanSuo;
    public GameObject lackOfStarGUI;
    public GameObject lackOfLevelFightGUI;
    public GameObject lackOfChipGUI;
    public GameObject lacekOfUpTimes;// 次数不足
    #endregion

    #region 界面背景

    public GameObject uiBgGUI;

    #endregion

    #region 左侧功能条

    public GameObject mainGUI;
    public GameObject levelSelectGUI;
    public GameObject listGUI;
    public GameObject tankGUI;
    public GameObject propGUI;
    public GameObject shopGUI;
    public GameObject helpGUI;
    public GameObject emailGUI;
    public GameObject lightShangXian;
    public GameObject propShangXian;

    #endregion

    #region 其他

    public GameObject quitGUI;
    public GameObject activenessGUI;
    public GameObject zhanlibuzuGUI;
    public GameObject tiaoZhanCiShuBuZuGUI;
    public GameObject cdKeyGUI;//兑换码
    public GameObject liPinOver;//礼品没领成功的提示框
    public GameObject liPinWin;
    public GameObject openTankGUI;
    public GameObject logoutGUI;
    public GameObject loginExitGUI;
    public GameObject loginNoticeGUI;
    public GameObject TeachSayGUI;
    public GameObject resetLoginGameUI;
    public GameObject[] TeachButtons;

    #endregion

    #region 模型
    public GameObject menuTank;
    #endregion

    #region 隐藏项

    private GameObject friendlyPromptNextGUI;

    #endregion

    private AsyncOperation loadAsync;
    public EnumData.Menu lastMenu;

    /// <summary>
    /// Only the first Awake sets this; later copies destroy their own GameObject.
    /// </summary>
    private static MenuSceneUIManager instance = null;
    public static MenuSceneUIManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if ((instance != null) && (instance != this))
        {
            // Destroy only takes effect at the end of the frame, so the rest of Awake still runs
            // and sets up the duplicate's panels.
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        mainGUI.SetActive(false);
        levelSelectGUI.SetActive(false);
        listGUI.SetActive(false);
        tankGUI.SetActive(false);
        propGUI.SetActive(false);
        // Turning a panel on and straight off lets its scripts run their first-activation
        // callbacks once while it stays hidden. The same pattern is used for the panels below.
        shopGUI.SetActive(true);
		shopGUI.SetActive(false);
        helpGUI.SetActive(false);
        openTankGUI.SetActive(true);
        openTankGUI.SetActive(false);
		wareHouseGUI.SetActive(true);
		wareHouseGUI.SetActive(false);
        loginBoundsGUI.SetActive(true);
        loginBoundsGUI.SetActive(false);
        AccountGUI.SetActive(true);
        AccountGUI.SetActive(false);
        activenessGUI.SetActive(false);
        // 教学
        TeachSayGUI.SetActive(true);
        TeachSayGUI.SetActive(false);
    }

    /// <summary>
    /// Only the panels listed here are hidden. Background, rule, popup and other panels keep their
    /// state.
    /// </summary>
    public void HideAll()
    {
        AccountGUI.SetActive(false);
        activenessGUI.SetActive(false);
        mainGUI.SetActive(false);
        levelSelectGUI.SetActive(false);
        listGUI.SetActive(false);
        tankGUI.SetActive(false);
        propGUI.SetActive(false);
        shopGUI.SetActive(false);
        helpGUI.SetActive(false);
        openTankGUI.SetActive(false);
        wareHouseGUI.SetActive(false);
        loginBoundsGUI.SetActive(false);
        AccountGUI.SetActive(false);
        tankStarGUI.SetActive(false);
        qiangHuaGUI.SetActive(false);
        advanceGUI.SetActive(false);
        emailGUI.SetActive(false);
        cdKeyGUI.SetActive(false);
        setGUI.SetActive(false);

        tanSuoGUI.SetActive(false);
        tanSuoOverGUI.SetActive(false);
    }

    void Start()
    {
        // LevelKind.Null means no level is being returned from, so the menu opens on the login
        // notice and the background.
        if (God.Instance.levelDataM.curKind == LevelKind.Null)
        {

            loginNoticeGUI.SetActive(true);
            uiBgGUI.SetActive(true);
        }
        else if (God.Instance.levelDataM.IsLevelMode)
        {
			// The account bar is shown for every return from level mode, including the gold-level
			// case, which then destroys this object.
			AccountGUI.SetActive(true);
            // The gold-level flag is used once: it is cleared here, this manager's object is
            // passed to UIMananger for destruction, and the activity center opens in its place.
            if( ActiveSystem.Instance.isGoldLevel ){
                ActiveSystem.Instance.isGoldLevel = false;
                UIMananger.Instance.DestroyUI( gameObject );
                UIMananger.Instance.InstantiateUI( GameUI.ActiveCenter ).GetComponent<UIActive_TE>().Init(false);
            }else{
                uiBgGUI.SetActive(true);
                // LevelData.goType chooses the return screen: TankBase opens tankGUI, Driver
                // instantiates the driver UI, and any other value opens level selection.
                if(LevelData.goType == UIGotoType.TankBase){
                    tankGUI.SetActive(true);
                }else if(LevelData.goType == UIGotoType.Driver){
                    UIMananger.Instance.InstantiateUI( GameUI.Driver );
                }else{
                    levelSelectGUI.SetActive(true);
                }
            }
        }
		else if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
		{
            AccountGUI.SetActive(true);
            // With fewer than 15 lighting the infinite level is dropped: the level kind is reset
            // to Null, the help info is cleared, and the main panel and the light purchase UI
            // open. For example, a lightingCount of 14 takes this branch, while 15 opens the
            // challenge level.
            if (ServerData.Instance.database.lightingCount < 15)
            {
                God.Instance.levelDataM.curKind = LevelKind.Null;
                HelpSystem.Instance.mHelpInfo = null;
				Instance.mainGUI.SetActive(true);
                UIMananger.Instance.InstantiateUI( GameUI.LightBuy );
            }
            else
            {
                UIMananger.Instance.InstantiateUI( GameUI.ChallengeLevel );
            }

		}
		else if ( God.Instance.levelDataM.curKind == LevelKind.goldLevel || God.Instance.levelDataM.IsMaterialLevel )
		{
            AccountGUI.SetActive(true);
			// Gold levels and material levels both return to the daily activity UI under the
			// account bar.
			UIMananger.Instance.InstantiateUI(GameUI.EveryDayActiveUI);
		}

        // Closes the loading screen once the landing screen has been chosen. The instance is
        // checked first because Loading may not exist.
        if (Loading.Instance && Loading.Instance.gameObject.activeSelf)
        {
            Loading.Instance.Close();
        }
    }

    void Update()
    {
        // Forces a garbage collection on every 50th frame; at 60 frames per second that is 1.2
        // collections a second.
        if( Time.frameCount % 50 == 0 ) System.GC.Collect();
    }

    public void StartGameScene()
    {

    }

    #region 左侧功能回调

    void OnAddCallback()
    {
        NGUITools.SetActive(shopGUI, true);
    }

    void OnRankListCallback()
    {
        // Showing the rank list hides level selection, so only one of the two is visible.
        listGUI.SetActive(true);
        levelSelectGUI.SetActive(false);
    }
    void OnRankListTankFactoryCallback()
    {
        // Moving from the rank list to the tank factory hides the list first.
        listGUI.SetActive(false);
        tankGUI.SetActive(true);
    }
    void OnHelpButtonCallback()
    {
        NGUITools.SetActive(helpGUI, true);
    }

    #endregion
}
