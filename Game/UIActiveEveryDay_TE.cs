/*
 * Builds the daily activity list screen. Init copies the gold-level and TankBiXuSi entries from
 * ActiveSystem into curActive and filters some activity types out. It then clones one row prefab
 * per remaining entry into the scroll view's grid and caches each row's widgets in arrays indexed
 * like curActive. The TimeUpdate coroutine rewrites each row's time label once a second from an
 * estimated server clock, and row buttons open the matching activity screen by curActive index.
 * SetMaterialLevel and SetGoldLevel need Init to have stored the icon objects; the back and gift
 * buttons close the screen and show the level select view again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
/*================活动界面=================*/
public class UIActiveEveryDay_TE : MonoBehaviourBase
{
    private GameObject bt_back;
    private GameObject _btGetGift;
 

    private UIScrollView parentScroll;
    private UILabel[] titles;
    private UILabel[] abounts;
    private UILabel[] times;
    private UITexture[] icos;
    private GameObject[] news;
    private GameObject[] hots;
    private GameObject[] btViews;
    private GameObject[] hasGifts;
	
	/// <summary>
	/// Init sets this to the icon of the TankBiXuSi row, and SetMaterialLevel scrolls to that
	/// icon's parent row, so SetMaterialLevel must run after Init.
	/// </summary>
	public GameObject IcoMaterialLevel;
	public GameObject IcoGoldLevel;

    /// <summary>
    /// Activities shown on this screen, in row order; every per-row array above is indexed the same
    /// way.
    /// </summary>
    private List<ActiveSystem.ActiveItemInfo> curActive = new List<ActiveSystem.ActiveItemInfo>();
   

