/*
 * Supplies UI objects in the menu scene to other code, mostly buttons. Many are plain inspector
 * fields. Others are resolved on demand, either by passing a name path that starts at "Camera" to
 * tools.GetBtnForeach on this transform, or by indexing into the children of the emailView,
 * equipView and RankView containers. The level getters wrap inspector fields, and on every read
 * they first tell the UILevelSelect five parents above the button to position its panel for that
 * level. Awake stores the latest instance in Instance.
 */
using UnityEngine;

public class BtIndex_MenuScene : MonoBehaviour
{
    static BtIndex_MenuScene instance;
    public static BtIndex_MenuScene Instance
    {
        get{ return instance; }
    }

    void Awake()
    {
        // The assignment has no condition, so if two copies wake, the later one replaces the
        // earlier in Instance; unlike the game-scene index, neither copy is destroyed.
        instance = this;
    }

    public GameObject btLevelModel()
    {
        // Resolved on each call rather than cached, so it follows whichever Panel_MainUI exists at
        // that moment.
        string [] strs = { "Camera", "Panel_MainUI", "Container_down", "Image Button_LevelModel" };
        return GetBtnByStrings(strs);
    }

    public GameObject btMainTask;//主页止的任务按钮
    public GameObject btTeachLevel;//新手教学副本(从主页进入)
    public GameObject __btLevel01;
    public GameObject btLevel01
    {
        get
        {
            // Walks five parents up from the button to the UILevelSelect and calls
            // SetLevelPanelPos(1) before returning, so each read moves the panel. The hierarchy
            // must have that depth and hold the component there, or this throws a null reference
            // error.
            __btLevel01.transform.parent.parent.parent.parent.parent.GetComponent<UILevelSelect>().SetLevelPanelPos(1);
            return __btLevel01;           
        }
    }

    public GameObject __btLevel02;
    public GameObject btLevel02
    {
        get
        {
            __btLevel02.transform.parent.parent.parent.parent.parent.GetComponent<UILevelSelect>().SetLevelPanelPos(2);
            return __btLevel02;
        }
    }

    public GameObject __btLevel03;
    public GameObject btLevel03
    {
        get
        {
            __btLevel03.transform.parent.parent.parent.parent.parent.GetComponent<UILevelSelect>().SetLevelPanelPos(3);
            return __btLevel03;
        }
    }

    public GameObject __btLevel04;
    public GameObject btLevel04
    {
        get
        {
            __btLevel04.transform.parent.parent.parent.parent.parent.GetComponent<UILevelSelect>().SetLevelPanelPos(4);
            return __btLevel04;
        }
    }

    public GameObject __btLevel05;
    public GameObject btLevel05
    {
        get
        {
            __btLevel05.transform.parent.parent.parent.parent.parent.GetComponent<UILevelSelect>().SetLevelPanelPos(5);
            return __btLevel05;
        }
    }

    public GameObject __btLevel15;
    public GameObject btLevel15
    {
        get
        {
            // Same pattern; the value passed is the level number, here 15, matching the field's
            // suffix.
            __btLevel15.transform.parent.parent.parent.parent.parent.GetComponent<UILevelSelect>().SetLevelPanelPos(15);
            return __btLevel15;
        }
    }

    public GameObject btPropStart;//送出去的道具怎么进入

    public GameObject btMainEmail;
    public GameObject btEmailBack;

    public Transform emailView;
    public GameObject btEmail01
    {
        get
        {
            // The count check only covers a missing child. The result is child 0's own child named
            // "0", so each entry must hold a child named by its index. If that named child is
            // absent, reading .gameObject on null throws.
            return emailView.childCount > 0 ? emailView.GetChild(0).FindChild("0").gameObject : null;
        }
    }

    public GameObject btEmail02
    {
        get 
        {
            // Mirrors btEmail01 with index 1, so it needs at least two children and a child named
            // "1" inside the second.
            return emailView.childCount > 1 ? emailView.GetChild(1).FindChild("1").gameObject : null;
        }
    }

    public GameObject btFriendYaoQing;
    public GameObject btTankBase;
    public GameObject btTankBack;
    public GameObject btTankDriver;

    public GameObject objPassTiaoJian;
    public GameObject btCannonInstal;

    /// <summary>
    /// 坦克升级按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btTankUpgrade()
    {
        string[] strs = { "Camera", "Panel_Tank", "tankUpgrade", "upgrade" };
        return GetBtnByStrings(strs);
    }

    public GameObject btEquipQiangHua;
    public GameObject btQiangHuaEquipSelect;
    public GameObject btQiangHuaCaiLiaoSelect;
    public GameObject btAKeySelect;
    public GameObject btQiangHua;
    public GameObject btQiangHuaUIBack;

    public GameObject btTaskGo;  //从邮件进入任务的任务Go
    public GameObject btTaskBack;//从任务进入邮件返回

    public GameObject btTieQiao;        //铁桥

    public GameObject btEquipJinJie;
    public GameObject btJinjieEquipSelect;
    public GameObject btJinjieCaiLiaoSelect;
    public GameObject btJinJie;
    public GameObject btJinJieUIBack;
    
    public GameObject btLevelBack;
    public GameObject btLevelTankBase;

    public GameObject btXingJiTanSuo;//星际探索界面

