/*
 * Creates and tracks UI panels. GetUIPath maps a GameUI value to a prefab path under Resources,
 * InstantiateUI loads that prefab and adds it under the first child of PublicUIManager's
 * transform, and DestroyUI or DestroyAll remove panels from the tracked list. Each path lookup
 * also shifts curUI into lastUI, so the pair holds the last two panels requested. UIGoTo serves
 * jump buttons, turning a UIGotoType into either a new panel or the activation of an existing menu
 * GUI; some targets check lighting or storage first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI管理类
/// </summary>
public class UIMananger : MonoBehaviour {

    /// <summary>
    /// The panel requested before curUI. SetUITag updates both together.
    /// </summary>
    public GameUI lastUI;
    public GameUI curUI;
    
    /// <summary>
    /// Panels created by InstantiateUI. DestroyUI and DestroyAll only remove objects held in this
    /// list.
    /// </summary>
    private List<GameObject> uiList = new List<GameObject>();
    private static UIMananger instance;
    public static UIMananger Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // A duplicate removes only its own component, leaving its GameObject and the existing
        // Instance untouched.
        if ((instance != null) && (instance != this))
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    #region 系统内部函数
    /// <summary>
    /// 设置表面信息
    /// </summary>
    /// <param name="p_ui"></param>
    public void SetUITag(GameUI p_ui)
    {
        // curUI must be copied before it is overwritten. For example, requesting VIP and then Shop
        // leaves lastUI as VIP and curUI as Shop.
        lastUI = curUI;
        curUI = p_ui;
    }

    /// <summary>
    /// 获取UI路径
    /// </summary>
    /// <param name="p_ui"></param>
    /// <returns></returns>
    protected string GetUIPath(GameUI p_ui)
    {
        // Every lookup records p_ui as the current panel, whether or not the prefab later loads.
        SetUITag(p_ui);
        string uiPath = string.Empty;
        // Paths are relative to a Resources folder and have no extension. A GameUI value with no
        // case here leaves uiPath empty.
        switch (p_ui)
        {
            case GameUI.ActiveCenter:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI";
                break;
            case GameUI.ActiveXinShouSongTank:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_ShengHuaZhiZhu";
                break;
            case GameUI.ActiveTanSuoDePurple:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_ZiZhuang";
                break;
            case GameUI.ActiveMingYunLunPan:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_MingYunDaChouJiang";
                break;
            case GameUI.ActiveShouChong:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_ShouChong";
                break;
            case GameUI.ActiveShouChouFanZuan:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_ShouChongFanZuan";
                break;
            case GameUI.ActiveLeiJiChongZhi:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_LeiJiChongZhi";
                break;
            case GameUI.ActiveMeiRiChongZhi:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_MeiRiChongZhi";
                break;
            case GameUI.ActiveTankBiXuSi:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_TankBiXuSi";
                break;
            case GameUI.ActiveShare:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_Share";
                break;
            case GameUI.ActiveGoldKey:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_GoldKey";
                break;
            case GameUI.PvpMain:
                uiPath = "GUI/PVPUI/Panel_TE_PVPUI";
                break;
            case GameUI.PvpMathing:
                uiPath = "GUI/PVPUI/Panel_TE_PVPMatching";
                break;
            case GameUI.PvpStatistics:
                uiPath = "GUI/PVPUI/Panel_TE_PVPOver";
                break;
            case GameUI.PvpGameing:
                uiPath = "GUI/PVPUI/Panel_TE_PVPGameing";
                break;
            case GameUI.GoldLevelStatistics:
                uiPath = "GUI/Panel_GoldOver";
                break;
            case GameUI.MaterialLevelStatistics:
                uiPath = "GUI/Panel_MaterialOver";
                break;
            case GameUI.Driver:
                uiPath = "GUI/RoleUI/Panel_JueSe";
                break;
            case GameUI.DriverWarehouse:
                uiPath = "GUI/RoleUI/Panel_DriverWarehouse";
                break;
            case GameUI.DriverUpStar:
                uiPath = "GUI/RoleUI/Panel_RoleStar";
                break;
            case GameUI.JoinFactionWin:
                uiPath = "GUI/Panel_JoinFactionWin";
                break;
            case GameUI.TankUpStarwin:
                uiPath = "GUI/Panel_TankUpStarWin";
                break;
            case GameUI.DriverUpStarWin:
                uiPath = "GUI/Panel_RoleUpStarWin";
                break;
            case GameUI.LackOfDriverPositionTerm:
                uiPath = "GUI/Lack/Panel_LackOfDriverTerm";
                break;
            case GameUI.ActiveCardMonth:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_CardMonth";
                break;
            case GameUI.ActiveFightFund:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_FightFund";
                break;
            case GameUI.Lottery:
                uiPath = "GUI/Panel_Lottery";
                break;
            case GameUI.ScoreShop:
                uiPath = "GUI/Panel_TE_ScoreShop";
                break;
            case GameUI.VIP:
                uiPath = "GUI/Panel_TE_VIP";
                break;
            case GameUI.ServerSelect:
                uiPath = "GUI/Panel_ServerSelect";
                break;
            case GameUI.ServerList:
                uiPath = "GUI/Panel_TE_FenFu";
                break;
            case GameUI.PromptInfo:
                uiPath = "GUI/Panel_Prompt";
                break;
            case GameUI.PromptAffirmOrCannel:
                uiPath = "GUI/Panel_AffirmOrCannelPrompt";
                break;
            case GameUI.XunBao:
                uiPath = "GUI/Panel_XunBao";
                break;
            case GameUI.ActiveAddFriends:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_AddFriends";
                break;
            case GameUI.SkipButton:
                uiPath = "GUI/Panel_SkipButton";
                break; 

            case GameUI.ActiveGoldLevel:
                uiPath = "GUI/ActiveUI/Panel_TE_ActiveUI_GoldLevel";
                break;
            //成就系统
            case GameUI.ChengJiuUI:
                uiPath = "GUI/Panel_TE_ChengJiu";
                break;
            case GameUI.BianQiangUI:
                uiPath = "GUI/Panel_TE_BianQiang";
                break;

            case GameUI.Panel_Prompt_AutoHide:
                uiPath = "GUI/Panel_Prompt_AutoHide";
                break;
            case GameUI.Panel_Prompt_GongNeng:
                uiPath = "GUI/Panel_Prompt_GongNeng";
                break;

            //显示关卡内容
            case GameUI.levelAbount:
                uiPath = "GUI/Panel_LevelAbout";
                break;

            //无尽关卡选择
            case GameUI.ChallengeLevel:
                uiPath = "GUI/Challenge/Panel_ChallengeLevel";
                break;

            //游戏任务
            case GameUI.GameTask:
                uiPath = "GUI/Panel_GameTask";
                break;

            case GameUI.DianJin:
                uiPath = "GUI/Panel_DianJin";
                break;

            //体力购买
            case GameUI.LightBuy:
                uiPath = "GUI/Panel_Lighting";
                break;

            case GameUI.SaoDang:
                uiPath = "GUI/Panel_SaoDang";
                break;

            case GameUI.ResetLevelTimes:
                uiPath = "GUI/Panel_ChongZhi";
                break;

            case GameUI.Shop:    //商店
                uiPath = "GUI/PropShopPrefab/Panel_PropItemShop";
                break;

            case GameUI.InfiniteSettle:  //无尽模式 刚结束结算
                uiPath ="GUI/Panel_InfiniteSettle";
                break;

            case GameUI.EveryDayActiveUI:
                uiPath = "GUI/ActiveUI/Panel_TE_EveryDayActiveUI";
                break;
        }
        return uiPath;
    }
    #endregion

    #region 实例化UI

    /// <summary>
    /// 实例化预制 UI界面
    /// </summary>
    /// <param name="p_ui"></param>
    /// <returns></returns>
    public GameObject InstantiateUI(GameUI p_ui)
    {
        // The loaded prefab is cast to GameObject, and NGUITools.AddChild places the copy under
        // PublicUIManager's first child, so that child must exist.
        GameObject _ui = NGUITools.AddChild(PublicUIManager.Instance.transform.GetChild(0).gameObject, (GameObject)Resources.Load(GetUIPath(p_ui)));

        // Tracked so DestroyUI or DestroyAll can remove it later.
        uiList.Add(_ui);
        return _ui;
    }

    /// <summary>
    /// 销毁UI界面
    /// </summary>
    /// <param name="p_ui"></param>
    public void DestroyUI(GameObject p_ui)
    {
        // Only a tracked object is destroyed; an untracked or null argument does nothing. The
        // first matching entry is removed and the loop stops, so the shifting indexes are never
        // read.
        for (int i = 0; i < uiList.Count; i++)
        {
            if (p_ui == uiList[i])
            {
                uiList.RemoveAt(i);
                // Unity's Destroy takes effect at the end of the frame, so the object still exists
                // until then.
                Destroy(p_ui);
                break;
            }
        }
    }

    /// <summary>
    /// 销毁全部预制界面
    /// </summary>
    public void DestroyAll()
    {
        // Destroys each tracked panel and clears the list only afterwards, so the indexes stay
        // valid during the loop.
        for (int i = 0; i < uiList.Count; i++)
        {
            Destroy(uiList[i]);
        }
        uiList.Clear();
    }
    #endregion

    public void UIGoTo(UIGotoType p_ui)
    {
        // UIGotoType values with no case do nothing. Some targets activate GUIs already held by
        // MenuSceneUIManager, which are not added to uiList; the rest create a tracked panel
        // through InstantiateUI.
        switch (p_ui)
        {
            case UIGotoType.TankBase:
                // backTarget is set before SetActive, so the value is already in place when
                // activation runs the panel's enable callbacks.
                MenuSceneUIManager.Instance.tankGUI.GetComponent<UITank>().backTarget = 0;
                MenuSceneUIManager.Instance.tankGUI.SetActive(true);
                break;
            case UIGotoType.ShopGold:
                // The three shop targets open the same UIShop and differ only in the IAPType
                // passed.
                UIShop.Instance.SetShow(UIShop.IAPType.gold);
                break;
            case UIGotoType.ShopDiamond:
                UIShop.Instance.SetShow(UIShop.IAPType.diamond);
                break;
            case UIGotoType.ShopLight:
                UIShop.Instance.SetShow(UIShop.IAPType.lighting);
                break;
            case UIGotoType.ActiveCenter:
                //打开活动
                InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(false);
                break;
            case UIGotoType.GiftCenter:
                // Uses the same prefab as ActiveCenter and differs only in passing true to
                // UIActive_TE.Init.
                InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(true);
                break;
            case UIGotoType.EndlessMode:
                // The mode is set first, so it stays infiniteLevel even when a check below opens a
                // different panel instead.
                God.Instance.levelDataM.curKind = LevelKind.infiniteLevel;
                // With a lightingCount below 15 the LightBuy panel opens instead, so 14 blocks
                // entry and 15 lets it through.
                if (ServerData.Instance.database.lightingCount < 15)
                {
                    Instance.InstantiateUI(GameUI.LightBuy);
                    break;
                }
                God.Instance.levelDataM.curKind = LevelKind.infiniteLevel;
                // Counts the stored items of four equipment kinds. If the total has reached
                // PackageTopCount, for example 50 of 50, the storage-full GUI opens and the level
                // list does not.
                int _count = ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.Cannon).Count
                            + ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.HuJia).Count
                            + ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.LvDai).Count
                            + ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.PaoTong).Count;
                if (_count >= UserData.Instance.PackageTopCount)
                {
                    MenuSceneUIManager.Instance.lackOfCangKuGUI.SetActive(true);
                    break;
                }
                // The endless level list opens only after both checks pass.
                Instance.InstantiateUI(GameUI.ChallengeLevel);
                break;

            case UIGotoType.ChengJiu:
                Instance.InstantiateUI(GameUI.ChengJiuUI);
                break;
            case UIGotoType.ShouChongFanBei:
                Instance.InstantiateUI(GameUI.ActiveShouChouFanZuan);
                break;
            case UIGotoType.FightJiJin:              
                Instance.InstantiateUI(GameUI.ActiveFightFund);
                break;
            case UIGotoType.MothCard:
                Instance.InstantiateUI(GameUI.ActiveCardMonth);
                break;
            //精英关卡
            case UIGotoType.EliteLevel:
                // Elite, normal and hell levels share one level-select GUI. curKind is the only
                // thing that tells these three targets apart, and it is set before the GUI is
                // activated.
                God.Instance.levelDataM.curKind = LevelKind.jingYingLevel;
                MenuSceneUIManager.Instance.levelSelectGUI.SetActive(true);
                break;
            //普通关卡
            case UIGotoType.PuTongLevel:
                God.Instance.levelDataM.curKind = LevelKind.puTongLevel;
                MenuSceneUIManager.Instance.levelSelectGUI.SetActive(true);
                break;
            //地狱关卡
            case UIGotoType.DiYuLevel:
                God.Instance.levelDataM.curKind = LevelKind.diYuLevel;
                MenuSceneUIManager.Instance.levelSelectGUI.SetActive(true);
                break;
            //打开好友列表
            case UIGotoType.FriendList:
                // The list GUI is activated before SetShow picks its friend view.
                MenuSceneUIManager.Instance.listGUI.SetActive(true);
                UIList.Instance.SetShow(UIList.ListShowGUI.FriendGUI);
                break;
            //活跃界面
            case UIGotoType.HuoYueDuJieMian:
                MenuSceneUIManager.Instance.activenessGUI.SetActive(true);
                break;
            //星际探索
            case UIGotoType.XingJiDuoBao:
                MenuSceneUIManager.Instance.tanSuoGUI.SetActive(true);
                break;
            //命运轮盘
            case UIGotoType.MingYunChouJiang:
                Instance.InstantiateUI(GameUI.Lottery);
                break;
            //积分商城
            case UIGotoType.JiFenShangCheng:
                Instance.InstantiateUI(GameUI.ScoreShop); 
                break;
            //PK模式
            case UIGotoType.PkMode:
                Instance.InstantiateUI(GameUI.PvpMain);  
                break;
            case UIGotoType.Driver:
                Instance.InstantiateUI(GameUI.Driver);  
                break;
            case UIGotoType.QiangHua:
                MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true); 
                break;
            case UIGotoType.JinJie:
                MenuSceneUIManager.Instance.advanceGUI.SetActive(true);                    
                break;
            case UIGotoType.EveryActive:
                Instance.InstantiateUI(GameUI.EveryDayActiveUI);                 
                break;
        }
    }
}
