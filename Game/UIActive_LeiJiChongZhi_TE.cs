/*
 * Shows the LeiJiChongZhi activity as a scrolling list with one row per entry of activeInfo.Info.
 * Each row shows the entry's first award icon and count, a progress label and bar, and a claim
 * button. Awake builds and fills every row once, taking progress from
 * ActiveSystem.Instance.mCompletes records whose id matches the entry. OnEnable, which Unity runs
 * after Awake, starts a countdown to activeInfo.endTime that refreshes once a second. A row button
 * click turns the row's name back into an Info index to request that gift, and the back button
 * replaces this screen with the activity center.
 */
using UnityEngine;
using System.Collections;
using System;
using TimeSpan = System.TimeSpan; 
using DateTime = System.DateTime;
public class UIActive_LeiJiChongZhi_TE : MonoBehaviourBase {
    GameObject bt_back;
    UIScrollView parentScroll;
    /// <summary>
    /// Parallel arrays indexed by row: entry i of each belongs to the row built for
    /// activeInfo.Info[i].
    /// </summary>
    UILabel[] titles;
    UILabel[] rewardCounts;
    UILabel[] jinDus;
    UISprite[] icos;
    UISprite[] bars;
    GameObject[] bts;
    UILabel time;

    UITexture banner;
    ActiveSystem.ActiveItemInfo activeInfo;
    
    // Use this for initialization
    void Awake () {
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.LeiJiChongZhi);
        banner = transform.FindChild("Banner").GetComponent<UITexture>();
        bt_back = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        time = transform.FindChild("time").GetComponent<UILabel>();
        parentScroll = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        titles = new UILabel[activeInfo.Info.Count];
        rewardCounts = new UILabel[titles.Length];
        jinDus = new UILabel[titles.Length];
        icos = new UISprite[titles.Length];
        bars = new UISprite[titles.Length];
        bts = new GameObject[titles.Length];
        // One row prefab is added per Info entry under the scroll view's first child, which acts
        // as the row container.
        for (int i = 0; i < activeInfo.Info.Count; i++) NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_A"));
        Transform _trans = parentScroll.transform.GetChild(0);
        // This loop walks every child of the container, so the container must start empty; any
        // earlier child would shift rows against Info and run past the array bounds.
        for (int i = 0; i < _trans.childCount; i++) {
            // The row's name is its index; BT_ViewCallback parses it back to find which Info entry
            // to claim.
            _trans.GetChild(i).name = i.ToString();
            titles[i] = _trans.GetChild(i).FindChild("title").GetComponent<UILabel>();
            rewardCounts[i] = _trans.GetChild(i).FindChild("count").GetComponent<UILabel>();
            jinDus[i] = _trans.GetChild(i).FindChild("content").GetComponent<UILabel>();
            icos[i] = _trans.GetChild(i).FindChild("ico").GetComponent<UISprite>();
            bars[i] = _trans.GetChild(i).FindChild("bar").GetComponent<UISprite>();
            bts[i] = _trans.GetChild(i).FindChild("btView").gameObject;
        }

        StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));

        for (int i = 0; i < activeInfo.Info.Count; i++) {
            titles[i].text = activeInfo.Info[i].abount;
            string wareHouseId = activeInfo.Info[i].award[0]["attachType"].ToString();
            icos[i].spriteName = ServerData.Instance.GetItemIconName(wareHouseId);
            rewardCounts[i].text = "x" + activeInfo.Info[i].award[0]["attachCount"].ToString();
            if (ServerData.Instance.IsWareHouseId(wareHouseId)) {
                UISpritePromptInfo.Get(icos[i].gameObject).SetInfo(wareHouseId, 0);
            }

            UIEventListener.Get(bts[i]).onClick = BT_ViewCallback;
            // Each row starts at zero progress against the entry's targetCount, in the
            // SetBT_ActiveJinXingZhong button state; a matching mCompletes record below overrides
            // both.
            jinDus[i].text = "（0/" + activeInfo.Info[i].targetCount + "）";
            bars[i].fillAmount = 0;
            ActiveSystem.Instance.SetBT_ActiveJinXingZhong(bts[i]);
            for (int j = 0; j < ActiveSystem.Instance.mCompletes.Count; j++) {
                if (activeInfo.Info[i].id == ActiveSystem.Instance.mCompletes[j].id) {
                    jinDus[i].text = "（" + ActiveSystem.Instance.mCompletes[j].curTimes + "/" + ActiveSystem.Instance.mCompletes[j].targetTime + "）";
                    // The bar is curTimes/targetTime as a float, e.g. 3 of 5 gives a fill of 0.6
                    // and the label (3/5).
                    bars[i].fillAmount = ActiveSystem.Instance.mCompletes[j].curTimes * 1f / ActiveSystem.Instance.mCompletes[j].targetTime;
                    // The button changes only once the target is reached: SetBT_ActiveYiLingQu if
                    // isGet is set, otherwise SetBT_ActiveYiWanCheng.
                    if (ActiveSystem.Instance.mCompletes[j].curTimes >= ActiveSystem.Instance.mCompletes[j].targetTime) {
                        if (ActiveSystem.Instance.mCompletes[j].isGet) {
                            ActiveSystem.Instance.SetBT_ActiveYiLingQu(bts[i]);
                        } else {
                            ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[i]);
                        }
                    }
                }
            }
        }
        parentScroll.ResetPosition();
        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }

    void OnEnable() {
        // Started by name; Unity stops it when the object is disabled, so each enable starts one
        // fresh loop.
        StartCoroutine("TimeUpdate");
    }

    IEnumerator TimeUpdate() {
        while (true) {
            TimeSpan t_span = ServerManager.GetServerDate(activeInfo.endTime) - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime);
            // The seconds since serverTime was read are taken off, so the countdown follows the
            // server clock.
            TimeSpan chazhi = new TimeSpan(0, 0, 0, (int)(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime));
            t_span = t_span.Subtract(chazhi);

            // Example: with 2 days 3 hours between endTime and serverTime and 3600.7 s elapsed,
            // 3600 s are taken off and the label ends in 02天 02:00:00.
            time.text = "距离活动结束还有：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
            yield return new WaitForSeconds(1);
        }
    }

    void BT_ExitCallback(GameObject p_bt) {
        // The activity center is rebuilt and initialised with IsGiftActive for this activity's
        // typeID.
        UIMananger.Instance.DestroyUI(gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(ActiveSystem.Instance.IsGiftActive(activeInfo.typeID));
    }

    void BT_ViewCallback(GameObject p_bt) {
        // The button is put in the SetBT_ActiveYiLingQu state before the request; a row named "2"
        // claims Info[2].
        ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
        ActiveSystem.Instance.GetActiveGift(
            activeInfo.Info[int.Parse(p_bt.transform.parent.name)],
            ActiveSystem.ActiveType.LeiJiChongZhi
            );

    }

}
