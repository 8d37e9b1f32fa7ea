/*
 * Shows a 30-day grid for the month card and drives both buying and daily claiming from one
 * button. Awake lays out the cells and calls RefreshShow, which reads the card's start, end and
 * current times from UserData to mark claimed, past and current days. The button buys the card
 * when there is no start time and otherwise requests the daily claim. Both paths end in
 * RefreshShow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

/// <summary>
/// 30日月卡界面
/// </summary>
public class UICardMonth : MonoBehaviour 
{
    GameObject btBack;
    GameObject btGet;
    UISprite imageGet;
    

    GameObject objBounds;
    List<Transform> bounds = new List<Transform>();

	void Awake () 
    {
        btBack = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        btGet = transform.FindChild("ButtonGet").gameObject;

        imageGet = btGet.transform.FindChild("tag").GetComponent<UISprite>();
        objBounds = transform.FindChild("Bounds").gameObject;


        UIEventListener.Get(btBack).onClick = BtBackCallback;
        UIEventListener.Get(btGet).onClick = BtGetCallback;

        // Five rows of six make 30 cells spaced 70 units apart, numbered in the order they are
        // added; for example, i=1, j=2 sits at (140, -70) and is labelled 9.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                GameObject t_obj = NGUITools.AddChild(objBounds, Resources.Load("GUI/ActiveUI/cardMonth_Item") as GameObject);
                t_obj.transform.localPosition = new Vector3(j * 70, i * -70, 0);

                bounds.Add(t_obj.transform);
                t_obj.transform.FindChild("date").GetComponent<UILabel>().text = bounds.Count.ToString();
            }
        }

        RefreshShow();
	}

    void RefreshShow()
    {
        // A negative start time means no card is owned, so the button shows the buy wording.
        if (UserData.Instance.mMonthCard.startTime < 0)
        {
            imageGet.spriteName = "CardMonth_word_1";
            imageGet.MakePixelPerfect();
        }
        else
        {
            imageGet.spriteName = "CardMonth_word_2";
            imageGet.MakePixelPerfect();

            
            DateTime t_startTime = ServerManager.GetServerDate(UserData.Instance.mMonthCard.startTime);
            DateTime t_endTime = ServerManager.GetServerDate(UserData.Instance.mMonthCard.endTime);
            DateTime t_todayTime = ServerManager.GetServerDate(UserData.Instance.mMonthCard.todayTime);

            // After the end date the method returns before touching any cell, so the grid keeps
            // its built state.
            if (t_todayTime > t_endTime)
            {
                return;
            }

            // Whole calendar days since the start give the index of today's cell. A start on the
            // 1st and today on the 3rd gives 2, so unclaimed cells 0 and 1 get the
            // CardMonth_reward_2 background and cell 2 is highlighted.
            int t_day = (int)(t_todayTime.Date - t_startTime.Date).TotalDays;
            int[] t_months = UserData.Instance.mMonthCard.months;

            for (int i = 0; i < t_months.Length; i++)
            {
                if (t_months[i] == 1)
                {
                    bounds[i].FindChild("tag").gameObject.SetActive(true);
                }
                else if (i < t_day)
                {
                    bounds[i].FindChild("bg").GetComponent<UISprite>().spriteName = "CardMonth_reward_2";
                }

                // Today's cell shows the effect unless it is already claimed; in that case the
                // effect is turned off and the claim button is hidden.
                if (i == t_day)
                {
                    bounds[i].FindChild("effect").gameObject.SetActive(true);
                    if (t_months[i] == 1)
                    {
                        bounds[i].FindChild("effect").gameObject.SetActive(false);
                        btGet.SetActive(false);
                    }
                }
            }
        }
    }

    void BtBackCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(this.gameObject);

        // The activity centre is reopened only when the shop panel is not active.
        if (!MenuSceneUIManager.Instance.shopGUI.activeSelf)
            UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(true);
    }

    void BuyFinish()
    {
        RefreshShow();
    }

    void GetFinish(string p_text)
    {
        Debuger.Log("GetFinish<<" + p_text);
        JsonData t_json = LitJson.JsonMapper.ToObject(p_text);

        // The reply updates diamonds and the card state, and the alert shows a fixed 100 diamonds.
        ServerData.Instance.SetDiamond(t_json);
        m_TalkingData.Instance.TD_productDiamond("月卡领取钻石", 100);

        UIAlertView t_alert = PublicUIManager.Instance.CreateAlertView();
        t_alert.SetLabelText(string.Empty);
        t_alert.SetAbount("恭喜您！获得每日钻石奖励！");
        AlertItem[] t_aitems = new AlertItem[1];
        t_aitems[0] = new AlertItem("IapDiamond_smal", 100, "-1");
        t_alert.SetItems(t_aitems, UIAlertView.DisplayType.smallIco);

        UserData.Instance.InitMonthCard(t_json);

        RefreshShow();
    }
    void BtGetCallback(GameObject p_bt)
    {
        if (UserData.Instance.mMonthCard.startTime < 0)
        {
            ShopManager.Instance.PayMonthCard(new ShopManager.DE_PayMonthCard(BuyFinish));
        }
        else
        {
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetMonthCard(), GetFinish);
        }
    }
}
