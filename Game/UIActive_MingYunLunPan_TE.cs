/*
 * Shows the MingYunChouJiang activity as a scroll list with one row per activeInfo.Info entry,
 * each with a title, a text line, four award icons with counts and a claim button. Awake builds
 * and fills the rows once. Whether each row's button shows depends on the login count and last
 * claim date in ServerData.Instance.database.registLogin, and completion records in
 * ActiveSystem.Instance.mCompletes then adjust its state. OnEnable starts a per-second countdown
 * to midnight seven days after the first login date. A row button click turns the row name into an
 * Info index to claim that gift, and the back button returns to the activity center.
 */
using UnityEngine;
using System.Collections;
using System;
using TimeSpan = System.TimeSpan; 
using DateTime = System.DateTime;
public class UIActive_MingYunLunPan_TE : MonoBehaviourBase {
    GameObject bt_back;
    UIScrollView parentScroll;
    UILabel[] titles;
    /// <summary>
    /// Holds each row's "content" label, filled from the entry's abount text.
    /// </summary>
    UILabel[] abounts;
    /// <summary>
    /// icos01..04 and rewardCounts01..04 are the four award slots of each row; index i is the row
    /// for activeInfo.Info[i].
    /// </summary>
    UISprite[] icos01;
    UISprite[] icos02;
    UISprite[] icos03;
    UISprite[] icos04;
    UILabel[] rewardCounts01;
    UILabel[] rewardCounts02;
    UILabel[] rewardCounts03;
    UILabel[] rewardCounts04;
    GameObject[] bts;
    UILabel time;

    UITexture banner;
    ActiveSystem.ActiveItemInfo activeInfo;

