/*
 * Shows the ShareGift activity as a scroll list whose rows show activeInfo.Info in reverse order,
 * below an extra first row. Each row holds a title, the first award's icon and count, a progress
 * label, a fill bar and a claim button. Awake builds the rows, fills them from the Info entries
 * and matching ActiveSystem.Instance.mCompletes records, and schedules Refresh to lay the grid
 * out. OnEnable starts a per-second countdown to activeInfo.endTime that switches to an ended text
 * once time runs out. A row button click marks the row's record as claimed, destroys this screen
 * and requests the gift.
 */
using UnityEngine;
using System.Collections;
using System;
using TimeSpan = System.TimeSpan; 
using DateTime = System.DateTime;
public class UIActive_Share_TE : MonoBehaviourBase {
    GameObject bt_back;
    UIScrollView parentScroll;
    UILabel[] titles;
    UILabel[] rewardCounts;
    UILabel[] jinDus;
    UISprite[] icos;
    UISprite[] bars;
    GameObject[] bts;
    UILabel time;

    UITexture banner;
    /// <summary>
    /// Holds the last record found that is complete but not yet claimed; the click handler sets it to
    /// the clicked row's record and marks it as claimed.
    /// </summary>
    public ActiveSystem.ActiveComplete curComplete;
    ActiveSystem.ActiveItemInfo activeInfo;