    #region custorm methods
    /// <summary>
    /// Springs the scroll panel to minus the row's local y, which brings that row to the panel's
    /// origin; 100 is the SpringPanel strength.
    /// </summary>
    public void SetMaterialLevel()
    {
        SpringPanel.Begin(parentScroll.gameObject, new Vector3(0, -IcoMaterialLevel.transform.parent.localPosition.y, 0), 100);
    }
    public void SetGoldLevel()
    {
        SpringPanel.Begin(parentScroll.gameObject, new Vector3(0, -IcoGoldLevel.transform.parent.localPosition.y, 0), 100);
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Must run once per instance, because it appends to curActive and adds rows to the grid
    /// without clearing either.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < ActiveSystem.Instance.mActives.Count; i++)
        {
            // Only these two types enter the list; the filters below act on whatever entries it
            // then holds.
            if (ActiveSystem.Instance.mActives[i].activeType == ActiveSystem.ActiveType.GoldLevel || ActiveSystem.Instance.mActives[i].activeType == ActiveSystem.ActiveType.TankBiXuSi)
            {
                curActive.Add(ActiveSystem.Instance.mActives[i]);
            }
        }

        for (int j = 0; j < curActive.Count; j++)
        {
            if (curActive[j].activeType == ActiveSystem.ActiveType.MingYunChouJiang)
            {
                // The deadline is the date part of the first login plus seven days, so a first
                // login on day D at 15:00 ends at midnight starting day D+7. The current time is
                // serverTime advanced by the seconds of real time since gameStartTime.
                DateTime fTime = ServerManager.GetServerDate(ServerManager.FirstLonginTime).Date;
                TimeSpan span = fTime.AddDays(7).Date - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime);
                if (span.TotalSeconds <= 0)
                {
                    curActive.RemoveAt(j);
                }
            }
            if (curActive[j].activeType == ActiveSystem.ActiveType.ShouChongSongLi)
            {
                // Removed once the HunDunZZ tank has a level above zero.
                if (God.Instance.tankM.GetTankInfo(TankKind.HunDunZZ).curLv > 0)
                {
                    curActive.RemoveAt(j);
                }
            }
            if (curActive[j].activeType == ActiveSystem.ActiveType.SevenDayLogin)
            {
                for (int k = 0; k < curActive[j].Info.Count; k++)
                {
                    for (int h = 0; h < ActiveSystem.Instance.mCompletes.Count; h++)
                    {
                        // Removed when a completion record for one of its items has index 7 and
                        // has been claimed.
                        if (curActive[j].Info[k].id == ActiveSystem.Instance.mCompletes[h].id && ActiveSystem.Instance.mCompletes[h].index == 7 && ActiveSystem.Instance.mCompletes[h].isGet)
                        {
                            curActive.RemoveAt(j);
                        }
                    }
                }
            }
            if (curActive[j].activeType == ActiveSystem.ActiveType.ShouChongFanZuan)
            {
                if (UserData.Instance.mShouChouData.count > 0)
                {
                    int day = ActiveSystem.Instance.ShouChongActive_Day();
                    DateTime fTime = ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime);
                    DateTime lTime = ServerManager.GetServerDate(UserData.Instance.mShouChouData.getDate);
                    // Both branches apply the same rule: the entry is removed when
                    // ShouChongActive_Day is not past the stored day.
                    if (fTime.Date != lTime.Date)
                    {
                        if (day <= UserData.Instance.mShouChouData.day) curActive.RemoveAt(j);
                    }
                    else
                    {
                        if (day <= UserData.Instance.mShouChouData.day) curActive.RemoveAt(j);
                    }
                }

            }
        }

        bt_back = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        _btGetGift = transform.FindChild("Container_down").FindChild("Image Button_getGift").gameObject;
        // The gift button shows only for players with VIP level 0 or below, and only while
        // GiftManager.VipSwitch is on.
        _btGetGift.SetActive((UserData.Instance.mVIPInfo.vipLv <= 0) && GiftManager.VipSwitch);

        parentScroll = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        titles = new UILabel[this.curActive.Count];
        abounts = new UILabel[titles.Length];
        times = new UILabel[titles.Length];
        icos = new UITexture[titles.Length];
        news = new GameObject[titles.Length];
        hots = new GameObject[titles.Length];
        hasGifts = new GameObject[titles.Length];
        btViews = new GameObject[titles.Length];

        // The grid is expected to start empty, since the loop below walks every grid child and
        // writes into arrays sized to curActive.Count.
        for (int i = 0; i < this.curActive.Count; i++)
        {
            NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, Resources.Load("GUI/ActiveUI/ItemPrefabOfActive") as GameObject);
        }
        Transform t_grid = parentScroll.transform.GetChild(0);
        for (int i = 0; i < t_grid.childCount; i++)
        {
            // Children are named in reverse, and slot i reads the child at childCount-1-i, which
            // is the one named i. With three rows, child 0 is named "2" and slot 0 uses child 2,
            // named "0".
            t_grid.GetChild(i).name = (t_grid.childCount - 1 - i).ToString();
            titles[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("title").GetComponent<UILabel>();
            abounts[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("content").GetComponent<UILabel>();
            times[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("time").GetComponent<UILabel>();
            icos[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("ico").GetComponent<UITexture>();
            news[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("new").gameObject;
            hots[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("hot").gameObject;
            hasGifts[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("tanHao").gameObject;
            btViews[i] = t_grid.GetChild(t_grid.childCount - 1 - i).FindChild("btView").gameObject;

		
			// Records the icons that SetGoldLevel and SetMaterialLevel scroll to.
			if(curActive[i].activeType == ActiveSystem.ActiveType.GoldLevel){
				IcoGoldLevel = icos[i].gameObject;
			}
			if(curActive[i].activeType == ActiveSystem.ActiveType.TankBiXuSi){
				IcoMaterialLevel = icos[i].gameObject;
			}
        }
        for (int i = 0; i < curActive.Count; i++)
        {
            titles[i].text = curActive[i].title;
            abounts[i].text = curActive[i].abount;
            StartCoroutine(LoadLocalImage(curActive[i].path_Ico, icos[i]));
            icos[i].MakePixelPerfect();
            // All badges start hidden; each is turned on only by its own condition below.
            news[i].SetActive(false); hots[i].SetActive(false); hasGifts[i].SetActive(false);
            if (ActiveSystem.Instance.HasGift(curActive[i].activeType))
            {
                hasGifts[i].SetActive(true);
            }
            if (curActive[i].isNew)
            {
                news[i].SetActive(true);
            }
            if (curActive[i].isHot)
            {
                hots[i].SetActive(true);
            }
            // Copies the row name, which is its curActive index, onto the button; BT_ViewCallback
            // parses it back into an index.
            btViews[i].name = btViews[i].transform.parent.name;
            UIEventListener.Get(btViews[i]).onClick = BT_ViewCallback;
        }
        parentScroll.ResetPosition();
        parentScroll.transform.GetChild(0).GetComponent<UIGrid>().Reposition();
        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
        UIEventListener.Get(_btGetGift).onClick = BtGetGiftCallback;
        // Started by name, so StopCoroutine("TimeUpdate") can stop it.
        StartCoroutine("TimeUpdate");

        ActiveSystem.Instance.GetActiveComplete();//获取活动完成信息
    }

    /// <summary>
    /// Loops until stopped or destroyed, rewriting every row's time label each second; times.Length
    /// equals curActive.Count.
    /// </summary>
    IEnumerator TimeUpdate()
    {
        while (true)
        {
            for (int i = 0; i < times.Length; i++)
            {
                if (curActive[i].activeType == ActiveSystem.ActiveType.GoldLevel)//金币副本
                {
                    // These two rows show a count in place of a countdown.
                    times[i].text = "今日剩余 " + ServerData.Instance.database.goldLevelTimes + " 次";
                }
                else if (curActive[i].activeType == ActiveSystem.ActiveType.TankBiXuSi)//重装副本
                {
                    times[i].text = "今日剩余 " + ActiveSystem.Instance.JingJi_TimeUsed + " 次";
                }
                else if (curActive[i].activeType == ActiveSystem.ActiveType.MingYunChouJiang)//抽奖
                {
                    DateTime fTime = ServerManager.GetServerDate(ServerManager.FirstLonginTime).Date;
                    // Uses the same seven-day deadline as the filter in Init.
                    TimeSpan span = fTime.AddDays(7).Date - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime);
                    // After the deadline the label shows the end text and the view button is
                    // hidden. Before it, the label shows days and hh:mm:ss, so 1 day 2 h 3 min 4 s
                    // reads "01天 02:03:04".
                    if (span.TotalSeconds <= 0)
                    {
                        times[i].text = "活动结束";
                        btViews[i].gameObject.SetActive(false);
                    }
                    else
                        times[i].text = "剩余时间：" + span.Days.ToString("00") + "天 " + span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
                }
                else
                {
                    // Every other row counts down to its own endTime, using the same estimated
                    // server clock.
                    TimeSpan t_span = ServerManager.GetServerDate(curActive[i].endTime) - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime);
                    if (t_span.TotalSeconds <= 0)
                    {
                        times[i].text = "活动结束";
                        btViews[i].gameObject.SetActive(false);
                    }
                    else
                        times[i].text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// The button name is the curActive index set in Init. Only TankBiXuSi and GoldLevel switch
    /// screens, and each destroys this screen before creating the next.
    /// </summary>
    void BT_ViewCallback(GameObject p_bt)
    {
        switch (curActive[int.Parse(p_bt.name)].activeType)
        {
            case ActiveSystem.ActiveType.TankBiXuSi:
                UIMananger.Instance.DestroyUI(this.gameObject);
                UIMananger.Instance.InstantiateUI(GameUI.ActiveTankBiXuSi);
                break;
            case ActiveSystem.ActiveType.GoldLevel:
                UIMananger.Instance.DestroyUI(this.gameObject);
                UIMananger.Instance.InstantiateUI(GameUI.ActiveGoldLevel);
                break;
        }
    }

    #region HTTPCallBack
    /// <summary>
    /// Acts only when ret is "1000": it records the entry, closes this screen, stores the remaining
    /// times from data.times, resets level and gameplay state, then loads the arena given by
    /// data.arenaIndex. Any other ret does nothing.
    /// </summary>
    void FHTTPStartGoldLevel(string p_text)
    {
        Debuger.Log("FHTTPStartGoldLevel<<" + p_text);
        JsonData t_date = LitJson.JsonMapper.ToObject(p_text);
        print(t_date["ret"].ToString());
        if (t_date["ret"].ToString() == "1000")
        {
            m_TalkingData.Instance.TD_enterInstanceMission("金币副本", 0);
            UIMananger.Instance.DestroyUI(this.gameObject);
            ServerData.Instance.SetGoldLevelTimes((int)t_date["data"]["times"]);
            int arenaIndex = (int)t_date["data"]["arenaIndex"];
            LevelData.ResetDeCodeData();
            LevelData.BossCount_Die = 0;
            LevelData.ClearTaskRecord();
            GameingDataSystem.Instance.ResetData();
            Loading.Instance.Open(arenaIndex.ToString());
            ActiveSystem.Instance.isGoldLevel = true;
        }
    }
    #endregion

    /// <summary>
    /// The level kind falls back to puTongLevel unless it is jingYingLevel or diYuLevel; then the
    /// screen closes and the level select view is shown again.
    /// </summary>
    void BT_ExitCallback(GameObject p_bt)
    {
        if (God.Instance.levelDataM.curKind != LevelKind.jingYingLevel && God.Instance.levelDataM.curKind != LevelKind.diYuLevel)
        {
            God.Instance.levelDataM.curKind = LevelKind.puTongLevel;
        }
        UIMananger.Instance.DestroyUI(this.gameObject);
        MenuSceneUIManager.Instance.levelSelectGUI.SetActive(true);
    }

    /// <summary>
    /// Leaves through the same exit path, then opens the "gift_1" purchase gift.
    /// </summary>
    void BtGetGiftCallback(GameObject p_bt)
    {
        BT_ExitCallback(p_bt);
        UIIAPGift.Create("gift_1");
    }

    #endregion
}