    // Use this for initialization
    void Awake () {
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.MingYunChouJiang);
        bt_back = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        banner = transform.FindChild("Banner").GetComponent<UITexture>();
        time = transform.FindChild("time").GetComponent<UILabel>();
        parentScroll = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        titles = new UILabel[activeInfo.Info.Count];
        abounts = new UILabel[titles.Length];
        rewardCounts01 = new UILabel[titles.Length];
        rewardCounts02 = new UILabel[titles.Length];
        rewardCounts03 = new UILabel[titles.Length];
        rewardCounts04 = new UILabel[titles.Length];
        icos01 = new UISprite[titles.Length];
        icos02 = new UISprite[titles.Length];
        icos03 = new UISprite[titles.Length];
        icos04 = new UISprite[titles.Length];
        bts = new GameObject[titles.Length];
        // Rows use the ItemPrefabOfActive_E prefab, one per Info entry, placed under the scroll
        // view's first child.
        for (int i = 0; i < activeInfo.Info.Count; i++) NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_E"));
        Transform _trans = parentScroll.transform.GetChild(0);
        // All children of the container are read as rows, so it must start empty or the arrays
        // would overflow.
        for (int i = 0; i < _trans.childCount; i++) {
            // The index given as the row's name is what BT_ViewCallback parses to pick the Info
            // entry.
            _trans.GetChild(i).name = i.ToString();
            titles[i] = _trans.GetChild(i).FindChild("title").GetComponent<UILabel>();
            abounts[i] = _trans.GetChild(i).FindChild("content").GetComponent<UILabel>();
            rewardCounts01[i] = _trans.GetChild(i).FindChild("count01").GetComponent<UILabel>();
            rewardCounts02[i] = _trans.GetChild(i).FindChild("count02").GetComponent<UILabel>();
            rewardCounts03[i] = _trans.GetChild(i).FindChild("count03").GetComponent<UILabel>();
            rewardCounts04[i] = _trans.GetChild(i).FindChild("count04").GetComponent<UILabel>();
            icos01[i] = _trans.GetChild(i).FindChild("ico01").GetComponent<UISprite>();
            icos02[i] = _trans.GetChild(i).FindChild("ico02").GetComponent<UISprite>();
            icos03[i] = _trans.GetChild(i).FindChild("ico03").GetComponent<UISprite>();
            icos04[i] = _trans.GetChild(i).FindChild("ico04").GetComponent<UISprite>();
            bts[i] = _trans.GetChild(i).FindChild("btView").gameObject;
        }
        StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));
        for (int i = 0; i < activeInfo.Info.Count; i++) {
            titles[i].text = activeInfo.Info[i].title;
            abounts[i].text = activeInfo.Info[i].abount;
            // Each entry needs at least four awards; slot n shows award[n-1]'s icon, with tooltip
            // info only when IsWareHouseId accepts its attachType.
            string wareHouseId = activeInfo.Info[i].award[0]["attachType"].ToString();
            icos01[i].spriteName = ServerData.Instance.GetItemIconName(wareHouseId);
            if (ServerData.Instance.IsWareHouseId(wareHouseId)) {
                UISpritePromptInfo.Get(icos01[i].gameObject).SetInfo(wareHouseId, 0);
            }
            wareHouseId = activeInfo.Info[i].award[1]["attachType"].ToString();
            icos02[i].spriteName = ServerData.Instance.GetItemIconName(wareHouseId);
            if (ServerData.Instance.IsWareHouseId(wareHouseId)) {
                UISpritePromptInfo.Get(icos02[i].gameObject).SetInfo(wareHouseId, 0);
            }
            wareHouseId = activeInfo.Info[i].award[2]["attachType"].ToString();
            icos03[i].spriteName = ServerData.Instance.GetItemIconName(wareHouseId);
            if (ServerData.Instance.IsWareHouseId(wareHouseId)) {
                UISpritePromptInfo.Get(icos03[i].gameObject).SetInfo(wareHouseId, 0);
            }
            wareHouseId = activeInfo.Info[i].award[3]["attachType"].ToString();
            icos04[i].spriteName = ServerData.Instance.GetItemIconName(wareHouseId);
            if (ServerData.Instance.IsWareHouseId(wareHouseId)) {
                UISpritePromptInfo.Get(icos04[i].gameObject).SetInfo(wareHouseId, 0);
            }
            // Counts are shown as x followed by attachCount for each of the four awards.
            rewardCounts01[i].text = "x" + activeInfo.Info[i].award[0]["attachCount"].ToString();
            rewardCounts02[i].text = "x" + activeInfo.Info[i].award[1]["attachCount"].ToString();
            rewardCounts03[i].text = "x" + activeInfo.Info[i].award[2]["attachCount"].ToString();
            rewardCounts04[i].text = "x" + activeInfo.Info[i].award[3]["attachCount"].ToString();

            UIEventListener.Get(bts[i]).onClick = BT_ViewCallback;

            // Both times go through GetServerDate so that only their calendar dates are compared
            // below.
            DateTime curServerTime = ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime);
            DateTime cur = ServerManager.GetServerDate((long)ServerData.Instance.database.registLogin["getDate"]);
            // Example with times = 2: on a new day rows 0 to 2 are shown in the
            // SetBT_ActiveJinXingZhong state and row 3 onward is hidden; on the same day rows 0
            // and 1 keep their current button, and row 2 onward is hidden.
            if ((int)ServerData.Instance.database.registLogin["times"] >= i && curServerTime.Date != cur.Date)
            {
                bts[i].SetActive(true);
                ActiveSystem.Instance.SetBT_ActiveJinXingZhong(bts[i]);
            }
            else if ((int)ServerData.Instance.database.registLogin["times"] > i && curServerTime.Date == cur.Date) { }
            else { bts[i].SetActive(false); }
            // A completion record only changes the button once curTimes reaches targetTime:
            // SetBT_ActiveYiLingQu if isGet is set, otherwise SetBT_ActiveYiWanCheng.
            for (int j = 0; j < ActiveSystem.Instance.mCompletes.Count; j++) {
                if (activeInfo.Info[i].id == ActiveSystem.Instance.mCompletes[j].id && ActiveSystem.Instance.mCompletes[j].curTimes >= ActiveSystem.Instance.mCompletes[j].targetTime) {
                    if (ActiveSystem.Instance.mCompletes[j].isGet) {
                        ActiveSystem.Instance.SetBT_ActiveYiLingQu(bts[i]);
                    } else {
                        ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[i]);
                    }
                }
            }
        }
        parentScroll.ResetPosition();
        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }

    void OnEnable() {
        StartCoroutine("TimeUpdate");
    }

    IEnumerator TimeUpdate() {
        while (true)
        {
            // The deadline is the first login's calendar date plus 7 days, i.e. midnight, whatever
            // time of day the first login happened.
            DateTime _lastTime = ServerManager.GetServerDate(ServerManager.FirstLonginTime_Zone).Date;
            // Current server time is serverTime plus the real seconds since gameStartTime,
            // fractions included.
            TimeSpan t_span = _lastTime.AddDays(7).Date - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime);

            // Example: first login on day D at 15:30 and now day D+6 at 22:00 shows 00天 02:00:00.
            time.text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
            yield return new WaitForSeconds(1);
        }
    }

    void BT_ViewCallback(GameObject p_bt) {
        // The button is set to the SetBT_ActiveYiLingQu state before the gift for the parsed row
        // index is requested.
        ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
        ActiveSystem.Instance.GetActiveGift(
            activeInfo.Info[int.Parse(p_bt.transform.parent.name)],
            ActiveSystem.ActiveType.MingYunChouJiang
            );

    }
    void BT_ExitCallback(GameObject p_bt) {
        // This screen is destroyed and a new activity center is initialised with IsGiftActive for
        // typeID.
        UIMananger.Instance.DestroyUI(gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(ActiveSystem.Instance.IsGiftActive(activeInfo.typeID));
    }
}
