/*
 * 功能：探索的资格疯涨  UI Picture
 * 创建日期 2015-01-28
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

using static ActiveSystem;
/// <summary>
/// 探索的资格活动界面
/// </summary>
public class UIActive_GetPurple_TE : MonoBehaviourBase
{
    /// <summary>
    /// Set to the most recently awakened panel in Awake and read through Instance, so other code
    /// can reach the open panel, for example to call RefreshDis.
    /// </summary>
    private static UIActive_GetPurple_TE instance;
    /// <summary>
    /// 退出按钮
    /// </summary>
    private GameObject bt_back;
    //领取按钮
    private GameObject btLingQu;
    //banner
    private UITexture banner;
    //时间
    private UILabel time;

    /// <summary>
    /// Its text is parsed with int.Parse in RefreshDis, so the label must start with an integer
    /// from the prefab. It is then raised to the highest curTimes among this activity's matching
    /// entries.
    /// </summary>
    private UILabel curSuiPianCount;
    private GameObject btGetChip;
    //奖励数量
    private List<UILabel> targetCount = new List<UILabel>();
    /// <summary>
    /// rewardCounts, icos, targetCount, keLingQus and yiLingQus are parallel lists of six slots.
    /// Slot i belongs to activeInfo.Info[i].
    /// </summary>
    private List<UILabel> rewardCounts = new List<UILabel>();
    private List<UISprite> icos = new List<UISprite>();
    //可领取
    private List<GameObject> keLingQus = new List<GameObject>();
    //已领取
    private List<GameObject> yiLingQus = new List<GameObject>();

    /// <summary>
    /// Fetched once in Awake for the TanSuoDeZiZhuang activity. RefreshDis, TimeUpdate and both
    /// click handlers read it.
    /// </summary>
    private ActiveItemInfo activeInfo;

    public static UIActive_GetPurple_TE Instance { get { return UIActive_GetPurple_TE.instance; } }

    private void Awake()
    {
        instance = this;
        // This must run before RefreshDis and before OnEnable starts TimeUpdate, since both
        // dereference activeInfo.
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.TanSuoDeZiZhuang);
        bt_back = this.transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        btLingQu = transform.FindChild("Container_down").FindChild("Image Button_LiangQU").gameObject;
        banner = this.transform.FindChild("Banner").GetComponent<UITexture>();
        time = this.transform.FindChild("time").GetComponent<UILabel>();
        curSuiPianCount = this.transform.FindChild("CurCount").GetComponent<UILabel>();
        btGetChip = this.transform.FindChild("btView").gameObject;
        // The slots are found by fixed child names, so the panel has exactly six. RefreshDis
        // therefore expects activeInfo.Info to hold at most six entries.
        targetCount.Add(this.transform.FindChild("targetCount01").GetComponent<UILabel>());
        targetCount.Add(this.transform.FindChild("targetCount02").GetComponent<UILabel>());
        targetCount.Add(this.transform.FindChild("targetCount03").GetComponent<UILabel>());
        targetCount.Add(this.transform.FindChild("targetCount04").GetComponent<UILabel>());
        targetCount.Add(this.transform.FindChild("targetCount05").GetComponent<UILabel>());
        targetCount.Add(this.transform.FindChild("targetCount06").GetComponent<UILabel>());

        icos.Add(this.transform.FindChild("ico01").GetComponent<UISprite>());
        icos.Add(this.transform.FindChild("ico02").GetComponent<UISprite>());
        icos.Add(this.transform.FindChild("ico03").GetComponent<UISprite>());
        icos.Add(this.transform.FindChild("ico04").GetComponent<UISprite>());
        icos.Add(this.transform.FindChild("ico05").GetComponent<UISprite>());
        icos.Add(this.transform.FindChild("ico06").GetComponent<UISprite>());
        rewardCounts.Add(this.transform.FindChild("count01").GetComponent<UILabel>());
        rewardCounts.Add(this.transform.FindChild("count02").GetComponent<UILabel>());
        rewardCounts.Add(this.transform.FindChild("count03").GetComponent<UILabel>());
        rewardCounts.Add(this.transform.FindChild("count04").GetComponent<UILabel>());
        rewardCounts.Add(this.transform.FindChild("count05").GetComponent<UILabel>());
        rewardCounts.Add(this.transform.FindChild("count06").GetComponent<UILabel>());

        keLingQus.Add(this.transform.FindChild("abount01").gameObject);
        keLingQus.Add(this.transform.FindChild("abount02").gameObject);
        keLingQus.Add(this.transform.FindChild("abount03").gameObject);
        keLingQus.Add(this.transform.FindChild("abount04").gameObject);
        keLingQus.Add(this.transform.FindChild("abount05").gameObject);
        keLingQus.Add(this.transform.FindChild("abount06").gameObject);

        yiLingQus.Add(this.transform.FindChild("duiHao01").gameObject);
        yiLingQus.Add(this.transform.FindChild("duiHao02").gameObject);
        yiLingQus.Add(this.transform.FindChild("duiHao03").gameObject);
        yiLingQus.Add(this.transform.FindChild("duiHao04").gameObject);
        yiLingQus.Add(this.transform.FindChild("duiHao05").gameObject);
        yiLingQus.Add(this.transform.FindChild("duiHao06").gameObject);


        // The banner texture loads in a coroutine, so it can appear after the rest of the panel
        // has been filled in.
        StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));
        // The reward slots are filled only after all six slot lists exist, because RefreshDis
        // indexes them.
        RefreshDis();
        // The single claim button is shared by all slots. BT_ViewCallback decides which reward it
        // claims.
        UIEventListener.Get(btLingQu).onClick = BT_ViewCallback;
        UIEventListener.Get(btGetChip).onClick = BT_GetChipCallback;
        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }

    /// <summary>
    /// The claim button starts hidden and is shown only if at least one slot is finished but not
    /// yet claimed. Each slot's markers are reset, then set again from the mCompletes entry whose
    /// id matches.
    /// </summary>
    public void RefreshDis()
    {
        btLingQu.SetActive(false);
        for (int i = 0; i < activeInfo.Info.Count; i++)
        {
            // Only the first entry of each award list is shown as that slot's icon and count.
            var data = activeInfo.Info[i].award[0]["attachType"].ToString();
            icos[i].spriteName = ServerData.Instance.GetItemIconName(data);
            rewardCounts[i].text = "x" + activeInfo.Info[i].award[0]["attachCount"].ToString();
            // The tooltip is attached only when the award type is a warehouse item id.
            if (ServerData.Instance.IsWareHouseId(data))
            {
                
                   UISpritePromptInfo.Get(icos[i].gameObject).SetInfo(data);
            }

            keLingQus[i].SetActive(false);
            yiLingQus[i].SetActive(false);
            targetCount[i].text = "x"+activeInfo.Info[i].targetCount.ToString();
            //查找active基本数据
            for (int j = 0; j < ActiveSystem.Instance.mCompletes.Count; j++)
            {
                if (activeInfo.Info[i].id == ActiveSystem.Instance.mCompletes[j].id)
                {
                    // The counter only grows within one panel. Example: the label starts at "0"
                    // and matching entries have curTimes 3 and 5, so it ends at "5". A later
                    // refresh with lower values leaves "5".
                    if (ActiveSystem.Instance.mCompletes[j].curTimes > int.Parse(curSuiPianCount.text))
                    {
                          curSuiPianCount.text=ActiveSystem.Instance.mCompletes[j].curTimes.ToString();
                    }
                    // Once the target is reached, the target label is hidden and one of the two
                    // markers takes its place.
                    if (ActiveSystem.Instance.mCompletes[j].curTimes >= ActiveSystem.Instance.mCompletes[j].targetTime)//进度满足目标要求
                    {
                        targetCount[i].gameObject.SetActive(false);
                        if (ActiveSystem.Instance.mCompletes[j].isGet)//已领取，已完成
                        {
                            yiLingQus[i].SetActive(true);
                        }
                        else  //未领取，已完成
                        {
                            keLingQus[i].SetActive(true);
                            btLingQu.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    private void OnEnable()
    {
        // Unity stops a GameObject's coroutines when it is deactivated, so each enable starts the
        // countdown again.
        StartCoroutine("TimeUpdate");
    }

    IEnumerator TimeUpdate()
    {
        while (true)
        {
            // Current server time is estimated as the server time received at login plus real
            // seconds played since gameStartTime. Example: end 10:00, server time 09:00, 600 s
            // elapsed, giving 50 minutes left.
            TimeSpan t_span = ServerManager.GetServerDate(activeInfo.endTime) - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime);
            if (t_span.TotalSeconds <= 0)
            {
                time.text = "活动结束";
            }
            else
            {
                // Example: 3 days 4 h 5 min 6 s is shown as "03天 04:05:06".
                time.text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
            }
            yield return new WaitForSeconds(1);
        }
    }
    /// <summary>
    /// BT_View被点击要处理的事件
    /// </summary>
    void BT_ViewCallback(GameObject p_bt)
    {
        // Claims only the first finished, unclaimed slot in Info order, then returns, so each
        // click sends one request. The markers are flipped locally before GetActiveGift runs.
        for (int i = 0; i < activeInfo.Info.Count; i++)
        {
            for (int j = 0; j < ActiveSystem.Instance.mCompletes.Count; j++)
            {
                if (activeInfo.Info[i].id == ActiveSystem.Instance.mCompletes[j].id
                    && ActiveSystem.Instance.mCompletes[j].curTimes >= ActiveSystem.Instance.mCompletes[j].targetTime
                    && !ActiveSystem.Instance.mCompletes[j].isGet)
                {
                    yiLingQus[i].SetActive(true);
                    keLingQus[i].SetActive(false);
                    ActiveSystem.Instance.GetActiveGift(activeInfo.Info[i], ActiveType.TanSuoDeZiZhuang);
                    return;
                }
            }
        }

    }
    void BT_GetChipCallback(GameObject p_bt)
    {
        // Unity defers Destroy until the end of the frame, so the next line still runs on this
        // component.
        Destroy(this.gameObject);
        MenuSceneUIManager.Instance.tanSuoGUI.SetActive(true);
       
    }

    /// <summary>
    /// BT_Cancel被点击要处理的事件
    /// </summary>
    void BT_ExitCallback(GameObject p_bt)
    {
        // Leaving rebuilds the activity center, passing whether this activity's gift is active.
        UIMananger.Instance.DestroyUI(this.gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(ActiveSystem.Instance.IsGiftActive(activeInfo.typeID));
    }
}
