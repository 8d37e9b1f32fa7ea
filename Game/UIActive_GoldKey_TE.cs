/*
 * 功能：黄金钥匙  UI 
 * 创建日期 2015-01-28
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

using static ActiveSystem;
/// <summary>
/// 黄金钥匙
/// </summary>
public  class UIActive_GoldKey_TE:MonoBehaviourBase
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
    /// <summary>
    /// The third and fourth award counts of each row; every per-row array is sized to
    /// activeInfo.Info.Count in Awake.
    /// </summary>
    private UILabel[] rewardCounts03;
    private UILabel[] rewardCounts04;
    //总奖励图标
    private UISprite[] icos01;
    private UISprite[] icos02;
    private UISprite[] icos03;
    private UISprite[] icos04;
    //领取按钮
    private GameObject[] bts;
    //时间
    private UILabel time;
    //banner
    private UITexture banner;

    /// <summary>
    /// Fetched for the GoldKey activity. Awake and BT_ViewCallback index its Info list by row
    /// number.
    /// </summary>
    private ActiveItemInfo activeInfo;

    /// <summary>
    /// One prefab row is added per Info entry, and each row is named by its index so a button click
    /// can recover the row. Every button starts hidden in the in-progress style. Progress from
    /// mCompletes then reveals rows: a reached target shows that row and the next one, so rows
    /// unlock in order.
    /// </summary>
    private void Awake()
    {
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.GoldKey);

        banner = this.transform.FindChild("Banner").GetComponent<UITexture>();
        bt_back = this.transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        time = this.transform.FindChild("time").GetComponent<UILabel>();
        parentScroll = this.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        // Every per-row array shares this length, which the row-filling loop relies on.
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
        for (int i = 0; i < activeInfo.Info.Count; i++)
        {
            // Rows go under the scroll view's first child, which is the container later read back
            // as parent.
            GameObject item = NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, (GameObject)Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_E"));
        }
        Transform parent = parentScroll.transform.GetChild(0);
        // The loop runs over childCount rather than Info.Count, so the container must start empty
        // or the arrays would overflow.
        for (int i = 0; i < parent.childCount; i++)
        {
            // BT_ViewCallback reads this name back with int.Parse to find the Info entry.
            parent.GetChild(i).name = i.ToString();
            titles[i] = parent.GetChild(i).FindChild("title").GetComponent<UILabel>();
            abounts[i] = parent.GetChild(i).FindChild("content").GetComponent<UILabel>();
            rewardCounts01[i] = parent.GetChild(i).FindChild("count01").GetComponent<UILabel>();
            rewardCounts02[i] = parent.GetChild(i).FindChild("count02").GetComponent<UILabel>();
            rewardCounts03[i] = parent.GetChild(i).FindChild("count03").GetComponent<UILabel>();
            rewardCounts04[i] = parent.GetChild(i).FindChild("count04").GetComponent<UILabel>();
            icos01[i] = parent.GetChild(i).FindChild("ico01").GetComponent<UISprite>();
            icos02[i] = parent.GetChild(i).FindChild("ico02").GetComponent<UISprite>();
            icos03[i] = parent.GetChild(i).FindChild("ico03").GetComponent<UISprite>();
            icos04[i] = parent.GetChild(i).FindChild("ico04").GetComponent<UISprite>();
            bts[i] = parent.GetChild(i).FindChild("btView").gameObject;
            ActiveSystem.Instance.SetBT_ActiveJinXingZhong(bts[i]);
            bts[i].SetActive(false);
        }
        // The first row is always visible, even with no progress, so Info must have at least one
        // entry.
        bts[0].SetActive(true);
        StartCoroutine(LoadLocalImage(activeInfo.path_Banner,banner));
        for (int i = 0; i < activeInfo.Info.Count; i++)
        {
            titles[i].text = activeInfo.Info[i].title;
            abounts[i].text = activeInfo.Info[i].abount;
            // Each row reads award[0] to award[3], so every entry needs at least four awards.
            var data = activeInfo.Info[i].award[0]["attachType"].ToString();
            icos01[i].spriteName = ServerData.Instance.GetItemIconName(data);
            if (ServerData.Instance.IsWareHouseId(data))
            {

                UISpritePromptInfo.Get(icos01[i].gameObject).SetInfo(data);
            }
            data = activeInfo.Info[i].award[1]["attachType"].ToString();
            icos02[i].spriteName = ServerData.Instance.GetItemIconName(data);
            if (ServerData.Instance.IsWareHouseId(data))
            {

                UISpritePromptInfo.Get(icos02[i].gameObject).SetInfo(data);
            }

            data = activeInfo.Info[i].award[2]["attachType"].ToString();
            icos03[i].spriteName = ServerData.Instance.GetItemIconName(data);
            if (ServerData.Instance.IsWareHouseId(data))
            {

                UISpritePromptInfo.Get(icos03[i].gameObject).SetInfo(data);
            }

            data = activeInfo.Info[i].award[3]["attachType"].ToString();
            icos04[i].spriteName = ServerData.Instance.GetItemIconName(data);
            if (ServerData.Instance.IsWareHouseId(data))
            {

                UISpritePromptInfo.Get(icos04[i].gameObject).SetInfo(data);
            }
            rewardCounts01[i].text = "x" + activeInfo.Info[i].award[0]["attachCount"].ToString();
            rewardCounts02[i].text = "x" + activeInfo.Info[i].award[1]["attachCount"].ToString();
            rewardCounts03[i].text = "x" + activeInfo.Info[i].award[2]["attachCount"].ToString();
            rewardCounts04[i].text = "x" + activeInfo.Info[i].award[3]["attachCount"].ToString();

            UIEventListener.Get(bts[i]).onClick = BT_ViewCallback;
            //查找active基本数据
            for (int j = 0; j < ActiveSystem.Instance.mCompletes.Count; j++)
            {
                if (activeInfo.Info[i].id == ActiveSystem.Instance.mCompletes[j].id)
                {
                    // The next button is clamped to the last row. Example: 3 rows, i = 2 gives
                    // Min(3, 2) = 2, so the last button gets the in-progress style, which the
                    // claimed/finished call below then overwrites.
                    if (ActiveSystem.Instance.mCompletes[j].curTimes >= ActiveSystem.Instance.mCompletes[j].targetTime) //进度达到目标
                    {
                        bts[i].SetActive(true);
                        bts[Mathf.Min(i + 1, bts.Length - 1)].SetActive(true);
                        ActiveSystem.Instance.SetBT_ActiveJinXingZhong(bts[Mathf.Min(i + 1, bts.Length - 1)]);
                        if (ActiveSystem.Instance.mCompletes[j].isGet)//已领取过奖励
                        {
                            ActiveSystem.Instance.SetBT_ActiveYiLingQu(bts[i]);
                        }
                        else//未领取过奖励
                        {
                            ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[i]);
                        }
                    }
                    // Below target, the button is shown and keeps the in-progress style set in the
                    // first loop.
                    if (ActiveSystem.Instance.mCompletes[j].curTimes < ActiveSystem.Instance.mCompletes[j].targetTime) //进度未达到目标
                    {
                        bts[i].SetActive(true);
                    }
                }
            }

        }
        // Resets the scroll only after all rows are added and filled, so it starts at the top of
        // the full list.
        parentScroll.ResetPosition();

        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }

    private void OnEnable()
    {
        StartCoroutine("TimeUpdate");
    }

    IEnumerator TimeUpdate()
    {
        while (true)
        {
            // The deadline is midnight seven days after the date of first login. The span is shown
            // as is, with no end-of-activity text.
            DateTime _lastTime = ServerManager.GetServerDate(ServerManager.FirstLonginTime).Date;
            // Example: first login on day D at 15:00 gives a deadline of D+7 at 00:00. At D+6
            // 22:00 estimated server time, the label shows 00天 02:00:00.
            TimeSpan t_span = _lastTime.AddDays(7).Date - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime);
           
            time.text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
            yield return new WaitForSeconds(1);
        }
    }
    /// <summary>
    /// BT_View被点击要处理的事件
    /// </summary>
    void BT_ViewCallback(GameObject p_bt)
    {
        // The button is switched to the claimed style before the gift request is sent.
        ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
        ActiveSystem.Instance.GetActiveGift(activeInfo.Info[int.Parse(p_bt.transform.parent.name)], ActiveType.GoldKey);
    }

    /// <summary>
    /// BT_Cancel被点击要处理的事件
    /// </summary>
    void BT_ExitCallback(GameObject p_bt)
    {
        // Leaving rebuilds the activity center with this activity's gift state.
        UIMananger.Instance.DestroyUI(this.gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(ActiveSystem.Instance.IsGiftActive(activeInfo.typeID));
    }

   

   
}
