/*
 * Drives a menu panel that lists ranked players in five views: weekly rank, fight-power rank,
 * stranger helpers, friend helpers and the friend list. SetShow resets the panel, picks the view
 * and asks SystemList for a list. While the panel is enabled, SystemList's mEventList calls
 * EventList, which builds one row prefab per entry in SystemList.Instance.mList and fills it.
 * Clicking a row highlights it and shows that player's tank and equipment; in helper views it also
 * selects or deselects the player stored in HelpSystem.Instance.mHelpInfo. The start button checks
 * the stored helper's price and plays a light animation, and the animation's finish event starts
 * the level; friend rows also send light gifts and deletions over HTTP and refetch the list on
 * success.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UIList : MonoBehaviour
{
	/// <summary>
	/// Which list the panel shows; stored in showGUI and read by nearly every handler to choose
	/// labels, buttons and click behaviour.
	/// </summary>
	public enum ListShowGUI
	{
		RankGUI,
		RankWorldGUI,
		HelpMoShengRenGUI,
		HelpFriendGUI,
		FriendGUI
	}
	
    public const string appName = "3DTank";
    public const string listName = "3DTankListTest01";

    /// <summary>
    /// Set in Awake to the most recently awakened panel and read through Instance; disabling the
    /// panel does not reset it.
    /// </summary>
    private static UIList instance;

    /// <summary>
    /// Written only by SetShow, so every callback and list rebuild acts on the view last passed to
    /// SetShow.
    /// </summary>
    private ListShowGUI showGUI;

    /// <summary>
    /// ScrollView of RankList
    /// </summary>
    public UIScrollView listScrollview;
    /// <summary>
    /// The root object of the ranking Item
    /// </summary>
    public GameObject rankList;

    #region ShowGUI_Acout
    /// <summary>
    /// Show the info of RankList about ranklist
    /// </summary>
    public GameObject abount_ranklist;
    /// <summary>
    /// Show the info of RankList about friendList
    /// </summary>
    public GameObject abount_friendList;
    /// <summary>
    /// Show the info of RankList about helpRankList
    /// </summary>
    public GameObject abount_helpRankList;
    /// <summary>
    /// Show the info of RankList about helpFriendList
    /// </summary>
    public GameObject abount_helpFriendList;
    /// <summary>
    /// Show the info of RankList about rankWorldList
    /// </summary>
    public GameObject abount_rankWorldList;
    #endregion

    #region List
    /// <summary>
    /// the root collection of Items
    /// </summary>
    private GameObject[] Items;
    /// <summary>
    /// the collection of the best score label
    /// </summary>
    private UILabel[] scores;
    /// <summary>
    /// the collection of help button
    /// </summary>
    private GameObject[] helpBTs;
    /// <summary>
    /// the collection of add friend button
    /// </summary>
    private GameObject[] btAddFriends;

    /// <summary>
    /// the rank ico (One Two Three sprite)	
    /// </summary>
    private UISprite[] rankIco;
    /// <summary>
    /// Rank Label
    /// </summary>
    private UILabel[] rankLabel;

    /// <summary>
    /// Per-row objects filled by CreateList, where index a matches row a and mList[a]: light sends
    /// a light gift, lightTime shows the three-hour countdown after a gift, duiHao marks the row
    /// chosen as helper.
    /// </summary>
    private GameObject[] light;
    private GameObject[] duiHao;
    private UILabel[] lightTime;

    private UILabel[] nickNames;

    private UISprite[] tankIcos;
    private UILabel[] tankLevel;

    /// <summary>
    /// The background sprite name doubles as selection state: Ranking_Info2 marks the selected row,
    /// Ranking_Info3 the local player's row, Ranking_Info1 any other; SelectedGetter reads it back.
    /// </summary>
    private UISprite[] listBg;

    #endregion

    /// <summary>
    /// Indexed by (int)TankKind in TankInfo, so the array must hold an entry for each tank kind at
    /// the position of its enum value.
    /// </summary>
    public RaceTank[] tanks;
    public GameObject tankInfo;
    public UILabel tankName;
    public UILabel tankMaxLevel;
    public UILabel tankHp;
    public UILabel zhanLi;
    public UILabel tankAttack;
    public UILabel tankBulletSpeed;
    public UILabel tankMoveSpeed;
    /// <summary>
    /// Four equipment slots filled by TankInfo: 0 from the entry's cannon, 1 from huJia, 2 from
    /// lvDai, 3 from its paoTong field.
    /// </summary>
    public UISprite[] zhuangBeiIco;

    public GameObject btRule;
    public GameObject buttonStart;
    public GameObject buttonBack;
    public GameObject buttonRankList;
    public GameObject buttonFirendsList;
    public GameObject btAddFirend;
    public GameObject btDeleteFirend;
    public UISprite bt_Start_Dis;

    /// <summary>
    /// Shown by ListInfoUpdate_Rank only when the stranger-helper list comes back empty; SetShow
    /// hides it again on every view change.
    /// </summary>
    public GameObject pt_Zero;
	
    /// <summary>
    /// Child named TankInfo, found in Awake; hidden on every enable and shown again by TankInfo, so
    /// tank details stay hidden until TankInfo runs.
    /// </summary>
    private GameObject _tankInfo;
    private LightAnimation _lightAni;

    public static UIList Instance
    {
        get {return instance;}
    }
	
    void Awake()
    {
        // Subscribed once here rather than in OnEnable, so the handler lives as long as the
        // object; OnStartCallback depends on this event to launch the level.
        _lightAni = transform.Find("LightAnimation").GetComponent<LightAnimation>();
       _lightAni.animationFinishEvent += OnLightAnimationCallback;
		
        instance = this;
        #region AboutTank
        _tankInfo = transform.FindChild("TankInfo").gameObject;
        #endregion

        // Buttons are wired once; assigning onClick replaces any earlier handler instead of adding
        // another.
        UIEventListener.Get(buttonBack).onClick = OnBackCallback;
        UIEventListener.Get(buttonStart).onClick = OnStartCallback;
        UIEventListener.Get(buttonRankList).onClick = Button_RankListCallback;
        UIEventListener.Get(buttonFirendsList).onClick = Button_FriendsListCallback;
        UIEventListener.Get(btAddFirend).onClick = BT_AddFriendCallback;
        UIEventListener.Get(btDeleteFirend).onClick = BT_DeleteFriendCallback;
        UIEventListener.Get(btRule).onClick = BtRuleCallback;
    }

    /// <summary>
    /// 打开排名规则界面
    /// </summary>
    /// <param name="p_bt"></param>
    void BtRuleCallback ( GameObject p_bt  )
    {
        if (showGUI == ListShowGUI.RankGUI || showGUI == ListShowGUI.RankWorldGUI) {
            MenuSceneUIManager.Instance.RankListRule.SetActive (true);
        } else {
            MenuSceneUIManager.Instance.RankListRule.SetActive (true);
        }
    }

    void OnEnable()
    {
        // Hiding the details on each enable keeps a previous visit's tank from showing before the
        // new list arrives.
        _tankInfo.SetActive(false);
        MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.LevelSelectMenu;

        // Paired with the removal in OnDisable, so list results reach this panel only while it is
        // active and a disabled panel ignores them.
        SystemList.Instance.mEventList += EventList;
    }

    void OnDisable()
    {
        #region SetClearTank
        // Tears down what TankInfo built: every tank model is cleared, the 2D tank display hidden
        // and the account panel shown again.
        for (int a = 0; a < tanks.Length; a++) {
            tanks[a].ClearTank();
        }
        MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
        Tank2DModelManager.Instance.SetHideTank();
        SystemList.Instance.mEventList -= EventList;
        #endregion
    }

    /// <summary>
    /// Rebuilds the rows from mList for the current view. Afterwards the stranger-helper view may
    /// reopen the baoDaTie panel for a helper still stored, and the friend-helper view drops any
    /// stored helper, so nothing stays preselected after a refresh.
    /// </summary>
    void EventList()
    {
        ListInfoUpdate_Rank(showGUI, SystemList.Instance.mList);
        if (showGUI == ListShowGUI.HelpMoShengRenGUI)
        {
            BaoDaTie();
        }
        else if(showGUI == ListShowGUI.HelpFriendGUI)
        {
            HelpSystem.Instance.mHelpInfo = null;
        }
    }

    public void SetShow ( ListShowGUI p_gui )
    {
        // showGUI is set before the rows are cleared and the list is requested, so the later list
        // event lays rows out for this view.
        showGUI = p_gui;
        // Old rows are destroyed at once so the previous view's entries do not linger while the
        // new list is fetched.
        ClearList ();
        // Every view-dependent element is first reset to a default (hidden, except the start and
        // second-tab buttons), so each case below only turns on what its view needs.
        pt_Zero.SetActive( false );
        if (abount_friendList) abount_friendList.SetActive( false );
        if (abount_helpFriendList) abount_helpFriendList.SetActive( false );
        if (abount_helpRankList) abount_helpRankList.SetActive( false );
        if (abount_ranklist) abount_ranklist.SetActive( false );
        if (abount_rankWorldList) abount_rankWorldList.SetActive( false );
        btAddFirend.SetActive( false );
        btDeleteFirend.SetActive( false );
        btRule.SetActive( false );
        buttonStart.SetActive( true );
        buttonFirendsList.SetActive( true );
        ShowTitle (p_gui);
        ShowToggleButton (p_gui);
        // Each case requests its list type; FriendGUI and HelpFriendGUI both fetch ListOfFriends
        // and differ only in row layout. The rank views hide start, and FriendGUI hides start and
        // the second tab while showing add and delete friend.
        switch (p_gui) {
        case ListShowGUI.RankGUI:
            SystemList.Instance.GetRankOfWeek( ListType.ListOfWeek );
            buttonStart.SetActive( false );
            buttonFirendsList.SetActive( true );
            abount_ranklist.SetActive( true );
            btRule.SetActive( true );
            break;
        case ListShowGUI.RankWorldGUI :
            SystemList.Instance.GetRankOfWeek( ListType.ListOfFight );
            buttonStart.SetActive( false );
            buttonFirendsList.SetActive( true );
            abount_rankWorldList.SetActive( true );
            btRule.SetActive( true );
            break;
        case ListShowGUI.HelpFriendGUI:
            SystemList.Instance.GetRankOfWeek( ListType.ListOfFriends );
            abount_helpFriendList.SetActive( true );
            btRule.SetActive( true );
            break;
        case ListShowGUI.HelpMoShengRenGUI:
            SystemList.Instance.GetRankOfWeek( ListType.ListOfStranger );
            abount_helpRankList.SetActive( true );
            btRule.SetActive( true );
            break;
        case ListShowGUI.FriendGUI:
            SystemList.Instance.GetRankOfWeek( ListType.ListOfFriends );
            abount_friendList.SetActive( true );
            btAddFirend.SetActive( true );
            btDeleteFirend.SetActive( true );
            buttonStart.SetActive( false );
            buttonFirendsList.SetActive( false );
            break;
        default:
            break;
        }
        // The teaching step is started again every time the stranger-helper view is opened.
        if (showGUI == ListShowGUI.HelpMoShengRenGUI)
        {
            SystemTeach.Instance.ShowTeach(TeachStep.InfiniteLevel, 0);
        }
    }

    /// <summary>
    /// 设置排行榜上的上边 二选一的按钮的文件
    /// </summary>
    void ShowTitle ( ListShowGUI p_gui )
    {
        // Tab captions are set per pair of views; for FriendGUI only the first tab is relabelled,
        // since SetShow hides the second tab there.
        if (p_gui == ListShowGUI.RankWorldGUI || p_gui == ListShowGUI.RankGUI)
        {
            buttonRankList.transform.FindChild ("Label_title").GetComponent<UILabel> ().text = "世界战力排行";
            buttonFirendsList.transform.FindChild ("Label_title").GetComponent<UILabel> ().text = "装备夺宝排行";
        }
        else if (p_gui == ListShowGUI.HelpFriendGUI || p_gui == ListShowGUI.HelpMoShengRenGUI)
        {
            buttonRankList.transform.FindChild ("Label_title").GetComponent<UILabel> ().text = "玩家助战";
            buttonFirendsList.transform.FindChild ("Label_title").GetComponent<UILabel> ().text = "好友助战";
        }
        else
        {
            buttonRankList.transform.FindChild ("Label_title").GetComponent<UILabel> ().text = "好友列表";
        }
    }

    /// <summary>
    /// 设置关于排行榜的上边2选一的按钮的显示状态
    /// </summary>
    void ShowToggleButton ( ListShowGUI p_gui )
    {
        // Chooses which tab looks pressed: buttonRankList stands for RankWorldGUI,
        // HelpMoShengRenGUI and FriendGUI, buttonFirendsList for RankGUI and HelpFriendGUI,
        // matching where the two tab callbacks lead.
        if (p_gui == ListShowGUI.HelpMoShengRenGUI || p_gui == ListShowGUI.FriendGUI || p_gui == ListShowGUI.RankWorldGUI)
        {
            buttonRankList.GetComponent<UIToggle> ().value = true;
            buttonFirendsList.GetComponent<UIToggle> ().value = false;
        } else
        {
            buttonRankList.GetComponent<UIToggle> ().value = false;
            buttonFirendsList.GetComponent<UIToggle> ().value = true;
        }
    }

    /// <summary>
    /// First tab switches RankGUI to RankWorldGUI and HelpFriendGUI to HelpMoShengRenGUI; in any
    /// other view, including the one it already stands for, a click does nothing.
    /// </summary>
    void Button_RankListCallback ( GameObject _bt )
    {
        switch(showGUI)
        {
        case ListShowGUI.RankGUI :
            SetShow ( ListShowGUI.RankWorldGUI );
            break;
        case ListShowGUI.HelpFriendGUI :
            SetShow ( ListShowGUI.HelpMoShengRenGUI );
            break;
        }
    }
    /// <summary>
    /// Mirror of the first tab: RankWorldGUI goes to RankGUI and HelpMoShengRenGUI to
    /// HelpFriendGUI; other views ignore the click.
    /// </summary>
    void Button_FriendsListCallback ( GameObject _bt )
    {
        switch(showGUI)
        {
        case ListShowGUI.RankWorldGUI :
            SetShow ( ListShowGUI.RankGUI );
            break;
        case ListShowGUI.HelpMoShengRenGUI :
            SetShow ( ListShowGUI.HelpFriendGUI );
            break;
        }
    }

    /// <summary>
    /// Clear List
    /// </summary>
    void ClearList()
    {
        GameObject _item;
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child is visited.
        for (int a = 0; a < rankList.transform.childCount; a ++)
        {
            _item = rankList.transform.GetChild(a).gameObject;
            Destroy(_item);
        }
    }

    /// <summary>
    /// create List
    /// </summary>
    /// <param name="_count"></param>
    void CreateList(int _count)
    {
        // Delete-friend appears only in FriendGUI with at least one row, so an empty friend list
        // never offers a deletion.
        btDeleteFirend.SetActive( false );
        if (showGUI == ListShowGUI.FriendGUI && _count > 0)
        {
            btDeleteFirend.SetActive( true );
        }
        GameObject _item;
        for (int a = 0; a < _count; a++)
        {
            // Rows are named by index ("0", "1", ...); BT_AddFriendList and BT_GiveLight match a
            // clicked button's parent name against these names to find the mList entry.
            _item = NGUITools.AddChild(rankList, Resources.Load("ItemPrefabOfList") as GameObject);
            _item.name = a.ToString();
        }

        // The arrays are sized from rankList's child count and filled in child order, so index a
        // in every array refers to the same row.
        Items = new GameObject[rankList.transform.childCount];
        scores = new UILabel[rankList.transform.childCount];
        helpBTs = new GameObject[rankList.transform.childCount];
        btAddFriends = new GameObject[rankList.transform.childCount];
        rankIco = new UISprite[rankList.transform.childCount];
        rankLabel = new UILabel[rankList.transform.childCount];
        light = new GameObject[rankList.transform.childCount];
        lightTime = new UILabel[rankList.transform.childCount];
        duiHao = new GameObject[rankList.transform.childCount];
        nickNames = new UILabel[rankList.transform.childCount];
        tankIcos = new UISprite[rankList.transform.childCount];
        tankLevel = new UILabel[rankList.transform.childCount];
        listBg = new UISprite[rankList.transform.childCount];

        for (int a = 0; a < rankList.transform.childCount; a++)
        {
            Items[a] = rankList.transform.GetChild(a).gameObject;
            scores[a] = rankList.transform.GetChild(a).FindChild("Score_ll").GetComponent<UILabel>();
            helpBTs[a] = rankList.transform.GetChild(a).FindChild("Buy").gameObject;
            btAddFriends[a] = rankList.transform.GetChild(a).FindChild("bt_AddFriend").gameObject;
            rankIco[a] = rankList.transform.GetChild(a).FindChild("Sprite_levelIco_ll").GetComponent<UISprite>();
            rankLabel[a] = rankList.transform.GetChild(a).FindChild("rank_ll").GetComponent<UILabel>();
            light[a] = rankList.transform.GetChild(a).FindChild("light_ll").gameObject;
            duiHao[a] = rankList.transform.GetChild(a).FindChild("duiHao").gameObject;
            lightTime[a] = rankList.transform.GetChild(a).FindChild("lightTime_ll").GetComponent<UILabel>();
            nickNames[a] = rankList.transform.GetChild(a).FindChild("name_ll").GetComponent<UILabel>();
            tankIcos[a] = rankList.transform.GetChild(a).FindChild("Sprite_tankIco_ll").GetComponent<UISprite>();
            tankLevel[a] = rankList.transform.GetChild(a).FindChild("tankLevel").GetComponent<UILabel>();
            listBg[a] = rankList.transform.GetChild(a).FindChild("background").GetComponent<UISprite>();

            rankList.transform.GetChild(a).FindChild("rank_ll").GetComponent<UILabel>().text = (a + 1).ToString();
        }

        // Row clicks go to OnItemCallback, and add-friend buttons start hidden.
        for (int a = 0; a < Items.Length; a++)
        {
            UIEventListener.Get(Items[a]).onClick = OnItemCallback;
            btAddFriends[a].gameObject.SetActive(false);
        }
        // Checkmarks start cleared, so a fresh list shows no chosen helper even while HelpSystem
        // still holds one.
        for (int a = 0; a < light.Length; a++)
        {
            duiHao[a].SetActive(false);
            UIEventListener.Get(light[a]).onClick = BT_GiveLight;
        }
        for (int a = 0; a < btAddFriends.Length; a++)
        {
            UIEventListener.Get(btAddFriends[a]).onClick = BT_AddFriendList;
        }

        // Scrolling and grid layout are reset last so the new rows are laid out from the top.
        listScrollview.ResetPosition();
        rankList.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Opens the baoDaTie panel only for a stored helper that was not picked in the friend-helper
    /// view, where isFriend would be true.
    /// </summary>
    void BaoDaTie()
    {
        if (HelpSystem.Instance.mHelpInfo != null && ! HelpSystem.Instance.mHelpInfo.isFriend)
        {
            MenuSceneUIManager.Instance.baoDaTieGUI.SetActive( true );
            MenuSceneUIManager.Instance.baoDaTieGUI.GetComponent<UIBaoDaTie>().SetShow( HelpSystem.Instance.mHelpInfo );
        }
    }

    /// <summary>
    /// update
    /// </summary>
    void ListInfoUpdate_Rank(ListShowGUI p_gui, List<ListInfo> p_infoList)
    {
        #region init
        // CreateList runs even for an empty list, which still rebuilds the arrays and hides the
        // delete button.
        CreateList(p_infoList.Count);
        // The empty-state placeholder is used only by the stranger-helper view; other views just
        // show no rows.
        if (p_infoList.Count <= 0 && showGUI == ListShowGUI.HelpMoShengRenGUI)
            {
                pt_Zero.SetActive(true);
            }
        #endregion
        // Example: index 0 gets label "1" and the NumberOne icon, index 2 gets "3" and
        // NumberThree, and index 3 onward gets only a label.
        for (int a = 0; a < p_infoList.Count; a++)
        {
            rankLabel[a].text = (a + 1).ToString();
            rankIco[a].gameObject.SetActive(false);
            if (a < 3)
            {
                rankIco[a].gameObject.SetActive(true);
                if (a == 0) rankIco[a].spriteName = "NumberOne";
                else if (a == 1) rankIco[a].spriteName = "NumberTwo";
                else rankIco[a].spriteName = "NumberThree";
            }
            // Reset to 20 on each row because the helper views raise it to 25 below.
            tankLevel[a].fontSize = 20;
            // Score column: fight power in RankWorldGUI, maxScore in RankGUI, hidden elsewhere;
            // the score's first child label holds its caption.
            if (showGUI == ListShowGUI.RankWorldGUI)
            {
                scores[a].gameObject.SetActive(true);
                scores[a].text = p_infoList[a].fight.ToString();
                scores[a].transform.GetChild(0).GetComponent<UILabel>().text = "最高战力";
            }
            else if (showGUI == ListShowGUI.RankGUI)
            {
                scores[a].gameObject.SetActive(true);
                scores[a].text = p_infoList[a].maxScore.ToString();
                scores[a].transform.GetChild(0).GetComponent<UILabel>().text = "最佳成绩";
            }
            else
            {
                scores[a].gameObject.SetActive(false);
            }
            #region tank|Level
            // Level text appears only in the rank views; helper and friend views write their own
            // tankLevel text below.
            if (showGUI == ListShowGUI.RankGUI || showGUI == ListShowGUI.RankWorldGUI)
            {
                tankLevel[a].text = Global.Instance.GetColorValue ("hu") + "Lv." + p_infoList[a].tankLv;
            }
            #endregion
            #region help
            // Helper rows show the price button with a gold or diamond icon, and any other
            // currency leaves the prefab's icon; tankLevel then shows scoreAdd as a percentage
            // instead of a level.
            if (showGUI == ListShowGUI.HelpMoShengRenGUI || showGUI == ListShowGUI.HelpFriendGUI)
            {
                scores[a].gameObject.SetActive(false);
                helpBTs[a].gameObject.SetActive(true);
                helpBTs[a].transform.FindChild("price").GetComponent<UILabel>().text = p_infoList[a].helpPrice.ToString();
                switch(p_infoList[a].helpCurrency)
                {
                case Currency.Gold : helpBTs[a].transform.FindChild("ico_ll").GetComponent<UISprite>().spriteName = "resources_Gold"; break;
                case Currency.diamond : helpBTs[a].transform.FindChild("ico_ll").GetComponent<UISprite>().spriteName = "resources_diamond"; break;
                }
                tankLevel[a].fontSize = 25;
                tankLevel[a].text = Global.Instance.GetColorValue ("la") + "分数加成 " + Global.Instance.GetColorValue ("hu") + p_infoList[a].scoreAdd + "%";
            }
            #endregion
            #region FriendList
            // Friend rows show fight power and, unless a recent gift is found below, the
            // give-light button.
            if (showGUI == ListShowGUI.FriendGUI)
            {
                tankLevel[a].text = Global.Instance.GetColorValue ("hu") + "战力."+ p_infoList[a].fight;
                light[a].gameObject.SetActive(true);
                // Scans the recorded gifts for this friend; if the gift is under three hours old
                // by server time, the button is hidden and a countdown shown.
                for (int b = 0; b < ServerData.Instance.database.giveLightTime.Count; b++)
                {
                    if (ServerData.Instance.database.giveLightTime[b].id == p_infoList[a].userId)
                    {
                        System.DateTime nowTime = ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime);
                        System.DateTime giveTime = ServerManager.GetServerDate(long.Parse(ServerData.Instance.database.giveLightTime[b].time));
                        if ((nowTime - giveTime).TotalHours < 3d)
                        {
                            light[a].gameObject.SetActive(false);
                            lightTime[a].gameObject.SetActive(true);
                            GameObject timeObject = lightTime[a].gameObject;
                            System.DateTime endTime = giveTime.AddHours(3d);
                            // Remaining time is endTime minus an estimated current server time:
                            // nowServerTime plus the realtime seconds since gameTime_giveLight.
                            // Example: a gift 1h before nowServerTime with 600s of realtime since
                            // gameTime_giveLight gives 3h − 1h − 10min = 1h50m.
                            TimeLimit.Get(timeObject, endTime - nowTime.AddSeconds((double)(Time.realtimeSinceStartup - ServerData.Instance.database.giveLightTime[b].gameTime_giveLight)), 1);
                        }
                    }
                }
            }
            #endregion
            #region Nick Name
            nickNames[a].text = p_infoList[a].nickName;
            #endregion
            #region tankIco
            // Tank kinds not listed here keep the prefab's icon.
            switch (p_infoList[a].tank)
            {
            case TankKind.NaMiTK:
                tankIcos[a].spriteName = "tankIcoOfNaMi";
                break;
            case TankKind.ShengHuaZZ:
                tankIcos[a].spriteName = "tankIcoOfZhiZhu";
                break;
            case TankKind.HuanYingJG:
                tankIcos[a].spriteName = "tankIcoOfHuanYing";
                break;
            case TankKind.JiDongZS:
                tankIcos[a].spriteName = "tankIcoOfGaoDa";
                break;
            case TankKind.HunDunFY:
                tankIcos[a].spriteName = "tankIcoOfFeiJi";
                break;
            case TankKind.GangTieYX:
                tankIcos[a].spriteName = "tankIcoOfGangTieXia";
                break;
            case TankKind.HunDunZZ:
                tankIcos[a].spriteName = "tankIcoOfHongZhiZhu";
                break;
            case TankKind.HeJinDT:
                tankIcos[a].spriteName = "tankIcoOfHeJin";
                break;
            default:
                break;
            }
            #endregion
            #region listBg

            // The local player's row shows SystemList.mRanking instead of its position and is
            // auto-selected through TankInfoUpdataCallback, which turns its background to
            // Ranking_Info2; this is how tank details appear without a click. It never becomes the
            // stored helper, since that callback skips the player's own id.
            if (p_infoList[a].userId == ServerManager.UserID)
            {
                rankLabel[a].text = string.Empty + SystemList.Instance.mRanking;
                listBg[a].spriteName = "Ranking_Info3";

                TankInfoUpdataCallback(a);
            }
            else
            {
                listBg[a].spriteName = "Ranking_Info1";
            }
            #endregion
        }
    }

    #region Tank Info Control

    /// <summary>
    /// 坦克信息的赋值方法 （防止 没有数据的时候 数据无法赋值）
    /// </summary>
    public void TankInfoClear()
    {
        // With any entries, the first one is shown; with none, every tank model is cleared and all
        // four equipment icons hidden.
        if (SystemList.Instance.mList.Count > 0)
        {
            TankInfo(SystemList.Instance.mList[0].tank, SystemList.Instance.mList[0].tankLv, 0);
        }
        else
        {
            for (int a = 0; a < tanks.Length; a++)
            {
                tanks[a].ClearTank();
            }
            zhuangBeiIco[0].gameObject.SetActive(false);
            zhuangBeiIco[1].gameObject.SetActive(false);
            zhuangBeiIco[2].gameObject.SetActive(false);
            zhuangBeiIco[3].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Tanks Info
    /// </summary>
    public void TankInfo(TankKind _tank, int _level, int _index)
    {
        // Every model is cleared first so only the tank chosen below stays visible.
        _tankInfo.SetActive(true);
        #region Clear tank
        for (int a = 0; a < tanks.Length; a++)
        {
            tanks[a].ClearTank();
        }
        #endregion
        // Equipment, name and stats come from mList[_index], so _index must be valid in the
        // current list, while _tank and _level are taken as passed.
        Equip paoTong = SystemList.Instance.mList[_index].cannon;
        Equip huJia = SystemList.Instance.mList[_index].huJia;
        Equip lvDai = SystemList.Instance.mList[_index].lvDai;
        Equip viceWeapon = SystemList.Instance.mList[_index].paoTong;

        tools.GameLog(this, " : " + _tank);

        tankName.text = SystemList.Instance.mList[_index].nickName;
        tankMaxLevel.text = _level.ToString();

        // For TankKind.Null only name and level change; hp, attack and the equipment icons keep
        // whatever the previous call set.
        if (_tank.Equals(TankKind.Null))
        {
            tools.GameLog(this, "TankKind == Null");
            return;
        }
        Tank2DModelManager.Instance.SetList();
        // SetList runs before SetTank, and the model is picked by casting the tank kind to an
        // index into tanks.
        tanks[(int)_tank].SetTank(_tank, SystemList.Instance.mList[_index].tankStar, _level);

        tankHp.text = string.Empty + SystemList.Instance.mList[_index].hp;
        tankAttack.text = string.Empty + SystemList.Instance.mList[_index].atk;

        #region Equip

        // A slot icon shows only for a non-null item with non-zero colorValue; its sprite comes
        // from goodsInfoList indexed by the item's emailId, and the item is handed to
        // UISpritePromptInfo.
        if (paoTong != null && paoTong.colorValue != 0)
        {
            zhuangBeiIco[0].gameObject.SetActive(true);
            zhuangBeiIco[0].spriteName = God.Instance.goodsInfoM.goodsInfoList[paoTong.emailId].icoName;
            UISpritePromptInfo.Get(zhuangBeiIco[0].gameObject).SetInfo (paoTong);
        } else
        {
            zhuangBeiIco[0].gameObject.SetActive(false);
        }
        if (huJia != null && huJia.colorValue != 0)
        {
            zhuangBeiIco[1].gameObject.SetActive(true);
            zhuangBeiIco[1].spriteName = God.Instance.goodsInfoM.goodsInfoList[huJia.emailId].icoName;
            UISpritePromptInfo.Get(zhuangBeiIco[1].gameObject).SetInfo (huJia);
        } else
        {
            zhuangBeiIco[1].gameObject.SetActive(false);
        }
        if (lvDai != null && lvDai.colorValue != 0)
        {
            zhuangBeiIco[2].gameObject.SetActive(true);
            zhuangBeiIco[2].spriteName = God.Instance.goodsInfoM.goodsInfoList[lvDai.emailId].icoName;
            UISpritePromptInfo.Get(zhuangBeiIco[2].gameObject).SetInfo (lvDai);
        } else
        {
            zhuangBeiIco[2].gameObject.SetActive(false);
        }
        if (viceWeapon != null && viceWeapon.colorValue != 0)
        {
            zhuangBeiIco[3].gameObject.SetActive(true);
            zhuangBeiIco[3].spriteName = God.Instance.goodsInfoM.goodsInfoList[viceWeapon.emailId].icoName;
            UISpritePromptInfo.Get(zhuangBeiIco[3].gameObject).SetInfo (viceWeapon);
        } else
        {
            zhuangBeiIco[3].gameObject.SetActive(false);
        }
        #endregion
    }

    #endregion

    #region ListItem Callback
    void OnItemCallback(GameObject _button)
    {
        // Rows are matched by instance ID, so index a lines up with mList[a].
        for (int a = 0; a < Items.Length; a++)
        {
            if (Items[a].GetInstanceID() == _button.GetInstanceID())
            {
                // In helper views an unaffordable helper is refused before selection: with 50 gold
                // and a helpPrice of 100 in gold, LackOfGold opens and the method returns, leaving
                // the previous selection and mHelpInfo untouched.
                if (showGUI == ListShowGUI.HelpMoShengRenGUI || showGUI == ListShowGUI.HelpFriendGUI)
                {
                    switch(SystemList.Instance.mList[a].helpCurrency)
                    {
                    case Currency.Gold : 
                        if (ServerData.Instance.database.goldCount < SystemList.Instance.mList[a].helpPrice) {
                            PublicUIManager.Instance.LackOfGold.SetActive (true);
                            return;
                        }
                        break;
                    case Currency.diamond : 
                        if (ServerData.Instance.database.diamondCount < SystemList.Instance.mList[a].helpPrice) {
                            PublicUIManager.Instance.LackOfDiamond.SetActive (true);
                            return;
                        }
                        break;
                    }
                }
                zhanLi.text = "[06ff64]战力：" + SystemList.Instance.mList[a].fight.ToString("N0");
                TankInfoUpdataCallback(a);
                break;
            }
        }
    }

    /// <summary>
    /// 发送加好友的消息
    /// </summary>
    /// <param name="p_bt"></param>
    void BT_AddFriendList ( GameObject p_bt )
    {
        // The add-friend button's parent is the row, whose name is its index set in CreateList.
        for (int a = 0; a < Items.Length; a++)
        {
            if (Items[a].name == p_bt.transform.parent.name )
            {
                MenuSceneUIManager.Instance.baoDaTieGUI.SetActive( true );
                MenuSceneUIManager.Instance.baoDaTieGUI.GetComponent<UIBaoDaTie>().SetShow( SystemList.Instance.mList[a] );
                break;
            }
        }

    }

    void BT_GiveLight ( GameObject _bt )
    {
        for (int a = 0; a < Items.Length; a++)
        {
            if (Items[a].name == _bt.transform.parent.name )
            {
                // Sends the give-light request for that row's user; the reply is handled by
                // F_HTTP_GiveLight.
                ServerManager.Instance.HTTP_ConnectionServer( ServerManager.Port_GiveLight( SystemList.Instance.mList[a].userId ), F_HTTP_GiveLight );
                break;
            }
        }
    }

    void F_HTTP_GiveLight ( string p_text )
    {
        Debuger.Log (">>" + p_text);
        JsonData js = JsonMapper.ToObject (p_text);
        // Server time is updated from every reply before the result code is checked, which keeps
        // the cooldown arithmetic in ListInfoUpdate_Rank current.
        ServerData.Instance.database.nowServerTime = (long)js["timestamp"];
        // Only ret "1000" counts as success: the new gift times are stored and the friend list
        // refetched, so the rebuilt row shows the countdown; other codes leave the rows as they
        // are.
        if (js["ret"].ToString () == "1000")
        {
            AudioManager.Instance.Play(Resources.Load("Audio/level_up") as AudioClip, transform, false).Play();
            ServerData.Instance.SetGiveLightTime(js["data"]);
            ClearList ();
            SystemList.Instance.GetRankOfWeek (ListType.ListOfFriends);
        }
    }

    /// <summary>
    /// Returns the row whose background is Ranking_Info2, or 0 when none is highlighted or there
    /// are no rows, so friend deletion falls back to the first entry.
    /// </summary>
    int SelectedGetter ()
    {
        for (int a = 0; a < listBg.Length; a ++)
        {
            if (listBg[a].spriteName == "Ranking_Info2")
            {
                return a;
            }
        }
        return 0;
    }

    /// <summary>
    /// Central selection step: recolours every row, hides add-friend buttons, shows tank details
    /// for _index and, in helper views, toggles the stored helper.
    /// </summary>
    void TankInfoUpdataCallback(int _index)
    {
        zhanLi.text = "[06ff64]战力：" + SystemList.Instance.mList[_index].fight.ToString("N0");

        // Loops over mList.Count while indexing btAddFriends and listBg, so the row arrays must
        // hold at least that many rows, as CreateList provides after each list event.
        for (int a = 0; a < SystemList.Instance.mList.Count; a++)
        {
            btAddFriends[a].gameObject.SetActive( false );
            if (a == _index)
            {
                listBg[a].spriteName = "Ranking_Info2";
            } else if (SystemList.Instance.mList[a].userId == ServerManager.UserID)
            {
                listBg[a].spriteName = "Ranking_Info3";
            }
            else listBg[a].spriteName = "Ranking_Info1";
        }

        tankInfo.SetActive(true);
        TankInfo(SystemList.Instance.mList[_index].tank, SystemList.Instance.mList[_index].tankLv, _index);

        if (SystemList.Instance.mList[_index].userId != ServerManager.UserID)
        {
            if (showGUI == ListShowGUI.HelpFriendGUI || showGUI == ListShowGUI.HelpMoShengRenGUI)
            {
                // A different helper replaces the stored HelpInfo and moves the checkmark to this
                // row, and HelpFriendGUI flags it as a friend for BaoDaTie. Clicking the stored
                // helper again deselects it: checkmark off, mHelpInfo cleared, background reset.
                if (HelpSystem.Instance.mHelpInfo == null || HelpSystem.Instance.mHelpInfo.userId != SystemList.Instance.mList[_index].userId)
                {
                    for (int b = 0; b < duiHao.Length; b++)
                    {
                        duiHao[b].SetActive(false);
                    }
                    duiHao[_index].SetActive(true);
                    HelpSystem.Instance.mHelpInfo = new HelpInfo(SystemList.Instance.mList[_index]);
                    if (showGUI == ListShowGUI.HelpFriendGUI)
                    {
                        HelpSystem.Instance.mHelpInfo.isFriend = true;
                    }
                }
                else
                {
                    duiHao[_index].SetActive(false);
                    HelpSystem.Instance.mHelpInfo = null;
                    if (SystemList.Instance.mList[_index].userId == ServerManager.UserID)
                    {
                        listBg[_index].spriteName = "Ranking_Info3";
                    }
                    else listBg[_index].spriteName = "Ranking_Info1";
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Rank views and the friend list return to the main menu, and the rank views also end the
    /// teaching prompt; helper views drop the stored helper and open the ChallengeLevel UI instead.
    /// </summary>
    void OnBackCallback(GameObject _button)
    {
        if (showGUI == ListShowGUI.RankGUI || showGUI == ListShowGUI.RankWorldGUI)
        {
            UITeachSay.Instance.TeachEnd();
            MenuSceneUIManager.Instance.listGUI.SetActive(false);
            MenuSceneUIManager.Instance.mainGUI.SetActive(true);
        } else if (showGUI == ListShowGUI.HelpMoShengRenGUI || showGUI == ListShowGUI.HelpFriendGUI)
        {
            HelpSystem.Instance.mHelpInfo = null;
            MenuSceneUIManager.Instance.listGUI.SetActive(false);
            UIMananger.Instance.InstantiateUI( GameUI.ChallengeLevel );
        }
        else
        {
            MenuSceneUIManager.Instance.listGUI.SetActive(false);
            MenuSceneUIManager.Instance.mainGUI.SetActive(true);
        }
    }

    #region 添加好友
    /// <summary>
    /// 点击添加好友的按钮  弹出添加好友的 UIGUI
    /// </summary>
    /// <param name="_bt"></param>
    void BT_AddFriendCallback( GameObject _bt )
    {
        MenuSceneUIManager.Instance.yaoqingFirendGUI.SetActive(true);
    }
    #endregion

    #region 删除好友
    void BT_DeleteFriendCallback( GameObject _bt )
    {
        #region SetCallback
        // The confirmation shows the highlighted friend's name; confirming calls
        // BT_DeleteFriendCallback_V.
        UIAlertView alertView = PublicUIManager.Instance.CreateAlertView();
        alertView.SetEffectState(true);
        alertView.SetLabelText("您确定要和这个好友分道扬镳吗？");
        alertView.SetAbount(SystemList.Instance.mList[SelectedGetter()].nickName);
        alertView.SetItems(new AlertItem[0], UIAlertView.DisplayType.smallIco);
        alertView.SetModeTwoButton("从此友尽");
        alertView.SetEnterDelegate(BT_DeleteFriendCallback_V);
        #endregion
    }

    void BT_DeleteFriendCallback_V(string p_tag)
    {
        #region 删除 friend 消息
        // SelectedGetter is read again at confirm time, so the request targets whichever row is
        // highlighted when the player confirms.
        ServerManager.Instance.HTTP_ConnectionServer( ServerManager.Port_DeleteFirend( SystemList.Instance.mList[SelectedGetter()].userId ), F_HTTP_DeleteFriend );
        #endregion
    }

    void F_HTTP_DeleteFriend ( string p_text )
    {
        Debuger.Log ("F_HTTP_DeleteFriend>>" + p_text);
        JsonData js = JsonMapper.ToObject (p_text);
        if (js["ret"].ToString () == "1000")
        {
            #region Update Friend List
            // TankInfoClear runs while mList still holds the old list, so any tank it shows comes
            // from before the deletion; the rows are then cleared and the friend list refetched.
            TankInfoClear ();
            ClearList ();
            SystemList.Instance.GetRankOfWeek (ListType.ListOfFriends);
            #endregion
        }

    }
    #endregion

    #region Button Start Callback
    /// <summary>
    /// 点击 OK 按钮
    /// </summary>
    /// <param name="_button"></param>
    public void OnStartCallback(GameObject _button)
    {
        UITeachSay.Instance.TeachEnd();
        // From the rank views this button leads to the stranger-helper view instead of starting a
        // level.
        if (showGUI == ListShowGUI.RankGUI || showGUI == ListShowGUI.RankWorldGUI)
        {
            SetShow(ListShowGUI.HelpMoShengRenGUI);
        }
        else
        {
            #region 判断货币能不能达到
            // With no stored helper the level starts without a cost check; with one, its price is
            // checked against current gold or diamonds, and a shortfall opens the lack panel
            // without playing the animation.
            if (HelpSystem.Instance.mHelpInfo != null)
            {
                int price = HelpSystem.Instance.mHelpInfo.helpPrice;
                switch(HelpSystem.Instance.mHelpInfo.helpCurrency)
                {
                case Currency.Gold : 
                    if (ServerData.Instance.database.goldCount < price) {
                        PublicUIManager.Instance.LackOfGold.SetActive (true);
                        return;
                    }
                    break;
                case Currency.diamond : 
                    if (ServerData.Instance.database.diamondCount < price) {
                        PublicUIManager.Instance.LackOfDiamond.SetActive (true);
                        return;
                    }
                    break;
                }

            }
            #endregion
            // The level starts only when the animation raises its finish event, handled by
            // OnLightAnimationCallback.
            _lightAni.PlayAnimation();
        }
    }

    /// <summary>
    /// 开始游戏的处理回掉事件
    /// </summary>
    void OnLightAnimationCallback()
    {
        // Deactivating first triggers OnDisable, which clears the tanks and unsubscribes from list
        // events before the level loads.
        gameObject.SetActive(false);
        m_TalkingData.Instance.TD_BeginLevel("无限");
        Loading.Instance.Open(God.Instance.challengeLevelM.GetLevelName());
        // Level statistics and task records are reset before play begins.
        LevelData.ResetDeCodeData();
        LevelData.BossCount_Die = 0;
        LevelData.ClearTaskRecord();
        GameingDataSystem.Instance.ResetData();
        // The friend-help request is sent only when a helper is stored, with no reply handler;
        // mHelpInfo itself is not cleared here.
        if (HelpSystem.Instance.mHelpInfo != null)
        {

            #region 发送使用好友助战的指令
            ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_FriendHelp(), null);
            #endregion

        }
    }
    #endregion
}