    // Use this for initialization
    void Awake () {
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShareGift);
        bt_back = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        time = transform.FindChild("time").GetComponent<UILabel>();
        parentScroll = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        // _count is the number of Info entries; the arrays below hold one slot per entry, not per
        // child.
        int _count = activeInfo.Info.Count;
        titles = new UILabel[_count];
        rewardCounts = new UILabel[titles.Length];
        jinDus = new UILabel[titles.Length];
        icos = new UISprite[titles.Length];
        bars = new UISprite[titles.Length];
        bts = new GameObject[titles.Length];
        // Starting at -1 adds _count + 1 rows: child 0 is the extra first row and children 1 to
        // _count are the entry rows.
        for (int i = -1; i < _count; i++) NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_A"));
        Transform _trans = parentScroll.transform.GetChild(0);
        // Child i fills array slot i - 1; the name set here is replaced later from the title's
        // parent.
        for (int i = 1; i < _trans.childCount; i++) {
            _trans.GetChild(i).name = (_trans.childCount - i).ToString();
            titles[i - 1] = _trans.GetChild(i).FindChild("title").GetComponent<UILabel>();
            rewardCounts[i - 1] = _trans.GetChild(i).FindChild("count").GetComponent<UILabel>();
            jinDus[i - 1] = _trans.GetChild(i).FindChild("content").GetComponent<UILabel>();
            icos[i - 1] = _trans.GetChild(i).FindChild("ico").GetComponent<UISprite>();
            bars[i - 1] = _trans.GetChild(i).FindChild("bar").GetComponent<UISprite>();
            bts[i - 1] = _trans.GetChild(i).FindChild("btView").gameObject;
        }
        banner = transform.FindChild("Banner").GetComponent<UITexture>();
        StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));

        // Child 0 is hidden when _count reaches the Info count; otherwise it is shown as a
        // placeholder with a question-mark icon and no bar or button.
        if (_count >= activeInfo.Info.Count) {
            _trans.GetChild(0).gameObject.SetActive(false);
        } else {
            _trans.GetChild(0).FindChild("title").GetComponent<UILabel>().text = "神秘奖励，完成下面的任务后开启！";
            _trans.GetChild(0).FindChild("ico").GetComponent<UISprite>().spriteName = "wenhao";
            _trans.GetChild(0).FindChild("content").GetComponent<UILabel>().text = string.Empty;
            _trans.GetChild(0).FindChild("bar").GetComponent<UISprite>().gameObject.SetActive(false);
            _trans.GetChild(0).FindChild("btView").gameObject.SetActive(false);
        }
        for (int i = 0; i < _count; i++) {
            // Rows run in reverse: with _count = 3, slot 0 shows Info[2] and its row is named "2",
            // so a click on it claims Info[2].
            titles[i].transform.parent.name = (_count - 1 - i).ToString();
            titles[i].text = activeInfo.Info[_count - 1 - i].abount;
            string wareHouseId = activeInfo.Info[_count - 1 - i].award[0]["attachType"].ToString();
            icos[i].spriteName = ServerData.Instance.GetItemIconName(wareHouseId);
            rewardCounts[i].text = activeInfo.Info[_count - 1 - i].award[0]["attachCount"].ToString();
            if (ServerData.Instance.IsWareHouseId(wareHouseId)) {
                UISpritePromptInfo.Get(icos[i].gameObject).SetInfo(wareHouseId, 0);
            }
            ActiveSystem.Instance.SetBT_ActiveJinXingZhong(bts[i]);
            // Level tasks show their progress as out of 1, whatever targetCount is.
            if (activeInfo.Info[_count - 1 - i].isLevelTask) {
                jinDus[i].text = "（0/1）";
            } else {
                jinDus[i].text = "（0/" + activeInfo.Info[_count - 1 - i].targetCount + "）";
            }
            bars[i].fillAmount = 0;
            UIEventListener.Get(bts[i]).onClick = BT_ViewCallback;
            for (int j = 0; j < ActiveSystem.Instance.mCompletes.Count; j++) {
                if (activeInfo.Info[_count - 1 - i].id == ActiveSystem.Instance.mCompletes[j].id) {
                    if (activeInfo.Info[_count - 1 - i].isLevelTask) {
                        // A level task's label is capped at 1 by Mathf.Min, while the bar below
                        // still uses curTimes/targetTime, e.g. 5 of 5 shows (1/1) and a full bar.
                        jinDus[i].text = "（" + Mathf.Min(1, ActiveSystem.Instance.mCompletes[j].curTimes) + "/1）";
                    } else {
                        jinDus[i].text = "（" + ActiveSystem.Instance.mCompletes[j].curTimes + "/" + ActiveSystem.Instance.mCompletes[j].targetTime + "）";
                    }
                    bars[i].fillAmount = ActiveSystem.Instance.mCompletes[j].curTimes * 1f / ActiveSystem.Instance.mCompletes[j].targetTime;
                    if (ActiveSystem.Instance.mCompletes[j].curTimes >= ActiveSystem.Instance.mCompletes[j].targetTime) {
                        if (ActiveSystem.Instance.mCompletes[j].isGet) {
                            ActiveSystem.Instance.SetBT_ActiveYiLingQu(bts[i]);
                        } else {
                            // This keeps the last record found that has reached its target but has
                            // not been claimed.
                            this.curComplete = ActiveSystem.Instance.mCompletes[j];
                            ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[i]);
                        }
                    }
                }
            }
            // Refresh runs 0.1 s later, once the rows are in place, to reposition the grid and
            // reset the scroll.
            Invoke("Refresh", 0.1f);
        }
        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }
    void Refresh() {
        // The container's UIGrid lays the rows out again before the scroll position is reset.
        parentScroll.transform.GetChild(0).GetComponent<UIGrid>().Reposition();
        parentScroll.ResetPosition();
    }
    void OnEnable() {
        StartCoroutine("TimeUpdate");
    }
    IEnumerator TimeUpdate() {
        while (true) {
            // Current server time is serverTime plus the real seconds since gameStartTime,
            // fractions included.
            TimeSpan t_span = ServerManager.GetServerDate(activeInfo.endTime) - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime);
            // Zero or negative time left shows the ended text instead of a countdown.
            if (t_span.TotalSeconds <= 0) {
                time.text = "活动结束";
            } else {
                time.text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
            }
            yield return new WaitForSeconds(1);
        }
    }

    void BT_ViewCallback(GameObject p_bt) {
        ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
        // The parent's name is the Info index set in Awake, e.g. "2" selects Info[2].
        int _idx = int.Parse(p_bt.transform.parent.name);
        curComplete = null;
        // If several records share the id, the last one wins.
        for (int j = 0; j < ActiveSystem.Instance.mCompletes.Count; j++) {
            if (activeInfo.Info[_idx].id == ActiveSystem.Instance.mCompletes[j].id) curComplete = ActiveSystem.Instance.mCompletes[j];
        }
        // curComplete is the clicked row's record; without one it stays null and this line
        // throws.
        curComplete.isGet = true;
        // The screen is destroyed before the gift request; the claim uses the ShareGift type.
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so this request still runs and uses this
        // component's activeInfo.
        ActiveSystem.Instance.GetActiveGift(activeInfo.Info[_idx], ActiveSystem.ActiveType.ShareGift);
    }
    void BT_ExitCallback(GameObject p_bt) {
        // This screen is destroyed and the activity center is rebuilt and initialised with
        // IsGiftActive for typeID.
        UIMananger.Instance.DestroyUI(gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(ActiveSystem.Instance.IsGiftActive(activeInfo.typeID));
    }

}
