/*
 * Shows the AddFriends activity. Awake builds one grid row per reward tier in the activity's Info
 * list, showing the first award's icon and count and the progress matched from
 * ActiveSystem.mCompletes. A coroutine started in OnEnable refreshes the end countdown each
 * second. Row names carry the tier index that the claim button sends back, and the back button
 * returns to the activity center.
 */
using UnityEngine;
using System.Collections;

/*==================新增加好友==================*/
public class UIActive_AddFriends_TE : MonoBehaviourBase
{

    private GameObject bt_back;
    private UIScrollView parentScroll;
    private UILabel[] titles;
    private UILabel[] rewardCounts;
    private UILabel[] jinDus;
    private UISprite[] icos;
    private UISprite[] bars;
    private GameObject[] bts;
    private UILabel time;
    private UITexture banner;
    private ActiveSystem.ActiveItemInfo activeInfo;

    void Awake()
    {
        // Everything below depends on this entry; its Info count sets the number of rows.
        activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.AddFriends);

        bt_back = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        banner = transform.FindChild("Banner").GetComponent<UITexture>();
        time = transform.FindChild("time").GetComponent<UILabel>();
        parentScroll = transform.FindChild("Scroll View").GetComponent<UIScrollView>();

        titles = new UILabel[this.activeInfo.Info.Count];
        rewardCounts = new UILabel[titles.Length];
        jinDus = new UILabel[titles.Length];
        icos = new UISprite[titles.Length];
        bars = new UISprite[titles.Length];
        bts = new GameObject[titles.Length];
        for (int i = 0; i < this.activeInfo.Info.Count; i++)
        {
            NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject, Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_A") as GameObject);
        }
        Transform t_grid = parentScroll.transform.GetChild(0);
        for (int i = 0; i < t_grid.childCount; i++)
        {
            // Rows are named by plain sibling index here, so name i matches Info[i].
            t_grid.GetChild(i).name = i.ToString(); ;
            titles[i] = t_grid.GetChild(i).FindChild("title").GetComponent<UILabel>();
            rewardCounts[i] = t_grid.GetChild(i).FindChild("count").GetComponent<UILabel>();
            jinDus[i] = t_grid.GetChild(i).FindChild("content").GetComponent<UILabel>();
            icos[i] = t_grid.GetChild(i).FindChild("ico").GetComponent<UISprite>();
            bars[i] = t_grid.GetChild(i).FindChild("bar").GetComponent<UISprite>();
            bts[i] = t_grid.GetChild(i).FindChild("btView").gameObject;
        }
        StartCoroutine(LoadLocalImage(activeInfo.path_Banner, banner));
        for (int i = 0; i < this.activeInfo.Info.Count; i++)
        {
            titles[i].text = this.activeInfo.Info[i].abount;
            string t_iconStr = this.activeInfo.Info[i].award[0]["attachType"].ToString();
            icos[i].spriteName = ServerData.Instance.GetItemIconName(t_iconStr);
            rewardCounts[i].text = "x" + this.activeInfo.Info[i].award[0]["attachCount"].ToString();
            // Only warehouse item ids get the tap-for-details prompt.
            if (ServerData.Instance.IsWareHouseId(t_iconStr))
            {
                UISpritePromptInfo.Get(this.icos[i].gameObject).SetInfo(t_iconStr, 0);
            }
            UIEventListener.Get(bts[i]).onClick = BT_ViewCallback;

            // Defaults to zero progress and the SetBT_ActiveJinXingZhong button state; a matching
            // completion record overrides both.
            jinDus[i].text = "（0/" + this.activeInfo.Info[i].targetCount + "）";
            bars[i].fillAmount = 0;
            ActiveSystem.Instance.SetBT_ActiveJinXingZhong(bts[i]);
            for (int h = 0; h < ActiveSystem.Instance.mCompletes.Count; h++)
            {
                if (this.activeInfo.Info[i].id == ActiveSystem.Instance.mCompletes[h].id)
                {
                    jinDus[i].text = "（" + ActiveSystem.Instance.mCompletes[h].curTimes + "/" + ActiveSystem.Instance.mCompletes[h].targetTime + "）";
                    // The float cast makes 3 of 5 give a 0.6 fill; integer division would give 0.
                    bars[i].fillAmount = (float)ActiveSystem.Instance.mCompletes[h].curTimes / ActiveSystem.Instance.mCompletes[h].targetTime;
                    // Reaching the target picks the SetBT_ActiveYiLingQu state when isGet is set,
                    // and the SetBT_ActiveYiWanCheng state otherwise.
                    if (ActiveSystem.Instance.mCompletes[h].curTimes >= ActiveSystem.Instance.mCompletes[h].targetTime)
                    {
                        if (ActiveSystem.Instance.mCompletes[h].isGet)
                            ActiveSystem.Instance.SetBT_ActiveYiLingQu(bts[i]);
                        else
                            ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[i]);
                    }
                }
            }
        }
        parentScroll.ResetPosition();
        UIEventListener.Get(bt_back).onClick = BT_ExitCallback;
    }

    /// <summary>
    /// Awake has already run when OnEnable first fires, so activeInfo is set by then.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine("TimeUpdate");
    }

    IEnumerator TimeUpdate()
    {
        while (true)
        {
            // The time left is endTime minus the server clock: serverTime plus the seconds since
            // it was read.
            System.TimeSpan t_span = ServerManager.GetServerDate(this.activeInfo.endTime) - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime);
            // Elapsed real time is cut to whole seconds before it is subtracted.
            t_span = t_span.Subtract(new System.TimeSpan(0, 0, 0, (int)(Time.realtimeSinceStartup - ActiveSystem.Instance.gameStartTime)));
            this.time.text = "距离活动结束还有：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
            yield return new WaitForSeconds(1);
        }
    }
    void BT_ExitCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(this.gameObject);
        // Reopens the activity center, passing whether IsGiftActive holds for this activity's
        // typeID.
        UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(ActiveSystem.Instance.IsGiftActive(this.activeInfo.typeID));
    }
    void BT_ViewCallback(GameObject p_bt)
    {
        // The button switches to the claimed state before the claim request for Info at the row's
        // index is sent.
        ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
        ActiveSystem.Instance.GetActiveGift(this.activeInfo.Info[int.Parse(p_bt.transform.parent.name)],ActiveSystem.ActiveType.AddFriends);
    }
}
