/*
 * Drives the fight fund screen. Awake wires the buy, back and per-tier claim buttons found under
 * "Bounds", indexing the tier arrays by each child's numeric name. RefreshShow sets each tier's
 * button from whether the fund was bought, the server fight value and the tier's boundsStat.
 * Buying and claiming both end in RefreshShow, and a claim can also show a diamond reward alert.
 */
using LitJson;
using UnityEngine;

/// <summary>
///战力基金
/// </summary>
public class UIActive_FightFund_TE : MonoBehaviourBase
{

    private GameObject btBack;//返回按钮
    private GameObject btBuy;//购买按钮
    private UILabel textFightValue;//当前战力

    private GameObject[] btGets;
    private GameObject[] btGetTag;
    private UISprite[] btGetsBg;
    private UITexture banner;
    private ActiveSystem.ActiveItemInfo activeInfo;

    /// <summary>
    /// Fight value thresholds per tier; the Bounds container may hold at most seven children.
    /// </summary>
    private int[] tarGetFight = new int[7] { 2900, 7000, 15000, 20000, 33000, 60000, 70000 };
    /// <summary>
    /// Diamond amounts shown after a claim; index 6, the seventh tier, has no entry here and so
    /// gets no alert.
    /// </summary>
    private int[] Diamonds = new int[6] { 300, 500, 700, 900, 1100, 1250 };

    /// <summary>
    /// Tier index of the last claim button pressed; GetFinish reads it when the response arrives.
    /// </summary>
    private int t_boundsIndex;


    void Awake()
    {
        this.activeInfo = ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.FightFund);

        btBack = transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        btBuy = transform.FindChild("ButtonBuy").gameObject;
        textFightValue = transform.FindChild("fightValue").GetComponent<UILabel>();
        UIEventListener.Get(this.btBack).onClick = BtBackCallback;
        UIEventListener.Get(this.btBuy).onClick = BtBuyCallback;

        Transform t_grid = transform.FindChild("Bounds");
        this.btGets = new GameObject[t_grid.childCount];
        btGetTag = new GameObject[this.btGets.Length];
        btGetsBg = new UISprite[this.btGets.Length];
        for (int i = 0; i < t_grid.childCount; i++)
        {
            // Array slots come from each child's numeric name, so the children must be named 0 to
            // n-1; the label uses sibling order.
            t_grid.GetChild(i).FindChild("LabelFight").GetComponent<UILabel>().text = "战力要求:" + tarGetFight[i];
            this.btGets[int.Parse(t_grid.GetChild(i).name)] = t_grid.GetChild(i).FindChild("Button").gameObject;
            btGetTag[int.Parse(t_grid.GetChild(i).name)] = t_grid.GetChild(i).FindChild("tag").gameObject;
            btGetsBg[int.Parse(t_grid.GetChild(i).name)] = t_grid.GetChild(i).FindChild("Button").FindChild("Background").GetComponent<UISprite>();
            UIEventListener.Get(this.btGets[int.Parse(t_grid.GetChild(i).name)]).onClick = BtGetBoundsCallback;
        }

        banner = transform.FindChild("Banner").GetComponent<UITexture>();
        StartCoroutine(LoadLocalImage(activeInfo.path_Banner, this.banner));
        RefreshShow();
    }

    void RefreshShow()
    {
        this.textFightValue.text = "当前战力 " + UserData.Instance.fightValueOfServer.ToString();
        if (!UserData.Instance.mFightFund.noBuy) btBuy.SetActive(false);
        // Each tier starts as a greyed bt_reward_2 button with its collider off. It turns
        // claimable only if the fund is bought and the fight value is strictly above the
        // threshold, so 7000 against 7000 does not qualify.
        for (int i = 0; i < this.btGetTag.Length; i++)
        {
            btGetTag[i].SetActive(false);
            this.btGetsBg[i].spriteName = "bt_reward_2";
            this.btGets[i].SetActive(true);
            this.btGets[i].GetComponent<Collider>().enabled = false;
            if (!UserData.Instance.mFightFund.noBuy && UserData.Instance.fightValueOfServer > tarGetFight[i])
            {
                // boundsStat 0 means not yet claimed, so the button lights up; any other value
                // hides it and shows the tag.
                if (UserData.Instance.mFightFund.boundsStat[i] == 0)
                {
                    this.btGetsBg[i].spriteName = "bt_reward_1";
                    this.btGets[i].GetComponent<Collider>().enabled = true;
                }
                else
                {
                    btGetTag[i].SetActive(true);
                    this.btGets[i].SetActive(false);
                }
            }
        }
    }
    void BuyFinish()
    {
        RefreshShow();
    }

    void GetFinish(string p_text)
    {
        Debuger.Log("GetFinish<<" + p_text);
        // For example, index 2 shows 700 diamonds. The fund and diamond data are updated from the
        // response whether or not the alert shows.
        if (t_boundsIndex < Diamonds.Length)
        {
            m_TalkingData.Instance.TD_productDiamond("战力基金领取钻石", Diamonds[t_boundsIndex]);
            UIAlertView t_alert = PublicUIManager.Instance.CreateAlertView();
            t_alert.SetLabelText(string.Empty);
            t_alert.SetAbount("恭喜您！获得战力钻石奖励！");
            var items = new AlertItem[1];
            items[0] = new AlertItem("IapDiamond_smal", Diamonds[t_boundsIndex], "-1");
            t_alert.SetItems(items, UIAlertView.DisplayType.smallIco);
        }
        JsonData t_data = LitJson.JsonMapper.ToObject(p_text);
        UserData.Instance.InitFightFund(t_data);
        ServerData.Instance.SetDiamond(t_data);
        RefreshShow();
    }

    void BtBuyCallback(GameObject p_bt)
    {
        ShopManager.Instance.PayFightFund(BuyFinish);
    }
    void BtGetBoundsCallback(GameObject p_bt)
    {
        t_boundsIndex = int.Parse(p_bt.transform.parent.name.ToString());
        // The server numbers tiers from 1, so button index 0 requests tier 1.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetFightFund((int.Parse(p_bt.transform.parent.name) + 1)), GetFinish);
    }
    void BtBackCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(this.gameObject);
        // Returns to the activity center only while the shop view is not active.
        if (!MenuSceneUIManager.Instance.shopGUI.activeSelf)
            UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(true);
    }
}
