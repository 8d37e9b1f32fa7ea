/*
 * Drives a multi-tab in-game shop. Start requests the shop configuration, the parsers turn the
 * response into per-tab lists plus a single hot sale entry, and exchangeUI rebuilds the scroll
 * view for the current tab in a coroutine. Clicking an item dispatches on its UI type; most types
 * open a confirmation panel and store a pending request URL and completion handler in two shared
 * fields. requestBuyPropShopGoodsCallBack sends that request, and the matching Finished handler
 * updates currencies, shows a success alert and, for some tabs, reparses and rebuilds. FixedUpdate
 * shows or hides the scroll arrows by comparing the panel's clip offset with mPanelMaxX, which
 * generateUI sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Globalization;

public class PropShopManager : MonoBehaviour
{
#region Static GameObject Path
    /// <summary>
    /// Resource paths loaded with Resources.Load. The container holds slots item0 to item3 used by
    /// generateUI. The prop panel serves prop, bonus, challenge and hot sale purchases, and the pkg
    /// panel serves package and VIP purchases.
    /// </summary>
    public const string propShopContainerUIPrefabURI = "GUI/PropShopPrefab/itemContainer";
    public const string buyPropUIPrefabURI = "GUI/PropShopPrefab/Panel_BuyPropShop";
    public const string buyPkgUIPrefabURI = "GUI/PropShopPrefab/Panel_BuyPkgShop";
#endregion

    /// <summary>
    /// Slots per container. generateUI splits a list into containers of this size, so 9 entries
    /// fill containers 0, 1 and 2 with 4, 4 and 1 visible slots.
    /// </summary>
    private const int UIITEM_COUNT = 4;
    /// <summary>
    /// FixedUpdate hides the right arrow once the clip offset reaches this value. It starts at 500,
    /// but generateUI overwrites it with 570 per container after the first, so three containers
    /// give 1140 and a single container gives 0.
    /// </summary>
    private int mPanelMaxX = 500;
    //ico
    private List<UISprite> icos = new List<UISprite>();
    //freecount
    private List<UILabel> freeCounts = new List<UILabel>();
    //price
    private List<UILabel> prices = new List<UILabel>();
    //Count
    private List<UILabel> Counts = new List<UILabel>();

    /// <summary>
    /// Root objects of the IAP entries. Each is renamed to its list index so that BtDiamondCallback
    /// can parse the index back from the clicked object's name.
    /// </summary>
    private List<GameObject> buyButtons = new List<GameObject>();

    /// <summary>
    /// Culture passed to the "c0" currency format for IAP prices, which gives whole-number prices
    /// with that culture's currency symbol.
    /// </summary>
    private System.Globalization.CultureInfo Culinfo = System.Globalization.CultureInfo.CreateSpecificCulture("zh-Cn"); 
    /*****
     * config数据信息
     ****/
    protected UIPropItemShop_Item mHotSaleItem;
    //道具商店、vip商店、周期奖励商店奖励
    //商店时间和挑战赛商店转盘数据
    protected List<PropShopConf> mPropShopConfList;
    protected List<PropShopConf> mVIPShopConfList;
    protected List<PropShopConf> mBounsShopConfList;
    protected List<PropShopConf> mChallengeShopConfList;
    /// <summary>
    /// Replaced on each hot sale parse and handed to the purchase panel when the hot sale item is
    /// bought.
    /// </summary>
    protected PropShopConf mHotSaleConf;

    /// <summary>
    /// Filled by praseChallengeShopConf with the response's handtimes and server timestamp, paired
    /// with Time.realtimeSinceStartup read at parse time. After a refresh, handtimes is also pushed
    /// to UIPropShop_refresh.
    /// </summary>
    public PropShopData mChallengeShopData;
    public PropShopData mBounsShopShopData;

    /// <summary>
    /// Holds the last full configuration response. buyVIPShopGoodsFinished reparses the VIP list
    /// from it after the user's VIP data changes, without sending a new request.
    /// </summary>
    protected JsonData mServerConfJson;

    /// <summary>
    /// Assigned in Awake, so Instance returns null before any Awake has run, and it returns the
    /// most recently awakened instance if there are several.
    /// </summary>
    private static PropShopManager instance;
    public static PropShopManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Creates the lists and data objects that the parsers Clear and fill. exchangeUI can therefore
    /// hand non-null lists to generateUI for the prop, VIP, bonus and challenge tabs even before
    /// the server answers.
    /// </summary>
    private void Awake()
    {
        instance = this;
        Debuger.EnableLog = true;
        mPropShopConfList = new List<PropShopConf>();
        mVIPShopConfList = new List<PropShopConf>();
        mBounsShopConfList = new List<PropShopConf>();
        mChallengeShopConfList = new List<PropShopConf>();
        mHotSaleConf = new PropShopConf();
        mChallengeShopData = new PropShopData();
        mBounsShopShopData = new PropShopData();
    }

    private void OnEnable()
    {

    }
    /// <summary>
    /// The only entry point for loading. When the server finishes, getRefreshPropShopUI receives
    /// the raw response and drives parsing and the first build.
    /// </summary>
    void Start()
    {
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetPropShopUI(),
            new ServerManager.EventHandlerServerFinish(getRefreshPropShopUI)); 
    }

    void FixedUpdate()
    {
        // Runs only when both arrow objects are assigned. The branches are tested in order, so the
        // first match wins.
        if (UIPropItemShop.Instance.mArrowRight && UIPropItemShop.Instance.mArrowLeft)
        {
            // Worked cases with mPanelMaxX at 570: an offset of 600 shows only the left arrow, 5
            // or any negative offset shows only the right arrow, and 300 shows both.
            if (UIPropItemShop.Instance.mScrollViewPanel.clipOffset.x >= mPanelMaxX)
            {
                UIPropItemShop.Instance.mArrowRight.SetActive(false);
                UIPropItemShop.Instance.mArrowLeft.SetActive(true);
            }
            else if (UIPropItemShop.Instance.mScrollViewPanel.clipOffset.x <= 10.0f)
            {
                UIPropItemShop.Instance.mArrowLeft.SetActive(false);
                UIPropItemShop.Instance.mArrowRight.SetActive(true);

            }
            else if (UIPropItemShop.Instance.mScrollViewPanel.clipOffset.x <= mPanelMaxX && UIPropItemShop.Instance.mScrollViewPanel.clipOffset.x >= 0)
            {
                UIPropItemShop.Instance.mArrowLeft.SetActive(true);
                UIPropItemShop.Instance.mArrowRight.SetActive(true);
            }
            else
            {
                UIPropItemShop.Instance.mArrowLeft.SetActive(false);
                UIPropItemShop.Instance.mArrowRight.SetActive(false);
            }
        }
    }

    //刷新服务器数据后
    private void getRefreshPropShopUI(string jsonStr)
    {
        // Order matters here. The lists must be parsed before exchangeUI builds the tab currently
        // selected in UIPropItemShop. The two timer methods are then invoked by name on
        // UIPropItemShop every second, starting after a one-second delay.
        Debuger.Log(jsonStr);
        initPrasePropShopConf(jsonStr);
        exchangeUI(UIPropItemShop.Instance.mShowUIType);
        UIPropItemShop.Instance.InvokeRepeating("updateRefreshChallengeShopTimerBar", 1, 1);
        UIPropItemShop.Instance.InvokeRepeating("updateRefreshBounsShopTimerBar", 1, 1);
    }
    #region 解析服务器返回商店数据
    /// <summary>
    /// Parses the string once and keeps the tree for later VIP reparsing. The tree is stored even
    /// when ret signals failure. Each parser returns early unless ret is "1000", so a failed
    /// response leaves the previous lists in place.
    /// </summary>
    public void initPrasePropShopConf(string jsonStr)
    {
        JsonData confJsonData = JsonMapper.ToObject(jsonStr);
        mServerConfJson = confJsonData;

        // The raw string is forwarded so GiftManager can build its own package list. exchangeUI
        // reads the package tab from GiftManager.pkgShopConfList rather than from a list parsed
        // here.
        GiftManager.OnPropShopConfCallback(jsonStr);

        prasePropItemShopConf(confJsonData);
        praseVIPShopConf(confJsonData);
        praseBounsShopConf(confJsonData);
        praseChallengeShopConf(confJsonData);
        praseHotSaleConf(confJsonData);
    }
    public void prasePropItemShopConf(JsonData confJsonData)
    {
        // "1000" is the success code that every response handler in this class checks. The lookups
        // below into goodsInfoList require every itemId to exist there; a missing id makes the
        // dictionary indexer throw partway through the list.
        if (confJsonData["ret"].ToString() != "1000") { return; }
        JsonData propJsonData = confJsonData["data"]["propShop"];
        mPropShopConfList.Clear();
        for (int i = 0; i < propJsonData.Count; i++)
        {
            PropShopConf conf = new PropShopConf();
            conf.index = propJsonData[i]["index"].ToString();
            conf.itemId = propJsonData[i]["itemId"].ToString();
            conf.name = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].name;
            // Description rule used by every parser: if the goods' skillName is not "0", the
            // description is property, a newline and skillName; otherwise it is goodsIntro.
            conf.desc = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName != "0" ? God.Instance.goodsInfoM.goodsInfoList[conf.itemId].property + "\n" + God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName : God.Instance.goodsInfoM.goodsInfoList[conf.itemId].goodsIntro;
            // The price is parsed from the value's string form, so either a JSON number or a
            // numeric string is accepted. The count below uses the explicit int conversion, which
            // expects a JSON integer.
            conf.price = int.Parse(propJsonData[i]["price"].ToString());
            conf.priceType = propJsonData[i]["priceType"].ToString();
            
            PropShopConf.PropShopGift gift = new PropShopConf.PropShopGift();
            gift.id = conf.itemId;
            gift.count = (int)propJsonData[i]["count"];
            conf.gift.Add(gift);
            // A prop entry always carries exactly one gift, the item itself, and itemCount mirrors
            // that gift's count.
            conf.itemCount = gift.count;

            mPropShopConfList.Add(conf);
        }
    }
    public void praseVIPShopConf(JsonData confJsonData)
    {
        if (confJsonData["ret"].ToString() != "1000") { return; }
        JsonData vipJsonData = confJsonData["data"]["vipShop"];
        mVIPShopConfList.Clear();
        for (int i = 0; i < vipJsonData.Count; i++)
        {
            // Stays true unless the user's VIP purchase list already contains this itemId. In that
            // case the entry is kept but marked as bought.
            bool t_isNeedCheckUserDataEndTime = true;
            for (int k = 0; k < UserData.Instance.mVIPInfo.vipShopList.Count; k++)
            {
                if (UserData.Instance.mVIPInfo.vipShopList[k].id == vipJsonData[i]["itemId"].ToString())
                {
                    t_isNeedCheckUserDataEndTime = false;
                    break;
                }
            }

            PropShopConf conf = new PropShopConf();
            conf.index = vipJsonData[i]["index"].ToString();
            conf.itemId = vipJsonData[i]["itemId"].ToString();
            print("conf.itemId<<" + conf.itemId);
            conf.name = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].name;
            conf.desc = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName != "0" ? God.Instance.goodsInfoM.goodsInfoList[conf.itemId].property + "\n" + God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName : God.Instance.goodsInfoM.goodsInfoList[conf.itemId].goodsIntro;
            conf.price = (int)vipJsonData[i]["price"];
            conf.priceType = vipJsonData[i]["priceType"].ToString();
            conf.vipLv = (int)vipJsonData[i]["vipLv"];
            conf.endTime = (int)vipJsonData[i]["endTime"];

            // Entries not yet bought are checked for expiry. With endTime 100 and server time 150
            // the difference is -50, so the entry is skipped by continue and never reaches the
            // list. Bought entries are kept regardless of endTime and have no click handler in
            // generateUI.
            if (t_isNeedCheckUserDataEndTime)
            {
                if (conf.endTime - ServerData.Instance.database.nowServerTime < 0)
                {
                    conf.isBuy = true;
                    continue;
                }
            }
            else
            {
                conf.isBuy = true;
            }

            for (int j = 0; j < vipJsonData[i]["gift"].Count; j++)
            {
                PropShopConf.PropShopGift gift = new PropShopConf.PropShopGift();
                gift.id = vipJsonData[i]["gift"][j]["id"].ToString();
                gift.count = (int)vipJsonData[i]["gift"][j]["count"];
                conf.gift.Add(gift);
            }
            // VIP entries count as one unit whatever their gift counts, and each gift is copied
            // into conf.gift for the package panel to show.
            conf.itemCount = 1;
            mVIPShopConfList.Add(conf);
        }
    }
    public void praseBounsShopConf(JsonData confJsonData)
    {
        if (confJsonData["ret"].ToString() != "1000") { return; }
        // Bonus entries take index from "id" and the displayed item from the first gift, so an
        // entry with an empty gift array throws. isBuy is true only when "buy" is the string "1".
        JsonData raceJsonData = confJsonData["data"]["bounsShop"]["list"];
        mBounsShopConfList.Clear();
        for (int i = 0; i < raceJsonData.Count; i++)
        {
            PropShopConf conf = new PropShopConf();
            conf.index = raceJsonData[i]["id"].ToString();
            conf.itemId = raceJsonData[i]["gift"][0]["id"].ToString();
            conf.name = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].name;
            conf.desc = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName != "0" ? God.Instance.goodsInfoM.goodsInfoList[conf.itemId].property + "\n" + God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName : God.Instance.goodsInfoM.goodsInfoList[conf.itemId].goodsIntro;
            conf.price = (int)raceJsonData[i]["price"];
            conf.priceType = raceJsonData[i]["priceType"].ToString();
            conf.isBuy = raceJsonData[i]["buy"].ToString() == "1" ? true : false;
            for (int j = 0; j < raceJsonData[i]["gift"].Count; j++)
            {
                PropShopConf.PropShopGift gift = new PropShopConf.PropShopGift();
                gift.id = raceJsonData[i]["gift"][j]["id"].ToString();
                gift.count = (int)raceJsonData[i]["gift"][j]["count"];
                conf.gift.Add(gift);
                // itemCount is overwritten on every gift, so it ends as the count of the last
                // gift.
                conf.itemCount = gift.count;
            }
            mBounsShopConfList.Add(conf);
        }
        // These fields are read even when the list is empty. The buy and refresh handlers also
        // call this parser on their own responses, so those responses must carry the same
        // data.bounsShop shape, including handtimes and timestamp.
        mBounsShopShopData.handtimes = (int)confJsonData["data"]["bounsShop"]["handtimes"];
        mBounsShopShopData.refreshTime = (int)confJsonData["data"]["bounsShop"]["timestamp"];
        mBounsShopShopData.runTime = Time.realtimeSinceStartup;
    }
    public void praseChallengeShopConf(JsonData confJsonData)
    {
        if (confJsonData["ret"].ToString() != "1000") { return; }
        JsonData raceJsonData = confJsonData["data"]["challengeShop"]["list"];
        mChallengeShopConfList.Clear();
        for (int i = 0; i < raceJsonData.Count; i++)
        {
            PropShopConf conf = new PropShopConf();
            // Same layout as the bonus list. No buy flag is read, so every entry keeps
            // PropShopConf's default isBuy and gets a click handler unless that default is true.
            conf.index = raceJsonData[i]["id"].ToString();
            conf.itemId = raceJsonData[i]["gift"][0]["id"].ToString();
            conf.name = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].name;
            conf.desc = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName != "0" ? God.Instance.goodsInfoM.goodsInfoList[conf.itemId].property + "\n" + God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName : God.Instance.goodsInfoM.goodsInfoList[conf.itemId].goodsIntro;
            conf.price = (int)raceJsonData[i]["price"];
            conf.priceType = raceJsonData[i]["priceType"].ToString();
            for (int j = 0; j < raceJsonData[i]["gift"].Count; j++)
            {
                PropShopConf.PropShopGift gift = new PropShopConf.PropShopGift();
                gift.id = raceJsonData[i]["gift"][j]["id"].ToString();
                gift.count = (int)raceJsonData[i]["gift"][j]["count"];
                conf.gift.Add(gift);
                conf.itemCount = gift.count;
            }
            mChallengeShopConfList.Add(conf);
        }
        //挑战商店计时器数据
        mChallengeShopData.handtimes = (int)confJsonData["data"]["challengeShop"]["handtimes"];
        mChallengeShopData.refreshTime = (int)confJsonData["data"]["challengeShop"]["timestamp"];
        mChallengeShopData.runTime = Time.realtimeSinceStartup;
       
    }
    public void praseHotSaleConf(JsonData confJsonData)
    {
        if (confJsonData["ret"].ToString() != "1000") { return; }
        // The hot sale is a single object rather than an array. Its entry is stored in
        // mHotSaleConf and also bound directly to a fixed background object instead of going
        // through generateUI.
        JsonData hotJsonData = confJsonData["data"]["hotShop"];

        PropShopConf conf = new PropShopConf();
        conf.index = hotJsonData["index"].ToString();
        conf.itemId = hotJsonData["itemId"].ToString();
        conf.name = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].name;

        conf.desc = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName != "0" ? God.Instance.goodsInfoM.goodsInfoList[conf.itemId].property + "\n" + God.Instance.goodsInfoM.goodsInfoList[conf.itemId].skillName : God.Instance.goodsInfoM.goodsInfoList[conf.itemId].goodsIntro;
        conf.price = (int)hotJsonData["price"];
        conf.priceType = hotJsonData["priceType"].ToString();

        conf.endTime = (int)hotJsonData["endTime"];

        string t_iconpath = God.Instance.goodsInfoM.goodsInfoList[conf.itemId].icoName;

        PropShopConf.PropShopGift gift = new PropShopConf.PropShopGift();
        gift.id = conf.itemId;
        gift.count = (int)hotJsonData["count"];
        conf.gift.Add(gift);
        conf.itemCount = gift.count;
        mHotSaleConf = conf;

        // The first argument is the position that generateUI passes for each list entry; here it
        // is 0 because there is only one hot sale entry. The icon path comes from the goods info
        // lookup above.
        PropShopItemAttr attr = new PropShopItemAttr(0, conf.index, conf.itemId, UIPropItemShop.EnumPropItemUI.eHotSale, conf.name, conf.desc, t_iconpath, conf.price, conf.priceType, conf.itemCount);

        // A new UIPropItemShop_itemHotSale component is added to mHotSaleBg on every call, and its
        // click goes to the shared dispatcher.
        UIPropItemShop_itemHotSale item = UIPropItemShop.Instance.mHotSaleBg.AddComponent<UIPropItemShop_itemHotSale>();

        item.mAttr = attr;
        item.setEndTime(conf.endTime);

        UIEventListener.Get(item.gameObject).onClick = buyItemGoodsCallBack;

        // Hidden once expired. With endTime 1000 and server time 1200 the difference is negative,
        // so the object is deactivated, though its component and click handler stay attached.
        if (conf.endTime - ServerData.Instance.database.nowServerTime < 0)
        {
            item.gameObject.SetActive(false);
        }

    }
    #endregion
    #region 构造UI
    /// <summary>
    /// The IAP toggle is set both before and after waiting for the end of the frame. Destroy in
    /// exchangeUI is deferred until after the current update, so after the wait childCount counts
    /// only the entries created below.
    /// </summary>
    IEnumerator generateIapUI(Transform scrollviewChild)
    {
        UIPropItemShop.Instance._btIAP.GetComponent<UIToggle>().value = true;
        yield return new WaitForEndOfFrame();
        UIPropItemShop.Instance._btIAP.GetComponent<UIToggle>().value = true;
        //-----首先实例化两个UI----------------------------
        int t_listLength = ShopManager.Instance.mIAPDiamond.Count;
        for (int i = 0; i < t_listLength; i++)
        {
            // Creates one small entry per mIAPDiamond item. NGUITools.AddChild parents each entry
            // under the scroll view child.
            GameObject _item = NGUITools.AddChild(scrollviewChild.gameObject, Resources.Load("ItemPrefabOfShop_small") as GameObject);
        }
        //-----初始化-------------------------------------
        icos.Clear();
        Counts.Clear();
        freeCounts.Clear();
        prices.Clear();
        buyButtons.Clear();
        Transform t_item01 =  scrollviewChild;

        // Collects the labelled parts of every child by name ("icon", "descLabel", "tag",
        // "priceLabel"). A child missing any of them throws, and the i-th child lines up with
        // mIAPDiamond[i].
        for (int i = 0; i < t_item01.childCount; i++)
        {
            icos.Add(t_item01.GetChild(i).FindChild("icon").GetComponent<UISprite>());
            Counts.Add(t_item01.GetChild(i).FindChild("descLabel").GetComponent<UILabel>());
            freeCounts.Add(t_item01.GetChild(i).FindChild("tag").GetComponent<UILabel>());
            prices.Add(t_item01.GetChild(i).FindChild("priceLabel").GetComponent<UILabel>());
            buyButtons.Add(t_item01.GetChild(i).gameObject);
            Transform t_tran = t_item01.GetChild(i);
            t_tran.name = i.ToString();
        }
        //--------------赋值-----------------------------
        int t_index = 0;
        // t_index is 0, so i - t_index is simply i and each slot shows the matching mIAPDiamond
        // entry.
        for (int i = t_index; i < icos.Count; i++)
        {
            icos[i].spriteName = ShopManager.Instance.mIAPDiamond[i - t_index].icoName;
            
            icos[i].MakePixelPerfect();
            // "N0" gives group separators and no decimals, so 12000 shows as 12,000 followed by
            // the diamond text.
            Counts[i].text = ShopManager.Instance.mIAPDiamond[i - t_index].count.ToString("N0") + "钻石";
            bool isSend = false;
            // Checks whether this package's buyId is already in the user's sendList, which decides
            // whether the first-purchase tag may still appear.
            for (int j = 0; j < UserData.Instance.mShouChouData.sendList.Count; j++)
            {
                if (ShopManager.Instance.mIAPDiamond[i - t_index].buyId == UserData.Instance.mShouChouData.sendList[j])
                {
                    isSend = true;
                    break;
                }
            }
            // Tag choice in order: freeCount above 0 with no sendList match shows the
            // first-purchase double tag; otherwise cmpFreeCount above 0 shows that bonus amount;
            // otherwise the tag is hidden. For example, freeCount 5 with a sendList match and
            // cmpFreeCount 20 shows the 20-diamond tag.
            if (ShopManager.Instance.mIAPDiamond[i - t_index].freeCount > 0 && !isSend)
            {
                freeCounts[i].gameObject.SetActive(true);
                freeCounts[i].text = "首次\n双倍";
            }
            else if (ShopManager.Instance.mIAPDiamond[i - t_index].cmpFreeCount > 0)
            {
                freeCounts[i].gameObject.SetActive(true);
                freeCounts[i].text = "赠送\n" + ShopManager.Instance.mIAPDiamond[i - t_index].cmpFreeCount + "钻";
            }
            else
            {
                freeCounts[i].gameObject.SetActive(false);
            }
            // With the zh-CN culture, a price of 6 formats as ¥6 followed by the buy text. A price
            // of 0 replaces the whole label with the free text.
            prices[i].text = ShopManager.Instance.mIAPDiamond[i - t_index].price.ToString("c0", Culinfo) + "购买";
            if (ShopManager.Instance.mIAPDiamond[i - t_index].price == 0)
            {
                prices[i].text = "免费";
            }
            buyButtons[i].name = (i - t_index).ToString();
            UIEventListener.Get(buyButtons[i]).onClick = BtDiamondCallback;
        }
        //-------------------------------------
        UIPropItemShop.Instance.mScrollViewPanel.transform.localPosition = new Vector3(0, -2, 0);
        UIPropItemShop.Instance.mScrollViewPanel.clipOffset = new Vector2(0, 0);

        UIGrid grid = scrollviewChild.GetComponent<UIGrid>();
        grid.transform.localPosition = Vector3.zero;
        grid.Reposition();

        scrollviewChild.parent.GetComponent<UIScrollView>().ResetPosition();

    }
    /// <summary>
    /// Recovers the entry index from the clicked object's name. Entries whose buyId is "ads_1" go
    /// to ShopManager.PayDiamond with that id; every other entry is passed whole to
    /// ClickSDK.Instance.Pay.
    /// </summary>
    private void BtDiamondCallback(GameObject p_bt)
    {
        if (ShopManager.Instance.mIAPDiamond[int.Parse(p_bt.name)].buyId == "ads_1")
        {
            ShopManager.Instance.PayDiamond(ShopManager.Instance.mIAPDiamond[int.Parse(p_bt.name)].buyId);
        }
        else
        {
            ClickSDK.Instance.Pay(ShopManager.Instance.mIAPDiamond[int.Parse(p_bt.name)]);
        }

    }
    IEnumerator generateUI(Transform scrollviewChild, List<PropShopConf> conf, UIPropItemShop.EnumPropItemUI uiType)
    {
        // Waits for the children destroyed in exchangeUI to disappear, so that Find by container
        // name below cannot hit an old container with the same name.
        yield return new WaitForEndOfFrame();

        UIPropItemShop.Instance.mArrowLeft.SetActive(false);
        UIPropItemShop.Instance.mArrowRight.SetActive(false);

        // Index of the last container, using C# integer division, which truncates toward zero. 9
        // entries give (8)/4 = 2, so containers 0 to 2 are built; 4 entries give 0; 0 entries give
        // (-1)/4 = 0, so one container is still created.
        int containerCount = (conf.Count - 1) / UIITEM_COUNT;
        int curContainer = 1;  //当前处于第几个Container
        //panel的最大可滑动区域
        for (int i = 0; i <= containerCount; i++)
        {
            GameObject itemObj = Instantiate(Resources.Load(propShopContainerUIPrefabURI)) as GameObject;
            itemObj.name = "itemContainer" + i;
            // Setting transform.parent keeps world transforms, so the scale is reset to one
            // afterwards to undo any change from parenting.
            itemObj.transform.parent = scrollviewChild;
            itemObj.transform.localScale = Vector3.one;
        }

        // Each container beyond the first adds 570 of scroll range, so containerCount 2 gives
        // 1140.
        mPanelMaxX = 570 * containerCount;

        // Visible slots in the last container: 9 entries give 8 % 4 + 1 = 1, 8 entries give 4, and
        // 0 entries give -1 + 1 = 0, which hides all four slots in the empty branch.
        int visableCount = (conf.Count - 1) % UIITEM_COUNT + 1;

        if (conf.Count > 0)
        {
            for (int j = 0; j < conf.Count; j++)
            {
                int modCount = j % UIITEM_COUNT;
                curContainer = j / UIITEM_COUNT;
                string itemContainer = "itemContainer" + curContainer;
                string itemName = "item" + modCount;

                string iconPath = God.Instance.goodsInfoM.goodsInfoList[conf[j].itemId].icoName;

                PropShopItemAttr attr = new PropShopItemAttr(j, conf[j].index, conf[j].itemId, uiType, conf[j].name, conf[j].desc, iconPath, conf[j].price, conf[j].priceType, conf[j].itemCount);
                attr.isBuy = conf[j].isBuy;

                // Slot j sits in container j / 4 at slot j % 4. Entry 5, for example, goes to
                // itemContainer1/item1, and the component added there carries the entry's
                // attributes.
                UIPropItemShop_Item itemScrpit = scrollviewChild.Find(itemContainer).Find(itemName).gameObject.AddComponent<UIPropItemShop_Item>();

                // For the package tab, the user's purchase count is copied by itemId, and the
                // entry counts as bought once buyTimes reaches maxBuyTimes. The loop stops at the
                // first matching id.
                if (uiType == UIPropItemShop.EnumPropItemUI.ePkgShop)
                {
                    for (int i = 0; i < God.Instance.user.pkgShopList.Count; i++)
                    {
                        if (God.Instance.user.pkgShopList[i].id == attr.itemId)
                        {
                            attr.buyTimes = God.Instance.user.pkgShopList[i].times;
                            if (attr.buyTimes >= attr.maxBuyTimes)
                            {
                                attr.isBuy = true;
                            }
                            break;
                        }
                    }
                }

                itemScrpit.mAttr = attr;

                // Whole days of the countdown from server time to the entry's end time, truncated
                // to int, shown by the time mark when that mark is visible.
                int day = (int)(MTJTimer.cmpDownTime(ServerData.Instance.database.nowServerTime, conf[j].endTime).day);

                itemScrpit.updateTimeMarkContent(null, day);
                itemScrpit.updateLimitMarkContent(null, attr.buyTimes, attr.maxBuyTimes);

                // Mark visibility is applied after the mark contents are set, then updateItemUI
                // redraws the slot.
                isShowLimitAndDayTime(itemScrpit);

                itemScrpit.updateItemUI();

                // Bought entries get no click handler, so clicking them does nothing. Old slots
                // were destroyed, so no handler from a previous build can remain.
                if (!attr.isBuy)
                {
                    UIEventListener.Get(itemScrpit.gameObject).onClick = buyItemGoodsCallBack;
                }

                // In the last container, slots beyond visableCount are hidden. With 9 entries,
                // item1 to item3 of itemContainer2 are hidden. The loop repeats for each entry in
                // that container, which has the same result each time.
                if (curContainer == containerCount)
                {
                    for (int i = UIITEM_COUNT - 1; i >= 0; i--)
                    {
                        if (i > visableCount - 1)
                        {
                            itemName = "item" + i;
                            scrollviewChild.Find(itemContainer).Find(itemName).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            // Empty list: container 0 still exists from the loop above, and with visableCount 0
            // all four of its slots are hidden.
            curContainer = 0;
            string itemContainer = "itemContainer" + curContainer;

            for (int i = UIITEM_COUNT - 1; i >= 0; i--)
            {
                if (i > visableCount - 1)
                {
                    string itemName = "item" + i;
                    scrollviewChild.Find(itemContainer).Find(itemName).gameObject.SetActive(false);
                }
            }
        }
        //-------------------------------------
        UIPropItemShop.Instance.mScrollViewPanel.transform.localPosition = new Vector3(0, -2, 0);
        UIPropItemShop.Instance.mScrollViewPanel.clipOffset = new Vector2(0, 0);

        UIGrid grid = scrollviewChild.GetComponent<UIGrid>();
        grid.transform.localPosition = Vector3.zero;
        grid.Reposition();

        scrollviewChild.parent.GetComponent<UIScrollView>().ResetPosition();

    }

    /// <summary>
    /// Only the VIP tab turns on the day-time mark. The limit mark ends false in every case, so it
    /// is always hidden here.
    /// </summary>
    private void isShowLimitAndDayTime(UIPropItemShop_Item itemScrpit)
    {
        bool isShowLimit = false;
        bool isShowDayTime = false;

        switch (itemScrpit.mAttr.UIType)
        {
            case UIPropItemShop.EnumPropItemUI.ePropItemShop:
                break;
            case UIPropItemShop.EnumPropItemUI.ePkgShop:
                isShowLimit = false;
                isShowDayTime = false;
                break;
            case UIPropItemShop.EnumPropItemUI.eVIPShop:
                isShowLimit = false;
                isShowDayTime = true;
                break;
            case UIPropItemShop.EnumPropItemUI.eBounsShop:
                break;
            case UIPropItemShop.EnumPropItemUI.eChallengeShop:
                break;
            default:
                break;
        }
        itemScrpit.showLimitMarkUI(isShowLimit);
        itemScrpit.showTimeMarkUI(isShowDayTime);
    }

    #endregion

    /// <summary>
    /// Selects the list for the tab. The IAP and hot sale types leave conf null, and IAP builds
    /// from ShopManager data instead. Package data comes from GiftManager rather than this class.
    /// </summary>
    public void exchangeUI(UIPropItemShop.EnumPropItemUI uiType)
    {
        List<PropShopConf> conf = null;
        switch (uiType)
        {
            case UIPropItemShop.EnumPropItemUI.ePropItemShop:
                conf = mPropShopConfList;

                break;
            case UIPropItemShop.EnumPropItemUI.ePkgShop:
                conf = GiftManager.pkgShopConfList;

                break;
            case UIPropItemShop.EnumPropItemUI.eVIPShop:
                conf = mVIPShopConfList;
                break;
            case UIPropItemShop.EnumPropItemUI.eBounsShop:
                conf = mBounsShopConfList;
                break;
            case UIPropItemShop.EnumPropItemUI.eChallengeShop:
                conf = mChallengeShopConfList;
                break;
            default:
                break;
        }
        
        // Shows the container whose mUiType matches and hides all others. mShowUIType changes only
        // if some container matches, and the parse and refresh handlers rely on it to rebuild the
        // same tab.
        for (int i = 0; i < UIPropItemShop.Instance.mUIContainer.Length; i++)
        {
            UIPropItemShop_Container bg = UIPropItemShop.Instance.mUIContainer[i].GetComponent<UIPropItemShop_Container>();
            if (bg.mUiType != uiType)
            {
                bg.hideUI();
            }
            else
            {
                bg.showUI();
                UIPropItemShop.Instance.mShowUIType = uiType;
            }
        }

        // Both the item and IAP scroll views are emptied whatever tab is chosen. Only the chosen
        // one is rebuilt, so leaving the IAP tab also clears its list.
        Transform t_itemScrollViewChild = UIPropItemShop.Instance.mItemScrollView.transform.Find("child");
        destoryTransformChildren(t_itemScrollViewChild);

        Transform t_scrollViewIapChild = UIPropItemShop.Instance._scrollViewIap.transform.Find("child");
        destoryTransformChildren(t_scrollViewIapChild);

        if (uiType != UIPropItemShop.EnumPropItemUI.eIAP)
        {
            StartCoroutine(generateUI(t_itemScrollViewChild, conf, uiType));
        }
        else
        {
            StartCoroutine(generateIapUI(t_scrollViewIapChild));
        }
    }
    #region 构造各种商店中卖的商品
    /// <summary>
    /// Gathers the children into a list first, then calls Destroy on each. Destruction is deferred
    /// to the end of the frame, which is why both builder coroutines wait before creating new
    /// children.
    /// </summary>
    private void destoryTransformChildren(Transform pTransform)
    {
        List<Transform> t_SortList = new List<Transform>();
        foreach (Transform t_container in pTransform.transform)
        {
            t_SortList.Add(t_container);
        }
        for (int i = 0; i < t_SortList.Count; i++)
        {
            Destroy(t_SortList[i].gameObject);
        }
    }
    /// <summary>
    /// Routes a click by the item's UI type. The package type opens UIIAPGift with the item's index
    /// instead of the package buy panel. An unmatched type does nothing.
    /// </summary>
    public void buyItemGoodsCallBack(GameObject pSender)
    {
        UIPropItemShop_Item itemConf = pSender.GetComponent<UIPropItemShop_Item>();
        switch (itemConf.mAttr.UIType)
        {
            case UIPropItemShop.EnumPropItemUI.ePropItemShop:
                buyPropShopGoodsCallBack(itemConf.mAttr);
                break;
            case UIPropItemShop.EnumPropItemUI.ePkgShop:
                UIIAPGift.Create(itemConf.mAttr.index);
                break;
            case UIPropItemShop.EnumPropItemUI.eVIPShop:
                buyVIPShopGoodsCallBack(itemConf.mAttr);
                break;
            case UIPropItemShop.EnumPropItemUI.eBounsShop:
                buyBounsShopGoodsCallBack(itemConf.mAttr);
                break;
            case UIPropItemShop.EnumPropItemUI.eChallengeShop:
                buyChallengeShopGoodsCallBack(itemConf.mAttr);
                break;
            case UIPropItemShop.EnumPropItemUI.eHotSale:
                buyHotSaleGoodsCallBack(itemConf.mAttr);
                break;
        }
    }

    /// <summary>
    /// Pending purchase state shared by the buy handlers and requestBuyPropShopGoodsCallBack. Each
    /// buy handler overwrites both fields, so opening another panel before confirming replaces the
    /// pending request.
    /// </summary>
    private ServerManager.EventHandlerServerFinish mFinishedCallBack;
    private string mPropShopUrl;
    //道具商店
    private void buyPropShopGoodsCallBack(PropShopItemAttr itemConf)
    {
        // confIndex indexes mPropShopConfList, so it relies on the list being unchanged since the
        // tab was built. The panel is parented under this manager, and the request is keyed by the
        // entry's index.
        Debuger.Log("buyPropShopGoodsCallBack item Id:" + itemConf.itemId + " price:" + itemConf.price + " priceType:" + itemConf.priceType);
        GameObject propBuyObj = Instantiate(Resources.Load(buyPropUIPrefabURI)) as GameObject;
        propBuyObj.transform.parent = transform;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mConf = mPropShopConfList[itemConf.confIndex];
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mItemAttr  = itemConf;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().initUI(null, itemConf.name, itemConf.desc);
        mFinishedCallBack = buyPropShopGoodsFinished;
        mPropShopUrl = ServerManager.Port_PropShopBuyProp(itemConf.index);
    }
    /// <summary>
    /// On success, diamonds and gold are refreshed and the alert is shown. The list is not rebuilt,
    /// and any failure code is ignored silently.
    /// </summary>
    public void buyPropShopGoodsFinished(string jsonStr)
    {
        Debug.Log("buyPropShopGoodsFinished:" + jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if (jd["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetDiamond(jd);
            ServerData.Instance.SetGold(jd);
            buySucceedAlertUI(jd);
        }
    }
    
    //礼包商店
    private void buyPkgShopGoodsCallBack(PropShopItemAttr itemConf)
    {
        // Indexes GiftManager's package list by confIndex. Unlike the prop shop, the request URL
        // is keyed by itemId.
        Debuger.Log("buyPkgShopGoodsCallBack item Id:" + itemConf.itemId + " price:" + itemConf.price + " priceType:" + itemConf.priceType);
        GameObject propBuyObj = Instantiate(Resources.Load(buyPkgUIPrefabURI)) as GameObject;
        propBuyObj.transform.parent = transform;
        propBuyObj.GetComponent<UIPropItemShop_PkgBuy>().mConf = GiftManager.pkgShopConfList[itemConf.confIndex];
        propBuyObj.GetComponent<UIPropItemShop_PkgBuy>().mItemAttr = itemConf;
        propBuyObj.GetComponent<UIPropItemShop_PkgBuy>().initUI(itemConf.name, null, "有机会获得如下一个或几个物品");
        mFinishedCallBack = buyPkgShopGoodsFinished;
        mPropShopUrl = ServerManager.Port_PropShopBuyPkg(itemConf.itemId);
    }
    /// <summary>
    /// The user's package and gift buy counts are updated before exchangeUI, so that generateUI's
    /// buyTimes lookup marks packages that have reached their limit. GiftManager also reparses this
    /// response.
    /// </summary>
    public void buyPkgShopGoodsFinished(string jsonStr)
    {
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if (jd["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetDiamond(jd);
            buySucceedAlertUI(jd);
            God.Instance.user.InitPkgShopList(jd);
            God.Instance.user.InitGiftBuyTimes(jd);
            GiftManager.OnPropShopConfCallback(jsonStr);
            exchangeUI(UIPropItemShop.EnumPropItemUI.ePkgShop);
        }
    }
    
    //vip商店
    private void buyVIPShopGoodsCallBack(PropShopItemAttr itemConf)
    {

        // VIP purchases use the package panel with the VIP entry's gifts and key the request by
        // itemId.
        Debuger.Log("buyVIPShopGoodsCallBack item Id:" + itemConf.itemId + " price:" + itemConf.price + " priceType:" + itemConf.priceType);
        GameObject propBuyObj = Instantiate(Resources.Load(buyPkgUIPrefabURI)) as GameObject;
        propBuyObj.transform.parent = transform;
        propBuyObj.GetComponent<UIPropItemShop_PkgBuy>().mConf = mVIPShopConfList[itemConf.confIndex];
        propBuyObj.GetComponent<UIPropItemShop_PkgBuy>().mItemAttr = itemConf;
        propBuyObj.GetComponent<UIPropItemShop_PkgBuy>().initUI(itemConf.name, null, "您将获得如下物品");
        mFinishedCallBack = buyVIPShopGoodsFinished;
        mPropShopUrl = ServerManager.Port_PropShopBuyVIP(itemConf.itemId);
    }
    /// <summary>
    /// Order matters: setVIPShop must record the purchase before the stored configuration is
    /// reparsed, so praseVIPShopConf finds the itemId and marks the entry bought before the tab is
    /// rebuilt.
    /// </summary>
    public void buyVIPShopGoodsFinished(string jsonStr)
    {
        Debug.Log("buyVIPShopGoodsFinished:" + jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if (jd["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetDiamond(jd);
            ServerData.Instance.SetGold(jd);
            buySucceedAlertUI(jd);
            UserData.Instance.mVIPInfo.setVIPShop(jd);
            praseVIPShopConf(mServerConfJson);

            exchangeUI(UIPropItemShop.EnumPropItemUI.eVIPShop);
        }
    }
    
    //周期奖励商城
    private void buyBounsShopGoodsCallBack(PropShopItemAttr itemConf)
    {
        // The bonus index came from the entry's "id", and int.Parse turns it back into a number
        // for the score shop request.
        Debuger.Log("buyBounsShopGoodsCallBack item Id:" + itemConf.itemId + " price:" + itemConf.price + " priceType:" + itemConf.priceType);
        GameObject propBuyObj = Instantiate(Resources.Load(buyPropUIPrefabURI)) as GameObject;
        propBuyObj.transform.parent = transform;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mConf = mBounsShopConfList[itemConf.confIndex];
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mItemAttr = itemConf;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().initUI(null, itemConf.name, itemConf.desc);
        mFinishedCallBack = buyBounsShopGoodsFinished;
        mPropShopUrl = ServerManager.Port_ScoreShopBuyItem(int.Parse(itemConf.index));
    }
    /// <summary>
    /// The buy response is parsed as a bonus configuration, so it must carry data.bounsShop with
    /// its list, handtimes and timestamp. The current tab is then rebuilt, and -1 is passed for the
    /// second currency slot.
    /// </summary>
    public void buyBounsShopGoodsFinished(string jsonStr)
    {
        Debug.Log("buyBounsShopGoodsFinished:" + jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if (jd["ret"].ToString() == "1000")
        {
            God.Instance.pvpInfo.setBounsPoint(jd);
            praseBounsShopConf(jd);
            exchangeUI(UIPropItemShop.Instance.mShowUIType);

            UIPropItemShop.Instance.updateCurrencyUI(God.Instance.pvpInfo.bounsPoint, -1);
            buySucceedAlertUI(jd);
        }
    }
    
    //挑战赛商城
    private void buyChallengeShopGoodsCallBack(PropShopItemAttr itemConf)
    {
        // The log prints index under the item Id label, and the request is keyed by that index
        // rather than by itemId.
        Debuger.Log("buyChallengeShopGoodsCallBack item Id:" + itemConf.index + " price:" + itemConf.price + " priceType:" + itemConf.priceType);
        GameObject propBuyObj = Instantiate(Resources.Load(buyPropUIPrefabURI)) as GameObject;
        propBuyObj.transform.parent = transform;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mConf = mChallengeShopConfList[itemConf.confIndex];
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mItemAttr = itemConf;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().initUI(null, itemConf.name, itemConf.desc);
        mFinishedCallBack = buyChallengeShopGoodsFinished;
        mPropShopUrl = ServerManager.Port_PropShopBuyChallengeGoods(itemConf.index);
    }
    /// <summary>
    /// Updates only the challenge coin, passing -1 for the first currency slot, and shows the
    /// alert. The challenge list is not reparsed.
    /// </summary>
    public void buyChallengeShopGoodsFinished(string jsonStr)
    {
        Debug.Log("buyChallengeShopGoodsFinished:" + jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if (jd["ret"].ToString() == "1000")
        {
            God.Instance.user.SetChallengeCoin(jd);
            UIPropItemShop.Instance.updateCurrencyUI(-1, God.Instance.user.challengeCoin);
            buySucceedAlertUI(jd);
        }


    }
    //热销
    private void buyHotSaleGoodsCallBack(PropShopItemAttr itemConf)
    {
        // Uses the single stored hot sale entry instead of a list, and keys the request by itemId.
        Debuger.Log("buyHotSaleGoodsCallBack item Id:" + itemConf.itemId + " price:" + itemConf.price + " priceType:" + itemConf.priceType);
        GameObject propBuyObj = Instantiate(Resources.Load(buyPropUIPrefabURI)) as GameObject;
        propBuyObj.transform.parent = transform;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mConf = mHotSaleConf;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().mItemAttr = itemConf;
        propBuyObj.GetComponent<UIPropItemShop_PropBuy>().initUI(null, itemConf.name, itemConf.desc);
        mFinishedCallBack = buyHotSaleGoodsFinished;
        mPropShopUrl = ServerManager.Port_PropShopBuyHotGoods(itemConf.itemId);
    }
    /// <summary>
    /// On success, only diamonds are refreshed before the alert is shown.
    /// </summary>
    public void buyHotSaleGoodsFinished(string jsonStr)
    {
        Debug.Log("buyHotSaleGoodsFinished:" + jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);

        if (jd["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetDiamond(jd);
            buySucceedAlertUI(jd);
        }
    }

    /// <summary>
    /// Sends whichever URL the last buy handler prepared, with that handler's matching Finished
    /// method as the completion callback.
    /// </summary>
    public void requestBuyPropShopGoodsCallBack()
    {
        Debuger.Log("requestBuyPropShopGoodsCallBack:" + mPropShopUrl);
        ServerManager.Instance.HTTP_ConnectionServer(mPropShopUrl,
                    new ServerManager.EventHandlerServerFinish(mFinishedCallBack));
    }
    #endregion

    #region 刷新挑战塞和奖励塞数据
    /// <summary>
    /// There is no ret check here; praseBounsShopConf skips a failed response itself, but diamonds
    /// and the rebuild still run. The refresh popup is updated only if it exists.
    /// </summary>
    public void refreshBounsShopFinished(string jsonStr)
    {
        Debuger.Log("refreshBounsShopFinished:" + jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);

        praseBounsShopConf(jd);
        ServerData.Instance.SetDiamond(jd);
        exchangeUI(UIPropItemShop.Instance.mShowUIType);

        if (UIPropShop_refresh.Instance)
        {
            UIPropShop_refresh.Instance.updateTimes(mBounsShopShopData.handtimes);
            UIPropShop_refresh.Instance.setTimesLabel();
        }
    }

    /// <summary>
    /// Same flow as the bonus refresh, but for the challenge list and its handtimes.
    /// </summary>
    public void refreshChallengeShopFinished(string jsonStr)
    {
        Debuger.Log("refreshChallengeShopFinished:" + jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);

        praseChallengeShopConf(jd);
        ServerData.Instance.SetDiamond(jd);
        exchangeUI(UIPropItemShop.Instance.mShowUIType);

        if (UIPropShop_refresh.Instance)
        {
            UIPropShop_refresh.Instance.updateTimes(mChallengeShopData.handtimes);
            UIPropShop_refresh.Instance.setTimesLabel();
        }
    }
    #endregion
    //购买商品成功后显示的面板
    private void buySucceedAlertUI(JsonData p_jd)
    {
        // Every caller reaches this only after ret "1000". The bought objects are saved first,
        // then the alert shows one small icon per buyItem entry, looked up by id in goodsInfoList.
        ServerData.Instance.SaveBoundsObjectsNormal(p_jd["data"]["buyItem"],null);
        UIAlertView tAlertView = PublicUIManager.Instance.CreateAlertView();
        tAlertView.SetLabelText("购买成功");
        tAlertView.SetAbount("恭喜您！购买成功，请收好您的物品！");

        int itemCount = p_jd["data"]["buyItem"].Count;
        AlertItem[] alertItems = new AlertItem[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            string id = p_jd["data"]["buyItem"][i]["id"].ToString();
            int count = (int)p_jd["data"]["buyItem"][i]["count"];
            string iconStr = God.Instance.goodsInfoM.goodsInfoList[id].icoName;
            alertItems[i] = new AlertItem(iconStr, count, "-1");
        }
        tAlertView.SetItems(alertItems, UIAlertView.DisplayType.smallIco);
    }
}
