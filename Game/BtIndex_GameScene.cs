/*
 * Gives other code handles to UI objects in the game scene, mostly buttons. Most getters build an
 * array of object names that starts at "Camera" and ends at the target, then pass it with start
 * index 0 to tools.GetBtnForeach on this transform. The path is resolved every time a getter is
 * read, so it follows whichever panel clones exist at that moment. The rest are inspector-assigned
 * fields, plus two getters that ask the UIActive_TE component on the active-UI panel to prepare a
 * level entry before returning its icon. Awake keeps a single instance reachable through Instance.
 */
using UnityEngine;

public class BtIndex_GameScene : MonoBehaviour
{
    static BtIndex_GameScene instance;
    public static BtIndex_GameScene Instance
    {
        get { return instance; }
    }

    Transform mTransform;

    void Awake()
    {
        // A second copy destroys only this component, not its GameObject, and leaves the first
        // instance in place, so the first instance to wake wins.
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    public GameObject btGameTieQiao;
    /// <summary>
    /// 普通确认按钮
    /// </summary>
    public GameObject btNormalAffirm
    {
        get
        {
            // Unity names instantiated prefabs with a "(Clone)" suffix, so this lookup depends on
            // the alert panel having been instantiated.
            string[] strs = { "Camera", "Panel_Alert(Clone)", "ani", "button_enter_mid" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    public GameObject btSkill
    {
        get
        {
            string[] strs = { "Camera", "Panel_GameMenu", "FireBts", "btSkill_02" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    public GameObject btBiSha
    {
        get
        {
            string[] strs = { "Camera", "Panel_GameMenu", "FireBts", "btBiSha_02" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    public GameObject btCombo
    {
        get
        {
            // Unlike the two fire buttons, the combo button sits directly under Panel_GameMenu
            // rather than under FireBts.
            string[] strs = { "Camera", "Panel_GameMenu", "btLianJI_2" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    public GameObject btCiBaoTaBuild;
    public GameObject btCiBaoTa;

    /// <summary>
    /// 寻宝按键
    /// </summary>
    public GameObject btDuoBao
    {
        get
        {
            string[] strs = { "Camera", "Panel_XunBao(Clone)", "Item01", "btJoin" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 星际探索关闭按钮
    /// </summary>
    public GameObject btXingJiTanSuoClose
    {
        get
        {
            // Same container path as btDriverUIBack, only under Panel_XunBao(Clone) instead of
            // Panel_JueSe(Clone).
            string[] strs = { "Camera", "Panel_XunBao(Clone)", "Container_down", "Image Button_Back" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// PK点金按钮
    /// </summary>
    public GameObject btPKGold
    {
        get
        {
            string[] strs = { "Camera", "Panel_TE_PVPUI(Clone)", "Item_Gold", "BT_Join"};
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 积分兑换按钮
    /// </summary>
    public GameObject btInteralShop
    {
        get
        {
            string[] strs = { "Camera", "Panel_TE_PVPUI(Clone)", "Button_ScoreShop" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 解锁人物按钮
    /// </summary>
    public GameObject btCopilot01
    {
        get
        {
            // Six names deep, and the returned object is the "lock" child under "Image Button_02",
            // not that button itself.
            string[] strs = { "Camera", "Panel_JueSe(Clone)", "TankFactory", "ZhuangBeiLan", "Image Button_02", "lock" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 当前人物信息信息
    /// </summary>
    public GameObject objDriverInfo
    {
        get
        {
            // Named tmp_btn, but the target is an info block rather than a button; the lookup
            // works the same way.
            string[] strs = { "Camera", "Panel_JueSe(Clone)", "TankInfo","dataInfo","Info01" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 综合加成的人物属性信息
    /// </summary>
    public GameObject objTotalInfo
    {
        get
        {
            string[] strs = { "Camera", "Panel_JueSe(Clone)", "TankFactory", "totalInfo" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 驾驶员升级按钮
    /// </summary>
    public GameObject btDriverUpgrade
    {
        get
        {
            // Shares the Panel_JueSe(Clone) root with btCopilot01 and the info getters, so all of
            // them depend on that panel being instantiated.
            string[] strs = { "Camera", "Panel_JueSe(Clone)", "TankInfo", "ButtonUp" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 驾驶员界面的返回按钮
    /// </summary>
    public GameObject btDriverUIBack
    {
        get
        {
            string[] strs = { "Camera", "Panel_JueSe(Clone)", "Container_down", "Image Button_Back" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 寻宝中炮弹库中炮弹购买
    /// </summary>
    public GameObject btJoinLottery
    {
        get
        {
            // Item02 rather than Item01 separates this from btDuoBao, which sits under the same
            // panel.
            string[] strs = { "Camera", "Panel_XunBao(Clone)", "Item02", "btJoin" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 单抽按钮
    /// </summary>
    public GameObject btLottery
    {
        get
        {
            string[] strs = { "Camera", "Panel_Lottery(Clone)", "ButtonLottery" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }

    /// <summary>
    /// 招募界面中的材料副本
    /// </summary>
    public GameObject btMaterialLevel
    {
        get
        {
            GameObject _button = null;
            // Looks for Panel_TE_ActiveUI(Clone) under the first child of this transform. Unity's
            // Object truth test skips the branch, and the getter returns null, when the panel is
            // absent. This transform must have at least one child, or GetChild(0) throws.
            if (this.transform.GetChild(0).FindChild("Panel_TE_ActiveUI(Clone)"))
            {
                // SetMaterialLevel runs before IcoMaterialLevel is read, so the returned icon
                // reflects that call; every read of the property repeats the call.
                this.transform.GetChild(0).FindChild("Panel_TE_ActiveUI(Clone)").GetComponent<UIActive_TE>().SetMaterialLevel();
                _button = this.transform.GetChild(0).FindChild("Panel_TE_ActiveUI(Clone)").GetComponent<UIActive_TE>().IcoMaterialLevel;
            }

            return _button;
        }
    }

    /// <summary>
    /// 招募界面中的金币副本
    /// </summary>
    public GameObject btGoldLevel
    {
        get
        {
            GameObject _button = null;
            if (this.transform.GetChild(0).FindChild("Panel_TE_ActiveUI(Clone)"))
            {
                // Same order as btMaterialLevel: SetGoldLevel first, then IcoGoldLevel is read.
                this.transform.GetChild(0).FindChild("Panel_TE_ActiveUI(Clone)").GetComponent<UIActive_TE>().SetGoldLevel();
                _button = this.transform.GetChild(0).FindChild("Panel_TE_ActiveUI(Clone)").GetComponent<UIActive_TE>().IcoGoldLevel;
            }

            return _button;
        }
    }


        /// <summary>
        /// 金币副本列表的第一个
        /// </summary>
        public GameObject btGoldLevel001
    {
        get
        {
            // "0" is a child name under UIGrid, so this finds the entry named "0", which need not
            // be the first by sibling order.
            string[] strs = { "Camera", "Panel_TE_ActiveUI_GoldLevel(Clone)", "Scroll View", "UIGrid", "0", "btView" };
            GameObject tmp_btn = GetBtnByStrings(strs);

            return tmp_btn;
        }
    }


    /// <summary>
    /// 引导界面出战按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btLevelAbountStart()
    {
        string[] strs = { "Camera", "Panel_LevelAbout(Clone)", "ani", "buttonStart" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 引导界面寻找怪兽按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btLevelAbountfightObj()
    {
        string[] strs = { "Camera", "Panel_LevelAbout(Clone)", "ani", "fight" };
        return GetBtnByStrings(strs);
    }


    /// <summary>
    /// 引导界面敌人按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btLevelAbountobjLight()
    {
        string[] strs = { "Camera", "Panel_LevelAbout(Clone)", "ani", "Lighting" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 金币界面前往挑战的按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btGotoInstanceDailyGold()
    {
        // Both "1" entries are child names, not indices: a child "1" under UIGrid, then its own
        // child "1".
        string[] strs = { "Camera", "Panel_TE_EveryDayActiveUI(Clone)", "Scroll View", "UIGrid", "1", "1" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 第一个寻宝按钮
    /// </summary>
    /// <returns></returns>
    public GameObject btDuoBao1()
    {
        // Resolves the same path as the btDuoBao property; btXingJiTanSuoClose1 below likewise
        // repeats btXingJiTanSuoClose.
        string[] strs = { "Camera", "Panel_XunBao(Clone)", "Item01", "btJoin" };
        return GetBtnByStrings(strs);
    }

    /// <summary>
    /// 退出寻宝
    /// </summary>
    /// <returns></returns>
    public GameObject btXingJiTanSuoClose1()
    {
        string[] strs = { "Camera", "Panel_XunBao(Clone)", "Container_down", "Image Button_Back" };
        return GetBtnByStrings(strs);
    }


    /// <summary>
    /// 挑战副本
    /// </summary>
    /// <returns></returns>
    public GameObject btChallengeStart()
    {
        // This getter is a method, so each call resolves the clone path again, just as the
        // properties do.
        string[] strs = { "Camera", "Panel_ChallengeLevel(Clone)", "buttons", "Button_chuzheng" };
        return GetBtnByStrings(strs);
    }


    public GameObject btContinue;


    public GameObject btPause;       //游戏中的暂停按钮
    public GameObject btCutJoystick; //切换虚拟摇杆操作方式
    public GameObject btCutTouch;    //切换触屏点击操作模式

    public GameObject btAchievementGetGift; //领取成就奖励
    public GameObject btAchievementBack;    //从成就界面返回
    public GameObject btAchievementUpEquip; //前往强化装备
    public GameObject btAchievementTiaoZhanLevel;//挑战教学地图
    public GameObject btAchievementZhiQian;     //前往精英关卡
    public GameObject btAchievementUpZhuangjia; //前往升级装甲
    public GameObject btAchievementDriver;  //前往驾驶员升级界面

    public GameObject GetBtnByStrings(string[] str)
    {
        // Every path getter goes through here, so all of them resolve relative to this component's
        // transform.
        return tools.GetBtnForeach(transform, str, 0);
    }
}
