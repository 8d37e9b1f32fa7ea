/*
 * Offers to unlock a level with diamonds when the player lacks enough stars. SetStarCount stores
 * the level's unlock info and shows the required stars, the current total, and a price of 30
 * diamonds per missing star. The buy button checks the diamond balance, then sends a purchase
 * request; a reply with ret "1000" updates the star and diamond data and closes the panel.
 */
using UnityEngine;
using LitJson;

public class UILackOfStar : MonoBehaviour {

    private static UILackOfStar instance;
    public static UILackOfStar Instance
    {
        get
        {
            return instance;
        }
    }
    
    private UILabel __title;
    private UILabel __starCount;

    private GameObject bt_Close;
    private GameObject btBuy;
    private UILabel price;

    /// <summary>
    /// This holds the level and star requirement from SetStarCount, which has to be called before
    /// the buy button is pressed.
    /// </summary>
    private UnLockLevelOfStars indexLevel;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        else
        {
            instance = this;
        }
        
        __title = transform.FindChild("ani").FindChild("Label_title").GetComponent<UILabel>();
        __starCount = transform.FindChild("ani").FindChild("Label_startCount").GetComponent<UILabel>();
        
        bt_Close = transform.FindChild("ani").FindChild("Buttons").FindChild("Image Button_Close").gameObject;

        btBuy = transform.FindChild("ani").FindChild("ButtonBuy").gameObject;
        price = btBuy.transform.FindChild("LabelPrice").GetComponent<UILabel>();

        UIEventListener.Get(bt_Close).onClick = BT_CloseCallback;
        UIEventListener.Get(btBuy).onClick = BtBuyCallback;
    }

    public void SetStarCount( UnLockLevelOfStars p_info )
    {
        indexLevel = p_info;
        __title.text = "解锁此关卡需要" + p_info.stars + "颗星";
        __starCount.text = LevelStarSystem.Instance.GetTotalStarCount() + "/" + p_info.stars;
        // The price is not clamped. If 20 stars are needed and the player has 14, the price is (20
        // - 14) * 30 = 180.
        price.text = ((p_info.stars - LevelStarSystem.Instance.GetTotalStarCount()) * 30).ToString();
    }

    void BtBuyCallback( GameObject p_bt )
    {
        // The star total is read again here, so the cost checked can differ from the price shown
        // if the total has changed since SetStarCount.
        if (ServerData.Instance.database.diamondCount >= (indexLevel.stars - LevelStarSystem.Instance.GetTotalStarCount()) * 30)
        {
            // The request sends the level, the stars it needs, and the player's current star
            // total. The reply is handled in FHttpBuyCallback.
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyLevel(indexLevel.level, indexLevel.stars, LevelStarSystem.Instance.GetTotalStarCount()), FHttpBuyCallback);
        }
        else
        {
            // With too few diamonds, the shared lack-of-diamond panel opens and this panel stays
            // open behind it.
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);
        }
    }

    void FHttpBuyCallback( string p_text )
    { 
        Debuger.Log(p_text);
        
        JsonData jd = JsonMapper.ToObject(p_text);
        // Any other ret value leaves the panel open and changes no data.
        if (jd["ret"].ToString() == "1000")
        {
            LevelStarSystem.Instance.SetBuyLevelInfo(jd);
            ServerData.Instance.SetDiamond(jd);
            gameObject.SetActive(false);
        }
    }

    private void BT_CloseCallback( GameObject p_bt )
    {
        gameObject.SetActive(false);
    }
}
