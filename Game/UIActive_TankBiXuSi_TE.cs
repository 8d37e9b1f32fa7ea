/*
 * Builds the material-level list from the ActiveSystem entry for this activity and starts the
 * chosen level. Awake spawns one row per entry, caches each row's widgets by index, and fills in
 * titles, award icons, cost labels and lock prompts. It also names each row by its index. A row
 * click reads that name back and checks the unlock and the lighting stock, then stores levelId and
 * plays the light animation. When the animation ends, the start request is sent, and its reply
 * either loads the matching scene or opens a shortage panel.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 材料本
/// </summary>
public class UIActive_TankBiXuSi_TE : MonoBehaviourBase
{
    #region 组件
    GameObject bt_back;
    UIScrollView parentScroll;
    UILabel[] titles;
    UILabel[] abounts;
    UISprite[] icos01;
    UISprite[] icos02;
    UISprite[] icos03;

    /// <summary>
    /// 消耗标识
    /// </summary>
    UISprite[] priceIco;

    UILabel[] rewardCounts01;
    UILabel[] rewardCounts02;
    UILabel[] rewardCounts03;
    GameObject[] bts;
    UILabel timesReidue;
    UITexture banner;
    ActiveSystem.ActiveItemInfo activeInfo;
    #endregion

    /// <summary>
    /// Shared between the click, the animation callback and the server reply. BT_ViewCallback sets
    /// it to 1 to 3, and it is read as levelId-1 to pick the row description and as the case in
    /// JinRuGuanQia.
    /// </summary>
    private int levelId = 1;


    LightAnimation _lightAni;
    void Awake()
    {
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.TankBiXuSi);

        _lightAni = transform.Find("Panel").Find("LightAnimation").GetComponent<LightAnimation>();
        // The level request is sent only from this event, so the click handler plays the animation
        // instead of calling the server itself.
        _lightAni.animationFinishEvent += OnLightAnimationCallback;

        #region 查找对象
        bt_back = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        banner = transform.FindChild("Banner").GetComponent<UITexture>();
        timesReidue = transform.FindChild("prompt").GetComponent<UILabel>();
        parentScroll = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        // Every per-row array is sized from the entry count, so index a addresses the same row in
        // all of them.
        titles = new UILabel[activeInfo.Info.Count];
        abounts = new UILabel[titles.Length];
        rewardCounts01 = new UILabel[titles.Length];
        rewardCounts02 = new UILabel[titles.Length];
        rewardCounts03 = new UILabel[titles.Length];

        icos01 = new UISprite[titles.Length];
        icos02 = new UISprite[titles.Length];
        icos03 = new UISprite[titles.Length];

        priceIco = new UISprite[titles.Length];

        bts = new GameObject[titles.Length];
        #endregion

        #region 生成列表条目
        for (int a = 0; a < activeInfo.Info.Count; a++)
        {
            NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_B") as GameObject);
        }
        #endregion


        #region 查找每个条目中的对象
        Transform parent = parentScroll.transform.GetChild(0);
        for (int a = 0; a < parent.childCount; a++)
        {
            // The row name is set to its index, and BT_ViewCallback parses it back from the
            // clicked button's parent to know which row was pressed.
            parent.GetChild(a).name = a.ToString();
            titles[a] = parent.GetChild(a).FindChild("title").GetComponent<UILabel>();
            abounts[a] = parent.GetChild(a).FindChild("content").GetComponent<UILabel>();
            rewardCounts01[a] = parent.GetChild(a).FindChild("count01").GetComponent<UILabel>();
            rewardCounts02[a] = parent.GetChild(a).FindChild("count02").GetComponent<UILabel>();
            rewardCounts03[a] = parent.GetChild(a).FindChild("count03").GetComponent<UILabel>();

            icos01[a] = parent.GetChild(a).FindChild("ico01").GetComponent<UISprite>();
            icos02[a] = parent.GetChild(a).FindChild("ico02").GetComponent<UISprite>();
            icos03[a] = parent.GetChild(a).FindChild("ico03").GetComponent<UISprite>();

            priceIco[a] = parent.GetChild(a).FindChild("priceIco").GetComponent<UISprite>();
            bts[a] = parent.GetChild(a).FindChild("btView").gameObject;
        }
        #endregion

        #region 设置显示
        StartCoroutine(LoadLocalImage((activeInfo.path_Banner), banner));

        // Rows 0 to 2 are addressed directly here and in the unlock checks below, so the list
        // needs at least three entries. The sprite is disabled while its object stays active,
        // which leaves only the child label with the cost text visible.
        priceIco[0].gameObject.SetActive(true);//消耗体力
        priceIco[0].enabled = false;
        priceIco[0].transform.GetChild(0).GetComponent<UILabel>().text = "消耗体力" + ActiveSystem.Instance.JingJi_001;

        priceIco[1].gameObject.SetActive(true);//消耗体力
        priceIco[1].enabled = false;
        priceIco[1].transform.GetChild(0).GetComponent<UILabel>().text = "消耗体力" + ActiveSystem.Instance.JingJi_002;

        priceIco[2].gameObject.SetActive(true);
        priceIco[2].enabled = false;
        priceIco[2].transform.GetChild(0).GetComponent<UILabel>().text = "消耗体力" + ActiveSystem.Instance.JingJi_003;

        for (int a = 0; a < activeInfo.Info.Count; a++)
        {
            titles[a].text = activeInfo.Info[a].title;
            abounts[a].text = activeInfo.Info[a].abount;

            // Only award entries 0, 2 and 4 are shown, one per icon slot, so each award list needs
            // at least five entries.
            string attachType = activeInfo.Info[a].award[0]["attachType"].ToString();
            icos01[a].spriteName = ServerData.Instance.GetItemIconName(attachType);
            // Only ids that ServerData reports as warehouse ids get a tap prompt; other award
            // icons show just the sprite.
            if (ServerData.Instance.IsWareHouseId(attachType))
            {
                UISpritePromptInfo.Get(icos01[a].gameObject).SetInfo(attachType);
            }

            attachType = (activeInfo.Info[a].award[2]["attachType"].ToString());
            icos02[a].spriteName = ServerData.Instance.GetItemIconName(attachType);
            if (ServerData.Instance.IsWareHouseId(attachType))
            {
                UISpritePromptInfo.Get(icos02[a].gameObject).SetInfo(attachType);
            }

            attachType = (activeInfo.Info[a].award[4]["attachType"].ToString());
            icos03[a].spriteName = ServerData.Instance.GetItemIconName(attachType);
            if (ServerData.Instance.IsWareHouseId(attachType))
            {
                UISpritePromptInfo.Get(icos03[a].gameObject).SetInfo(attachType);
            }

            rewardCounts01[a].text = string.Empty;
            rewardCounts02[a].text = string.Empty;
            rewardCounts03[a].text = string.Empty;

            ActiveSystem.Instance.SetBT_ActiveJinRu(bts[a]);
            // The remaining count does not depend on a, so each pass writes the same text to the
            // one shared label.
            timesReidue.text = Global.Instance.GetColorValue("hu") + "今日剩余次数：" + Global.Instance.GetColorValue("lv") + ActiveSystem.Instance.JingJi_TimeUsed + Global.Instance.GetColorValue("hu") + " 次";

            // With no tries left, every row's button is switched and the cost labels of rows 1 and
            // 2 are hidden, while row 0 keeps its label.
            if (ActiveSystem.Instance.JingJi_TimeUsed <= 0)
            {
                ActiveSystem.Instance.SetBT_ActiveMingRiJinXing(bts[a]);
                priceIco[1].gameObject.SetActive(false);
                priceIco[2].gameObject.SetActive(false);
            }
            UIEventListener.Get(bts[a]).onClick = BT_ViewCallback;
        }
        parentScroll.ResetPosition();


        // A locked level replaces the button with an unlock prompt and hides the cost. The same
        // checks run again on click, there with true as the second argument.
        if (!UserData.Instance.UnlockGongNeng(GongNengType.MaterialLevel01, false))
        {
            ActiveSystem.Instance.SetBT_ActivePrompt(bts[0], "解锁条件\n完成普通10关");
            priceIco[0].gameObject.SetActive(false);
        }
        if (!UserData.Instance.UnlockGongNeng(GongNengType.MaterialLevel02, false))
        {
            ActiveSystem.Instance.SetBT_ActivePrompt(bts[1], "解锁条件\n完成普通20关");
            priceIco[1].gameObject.SetActive(false);
        }
        if (!UserData.Instance.UnlockGongNeng(GongNengType.MaterialLevel03, false))
        {
            ActiveSystem.Instance.SetBT_ActivePrompt(bts[2], "解锁条件\n完成普通30关");
            priceIco[2].gameObject.SetActive(false);
        }
        #endregion



        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }

    void OnEnable()
    {
    }

    void BT_ExitCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(this.gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.EveryDayActiveUI);
    }
    /// <summary>
    /// 查看本副本
    /// </summary>
    void BT_ViewCallback(GameObject p_bt)
    {
        God.Instance.levelDataM.curKind = LevelKind.material_jinaDan;

        GameingDataSystem.Instance.ResetData();
        // The index comes from the row name set in Awake; for example, the second row is named "1"
        // and selects case 1.
        int index = int.Parse(p_bt.transform.parent.name);
        int jingji = 0;
        // Each case sets the level kind, the cost mode, levelId and the lighting cost. An index
        // outside 0 to 2 matches no case, which leaves levelId from the previous click and jingji
        // at 0.
        switch (index)
        {
            case 0:
                if (!UserData.Instance.UnlockGongNeng(GongNengType.MaterialLevel01, true))
                {
                    return;
                }
                God.Instance.levelDataM.curKind = LevelKind.material_jinaDan;
                ActiveSystem.Instance.mJinJiMode = ActiveSystem.JingJiMode.Free;
                levelId = 1;
                jingji = ActiveSystem.Instance.JingJi_001;
                break;
            case 1:

                if (!UserData.Instance.UnlockGongNeng(GongNengType.MaterialLevel02, true))
                {
                    return;
                }
                God.Instance.levelDataM.curKind = LevelKind.material_puTong;
                ActiveSystem.Instance.mJinJiMode = ActiveSystem.JingJiMode.Gold;
                levelId = 2;
                jingji = ActiveSystem.Instance.JingJi_002;
                break;
            case 2:
                if (!UserData.Instance.UnlockGongNeng(GongNengType.MaterialLevel03, true))
                {
                    return;
                }
                God.Instance.levelDataM.curKind = LevelKind.material_kunNan;
                ActiveSystem.Instance.mJinJiMode = ActiveSystem.JingJiMode.Diamond;
                levelId = 3;
                jingji = ActiveSystem.Instance.JingJi_003;
                break;

        }
        UMengData.Instance.StartLevel("Material" + (int)God.Instance.levelDataM.curKind);
        // If the stored lighting count is below the level's cost, the buy panel opens and nothing
        // else happens; a cost of 6 with 5 in stock stops here.
        if (ServerData.Instance.database.lightingCount < jingji)
        {
            UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
            return;
        }
        // The animation plays at the clicked button, and its finish event continues in
        // OnLightAnimationCallback.
        _lightAni.PlayAnimation(p_bt.transform);
    }
    void OnLightAnimationCallback()
    {
        // levelId is 1-based while Info is 0-based, so level 2 takes the description of the second
        // row.
        ActiveSystem.Instance.setActiveDesc(activeInfo.Info[levelId-1].abount);
        //进入副本  准备数据
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_StartJingJiGame(levelId), JinRuGuanQia);
    }

    void JinRuGuanQia(string p_text)
    {
        Debuger.Log("JinRuGuanQia>>" + p_text);
        JsonData t_json = LitJson.JsonMapper.ToObject(p_text);
        // Only a return code of 1000 enters the level. The panel is destroyed, the level index is
        // stored in LevelData, and the loading screen opens the scene named for levelId.
        if (t_json["ret"].ToString() == "1000")
        {

            UIMananger.Instance.DestroyUI(this.gameObject);
            switch (levelId)
            {
                case 1:
                    m_TalkingData.Instance.TD_enterInstanceMission("材料副本", 1);
                    LevelData.materialLevelIndex = 1;
                    Loading.Instance.Open("1 Free Mode");
                    break;
                case 2:
                    m_TalkingData.Instance.TD_enterInstanceMission("材料副本", 2);
                    LevelData.materialLevelIndex = 2;

                    Loading.Instance.Open("2 Gold Mode");
                    break;
                case 3:
                    m_TalkingData.Instance.TD_enterInstanceMission("材料副本", 3);
                    LevelData.materialLevelIndex = 3;

                    Loading.Instance.Open("3 Diamond Mode");
                    break;
            }
        }
        else
        {
            // Two failure codes open the gold or diamond shortage panels; any other code leaves
            // the panel open with no message.
            string t_ret = t_json["ret"].ToString();
            switch (t_ret)
            {
                case "-3005":
                    PublicUIManager.Instance.LackOfGold.SetActive(true);
                    break;

                case "-3004":
                    PublicUIManager.Instance.LackOfDiamond.SetActive(true);
                    break;
            }
        }
    }
}