    #region   装备界界面得按钮
    public Transform equipView;
    public GameObject btEquipList01
    {
        get
        {
            // Same indexed pattern as the email entries: child i must contain a child named i.
            return equipView.childCount > 0 ? equipView.GetChild(0).FindChild("0").gameObject: null;
        }
    }
    public GameObject btEquipList02
    {
        get
        {
            return equipView.childCount > 1 ? equipView.GetChild(1).FindChild("1").gameObject : null;
        }
    }
    #endregion

    public GameObject btDanChou;  //单抽按钮

    #region   排行版界面按钮
    public Transform RankView;
    public GameObject btHelpList001
    {
        get
        {
            // Returns the first entry object itself, with no named child lookup; btFriendLTZZ
            // returns the same object.
            return RankView.childCount > 0 ? RankView.GetChild(0).gameObject : null;
        }
    }
    #endregion

    public GameObject btDuoBaoBoundClose;//购买炮弹关闭按钮
    public GameObject btDuoBaoClose;//寻宝界面关闭按钮（重置）
    public GameObject btHuJiaInstal;

    #region 成就
   public GameObject btMainAchievement()
    {
        string[] strs = { "Camera", "Panel_MainUI","BTS", "btChengJiu"  };
        return GetBtnByStrings(strs);
    }
    #endregion

    #region 装甲升星
    /// <summary>
    /// 装甲升星
    /// </summary>
    /// <returns></returns>
    public GameObject btZhuangjiaStarUp()
    {
        // Shares the Panel_Tank/Container_down container with WarehouseBack; only the last name
        // differs.
        string[] strs = { "Camera", "Panel_Tank", "Container_down", "Image Button_TankJinJie" };
        return GetBtnByStrings(strs);
    }
    #endregion

    #region 副本关卡选择界面
    /// <summary>
    /// 普通难度选择
    /// </summary>
    /// <returns></returns>
    public GameObject btInstanceNormal()
    {
        // The three difficulty getters differ only in the last name under Panel_arrow/Container.
        string[] strs = { "Camera", "Panel_LevelSelect", "Panel_arrow", "Container", "BtPuTongLevel" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 精英副本
    /// </summary>
    /// <returns></returns>
    public GameObject btInstanceElite()
    {
        string[] strs = { "Camera", "Panel_LevelSelect", "Panel_arrow", "Container", "BtJingYingLevel" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 地狱副本
    /// </summary>
    /// <returns></returns>
    public GameObject btInstanceOther()
    {
        string[] strs = { "Camera", "Panel_LevelSelect", "Panel_arrow", "Container", "BtDiYuLevel" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 日常副本界面
    /// </summary>
    /// <returns></returns>
    public GameObject btDailyTask()
    {
        string[] strs = { "Camera", "Panel_LevelSelect", "Container_down", "Image Button_TankBase" };
        return GetBtnByStrings(strs);
    }
    #endregion


    #region 星际探索界面
    /// <summary>
    /// 星际探索界面返回按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btTanSuoBack() 
    {
        string[] strs = { "Camera", "Panel_TanSuo", "Container_down", "Image Button_Back" };
        return GetBtnByStrings(strs);

    }
    #endregion

    /// <summary>
    /// 终极装备
    /// </summary>
    /// <returns></returns>
    public GameObject btEquipHuJia()
    {
        // Resolves a single slot under Panel_Tank/equip, while btNewEquipHujia reaches into
        // Panel_Warehouse by child index.
        string[] strs = { "Camera", "Panel_Tank","equip", "Image Button_02"};
        return GetBtnByStrings(strs);
    }

    public GameObject btNewEquipHujia()
    {
        // The local named transform hides the component's transform property inside this method;
        // Panel_Warehouse is searched for under the first child.
        Transform transform = this.gameObject.transform.GetChild(0).FindChild("Panel_Warehouse");
        if (transform != null)
        {
            Transform grid = transform.FindChild("Scroll View").FindChild("Grid");
            // Uses index access only: Grid needs at least two children, and its second child needs
            // at least four, or GetChild throws. The result is the fourth child of Grid's second
            // child.
            return grid.GetChild(1).GetChild(3).gameObject;
        }
        return null;
    }

    public GameObject ObjUpStarMaterialList;
    public GameObject ObjUpStarMaterial001;
    public GameObject btQiangHua_LackOfFight;

    /// <summary>
    /// 返回到主页面
    /// </summary>
    /// <returns></returns>
    public GameObject WarehouseBack()
    {
        string[] strs = { "Camera", "Panel_Tank", "Container_down", "Image Button_Back" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 主页面挑战模式按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btMainChallenge()
    {
        string[] strs = { "Camera", "Panel_MainUI", "Container_down", "Image Button_InfiniteModel" };
        return GetBtnByStrings(strs);
    }

    public GameObject btModelEndless;
    public GameObject btListStart;

    /// <summary>
    /// 挑战模式界面的挑战界面好友界面的 挑战按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btFriendLTZZ()
    {
        // Identical to btHelpList001, so both return RankView's first child, or null when RankView
        // has no children.
        return RankView.childCount > 0 ? RankView.GetChild(0).gameObject : null;
    }
    
    public GameObject btFriendHelp;

    public GameObject btModelPK;

    public GameObject btDriver;
    public GameObject btDiYuModel;
    public GameObject btJingYingModel;

    public GameObject btActiveCenter;

    public GameObject GetBtnByStrings(string[] str)
    {
        // All path getters here resolve relative to this component's transform, with the same
        // start index 0 that the game-scene index uses.
        return tools.GetBtnForeach(this.transform, str, 0);
    }
}
