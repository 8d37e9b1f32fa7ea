/*
 * Runs the driver page: it shows one selected role (showRole) with its level, star rank, chips,
 * stats and skill, plus the four deployment slots and the summed bonuses, all read from
 * SystemRole. Every repaint goes through RefreshDataInfo, which OnEnable, role cycling,
 * RefreshShow and both HTTP callbacks call after they change showRole or reload SystemRole. The
 * upgrade button either unlocks a role with chips or levels it with gold or diamonds through a
 * server request. When that request succeeds, its callback reloads SystemRole and repaints the
 * page. Advancing, slot and back buttons destroy this page and open another UI.
 */
using UnityEngine;
using LitJson;

//驾驶员页面
public class UIRole : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so the most recently awakened page wins; outside code can use it
    /// to call RefreshShow.
    /// </summary>
    public static UIRole Instance = null;
    Transform mTransform;
    GameObject btBack, btRule, btCutRoleLeft, btCutRoleRight, btCutData;
    //按钮
    GameObject btDriver01, btDriver02, btDriver03, btDriver04, btJinJie;
    GameObject btUpGrade;//升级
    GameObject dataUI, data01, data02, upArrow;
    UILabel textScoreAdd, textHp, textAtk;
    UILabel textOpen, textUpPrice, textPrompt, textPromptUp;//升级文本
    UILabel textRoleName, textRoleLv;//名字
    UILabel textChipName, textChipCount;//碎片
    UILabel textSkill;//技能
    UILabel textCurScoreAdd_role, textNextScoreAdd_role;
    UILabel textCurHp_role, textNextHp_role;
    UILabel textCurAtk_role, textNextAtk_role;
    UILabel textSkillAbount, textRoleAbount;
    //图片
    UISprite ImageCurRoleIco, ImageRole01Ico, ImageRole02Ico, ImageRole03Ico, ImageRole04Ico;
    UISprite ImageChipIco, ImageChipBar, ImageUpIco;
    GameObject driverChuZhanPrompt01, driverChuZhanPrompt02, driverChuZhanPrompt03, driverChuZhanPrompt04;
    GameObject driver02Lock, driver03Lock, driver04Lock;
    UIStarLevel starLv, starLvBg;
    TweenRotation roleData;
    /// <summary>
    /// The role shown in the detail area; only RefreshDataInfo assigns it, and RoleCut, the buttons
    /// and the HTTP callbacks read it.
    /// </summary>
    RoleIndex showRole;

    /// <summary>
    /// One-shot latches so that a drag switches at most once per press; isRoleTouch serves OnDrag
    /// and isDataTouch serves the data panel, and each is cleared by its press handler.
    /// </summary>
    bool isRoleTouch, isDataTouch;

    /// <summary>
    /// Every widget is found by a fixed child path; if a child is renamed, FindChild returns null
    /// and the following .gameObject or GetComponent call throws.
    /// </summary>
    void Awake()
    {
        Instance = this;
        mTransform = transform;
        btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        btRule = mTransform.FindChild("Container_down").FindChild("Button_rule").gameObject;
        btCutRoleLeft = mTransform.FindChild("ButtonLeft").gameObject;
        btCutRoleRight = mTransform.FindChild("ButtonRight").gameObject;
        btCutData = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("cutData").gameObject;
        //下方工厂装备栏位
        btDriver01 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_01").gameObject;
        btDriver02 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_02").gameObject;
        btDriver03 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_03").gameObject;
        btDriver04 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_04").gameObject;
        upArrow = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("arrow").gameObject;
        btJinJie = mTransform.FindChild("TankInfo").FindChild("jueSeData").FindChild("Button").gameObject;
        btUpGrade = mTransform.FindChild("TankInfo").FindChild("ButtonUp").gameObject;
        dataUI = mTransform.FindChild("TankInfo").FindChild("dataInfo").gameObject;
        data01 = dataUI.transform.FindChild("Info01").gameObject;
        data02 = dataUI.transform.FindChild("Info02").gameObject;
        //顶部总加成数据
        textScoreAdd = mTransform.FindChild("TankFactory").FindChild("totalInfo").FindChild("scores").FindChild("curValue").GetComponent<UILabel>();
        textHp = mTransform.FindChild("TankFactory").FindChild("totalInfo").FindChild("hp").FindChild("curValue").GetComponent<UILabel>();
        textAtk = mTransform.FindChild("TankFactory").FindChild("totalInfo").FindChild("atk").FindChild("curValue").GetComponent<UILabel>();
        //驾驶员数据		
        textRoleName = mTransform.FindChild("TankInfo").FindChild("name").GetComponent<UILabel>();
        textRoleLv = textRoleName.transform.FindChild("level").GetComponent<UILabel>();
        //碎片
        textChipName = mTransform.FindChild("TankInfo").FindChild("jueSeData").FindChild("name").GetComponent<UILabel>();
        textChipCount = mTransform.FindChild("TankInfo").FindChild("jueSeData").FindChild("bar").FindChild("count").GetComponent<UILabel>();
        //技能
        textSkill = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("skill").FindChild("curValue").GetComponent<UILabel>();
        textCurScoreAdd_role = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("scoreAdd").FindChild("curValue").GetComponent<UILabel>();
        textNextScoreAdd_role = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("scoreAdd").FindChild("nextValue").GetComponent<UILabel>();
        textCurHp_role = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("hp").FindChild("curValue").GetComponent<UILabel>();
        textNextHp_role = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("hp").FindChild("nextValue").GetComponent<UILabel>();
        textCurAtk_role = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("atk").FindChild("curValue").GetComponent<UILabel>();
        textNextAtk_role = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("atk").FindChild("nextValue").GetComponent<UILabel>();
        //按钮升级
        textOpen = btUpGrade.transform.FindChild("Label").GetComponent<UILabel>();
        textUpPrice = btUpGrade.transform.FindChild("price").GetComponent<UILabel>();
        textPrompt = mTransform.FindChild("TankInfo").FindChild("prompt").GetComponent<UILabel>();
        textPromptUp = mTransform.FindChild("TankInfo").FindChild("promptUP").GetComponent<UILabel>();
        //介绍
        textSkillAbount = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("skillIntro").FindChild("curValue").GetComponent<UILabel>();
        textRoleAbount = mTransform.FindChild("TankInfo").FindChild("dataInfo").FindChild("Info01").FindChild("role").FindChild("curValue").GetComponent<UILabel>();
        //驾驶员头像
        ImageCurRoleIco = mTransform.FindChild("TankFactory").FindChild("jueseIcos").FindChild("Sprite").GetComponent<UISprite>();
        //四个驾驶员头像
        ImageRole01Ico = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_01").FindChild("ico").FindChild("Sprite_ico01").GetComponent<UISprite>();
        ImageRole02Ico = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_02").FindChild("ico").FindChild("Sprite_ico02").GetComponent<UISprite>();
        ImageRole03Ico = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_03").FindChild("ico").FindChild("Sprite_ico03").GetComponent<UISprite>();
        ImageRole04Ico = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_04").FindChild("ico").FindChild("Sprite_ico04").GetComponent<UISprite>();
        //头像		
        ImageChipIco = mTransform.FindChild("TankInfo").FindChild("jueSeData").FindChild("ico").GetComponent<UISprite>();
        ImageChipBar = mTransform.FindChild("TankInfo").FindChild("jueSeData").FindChild("bar").GetComponent<UISprite>();
        ImageUpIco = btUpGrade.transform.FindChild("Sprite").GetComponent<UISprite>();

        driverChuZhanPrompt01 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_01").FindChild("Label_01").gameObject;
        driverChuZhanPrompt02 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_02").FindChild("Label_02").gameObject;
        driverChuZhanPrompt03 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_03").FindChild("Label_03").gameObject;
        driverChuZhanPrompt04 = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_04").FindChild("Label_04").gameObject;

        driver02Lock = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_02").FindChild("lock").gameObject;
        driver03Lock = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_03").FindChild("lock").gameObject;
        driver04Lock = mTransform.FindChild("TankFactory").FindChild("ZhuangBeiLan").FindChild("Image Button_04").FindChild("lock").gameObject;

        starLv = mTransform.FindChild("TankInfo").FindChild("Stars").GetComponent<UIStarLevel>();
        starLvBg = mTransform.FindChild("TankInfo").FindChild("Stars_bg").GetComponent<UIStarLevel>();
        roleData = mTransform.FindChild("TankInfo").FindChild("dataInfo").GetComponent<TweenRotation>();

        // Drag and press on the data panel feed the isDataTouch latch, so one swipe flips the
        // panel page once.
        UIEventListener.Get(dataUI).onDrag = BtDataInfoDragCallback;
        UIEventListener.Get(dataUI).onPress = BtDataInfoPressCallback;

        UIEventListener.Get(btCutData).onClick = BtCutDataCallback;

        UIEventListener.Get(btCutRoleLeft).onClick = BtRoleLeftCallback;
        UIEventListener.Get(btCutRoleRight).onClick = BtRoleRightCallback;

        UIEventListener.Get(btJinJie).onClick = BtJinJieCallback;
        UIEventListener.Get(btUpGrade).onClick = BtUpGradeCallback;

        UIEventListener.Get(btDriver01).onClick = BtDriver01Callback;
        UIEventListener.Get(btDriver02).onClick = BtDriver02Callback;
        UIEventListener.Get(btDriver03).onClick = BtDriver03Callback;
        UIEventListener.Get(btDriver04).onClick = BtDriver04Callback;
        UIEventListener.Get(btBack).onClick = BtBackCallback;
        UIEventListener.Get(btRule).onClick = BtRuleCallback;

        // When RefreshDataInfo finds a slot locked, it shows the lock overlay and disables the
        // slot button's collider, so clicks reach these handlers, which explain the unlock
        // condition.
        UIEventListener.Get(driver02Lock).onClick = BtLock02Callback;
        UIEventListener.Get(driver03Lock).onClick = BtLock03Callback;
        UIEventListener.Get(driver04Lock).onClick = BtLock04Callback;
    }
    /// <summary>
    /// Shows the main driver if one is set, otherwise RoleIndex.MrA, then asks for step 0 of the
    /// driver-scene tutorial.
    /// </summary>
    void OnEnable()
    {
        if (SystemRole.Instance.MainDriver != RoleIndex.Null)
        {
            RefreshDataInfo(SystemRole.Instance.MainDriver);
        }
        else
        {
            RefreshDataInfo(RoleIndex.MrA);
        }
        SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_drive, 0);
    }
    /// <summary>
    /// Cycles showRole through the enum's numeric values, treating 1 to names.Length - 1 as the
    /// range, so value 0 is never chosen. A positive p_value steps down and a negative one steps
    /// up, and zero does nothing. With 5 names, going down from 1 gives 0, which wraps to 4; going
    /// up from 4 gives 5, which wraps to 1.
    /// </summary>
    void RoleCut(int p_value)
    {
        RoleIndex test = RoleIndex.Null;
        // Only the count of enum names is used, as the upper bound for wrapping.
        string[] names = System.Enum.GetNames(test.GetType());
        int itemp = (int)showRole;
        if (p_value > 0)
        {
            itemp--;
            if (itemp < 1)
            {
                itemp = names.Length - 1;
            }
            RefreshDataInfo((RoleIndex)itemp);
        }
        else if (p_value < 0)
        {
            itemp++;
            if (itemp >= names.Length)
            {
                itemp = 1;
            }
            RefreshDataInfo((RoleIndex)itemp);
        }
    }
    /// <summary>
    /// The left button steps to the lower enum value, as a rightward drag does.
    /// </summary>
    void BtRoleLeftCallback(GameObject p_bt)
    {
        RoleCut(1);
    }
    /// <summary>
    /// The right button steps to the higher enum value, as a leftward drag does.
    /// </summary>
    void BtRoleRightCallback(GameObject p_bt)
    {
        RoleCut(-1);
    }
    /// <summary>
    /// Only the first drag event after a press is used. Even a small move within ±0.5 sets the
    /// latch, so that press changes no role.
    /// </summary>
    void OnDrag(Vector2 _delta)
    {
        if (!isRoleTouch)
        {
            if (_delta.x > 0.5f)
            {
                RoleCut(1);
            }
            else if (_delta.x < -0.5f)
            {
                RoleCut(-1);
            }
            isRoleTouch = true;
        }
    }
    /// <summary>
    /// Called both on press and on release, so each new touch re-arms the drag switch.
    /// </summary>
    void OnPress(bool pressed)
    {
        isRoleTouch = false;
    }
    /// <summary>
    /// Public entry for other code to repaint the current role after it changes SystemRole.
    /// </summary>
    public void RefreshShow()
    {
        RefreshDataInfo(showRole);
    }
    /// <summary>
    /// Rebuilds the whole page for p_index, and showRole is assigned partway through. Every widget
    /// that might have been shown for the previous role is first reset, then only the branch for
    /// this role's level turns its widgets back on.
    /// </summary>
    void RefreshDataInfo(RoleIndex p_index)
    {
        // All three optional slots start locked, then each is unlocked by its DriverPos flag; slot
        // 1 has no lock.
        driver02Lock.SetActive(true);
        driver03Lock.SetActive(true);
        driver04Lock.SetActive(true);
        btDriver02.GetComponent<Collider>().enabled = false;
        btDriver03.GetComponent<Collider>().enabled = false;
        btDriver04.GetComponent<Collider>().enabled = false;
        if (SystemRole.Instance.DriverPos02)
        {
            driver02Lock.SetActive(false);
            btDriver02.GetComponent<Collider>().enabled = true;
        }
        if (SystemRole.Instance.DriverPos03)
        {
            driver03Lock.SetActive(false);
            btDriver03.GetComponent<Collider>().enabled = true;
        }
        if (SystemRole.Instance.DriverPos04)
        {
            driver04Lock.SetActive(false);
            btDriver04.GetComponent<Collider>().enabled = true;
        }
        //总加成属性	
        textScoreAdd.text = SystemRole.Instance.GetTotalScoreAdd().ToString("0.00") + "%";
        textHp.text = SystemRole.Instance.GetTotalHp().ToString();
        textAtk.text = SystemRole.Instance.GetTotalATK().ToString();

        // Assigned here, so the unlock prompt below, which reads showRole, already sees p_index.
        showRole = p_index;		
		
        // Every slot's prompt label is shown first, then hidden for each slot that already holds a
        // driver, so it stays only on empty slots.
        driverChuZhanPrompt01.SetActive(true);
        driverChuZhanPrompt02.SetActive(true);
        driverChuZhanPrompt03.SetActive(true);
        driverChuZhanPrompt04.SetActive(true);
        if (SystemRole.Instance.MainDriver != RoleIndex.Null)
        {
            driverChuZhanPrompt01.SetActive(false);
        }
        if (SystemRole.Instance.Driver02 != RoleIndex.Null)
        {
            driverChuZhanPrompt02.SetActive(false);
        }
        if (SystemRole.Instance.Driver03 != RoleIndex.Null)
        {
            driverChuZhanPrompt03.SetActive(false);
        }
        if (SystemRole.Instance.Driver04 != RoleIndex.Null)
        {
            driverChuZhanPrompt04.SetActive(false);
        }

        //驾驶员头像
        ImageRole01Ico.spriteName = SystemRole.Instance.GetIco(SystemRole.Instance.MainDriver);
        ImageRole02Ico.spriteName = SystemRole.Instance.GetIco(SystemRole.Instance.Driver02);
        ImageRole03Ico.spriteName = SystemRole.Instance.GetIco(SystemRole.Instance.Driver03);
        ImageRole04Ico.spriteName = SystemRole.Instance.GetIco(SystemRole.Instance.Driver04);
        ImageRole01Ico.MakePixelPerfect();
        ImageRole02Ico.MakePixelPerfect();
        ImageRole03Ico.MakePixelPerfect();
        ImageRole04Ico.MakePixelPerfect();
        //驾驶员数据		
        ImageCurRoleIco.spriteName = SystemRole.Instance.GetIco(p_index);
        ImageCurRoleIco.MakePixelPerfect();

        // The level cap is star level × 20, which the branches below compare against.
        int roleLv = SystemRole.Instance.GetLv(p_index);
        int roleStarLv = SystemRole.Instance.GetStarLv(p_index);
        starLv.SetStarLevel(roleStarLv);
        // The background row always shows five stars, and starLv overlays the earned ones.
        starLvBg.SetStarLevel(5);
        textRoleName.text = SystemRole.Instance.GetName(p_index);
        textSkill.text = SystemRole.Instance.GetSkillName(p_index) + " Lv." + roleStarLv;
        // Upgrade, advance, price, arrow and next-value widgets are all hidden here, so the branch
        // below decides alone what appears.
        btJinJie.SetActive(false);
        btUpGrade.SetActive(false);
        textPrompt.gameObject.SetActive(false);
        textPromptUp.text = string.Empty;
        textUpPrice.gameObject.SetActive(false);
        textOpen.gameObject.SetActive(false);
        ImageUpIco.gameObject.SetActive(false);
        upArrow.SetActive(false);
        textNextScoreAdd_role.gameObject.SetActive(false);
        textNextHp_role.gameObject.SetActive(false);
        textNextAtk_role.gameObject.SetActive(false);
        // There are three cases: a level from 1 to 99 can be levelled or advanced, a level below 1
        // means the role is locked, and a level of 100 or more shows only current stats with no
        // next values or buttons.
        if (roleLv > 0 && roleLv < 100)
        {			
            upArrow.SetActive(true);
            textNextScoreAdd_role.gameObject.SetActive(true);
            textNextHp_role.gameObject.SetActive(true);
            textNextAtk_role.gameObject.SetActive(true);			
            // At the cap for the star rank, for example star 2 at level 40, the advance button
            // appears. The next HP and ATK come from star + 1 at the same level, while the score
            // bonus comes from level + 1.
            if (roleLv == roleStarLv * 20)
            {//等级已经到达上限
                btJinJie.SetActive(true);
                textPrompt.gameObject.SetActive(true);
                textPrompt.text = "等级已满，可进阶";				
                textNextScoreAdd_role.text = SystemRole.Instance.GetScoreAdd(roleLv + 1).ToString("0.00") + "%";
                textNextHp_role.text = SystemRole.Instance.GetHp(p_index, roleStarLv + 1, roleLv).ToString();
                textNextAtk_role.text = SystemRole.Instance.GetATK(p_index, roleStarLv + 1, roleLv).ToString();
            }
            else
            {
                // The daily maximum shown is 15, or 40 at VIP level 1 or higher; it only feeds the
                // prompt text, and the remaining count comes from GetUpTimes.
                int tempMaxValue = 15;
                if (UserData.Instance.mVIPInfo.vipLv >= 1)
                {//vip1以上
                    tempMaxValue = 40;
                }
                btUpGrade.SetActive(true);
                // The colour code from GetColorValue tints the count, and [ffffff] switches the
                // following text back to white.
                textPromptUp.text = "升级消耗金币或钻石，每日可升级（" + Global.Instance.GetColorValue("lv") + SystemRole.Instance.GetUpTimes() + "/" + tempMaxValue + "[ffffff]）次。";
                textUpPrice.gameObject.SetActive(true);
                ImageUpIco.gameObject.SetActive(true);
                // Price and currency icon both depend only on star level, not on the current
                // level.
                textUpPrice.text = SystemRole.Instance.GetUpPrice(roleStarLv).ToString();
                ImageUpIco.spriteName = SystemRole.Instance.GetUpPriceIco(roleStarLv);
                textNextScoreAdd_role.text = SystemRole.Instance.GetScoreAdd(roleLv + 1).ToString("0.00") + "%";
                textNextHp_role.text = SystemRole.Instance.GetHp(p_index, roleStarLv, roleLv + 1).ToString();
                textNextAtk_role.text = SystemRole.Instance.GetATK(p_index, roleStarLv, roleLv + 1).ToString();
            }
        }
        else if (roleLv < 1)
        {
            // A locked role is treated as star 0. Both the unlock prompt and the chip bar below
            // therefore ask for GetNeedChipCount(1), because roleStarLv stays 0 until it is raised
            // further down.
            roleStarLv = 0;
            btUpGrade.SetActive(true);
            textOpen.gameObject.SetActive(true);
            textOpen.text = "解锁";
            textPromptUp.text = "解锁驾驶员" + SystemRole.Instance.GetName(showRole) + "需要" + SystemRole.Instance.GetChipName(showRole)
                + "(" + Global.Instance.GetColorValue("lv") + SystemRole.Instance.GetChipCount(p_index) + "/" + SystemRole.Instance.GetNeedChipCount(roleStarLv + 1) + "[ffffff])";							
        }

        //碎片
        ImageChipIco.spriteName = SystemRole.Instance.GetChipIco(p_index);
        ImageChipIco.MakePixelPerfect();
        // Attaches a tip to the chip icon, keyed by the role's ID with 0 as the second argument.
        UISpritePromptInfo.Get(ImageChipIco.gameObject).SetInfo(SystemRole.Instance.GetID(p_index), 0);
        textChipName.text = SystemRole.Instance.GetChipName(p_index);
        textChipCount.text = "(" + SystemRole.Instance.GetChipCount(p_index) + "/" + SystemRole.Instance.GetNeedChipCount(roleStarLv + 1) + ")";
        // The bar fill is owned chips over needed chips; for example, 6 of 20 fills 0.3.
        ImageChipBar.fillAmount = (float)SystemRole.Instance.GetChipCount(p_index) / (float)SystemRole.Instance.GetNeedChipCount(roleStarLv + 1);
        //等级
        textRoleLv.text = "Lv." + roleLv + "/" + roleStarLv * 20;
        // Level and star are raised to at least 1, so a locked role previews its base stats at
        // level 1, star 1.
        if (roleLv < 1)
        {
            roleLv = 1;
            textRoleLv.text = "Lv." + roleLv;
        }

        if (roleStarLv < 1)
        {
            roleStarLv = 1;
        }
        //人物等级对应的增益
        textCurScoreAdd_role.text = SystemRole.Instance.GetScoreAdd(roleLv).ToString("0.00") + "%";
        textCurHp_role.text = SystemRole.Instance.GetHp(p_index, roleStarLv, roleLv).ToString();
        textCurAtk_role.text = SystemRole.Instance.GetATK(p_index, roleStarLv, roleLv).ToString();

        // The prefix is coloured with an NGUI colour tag, and [-] restores the previous colour
        // before the skill text.
        textSkillAbount.text = "[03B5D8]技能介绍：[-]" + SystemRole.Instance.GetSkillAbount(p_index, roleStarLv);
        textRoleAbount.text = SystemRole.Instance.GetRoleAbount(p_index);
    }

    /// <summary>
    /// Plays the panel's rotation tween backwards and shows page 1; DataInfoRight does the reverse,
    /// so the tween direction and the visible page stay paired.
    /// </summary>
    void DataInfoLeft()
    {
        roleData.PlayReverse();
        data01.SetActive(true);
        data02.SetActive(false);
    }
    void DataInfoRight()
    {
        roleData.PlayForward();
        data01.SetActive(false);
        data02.SetActive(true);
    }

    /// <summary>
    /// Uses the same once-per-press rule as OnDrag: a rightward swipe shows page 1, a leftward
    /// swipe shows page 2, and a tiny move still uses up the press.
    /// </summary>
    void BtDataInfoDragCallback(GameObject p_bt, Vector2 p_delta)
    {
        if (!isDataTouch)
        {
            if (p_delta.x > 0.5f)
            {
                DataInfoLeft();
            }
            else if (p_delta.x < -0.5f)
            {
                DataInfoRight();
            }
            isDataTouch = true;
        }
    }

    void BtDataInfoPressCallback(GameObject p_bt, bool p_pressed)
    {
        isDataTouch = false;
    }

    /// <summary>
    /// Flips to whichever page is not showing, judged by whether data01 is active.
    /// </summary>
    void BtCutDataCallback(GameObject p_bt)
    {
        if (data01.activeSelf)
        {
            DataInfoRight();
        }
        else
        {
            DataInfoLeft();
        }
    }

    /// <summary>
    /// Handles the level-up reply. Only ret "1000" updates diamonds, gold and role data, repaints,
    /// and plays the effect and sound; any other code is only logged.
    /// </summary>
    void FHttpRole(string p_text)
    {
        Debuger.Log("FHttpRole<<" + p_text);
        JsonData data = JsonMapper.ToObject(p_text);
        if (data["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetDiamond(data);
            ServerData.Instance.SetGold(data);
            SystemRole.Instance.InitData(data);
            RefreshDataInfo(showRole);
            // The level-up effect is added as a child of this page, so it is removed when the page
            // is destroyed.
            NGUITools.AddChild(gameObject, Resources.Load("SkillEffect/effect_UpRole") as GameObject);
            AudioManager.Instance.Play(Resources.Load("Audio/level_up") as AudioClip, transform, false).Play();
        }
    }
    /// <summary>
    /// Handles the unlock reply with no ret check: role data is reloaded from whatever came back,
    /// and the page is repainted.
    /// </summary>
    void FHttpRoleUnLock(string p_text)
    {
        Debuger.Log("FHttpRoleUnLock<<" + p_text);
        JsonData data = JsonMapper.ToObject(p_text);
        SystemRole.Instance.InitData(data);
        RefreshDataInfo(showRole);		
    }		
    /// <summary>
    /// Advancing needs the chip count for the next star. If there are enough, this page is
    /// destroyed and replaced with the star-up page for showRole; if not, the lack-of-chips panel
    /// opens.
    /// </summary>
    void BtJinJieCallback(GameObject p_bt)
    {//进阶
        if (SystemRole.Instance.GetChipCount(showRole) < SystemRole.Instance.GetNeedChipCount(SystemRole.Instance.GetStarLv(showRole) + 1))
        {
            MenuSceneUIManager.Instance.lackOfChipGUI.SetActive(true);
        }
        else
        {
            UIMananger.Instance.DestroyUI(gameObject);
            GameObject tempObject = UIMananger.Instance.InstantiateUI(GameUI.DriverUpStar);
            tempObject.GetComponent<UIRoleStar>().Init(showRole);
        }
    }
    /// <summary>
    /// A level below 1 means the unlock path, which costs chips; any other level means a level-up,
    /// which costs a daily use and currency.
    /// </summary>
    void BtUpGradeCallback(GameObject p_bt)
    {
        if (SystemRole.Instance.GetLv(showRole) < 1)
        {//解锁支付碎片		
            // The unlock check compares chips with GetNeedChipCount at the role's current star
            // level as SystemRole reports it.
            if (SystemRole.Instance.GetChipCount(showRole) < SystemRole.Instance.GetNeedChipCount(SystemRole.Instance.GetStarLv(showRole)))
            {//碎片不足
                MenuSceneUIManager.Instance.lackOfChipGUI.SetActive(true);
            }
            else
            {//解锁消耗碎片
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_DriverOpen(SystemRole.Instance.GetIDOfRole(showRole)), FHttpRoleUnLock);
            }
        }
        else
        {//升级
            // With no level-ups left today, a notice opens and no request is sent.
            if (SystemRole.Instance.GetUpTimes() <= 0)
            {
                MenuSceneUIManager.Instance.lacekOfUpTimes.SetActive(true);
            }
            else
            {				
                int tempStarLv = SystemRole.Instance.GetStarLv(showRole);
                // The price alone picks the currency: over 500 means gold and 500 or less means
                // diamonds. For example, 800 is checked against gold and 300 against diamonds. A
                // shortfall opens the matching panel and returns before any request is sent.
                if (SystemRole.Instance.GetUpPrice(tempStarLv) > 500)
                {
                    if (ServerData.Instance.database.goldCount >= SystemRole.Instance.GetUpPrice(tempStarLv))
                    {//升级所需金币	
                        // Gold spending is recorded with TalkingData before the server replies.
                        // Balances are not reduced here; FHttpRole sets them from the reply.
                        m_TalkingData.Instance.TD_costGoldCount("驾驶员升级消耗金币", SystemRole.Instance.GetUpPrice(tempStarLv));
                    }
                    else
                    {
                        PublicUIManager.Instance.LackOfGold.SetActive(true);
                        return;
                    }
                }
                else
                {
                    if (ServerData.Instance.database.diamondCount < SystemRole.Instance.GetUpPrice(tempStarLv))
                    {//升级所需钻石
                        PublicUIManager.Instance.LackOfDiamond.SetActive(true);
                        return;
                    }
                }
                // Both currencies send the same level-up request; the server's reply decides the
                // outcome, and FHttpRole handles it.
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_DriverUpGrade(SystemRole.Instance.GetIDOfRole(showRole)), FHttpRole);				
            }
        }
    }
    /// <summary>
    /// Each slot button destroys this page and opens the driver warehouse for its slot number, 1 to
    /// 4.
    /// </summary>
    void BtDriver01Callback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
        GameObject tempUI = UIMananger.Instance.InstantiateUI(GameUI.DriverWarehouse);
        tempUI.GetComponent<UIDriverWarehouse>().InitShow(1);
    }
    void BtDriver02Callback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
        GameObject tempUI = UIMananger.Instance.InstantiateUI(GameUI.DriverWarehouse);
        tempUI.GetComponent<UIDriverWarehouse>().InitShow(2);
    }
    void BtDriver03Callback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
        GameObject tempUI = UIMananger.Instance.InstantiateUI(GameUI.DriverWarehouse);
        tempUI.GetComponent<UIDriverWarehouse>().InitShow(3);
    }
    void BtDriver04Callback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
        GameObject tempUI = UIMananger.Instance.InstantiateUI(GameUI.DriverWarehouse);
        tempUI.GetComponent<UIDriverWarehouse>().InitShow(4);
    }
    /// <summary>
    /// Shows the unlock condition for slot 2; the false flag is also passed for slot 3 and, when
    /// VipSwitch is off, for slot 4.
    /// </summary>
    void BtLock02Callback(GameObject p_bt)
    {
        UIMananger.Instance.InstantiateUI(GameUI.LackOfDriverPositionTerm).GetComponent<UILackOfDriverTerm>().SetPrompt(SystemRole.Instance.DriverPosTerm02, false);
    }
    void BtLock03Callback(GameObject p_bt)
    {
        UIMananger.Instance.InstantiateUI(GameUI.LackOfDriverPositionTerm).GetComponent<UILackOfDriverTerm>().SetPrompt(SystemRole.Instance.DriverPosTerm03, false);
    }
    /// <summary>
    /// Slot 4 shows its real condition, with the flag true, only when GiftManager.VipSwitch is on;
    /// otherwise a fixed placeholder message is shown.
    /// </summary>
    void BtLock04Callback(GameObject p_bt)
    {
        if (GiftManager.VipSwitch)
        {
            UIMananger.Instance.InstantiateUI(GameUI.LackOfDriverPositionTerm).GetComponent<UILackOfDriverTerm>().SetPrompt(SystemRole.Instance.DriverPosTerm04, true);
        }
        else
        {
            UIMananger.Instance.InstantiateUI(GameUI.LackOfDriverPositionTerm).GetComponent<UILackOfDriverTerm>().SetPrompt("敬请期待！", false);
        }
    }
    /// <summary>
    /// Destroys this page and shows the tank page again.
    /// </summary>
    void BtBackCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
    }
    /// <summary>
    /// Opens the shared rules panel on top, without closing this page.
    /// </summary>
    void BtRuleCallback(GameObject p_bt)
    {
        PublicUIManager.Instance.DriverRule.SetActive(true);
    }
}
