/*
 * Runs a twelve-slot lottery wheel panel. Awake binds the child widgets and buttons, fills the
 * wheel from UserData.Instance.mLotteryInfo, builds the side box rows and starts TimeUpdate, a
 * coroutine that redraws the refresh, free-draw and box-round countdowns once per second. A draw
 * request goes to the server either directly or after a rewarded ad. On success, FHttpLottery
 * stores the result and the winning slot in targetIndex, then calls StartLottery; its UpdateTag
 * coroutine steps a marker around the slots until it lands there, saves the reward and shows an
 * alert. Refresh and box-claim responses reload the shared lottery data and redraw the affected
 * widgets.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class UILottery_TE : MonoBehaviourBase
{
    private Transform mTransform;

    private GameObject btBack;

    private GameObject btRefresh;

    private GameObject btLottery;

    /// <summary>
    /// The three slot arrays are sized 12 and indexed by the numeric name of each child of
    /// "Bounds". RefreshShow reads lotteryItemList[i] for every index, so that list needs at least
    /// 12 entries.
    /// </summary>
    private UISprite[] imageBounds = new UISprite[12];

    private UILabel[] boundsCount = new UILabel[12];

    private UILabel[] doubleCount = new UILabel[12];

    private Transform tag;

    private UILabel textKeyCount;

    private UISprite keyIcon;

    private UILabel textRefreshTime;

    private UILabel textTimes;

    private UILabel nextFreshTimeLabel;

    private UILabel textTitle;

    private UILabel textLotteryButton;

    private GameObject effectTitle;

    private UILabel boxTimeLabel;

    /// <summary>
    /// targetIndex is the winning slot taken from the server's giftIndex. index is the slot the
    /// marker is on and is not reset between spins. totalIndex counts the steps left before
    /// UpdateTag starts checking for a landing.
    /// </summary>
    private int targetIndex;

    private int index;

    private int totalIndex;

    /// <summary>
    /// maxCD is the shortest delay per marker step while the wheel speeds up. timeCd is the current
    /// delay, which UpdateTag changes on every step.
    /// </summary>
    private float maxCD = 0.05f;

    private float timeCd = 0.1f;

    public const string lotteryBoxItemURI = "GUI/Panel_Lottery_item";
    /// <summary>
    /// With isCreate true, this makes one row per box item from the prefab, stacked 90 units apart
    /// from y = 80, so row 2 sits at y = -100. With false, it finds the rows made earlier by their
    /// names, so the box list must not grow between the two kinds of call.
    /// </summary>
    private void createBoxItemList(bool isCreate)
    {
        GameObject lotteryBoxItem = base.transform.FindChild("boxListBg").gameObject;
        for (int j = 0; j < UserData.Instance.mLotteryInfo.boxItemList.Count; j++)
        {
            GameObject item;
            if (isCreate)
            {
                item = Resources.Load(lotteryBoxItemURI) as GameObject;
                item = Instantiate(item) as GameObject;
                // The row name is its list position as text; getBoxButtonCallBack parses it back
                // to find the box item, so the name has to stay a plain number.
                item.name = string.Empty + j;
                item.transform.parent = lotteryBoxItem.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0, 80 - 90 * j, 0);
                UISpritePromptInfo.Get(item).SetInfo(UserData.Instance.mLotteryInfo.boxItemList[j].id);
                NGUITools.AddWidgetCollider(item);
            }
            else
            {
                item = lotteryBoxItem.transform.Find(string.Format("{0}", j)).gameObject;
            }
            string id = UserData.Instance.mLotteryInfo.boxItemList[j].id;            
            int count = UserData.Instance.mLotteryInfo.boxItemList[j].count;
            int presentCount = UserData.Instance.mLotteryInfo.boxItemList[j].num;
            UISprite sprite = item.transform.FindChild("icon").GetComponent<UISprite>();
            sprite.spriteName = God.Instance.goodsInfoM.goodsInfoList[id].icoName;
            GameObject getButton = item.transform.FindChild("getButton").gameObject;
            GameObject labelBg = item.transform.FindChild("labelBg").gameObject;
            UILabel timesLabel = labelBg.transform.FindChild("timesLabel").GetComponent<UILabel>();
            // Shows draws made against draws needed, for example "(3/5)" when times is 3 and count
            // is 5.
            timesLabel.text = string.Format("({0}/{1})", UserData.Instance.mLotteryInfo.times, count);
            // Assigning onClick replaces any earlier delegate, so repeated calls with isCreate
            // false do not stack handlers.
            UIEventListener.Get(getButton).onClick = new UIEventListener.VoidDelegate(getBoxButtonCallBack);
            // Each row has three states. If it was already claimed (getTime > 0), the label shows
            // the claimed text and the button hides. If the goal is reached but not claimed, for
            // example times 5 and count 5 with getTime 0, only the button shows. Otherwise only
            // the progress label shows.
            if ((UserData.Instance.mLotteryInfo.times >= count) || (UserData.Instance.mLotteryInfo.boxItemList[j].getTime > 0))
            {
                if (UserData.Instance.mLotteryInfo.boxItemList[j].getTime > 0)
                {

                    labelBg.SetActive(true);
                    getButton.SetActive(false);
                    timesLabel.text = "已领取";
                }
                else
                {
                    getButton.SetActive(true);
                    labelBg.SetActive(false);
                }
            }
            else
            {
                labelBg.SetActive(true);
                getButton.SetActive(false);
            }
        }
    }

    //领取抽奖宝箱回调
    private void getBoxButtonCallBack(GameObject pSender)
    {
        // The clicked button's parent is the row named in createBoxItemList, so getButton must
        // stay a direct child of that row.
        int index = int.Parse(pSender.transform.parent.name);
        string id = UserData.Instance.mLotteryInfo.boxItemList[index].id;
        Debug.Log("getBoxButtonCallBack:" + id);
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_getLotteryBox(id), new ServerManager.EventHandlerServerFinish(FHttpGetLotteryBox));
    }

    private void Awake()
    {
        mTransform = transform;

        btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        btRefresh = mTransform.FindChild("ButtonRefresh").gameObject;
        btLottery = mTransform.FindChild("ButtonLottery").gameObject;

        UIEventListener.Get(btBack).onClick = BtBackCallback;
        UIEventListener.Get(btRefresh).onClick = BtRefreshCallback;
        UIEventListener.Get(btLottery).onClick = BtLotteryCallback;
        textLotteryButton = btLottery.transform.FindChild("Label").GetComponent<UILabel>(); ;

        tag = mTransform.FindChild("tag");

        textRefreshTime = mTransform.FindChild("LabelRefreshTime").GetComponent<UILabel>();

        textKeyCount = btLottery.transform.FindChild("keyCount").GetComponent<UILabel>();

        keyIcon = textKeyCount.transform.FindChild("key").GetComponent<UISprite>();

        textTimes = mTransform.FindChild("refreshTimes").GetComponent<UILabel>();

        //下次免费刷新时间
        nextFreshTimeLabel = mTransform.FindChild("nextFreeRefreshLabel").GetComponent<UILabel>();

        boxTimeLabel = mTransform.FindChild("boxListBg").FindChild("boxTimeLabel").GetComponent<UILabel>();

        Transform bounds = mTransform.FindChild("Bounds");

        textTitle = mTransform.FindChild("LabelTitle").GetComponent<UILabel>();

        effectTitle = textTitle.transform.FindChild("effect_changfangxingshangshuo_1.0.7").gameObject;

        // Each child of "Bounds" fills the same position in all three arrays: its "Sprite" icon,
        // that sprite's first child label for the count, and its "Label" for the multiplier.
        for (int i = 0; i < bounds.childCount; i++)
        {
            imageBounds[int.Parse(bounds.GetChild(i).name)] = bounds.GetChild(i).FindChild("Sprite").GetComponent<UISprite>();
            boundsCount[int.Parse(bounds.GetChild(i).name)] = bounds.GetChild(i).FindChild("Sprite").GetChild(0).GetComponent<UILabel>();
            doubleCount[int.Parse(bounds.GetChild(i).name)] = bounds.GetChild(i).FindChild("Label").GetComponent<UILabel>();
        }

        tag.gameObject.SetActive(false);

        // RefreshShow reads the arrays filled just above, so it must come after the loop.
        // createBoxItemList is called with true only here; later calls pass false and reuse the
        // rows.
        RefreshShow();
        StartCoroutine("TimeUpdate");

        // The handler is removed again in OnDestroy, so a diamond purchase does not call into a
        // destroyed panel.
        ShopManager.Instance.diamondBuyFinish += RefreshVip;

        createBoxItemList(true);

        if (ClickSDK.sdkType == ClickSDKType.TongYong)
        {
            // For this SDK type a rewarded ad is loaded in advance. BtLotteryCallback loads the
            // next one right after playing an ad.
            AndroidCallUnity.Instance.LoadRewardadAd("YOUR_REWARD_AD_ID");
        }
    }
    private void OnDestroy()
    {
        ShopManager.Instance.diamondBuyFinish -= RefreshVip;
    }
    private void RefreshVip()
    {
        // The free-draw total is fixed at 10 here and in RefreshShow.
        textTimes.text = string.Format("剩余免费抽奖次数:({0}/{1})", UserData.Instance.mLotteryInfo.freeTimes, 10);
    }
    private void RefreshShow()
    {
        for (int i = 0; i < imageBounds.Length; i++)
        {
            UISpritePromptInfo.Get(imageBounds[i].gameObject).SetInfo(UserData.Instance.mLotteryInfo.lotteryItemList[i].id);
            imageBounds[i].spriteName = ServerData.Instance.GetItemIconName(UserData.Instance.mLotteryInfo.lotteryItemList[i].id);
            boundsCount[i].text = UserData.Instance.mLotteryInfo.lotteryItemList[i].count.ToString();
            // A count of 1 is shown blank, so only stacks larger than one show a number.
            if (boundsCount[i].text == "1")
            {
                boundsCount[i].text = string.Empty;
            }

            // The multiplier depends only on mLastBound and not on i, so all twelve slots show the
            // same "2x", "3x" or nothing.
            if (UserData.Instance.mLastBound.IsDoubleBound())
            {
                doubleCount[i].text = "2x";
            }
            else if (UserData.Instance.mLastBound.IsSanBeiBound())
            {
                doubleCount[i].text = "3x";
            }
            else
            {
                doubleCount[i].text = string.Empty;
            }    
        }

        textTitle.text = UserData.Instance.mLastBound.LastAbount();

        textKeyCount.text = "x" + ServerData.Instance.database.keyOfChouJiang;

        if (UserData.Instance.mLastBound.IsFree())
        {
            textLotteryButton.text = "免费";
        }
        else
        {
            textLotteryButton.text = "抽奖";
        }

        effectTitle.SetActive(false);

        // The title effect turns on whenever the next draw is free, doubled or tripled. UpdateTag
        // hides it during the result alert, and AffirmCallback turns it back on.
        if (UserData.Instance.mLastBound.IsFree() || UserData.Instance.mLastBound.IsDoubleBound() || UserData.Instance.mLastBound.IsSanBeiBound())
        {
            effectTitle.SetActive(true);
        }

        textTimes.text = string.Format("免费抽奖次数:({0}/{1})", UserData.Instance.mLotteryInfo.freeTimes, 10);
    }

    /// <summary>
    /// Each pass estimates the current server time as nowServerTime plus getRunTime() seconds, then
    /// derives all three countdowns from that time.
    /// </summary>
    IEnumerator TimeUpdate()
    {
        while (true)
        {
            // The wheel contents refresh 6 hours after freeRefreshTime. For example, if the last
            // refresh was at 12:00 and the estimated time is 15:30, the label shows 02:30:00.
            TimeSpan time_span = ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.freeRefreshTime).AddHours(6) - ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.nowServerTime).AddSeconds(UserData.Instance.mLotteryInfo.getRunTime());

            textRefreshTime.text = "距下次刷新：" + time_span.Hours.ToString("00") + ":" + time_span.Minutes.ToString("00") + ":" + time_span.Seconds.ToString("00");
            // When the countdown runs out, an auto-refresh is requested and this coroutine is
            // stopped. FHttpRefreshAuton starts it again if the server returns "1000".
            if (time_span.TotalSeconds <= 0)
            {
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_AutoRefreshLotteryBounds(), new ServerManager.EventHandlerServerFinish(FHttpRefreshAuton));
                StopCoroutine("TimeUpdate");
            }

            // A free draw cools down for 3601 seconds after lastTime. For example, with lastTime
            // at 10:00:00 and an estimated time of 10:30:00, 00:30:01 remains.
            TimeSpan freeCD = ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.lastTime).AddSeconds(3601) - ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.nowServerTime).AddSeconds(UserData.Instance.mLotteryInfo.getRunTime());
            if (UserData.Instance.mLotteryInfo.freeTimes > 0)
            {
                nextFreshTimeLabel.text = string.Format("免费抽奖时间:{0}:{1}:{2}", freeCD.Hours.ToString("00"), freeCD.Minutes.ToString("00"), freeCD.Seconds.ToString("00"));

                // The button shows the free-draw label when the cooldown is over, or when ads are
                // active while free draws remain. In the ads case the countdown label stays
                // visible, and BtLotteryCallback sends the draw through an ad.
                if (freeCD.TotalSeconds <= 0 || (ClickSDK.ADS_ACTIVE && UserData.Instance.mLotteryInfo.freeTimes > 0))
                {
                    if (freeCD.TotalSeconds <= 0)
                    {
                        nextFreshTimeLabel.gameObject.SetActive(false);
                    }
                    
                    textLotteryButton.text = "免费抽奖";
                    textKeyCount.gameObject.SetActive(false);
                }
                else
                {
                    nextFreshTimeLabel.gameObject.SetActive(true);
                    textLotteryButton.text = "抽奖";
                    textKeyCount.gameObject.SetActive(true);

                    // With keys in stock, the button shows the key count with the PI005 icon. With
                    // none, it shows a fixed "x50" with the ME002 icon.
                    if (ServerData.Instance.database.keyOfChouJiang > 0)
                    {
                        textKeyCount.text = "x" + ServerData.Instance.database.keyOfChouJiang;
                        keyIcon.spriteName = God.Instance.goodsInfoM.goodsInfoList["PI005"].icoName;
                    }
                    else
                    {
                        keyIcon.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME002"].icoName;
                        textKeyCount.text = "x" + 50;
                    }

                }
            }
            else
            {
                nextFreshTimeLabel.gameObject.SetActive(false);
                textLotteryButton.text = "抽奖";
                textKeyCount.gameObject.SetActive(true);
                if (ServerData.Instance.database.keyOfChouJiang > 0)
                {
                    textKeyCount.text = "x" + ServerData.Instance.database.keyOfChouJiang;
                    keyIcon.spriteName = God.Instance.goodsInfoM.goodsInfoList["PI005"].icoName;
                }
                else
                {
                    keyIcon.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME002"].icoName;
                    textKeyCount.text = "x" + 50;
                }
            }

            TimeSpan boxRefreshTime = ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.boxRefreshTime) - ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.nowServerTime)
            .AddSeconds(UserData.Instance.mLotteryInfo.getRunTime());
            // Hours come from the truncated TotalHours, so a round longer than a day shows, for
            // example, 30:15:00 instead of wrapping at 24.
            boxTimeLabel.text = string.Format("本轮活动倒计时\n{0}:{1}:{2}", ((int)boxRefreshTime.TotalHours).ToString("00"),boxRefreshTime.Minutes.ToString("00"), boxRefreshTime.Seconds.ToString("00"));

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Input is blocked through M_UIInputBan for the whole spin. Each step moves the tag onto slot
    /// index, plays a click sound and waits timeCd seconds.
    /// </summary>
    IEnumerator UpdateTag()
    {
        M_UIInputBan.Instance.Open();

        while (true)
        {
            tag.position = imageBounds[index].transform.position;
            AudioManager.Instance.Play(Resources.Load("Audio/button_click") as AudioClip, transform, false).Play();
            yield return new WaitForSeconds(timeCd);

            // With 10 or more steps left, the delay shrinks by 0.005 until it drops below maxCD.
            // In the last steps it grows by 0.03 until it reaches 0.3, so the wheel speeds up
            // first and then slows before landing.
            if (totalIndex < 10)
            {
                if (timeCd < 0.3f)
                {
                    timeCd += 0.03f;
                }
            }
            else
            {
                if (timeCd > maxCD)
                {
                    timeCd -= 0.005f;
                }
            }

            // Once the counter reaches zero, the marker keeps stepping, with totalIndex going
            // negative, until index equals targetIndex. For example, starting at index 0 with
            // target 5, totalIndex is 28; the counter hits zero while the marker is on slot 3, and
            // it lands two steps later on slot 5.
            if (--totalIndex <= 0)
            {
                Debuger.Log("lotter<<" + targetIndex + "..." + index);
                if (index == targetIndex)
                {
                    GameObject eff_tag = Instantiate(Resources.Load("Effect_UI/effectLottery02"), tag.position, Quaternion.identity) as GameObject;

                    yield return new WaitForSeconds(1);

                    Destroy(eff_tag);

                    StopCoroutine("UpdateTag");
                    M_UIInputBan.Instance.Close();
                    tag.gameObject.SetActive(false);

                    // RefreshShow runs before the reward is read, so the wheel and title already
                    // show the data that FHttpLottery stored.
                    RefreshShow();

                    // The reward starts from the winning slot's count and is saved locally through
                    // SaveBoundsObjects before the alert is shown.
                    int t_count = UserData.Instance.mLotteryInfo.lotteryItemList[targetIndex].count;
                    // The doubled or tripled reward is checked against the previous result,
                    // since InitLotterLastBound already replaced the current bound before the
                    // spin started.
                    if (UserData.Instance.mLastBound.IsDoubleBound_Last())
                    {
                        t_count = t_count * 2;
                    }
                    else if (UserData.Instance.mLastBound.IsSanBeiBound_Last())
                    {
                        t_count = t_count * 3;
                    }
                    ServerData.Instance.SaveBoundsObjects(UserData.Instance.mLotteryInfo.lotteryItemList[targetIndex].id, t_count, OnSaveDataFinish);

                    UIAlertView view = PublicUIManager.Instance.CreateAlertView();
                    view.SetLabelText("命运抽奖");
                    view.SetAbount("恭喜您！抽奖成功！请收好您的奖品！\n多多参加限时活动，赢得更多抽奖钥匙！");
                    AlertItem[] items = new AlertItem[1];
                    for (int i = 0; i < 1; i++)
                    {
                        string icoName = ServerData.Instance.GetItemIconName(UserData.Instance.mLotteryInfo.lotteryItemList[targetIndex].id);
                        items[i] = new AlertItem(icoName, t_count, "-1");
                    }
                    view.SetItems(items, UIAlertView.DisplayType.smallIco);
                    view.SetEnterDelegate(AffirmCallback);

                    effectTitle.SetActive(false);

                }
            }
            
            // After slot 11 the marker wraps back to slot 0.
            if (++index >= imageBounds.Length)
            {
                index = 0;
            }
        }
    }

    /// <summary>
    /// This runs when a result or claim alert is confirmed. It turns the title effect back on under
    /// the same condition that RefreshShow uses.
    /// </summary>
    private void AffirmCallback(string p_tag)
    {
        if (UserData.Instance.mLastBound.IsFree() || UserData.Instance.mLastBound.IsDoubleBound() || UserData.Instance.mLastBound.IsSanBeiBound())
        {
            effectTitle.SetActive(true);
        }
    }

    void OnSaveDataFinish(string _text)
    {

    }

    /// <summary>
    /// StartCoroutine runs UpdateTag up to its first wait right away, which blocks input and uses
    /// the old timeCd for that first wait. The reset delay and step count below take effect from
    /// the second step on.
    /// </summary>
    private void StartLottery()
    {
        StartCoroutine("UpdateTag");

        timeCd = 0.1f;
        // For example, targetIndex 4 gives 27 steps, a little over two laps before any landing
        // check.
        totalIndex = 23 + targetIndex;

        tag.gameObject.SetActive(true);
    }

    private void BtBackCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.XunBao);
    }

    /// <summary>
    /// The countdown stops while a paid refresh is pending. FHttpRefreshHande starts it again if
    /// the server returns "1000".
    /// </summary>
    void BtRefreshAffirmCallback()
    {
        StopCoroutine("TimeUpdate");
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_RefreshLotteryBounds(), new ServerManager.EventHandlerServerFinish(FHttpRefreshHande));
    }

    void BtRefreshCallback(GameObject p_bt)
    {
        UIMananger.Instance.InstantiateUI(GameUI.PromptAffirmOrCannel).GetComponent<UIAffirmOrCannelPrompt>()
             .SetText(AffirmOrCannelPrompt.LotteryRefresh, BtRefreshAffirmCallback);
    }

    /// <summary>
    /// A draw by diamonds needs at least 50. With fewer, the lack-of-diamond panel opens and no
    /// request is sent; on a send, a spend of 50 is recorded for analytics.
    /// </summary>
    void BtDiamondAffirmCallback()
    {
        if (ServerData.Instance.database.diamondCount < 50)
        {
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);

            return;
        }

        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_Lottery(false), FHttpLottery);
		m_TalkingData.Instance.TD_DiamondExpend ("轮盘抽奖", 1, 50);
    }

    private void BtLotteryCallback(GameObject p_bt)
    {
        // This is the same free-draw cooldown that TimeUpdate shows, using the same estimated
        // server time.
        TimeSpan coldDeadline = ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.lastTime).AddSeconds(3601) - ServerManager.GetServerDate(UserData.Instance.mLotteryInfo.nowServerTime).AddSeconds(UserData.Instance.mLotteryInfo.getRunTime());

        // The ad path is taken only when ads are active, free draws remain and the cooldown is
        // still running. Every other case requests the draw directly with false.
        if (ClickSDK.ADS_ACTIVE && UserData.Instance.mLotteryInfo.freeTimes > 0 && coldDeadline.TotalSeconds > 0)
        {
            switch (ClickSDK.sdkType)
            {
                case ClickSDKType.OPPO:
                    AndroidCallUnity.Instance.event_reward_vide_callback = RewardVideoCallback;
                    AndroidCallUnity.Instance.ShowRewardVideo(1, "激励视频_大转盘");
                    break;
                case ClickSDKType.VIVO:
                    AndroidCallUnity.Instance.ShowInteractionAD(1, "插屏_大转盘");
                    // This SDK path shows an interstitial with no completion callback set, so the
                    // draw request is sent through Invoke by method name after a fixed 3 seconds.
                    Invoke("RewardVideoCallback", 3f);
                    break;
                case ClickSDKType.TongYong:
                    AndroidCallUnity.Instance.event_reward_vide_callback = RewardVideoCallback;
                    AndroidCallUnity.Instance.PlayRewardVideo();
                    AndroidCallUnity.Instance.LoadRewardadAd("YOUR_REWARD_AD_ID");
                    break;
            }
        } else {
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_Lottery(false), FHttpLottery);
		}
    }

    void RewardVideoCallback()
    {
        // This is the only call that passes true to Port_Lottery, and it is reached only through
        // the ad paths in BtLotteryCallback.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_Lottery(true), FHttpLottery);
    }

    /// <summary>
    /// Responses other than "1000" are ignored, so no spin starts. The free-or-paid flag for
    /// analytics is read from mLastBound before InitLotterLastBound replaces it; moving that call
    /// first would record the new state instead.
    /// </summary>
    private void FHttpLottery(string p_text)
    {
        Debuger.Log("FHttpLottery>>" + p_text);
        JsonData root = JsonMapper.ToObject(p_text);
        if (root["ret"].ToString() == "1000")
        {
            if (UserData.Instance.mLastBound.IsFree())
            {
                m_TalkingData.Instance.TD_lotteryGift(true, ServerData.Instance.database.keyOfChouJiang);
            }
            else
            {
                m_TalkingData.Instance.TD_lotteryGift(false, ServerData.Instance.database.keyOfChouJiang);
            }

            UserData.Instance.InitLotterLastBound(root);
            UserData.Instance.InitLotteryInfo(root);
            ServerData.Instance.database.keyOfChouJiang = (int)root["data"]["lotteryKeyCount"];

            // giftIndex indexes the slot arrays and lotteryItemList, so it must be in the range 0
            // to 11.
            targetIndex = (int)root["data"]["giftIndex"];
            ServerData.Instance.SetDiamond(root);

            // The rows already exist from Awake, so they are only updated in place with the new
            // draw count.
            createBoxItemList(false);

            StartLottery();
        }
    }

    /// <summary>
    /// This is the response to the automatic refresh. It reloads the info, restarts the countdown
    /// and redraws the wheel, with no diamond or analytics change.
    /// </summary>
    private void FHttpRefreshAuton(string p_text)
    {
        JsonData root = JsonMapper.ToObject(p_text);
        if (root["ret"].ToString() == "1000")
        {
            UserData.Instance.InitLotteryInfo(root);
            StartCoroutine("TimeUpdate");
            RefreshShow();
        }
    }

    private void FHttpRefreshHande(string p_text)
    {
        JsonData root = JsonMapper.ToObject(p_text);
        if (root["ret"].ToString() == "1000")
        {
            // The paid refresh is recorded as a spend of 30 diamonds before the data and diamond
            // count are updated.
            m_TalkingData.Instance.TD_DiamondExpend("轮盘刷新", 1, 30);
            UserData.Instance.InitLotteryInfo(root);
            ServerData.Instance.SetDiamond(root);
            RefreshShow();
            StartCoroutine("TimeUpdate");
        }
    }

    /// <summary>
    /// This is the claim response. It reloads the info so the claimed row switches to its label,
    /// saves the box's item and count locally, and shows an alert with that item.
    /// </summary>
    private void FHttpGetLotteryBox(string p_text)
    {
        Debug.Log("FHttpGetLotteryBox:" + p_text);
        JsonData root = JsonMapper.ToObject(p_text);
        if (root["ret"].ToString() == "1000")
        {
            UserData.Instance.InitLotteryInfo(root);
            createBoxItemList(false);
            string id = root["data"]["boxId"]["id"].ToString();
            int count = (int)root["data"]["boxId"]["count"];
            ServerData.Instance.SaveBoundsObjects(id, count, null);

            UIAlertView view = PublicUIManager.Instance.CreateAlertView();
            view.SetLabelText("领取物品");
            view.SetAbount("恭喜您！领取成功，请收好您的物品！");
            AlertItem[] items = new AlertItem[1];
            items[0] = new AlertItem(God.Instance.goodsInfoM.goodsInfoList[id].icoName,count , "-1");
            view.SetItems(items, UIAlertView.DisplayType.smallIco);
            view.SetEnterDelegate(AffirmCallback);
        }
    }
}
