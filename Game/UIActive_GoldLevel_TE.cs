/*
 * 功能：黄金关卡  UI 
 * 创建日期 2015-01-28
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using static ActiveSystem;
/// <summary>
/// 黄金关卡
/// </summary>
public class UIActive_GoldLevel_TE : MonoBehaviourBase
{
    /// <summary>
    /// 退出按钮
    /// </summary>
    private GameObject bt_back;
    //滑动容器
    private UIScrollView parentScroll;
    //标题
    private UILabel[] titles;
    //内容
    private UILabel[] abounts;
    //总奖励数量
    private UILabel[] rewardCounts01;
    //财富
    private UILabel[] rewardCounts02;
    //总奖励图标
    private UISprite[] icos01;
    /// <summary>
    /// icos02 holds each row's second reward icon. priceIco holds the stamina cost tag for rows 0
    /// to 2 only.
    /// </summary>
    private UISprite[] icos02;
    /// <summary>
    /// Each cost text is on the tag's first child label. The sprite itself is disabled so only the
    /// text shows.
    /// </summary>
    private UISprite[] priceIco;
    //领取或进入按钮
    private GameObject[] bts;
    //时间
    private UILabel timesReidue;
    //banner
    private UITexture banner;

    private ActiveItemInfo activeInfo;

    /// <summary>
    /// Set in BT_ViewCallback to 1–3 and read later by OnLightAnimationCallback and
    /// FHTTPStartGoldLevel. That gap covers the whole animation and the server round trip.
    /// </summary>
    int levelId = 1;
    //请求关卡的状态
    static Dictionary<string, int> requestUpGKStat;

    /// <summary>
    /// Plays the light animation on the clicked button. Its finish event starts the level request.
    /// </summary>
    LightAnimation _lightAni;

    private void Awake()
    {
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.GoldLevel);

        //点灯动画
        _lightAni = this.transform.Find("Panel").Find("LightAnimation").GetComponent<LightAnimation>();
        // The server request waits for this callback, so the animation always plays before entry.
        _lightAni.animationFinishEvent += OnLightAnimationCallback;
        bt_back = this.transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        banner = this.transform.FindChild("Banner").GetComponent<UITexture>();
        timesReidue = this.transform.FindChild("prompt").GetComponent<UILabel>();
        parentScroll = this.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        titles = new UILabel[activeInfo.Info.Count];
        abounts = new UILabel[titles.Length];
        rewardCounts01 = new UILabel[titles.Length];
        rewardCounts02 = new UILabel[titles.Length];
        icos01 = new UISprite[titles.Length];
        icos02 = new UISprite[titles.Length];
        priceIco = new UISprite[titles.Length];
        bts = new GameObject[titles.Length];
        // Same row building as the other list panels: rows go under the scroll view's first child
        // and are named by index.
        for (int i = 0; i < activeInfo.Info.Count; i++)
        {
            GameObject item = NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_F"));
        }
        Transform parent = parentScroll.transform.GetChild(0);
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).name = i.ToString();
            titles[i] = parent.GetChild(i).FindChild("title").GetComponent<UILabel>();
            abounts[i] = parent.GetChild(i).FindChild("content").GetComponent<UILabel>();
            rewardCounts01[i] = parent.GetChild(i).FindChild("count01").GetComponent<UILabel>();
            rewardCounts02[i] = parent.GetChild(i).FindChild("count02").GetComponent<UILabel>();
            icos01[i] = parent.GetChild(i).FindChild("ico01").GetComponent<UISprite>();
            icos02[i] = parent.GetChild(i).FindChild("ico02").GetComponent<UISprite>();
            priceIco[i] = parent.GetChild(i).FindChild("priceIco").GetComponent<UISprite>();
            bts[i] = parent.GetChild(i).FindChild("btView").gameObject;

        }
        StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));
        // Rows 0, 1 and 2 are handled by fixed index, so Info must have at least three entries.
        priceIco[0].gameObject.SetActive(true);
        priceIco[0].enabled = false;
        priceIco[0].transform.GetChild(0).GetComponent<UILabel>().text = "消耗体力" + ActiveSystem.Instance.GoldLevel_001.ToString();
        priceIco[1].gameObject.SetActive(true);
        priceIco[1].enabled = false;
        priceIco[1].transform.GetChild(0).GetComponent<UILabel>().text = "消耗体力" + ActiveSystem.Instance.GoldLevel_002.ToString();
        priceIco[2].gameObject.SetActive(true);
        priceIco[2].enabled = false;
        priceIco[2].transform.GetChild(0).GetComponent<UILabel>().text = "消耗体力" + ActiveSystem.Instance.GoldLevel_003.ToString();
        for (int i = 0; i < activeInfo.Info.Count; i++)
        {
            titles[i].text = activeInfo.Info[i].title;
            abounts[i].text = activeInfo.Info[i].abount;
            // These three assignments repeat on every pass and only ever touch rows 0–2.
            icos01[0].spriteName = "IapGold_smal";
            icos01[1].spriteName = "IapGold_Big";
            icos01[2].spriteName = "IapGold_tuHao";

            // Every row first gets the enter style. With no runs left today it switches to the
            // "tomorrow" style, and the cost tags for rows 1 and 2 are hidden (row 0's is not).
            ActiveSystem.Instance.SetBT_ActiveJinRu(bts[i]);
            timesReidue.text =  Global.Instance.GetColorValue("hu") + "今日剩余次数："  + Global.Instance.GetColorValue("lv") + ServerData.Instance.database.goldLevelTimes + Global.Instance.GetColorValue("hu") + " 次";
            if (ServerData.Instance.database.goldLevelTimes <= 0)
            {
                ActiveSystem.Instance.SetBT_ActiveMingRiJinXing(bts[i]);
                priceIco[1].gameObject.SetActive(false);
                priceIco[2].gameObject.SetActive(false);
            }
            UIEventListener.Get(bts[i]).onClick = BT_ViewCallback;
        }
        parentScroll.ResetPosition();

        // The lock checks run after the loop, so a locked row's unlock prompt replaces whatever
        // style the loop gave it.
        if (UserData.Instance.UnlockGongNeng(GongNengType.GoldLevel01) == false)
        {
            ActiveSystem.Instance.SetBT_ActivePrompt(bts[0], "解锁条件\n完成普通7关");
            priceIco[0].gameObject.SetActive(false);
        }
        if (UserData.Instance.UnlockGongNeng(GongNengType.GoldLevel02) == false)
        {
            ActiveSystem.Instance.SetBT_ActivePrompt(bts[1], "解锁条件\n完成普通15关");
            priceIco[1].gameObject.SetActive(false);
        }
        if (UserData.Instance.UnlockGongNeng(GongNengType.GoldLevel03) == false)
        {
            ActiveSystem.Instance.SetBT_ActivePrompt(bts[2], "解锁条件\n完成普通25关");
            priceIco[2].gameObject.SetActive(false);
        }
        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }
    /// <summary>
    /// BT_Cancel被点击要处理的事件
    /// </summary>
    void BT_ExitCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(this.gameObject);

        // Unlike the other activity panels, leaving opens the daily activity screen instead of the
        // activity center.
        UIMananger.Instance.InstantiateUI(GameUI.EveryDayActiveUI);
    }
    void BT_ViewCallback(GameObject p_bt)
    {
        // Level kind and game data are reset before the unlock and stamina checks, so this runs
        // even when the click is then rejected.
        God.Instance.levelDataM.curKind = LevelKind.goldLevel;
        GameingDataSystem.Instance.ResetData();
        int index = int.Parse(p_bt.transform.parent.name);
        int needNum = 0;
        // Example: row 1 gives levelId 2 and needNum GoldLevel_002. Any index above 2 leaves
        // needNum at 0 and levelId at its earlier value.
        switch (index)
        {
            case 0://普通金币副本
                if (!UserData.Instance.UnlockGongNeng(GongNengType.GoldLevel01, true))
                {
                    return;
                }
                levelId = 1;
                needNum = ActiveSystem.Instance.GoldLevel_001;
                break;
            case 1://中级金币副本
                if (!UserData.Instance.UnlockGongNeng(GongNengType.GoldLevel02, true))
                {
                    return;
                }
                levelId = 2;
                needNum = ActiveSystem.Instance.GoldLevel_002;
                break;
            case 2://高级金币副本
                if (!UserData.Instance.UnlockGongNeng(GongNengType.GoldLevel03, true))
                {
                    return;
                }
                levelId = 3;
                needNum = ActiveSystem.Instance.GoldLevel_003;
                break;
        }
        // Too little stamina opens the stamina purchase screen and stops before the animation.
        if (ServerData.Instance.database.lightingCount < needNum)
        {
            UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
            return;
        }
        _lightAni.PlayAnimation(p_bt.transform);
    }

    void OnLightAnimationCallback()
    {
        // The description comes from Info[levelId - 1], so levelId 1–3 maps to rows 0–2.
        ActiveSystem.Instance.setActiveDesc(activeInfo.Info[levelId - 1].title);
        // The server's reply comes back through FHTTPStartGoldLevel.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_StartGoldLevel(levelId), FHTTPStartGoldLevel);
    }

    void FHTTPStartGoldLevel(string p_text)
    {
        Debuger.Log("JinRuGuanQia>>" + p_text);
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(p_text);

        //进入关卡返回的状态
        if (requestUpGKStat == null)
        {
            // Built only once. Only codes "-3005" and "-3004" get a popup; other failure codes
            // show nothing.
            requestUpGKStat = new Dictionary<string, int>(2)
            	{
            		{"-3005", 0},
            		{"-3004", 1}
            	};
        }


        // "1000" means the server allowed entry. The panel is destroyed, the chosen tier is stored
        // in LevelData.goldLevelIndex, and a level loads.
        if (data["ret"].ToString() == "1000")
        {
            UIMananger.Instance.DestroyUI(this.gameObject);
            switch (levelId)
            {
                case 1:
                    m_TalkingData.Instance.TD_enterInstanceMission("金币副本", 1);
                    LevelData.goldLevelIndex = 1;
                    List<ChallengeMapInfo> mapInfo = God.Instance.challengeLevelM.GetChallengeMapInfoList(ChallengeLevelType.NormalLevel, Environment_Map.CaoDi).mapInfos;
                    // The integer Random.Range excludes its upper bound, so the index is valid if
                    // the grass-map list is not empty.
                    string mapIndex = mapInfo[UnityEngine.Random.Range(0, mapInfo.Count)].mapIndex;
                    Loading.Instance.Open(mapIndex);
                    break;
                case 2:
                    m_TalkingData.Instance.TD_enterInstanceMission("金币副本", 2);
                    LevelData.goldLevelIndex = 2;
                    mapInfo = God.Instance.challengeLevelM.GetChallengeMapInfoList(ChallengeLevelType.NormalLevel, Environment_Map.CaoDi).mapInfos;
                    mapIndex = mapInfo[UnityEngine.Random.Range(0, mapInfo.Count)].mapIndex;
                    Loading.Instance.Open(mapIndex);
                    break;
                case 3:
                    m_TalkingData.Instance.TD_enterInstanceMission("金币副本", 3);
                    LevelData.goldLevelIndex = 3;
                    mapInfo = God.Instance.challengeLevelM.GetChallengeMapInfoList(ChallengeLevelType.NormalLevel, Environment_Map.CaoDi).mapInfos;
                    mapIndex = mapInfo[UnityEngine.Random.Range(0, mapInfo.Count)].mapIndex;
                    Loading.Instance.Open(mapIndex);
                    break;
            }
            // Records the start under "Gold1", "Gold2" or "Gold3" from the stored tier.
            UMengData.Instance.StartLevel("Gold" + LevelData.goldLevelIndex);
        }

        #region 进入关卡的状态

        // This section also runs after a success, but "1000" is not in the map, so no popup
        // appears then.
        int stat = 0;
        if (requestUpGKStat.TryGetValue(data["ret"].ToString(), out stat))
        {
            switch (stat)
            {
                case 0:
                    PublicUIManager.Instance.LackOfGold.SetActive(true);
                    break;
                case 1:
                    PublicUIManager.Instance.LackOfDiamond.SetActive(true);
                    break;
            }
        }
        #endregion
    }
}
