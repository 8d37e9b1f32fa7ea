/*
 * Runs the points shop. Awake caches each reward slot's widgets under Bounds, indexed by the
 * slot's numeric name, and tags each exchange button with its item id from UserData. RefreshShow
 * fills the slots from the score shop info and starts a one-second countdown to the next automatic
 * refresh, which asks the server for new stock when it reaches zero. Exchanges and the paid manual
 * refresh go to the server, and successful replies reload the shop info and redraw.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

/// <summary>
/// 积分商城界面
/// </summary>
public class UI_ScoreShop : MonoBehaviour 
{
    private GameObject btBack;
    private GameObject btRefresh;

    private UILabel textTime;
    private UILabel textTimes;
    private UILabel textScoreValue;

    private GameObject[] btGets;
    private UISprite[] btGetsBg;

    private UISprite[] boundsIco;
    private UILabel[] boundsName;
    private UILabel[] targetScores;

    private int[] tarGetFight = new int[] { 1500, 2500, 3500, 6000, 9000, 12000 };
    /// <summary>
    /// Holds the id of the last exchange click so FHttpExchange can find the reward after the
    /// reply. Ids are 1-based, so id 3 reads entry 2 of the reward arrays.
    /// </summary>
    private int t_exchangeId;


	void Awake ()
    {
        btBack = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        btRefresh = transform.FindChild("ButtonRefresh").gameObject;

        textScoreValue = transform.FindChild("scoreValue").GetComponent<UILabel>();
        textTime = transform.FindChild("timer").GetComponent<UILabel>();
        textTimes = transform.FindChild("times").GetComponent<UILabel>();
        
        UIEventListener.Get(btBack).onClick = BtBackCallback;
        UIEventListener.Get(btRefresh).onClick = BtRefreshCallback;

        Transform t_bounds = transform.FindChild("Bounds");
        btGets = new GameObject[t_bounds.childCount];
        btGetsBg = new UISprite[btGets.Length];

        boundsIco = new UISprite[btGets.Length];
        boundsName = new UILabel[btGets.Length];
        targetScores = new UILabel[btGets.Length];

        for (int i = 0; i < t_bounds.childCount; i++)
        {
            // Slots are placed by their numeric child name rather than by child order, so the
            // names must run from 0 to childCount-1 without gaps or repeats.
            btGets[int.Parse(t_bounds.GetChild(i).name)] = t_bounds.GetChild(i).FindChild("Button").gameObject;
            btGetsBg[int.Parse(t_bounds.GetChild(i).name)] = t_bounds.GetChild(i).FindChild("Button").FindChild("Background").GetComponent<UISprite>();

            boundsIco[int.Parse(t_bounds.GetChild(i).name)] = t_bounds.GetChild(i).FindChild("ico").GetComponent<UISprite>();
            boundsName[int.Parse(t_bounds.GetChild(i).name)] = t_bounds.GetChild(i).FindChild("LabelName").GetComponent<UILabel>();
            targetScores[int.Parse(t_bounds.GetChild(i).name)] = t_bounds.GetChild(i).FindChild("LabelScore").GetComponent<UILabel>();

            // The button's name becomes the shop item id, which BtExchangeCallback parses to build
            // the request.
            btGets[int.Parse(t_bounds.GetChild(i).name)].name = UserData.Instance.mScoreShopInfo.ids[int.Parse(t_bounds.GetChild(i).name)].ToString();
            UIEventListener.Get(btGets[int.Parse(t_bounds.GetChild(i).name)]).onClick = BtExchangeCallback;
        }

        RefreshShow();
    }

    void RefreshShow()
    {
        textTimes.text = "剩余刷新次数：" + UserData.Instance.mScoreShopInfo.handtimes;
        textScoreValue.text = "我的积分 " + God.Instance.pvpInfo.bounsPoint;

        for (int i = 0; i < btGetsBg.Length; i++)
        {
            // Warehouse ids and upgrade-material ids both get a tap prompt; other ids show only
            // the icon.
            if (ServerData.Instance.IsWareHouseId(UserData.Instance.mScoreShopInfo.boundIds[i]))
            {
                UISpritePromptInfo.Get(boundsIco[i].gameObject).SetInfo(UserData.Instance.mScoreShopInfo.boundIds[i]);
            }
            else if (ServerData.Instance.IsUpStarMaterialId(UserData.Instance.mScoreShopInfo.boundIds[i]))
            {
                UISpritePromptInfo.Get(boundsIco[i].gameObject).SetInfo(UserData.Instance.mScoreShopInfo.boundIds[i]);
            }

            boundsIco[i].spriteName = ServerData.Instance.GetItemIconName(UserData.Instance.mScoreShopInfo.boundIds[i]);
            boundsName[i].text = (UserData.Instance.mScoreShopInfo.descs[i]);
            targetScores[i].text = (UserData.Instance.mScoreShopInfo.prices[i].ToString());

            // A bought slot keeps its button visible with the used sprite and its collider off, so
            // it cannot be clicked again.
            if (UserData.Instance.mScoreShopInfo.isBuys[i] == 1)
            {
                btGetsBg[i].spriteName = "bt_exchange_2";
                btGets[i].SetActive(true);

                btGets[i].GetComponent<Collider>().enabled = false;
            }
            else
            {
                btGetsBg[i].spriteName = "bt_exchange_1";
                btGets[i].SetActive(true);

                btGets[i].GetComponent<Collider>().enabled = true;
            }
        }

        // The countdown is started by name so that StopCoroutine with the same string can halt it.
        StartCoroutine("TimeUpdate");
    }

    IEnumerator TimeUpdate()
    {
        while (true)
        {
            // Time left is the last refresh time plus six hours, minus the server time plus
            // seconds since startup. A refresh at 12:00, server time 15:00 and 600 seconds running
            // give 2:50:00, shown as 02:50:00.
            TimeSpan t_span = ServerManager.GetServerDate(UserData.Instance.mScoreShopInfo.timeLastRefresh).AddHours(6) - ServerManager.GetServerDate(UserData.Instance.mScoreShopInfo.nowtime).AddSeconds(Time.realtimeSinceStartup);

            // Only hours, minutes and seconds are shown, so whole days are dropped.
            textTime.text = t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
            // At zero or below, the automatic refresh is requested and the loop stops itself;
            // FHttpRefreshAuton starts it again after a successful reply.
            if (t_span.TotalSeconds <= 0)
            {
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_ScoreShopAutoRefresh(), FHttpRefreshAuton);
                StopCoroutine("TimeUpdate");
            }
            
            yield return new WaitForSeconds(1);
        }
    }

    void BtRefreshCallback(GameObject p_bt)
    {
        // With no manual refreshes left, a prompt opens and no confirmation is asked.
        if (UserData.Instance.mScoreShopInfo.handtimes <= 0)
        {
            UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfTimes);
            return;
        }
        UIMananger.Instance.InstantiateUI(GameUI.PromptAffirmOrCannel).GetComponent<UIAffirmOrCannelPrompt>().SetText(AffirmOrCannelPrompt.IntergalShopRefresh, BtDiamondRefreshAffirmCallback);
    }

    void BtExchangeCallback(GameObject p_bt)
    {
        t_exchangeId = int.Parse(p_bt.name);
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_ScoreShopBuyItem(int.Parse(p_bt.name)), FHttpExchange);
    }

    /// <summary>
    /// 兑换返回
    /// </summary>
    /// <param name="p_text"></param>
    private void FHttpExchange(string p_text)
    {
        Debuger.Log("FHttpExchange>>" + p_text);
        JsonData t_json = JsonMapper.ToObject(p_text);

        if (t_json["ret"].ToString() == "1000")
        {
            // On success the points, shop info and view are updated before the reward is saved and
            // the alert is shown.
            God.Instance.pvpInfo.bounsPoint = (int)t_json["data"]["bounsPoint"];
            UserData.Instance.InitScoreInfo(t_json);
            RefreshShow();

            // The save callback OnSaveDataFinish does nothing, so the alert does not wait for the
            // save.
            ServerData.Instance.SaveBoundsObjects(UserData.Instance.mScoreShopInfo.boundIds[t_exchangeId - 1],UserData.Instance.mScoreShopInfo.boundIdCount[t_exchangeId-1],OnSaveDataFinish);

            UIAlertView t_alert = PublicUIManager.Instance.CreateAlertView();
            t_alert.SetLabelText("兑换成功");
            t_alert.SetAbount("恭喜您！兑换成功！请收好您的奖品！\n多多参加PK竞技，赢得更多积分奖励！");

            AlertItem[] t_aitems = new AlertItem[1];

            for (int i = 0; i < t_aitems.Length; i++)
            {
                string t_icoatlas = ServerData.Instance.GetItemIconName(UserData.Instance.mScoreShopInfo.boundIds[t_exchangeId - 1].ToString());
                t_aitems[i] = new AlertItem(t_icoatlas, UserData.Instance.mScoreShopInfo.boundIdCount[t_exchangeId - 1], "-1");
            }

            t_alert.SetItems(t_aitems, UIAlertView.DisplayType.smallIco);
        }
    }

    void OnSaveDataFinish(string p_text)
    {
    }

    void FHttpRefreshAuton(string p_text)
    {
        JsonData t_json = JsonMapper.ToObject(p_text);

        if (t_json["ret"].ToString() == "1000")
        {
            UserData.Instance.InitScoreInfo(t_json);

            StartCoroutine("TimeUpdate");
            RefreshShow();
        }
    }

    void BtDiamondRefreshAffirmCallback()
    {
        // The manual refresh costs 100 diamonds. The local count is checked here before the
        // countdown is stopped and the request is sent.
        if (ServerData.Instance.database.diamondCount < 100)
        {
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);
            return;
        }

        StopCoroutine("TimeUpdate");
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_ScoreShopHandRefresh(), FHttpRefreshHande);
    }

    void FHttpRefreshHande(string p_text)
    {
        JsonData t_json = JsonMapper.ToObject(p_text);

        // A failed reply leaves the countdown stopped, since it is restarted only on success.
        if (t_json["ret"].ToString() == "1000")
        {
            //消费钻石统计
            m_TalkingData.Instance.TD_DiamondExpend("积分商城刷新", 1,100);
            UserData.Instance.InitScoreInfo(t_json);
            ServerData.Instance.SetDiamond(t_json);
            RefreshShow();

            StartCoroutine("TimeUpdate");
        }
    }

    void BtBackCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(this.gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.PvpMain);
    }
    
}
