/*
 * Runs the daily login bonus panel. OpenLoginBounds highlights the current day and marks earlier
 * days with the claimed text. It then starts a coroutine that drops the panel in over one second
 * while input is blocked, and afterwards fills icons and amounts from UserData's bonus list.
 * Claiming sends an update request; its reply logs analytics and saves the item, and the save's
 * reply closes the panel, opens gongGaoGUI and shows an alert with the item's icon and amount.
 * bt_Ban keeps the claim button from sending again until the panel is next enabled.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UILoginBounds : MonoBehaviour
{

    static UILoginBounds instance;

    public GameObject up;
    public Transform initPoint;
    public Transform endPoint;
    public GameObject starEffect;
    public UISprite[] backgrounds;
    public UILabel[] boundAbouts;
    public UISprite[] boundIco;
    public GameObject doubleBound;

    public GameObject buttonLingQu;
    public GameObject tanks;

    /// <summary>
    /// The day's reward, chosen in RefreshInfo and read by both claim callbacks.
    /// </summary>
    public BoundInfo boundData;

    public static UILoginBounds Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        UIEventListener.Get(buttonLingQu).onClick = OnGetCallback;
    }

    /// <summary>
    /// When the panel goes from inactive to active this runs inside OpenLoginBounds'
    /// SetActive(true), before that method marks earlier days, so clearing the texts here does not
    /// wipe those marks.
    /// </summary>
    void OnEnable()
    {
        buttonLingQu.SetActive(false);

        bt_Ban = false;

        for (int a = 0; a < boundAbouts.Length; a++)
        {
            boundAbouts[a].text = string.Empty;
        }

        tanks.SetActive(false);

        // The double-bonus badge shows while fewer than seven whole days have passed since
        // registration, i.e. day differences 0 through 6.
        if (GetReisterTime() < 7)
            doubleBound.SetActive(true);
        else
            doubleBound.SetActive(false);
    }

    int GetReisterTime()
    {
        // Counts whole days between server time now and registerTime; e.g. 6 days and 23 hours
        // gives 6.
        return (ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime) - ServerManager.GetServerDate(ServerManager.FirstLonginTime)).Days;
    }

    void RefreshInfo(System.Collections.Generic.List<BoundInfo> p_info)
    {
        print("God.Instance.user.loginInfo.landDayCount<<" + God.Instance.user.loginInfo.landDayCount);
        // Days past 6 take the seventh entry, so p_info needs at least seven items; e.g.
        // landDayCount 9 picks index 6.
        boundData = p_info[Mathf.Min(God.Instance.user.loginInfo.landDayCount, 6)];

        // p_info and boundAbouts are indexed by boundIco's length, so both need at least as many
        // entries as there are icons.
        for (int a = 0; a < boundIco.Length; a++)
        {
            boundIco[a].spriteName = God.Instance.goodsInfoM.goodsInfoList[p_info[a].id].icoName;
            UISpritePromptInfo.Get(boundIco[a].gameObject).SetInfo(p_info[a].id, 0);

            // Rows already showing 已领取 keep that text; the other rows show count times ratio, e.g.
            // count 50 with ratio 2 shows 100.
            if (boundAbouts[a].text != "已领取")
            {
                boundAbouts[a].text = ServerData.Instance.BoundsObjectsToAbount(p_info[a].id, (p_info[a].count * p_info[a].ratio).ToString());
            }
        }

        for (int a = 0; a < boundIco.Length; a++)
        {
            // Sizes are set after the sprite names change, fixing every icon at 60 by 60.
            boundIco[a].SetDimensions(60, 60);
        }

        buttonLingQu.SetActive(true);
    }

    void OnDisable()
    {
        if (tanks)
        {
            tanks.SetActive(true);
        }
    }

    public void OpenLoginBounds(int _day)
    {
        // Days beyond 6 are clamped, so from day 6 on the last slot stays highlighted and the six
        // slots before it show as claimed.
        if(_day > 6)
        {
            _day = 6;
        }
        gameObject.SetActive(true);
        StartCoroutine("DisPlayLoginBoundsUI");

        // Input stays blocked until DisPlayLoginBoundsUI closes the block after the one-second
        // drop.
        M_UIInputBan.Instance.Open();

        for (int a = 0; a < backgrounds.Length; a++)
        {
            if (a == _day)
            {
                backgrounds[a].spriteName = "Daily_Sign2";
            }
            else
            {
                backgrounds[a].spriteName = "Daily_Sign1";
            }
        }

        for (int a = 0; a < boundAbouts.Length; a++)
        {
            if (a < _day)
            {
                boundAbouts[a].text = "已领取";
            }
        }
    }

    IEnumerator DisPlayLoginBoundsUI()
    {
        up.transform.position = initPoint.position;

        iTween.MoveTo(up, iTween.Hash("position", endPoint.position, "time", 1, "easeType", iTween.EaseType.easeOutBounce));

        yield return new WaitForSeconds(1);

        M_UIInputBan.Instance.Close();

        // With no bonus list the claim button stays hidden, since only RefreshInfo shows it.
        if (UserData.Instance.LoginBound() != null)
            RefreshInfo(UserData.Instance.LoginBound());
    }

    bool bt_Ban = false;

    void OnGetCallback(GameObject _button)
    {
        if (bt_Ban)
            return;
        // Stays set until OnEnable clears it when the panel next opens.
        bt_Ban = true;

        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_UpdateLoginBound(), LingQuFinish);

        // Name and count are captured at click time, before the reply arrives, for use in the
        // final alert.
        _name = ServerData.Instance.GetItemIconName(boundData.id);
        _count = boundData.count * boundData.ratio;
    }

    string _name;
    int _count;

    void LingQuFinish(string _text)
    {
        Debuger.Log("LingQuFinish>>" + _text);
        m_TalkingData.Instance.TD_seriesLogin(God.Instance.user.loginInfo.landDayCount);
        // Analytics record the base count without the ratio, while the save uses count times
        // ratio.
        if (ServerData.Instance.IsDiamond(boundData.id))
            m_TalkingData.Instance.TD_productDiamond("登录奖励钻石", boundData.count);
        else if (ServerData.Instance.IsGold(boundData.id.ToString()))
            m_TalkingData.Instance.TD_productGoldCount("登录奖励金币", boundData.count);
        ServerData.Instance.SaveBoundsObjects(boundData.id, boundData.count * boundData.ratio, OnHandleFinsh);
    }

    void OnHandleFinsh(string _text)
    {
        MenuSceneUIManager.Instance.gongGaoGUI.SetActive(true);
        gameObject.SetActive(false);

        UIAlertView uiItem = PublicUIManager.Instance.CreateAlertView();
        uiItem.SetLabelText("连续登录奖励");
        uiItem.SetAbount("连续登录天数越多，获得的奖励越丰厚！");
        uiItem.SetItems(new AlertItem[] { new AlertItem(_name, _count, "-1") }, UIAlertView.DisplayType.smallIco);
    }
}
