/*
 * Runs a panel for buying lightning. It shows today's remaining purchases and the diamond price.
 * The buy button either plays an ad for a once-a-day free trade or makes a paid purchase through
 * the server. Both paths end in buyLightResponseCallBack, which applies the server's new totals,
 * closes the panel and records today as used. The 2D tank model is hidden while the panel exists
 * and is shown again in OnDestroy.
 */
using System;
using LitJson;
using UnityEngine;

public class UILight : MonoBehaviour {


	
	private Transform _transform;
	private GameObject _closeButton;
	private GameObject _buyButton;
    private GameObject _btGetGift;
	private UILabel _timesLabel;
	private UILabel _diamondLabel;
	private UILabel _lightLabel;
    private UILabel _intro;
    public GameObject freeView;

	void Awake(){
		_transform = transform;
		_closeButton = _transform.FindChild("ani").FindChild ("closeButton").gameObject;
		_buyButton = _transform.FindChild ("ani").FindChild ("buyButton").gameObject;
        _btGetGift = _transform.FindChild("ani").FindChild("btGetGift").gameObject;
		
		UIEventListener.Get (_closeButton).onClick = closeButtonCallBack;
		UIEventListener.Get (_buyButton).onClick = buyButtonCallBack;
        UIEventListener.Get(_btGetGift).onClick = BtGetGiftCallback;

		_timesLabel = _transform.FindChild ("ani").FindChild ("timesLabel").GetComponent<UILabel>();
        _diamondLabel = _transform.FindChild("ani").FindChild("diamondIco").FindChild("count").GetComponent<UILabel>();
        _lightLabel = _transform.FindChild("ani").FindChild("lightIco").FindChild("count").GetComponent<UILabel>();
        _intro = _transform.FindChild("ani").FindChild("Label_intro").GetComponent<UILabel>();

        // Paired with EnableTank in OnDestroy, so the model reappears however the panel is closed.
        Tank2DModelManager.Instance.SetHideTank();
		updatePanel ();
        if (ClickSDK.sdkType == ClickSDKType.TongYong)
        {
            AndroidCallUnity.Instance.LoadRewardadAd("YOUR_REWARD_AD_ID");
        }
		
	}
    void OnEnable()
    {
        // Only the day of the month is compared, so a stored 5 also matches the 5th of a later
        // month.
        if (GameDataManager.Instance.gameData.day_get_light_ads != DateTime.Now.Day && ClickSDK.ADS_ACTIVE)
        {
            freeView.SetActive(true);
            _lightLabel.text = "50";
 
            _buyButton.transform.Find("Label").GetComponent<UILabel>().text = "免费兑换";
        }
        else
        {
            freeView.SetActive(false);
            _lightLabel.text = "100"; 
            _buyButton.transform.Find("Label").GetComponent<UILabel>().text = "兑换";
        }
       
    }
	
	void closeButtonCallBack (GameObject pSender){
		UIMananger.Instance.DestroyUI (gameObject);
	}

    void OnDestroy()
    {
        Tank2DModelManager.Instance.EnableTank();
    }

    void BtGetGiftCallback(GameObject p_bt)
    {
        UIIAPGift.Create("gift_1");
        closeButtonCallBack(gameObject);
    }

	void buyButtonCallBack(GameObject pSender){
		// Order matters: with no purchases left it ends quietly, then a count of exactly 300 shows
		// the cap notice, and only after that is the free ad path tried.
		if (God.Instance.buyLightTimes.times <= 0)return;
		if (ServerData.Instance.database.lightingCount == 300) {
			MenuSceneUIManager.Instance.lightShangXian.SetActive(true);
			return;
		}
        if (ClickSDK.ADS_ACTIVE)
        {
            if(GameDataManager.Instance.gameData.day_get_light_ads != DateTime.Now.Day)
            {
                switch (ClickSDK.sdkType)
                {
                    // Each branch leads to the server request tagged "2". An SDK type not listed
                    // here does nothing, because of the return below.
                    case ClickSDKType.OPPO:
                        AndroidCallUnity.Instance.event_reward_vide_callback = RewardVideoCallback;
                        AndroidCallUnity.Instance.ShowRewardVideo(2, "激励视频_体力");
                        break;
                    case ClickSDKType.VIVO:
                        // VIVO gets no ad callback: the purchase fires on a 3-second timer,
                        // whatever the interstitial does.
                        Invoke("RewardVideoCallback", 3f);
                        AndroidCallUnity.Instance.ShowInteractionAD(1, "插屏_体力");
                        break;
                    case ClickSDKType.TongYong:
                        AndroidCallUnity.Instance.event_reward_vide_callback = RewardVideoCallback;
                        AndroidCallUnity.Instance.PlayRewardVideo();
                        break;
                }
                return;
            }
        }
        // Tag "1" is the paid purchase, reached when ads are off or today's free trade is already
        // used.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyLighting("1"), buyLightResponseCallBack);
       
	}

    void RewardVideoCallback()
    {
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyLighting("2"), buyLightResponseCallBack);
    }



    void updatePanel(){
		if (God.Instance.buyLightTimes.times <= 0) {
			_buyButton.SetActive(false);
            // The gift offer appears only for players with VIP level 0 or less, and only when
            // GiftManager.VipSwitch is on.
            _btGetGift.SetActive(UserData.Instance.mVIPInfo.vipLv <= 0 && GiftManager.VipSwitch);
			_intro.gameObject.SetActive(true);
			if(!_btGetGift.activeSelf){
				_intro.text = "今日的购买次数已耗尽\n请明日再来！";
			}
		} else {
			_buyButton.SetActive(true);
            _btGetGift.SetActive(false);
			_intro.gameObject.SetActive(false);
		}
		if (God.Instance.buyLightTimes.times <= 0) {
			// This uses NGUI color markup. With times 0 and count 5 it reads (今日可用0/5), with the 0
			// in red instead of green.
			_timesLabel.text = string.Format ("[02ff2e](今日可用[-][ff022e]{0}[-][02ff2e]/{1})[-]",God.Instance.buyLightTimes.times,God.Instance.buyLightTimes.count);	
		}
		else {
			_timesLabel.text = string.Format ("[02ff2e](今日可用{0}/{1})[-]",God.Instance.buyLightTimes.times,God.Instance.buyLightTimes.count);	
		}

		_diamondLabel.text = God.Instance.buyLightTimes.diamond.ToString();	
	}
	
	public void buyLightResponseCallBack(string jsonStr){
		Debug.Log ("buyGoldResponseCallBack"+ jsonStr);
		JsonData jsonData = JsonMapper.ToObject (jsonStr);
		// Any other ret leaves the panel open and changes nothing.
		if (jsonData["ret"].ToString () == "1000") {
			ServerData.Instance.SetLighting(jsonData);
			ServerData.Instance.SetDiamond(jsonData);
			God.Instance.buyLightTimes.setInfo(jsonData);

			updatePanel();
			UIMananger.Instance.DestroyUI (gameObject);
			UIAlertView alert = PublicUIManager.Instance.CreateAlertView ();
			alert.SetLabelText ("购买成功");
			alert.SetAbount ("恭喜您！购买成功，请收好您的物品！");
            // The amount is read before today is stored, by OnEnable's rule: the free trade of 50 while
            // today's is unused and ads are on, else a paid trade of 100.
            alert.SetItems(new AlertItem[] { new AlertItem("resources_lightning", GameDataManager.Instance.gameData.day_get_light_ads != DateTime.Now.Day && ClickSDK.ADS_ACTIVE ? 50 : 100, "-1") }, UIAlertView.DisplayType.smallIco);
            // Today is stored only on success, so a failed request keeps today's free trade
            // available.
            GameDataManager.Instance.gameData.day_get_light_ads = DateTime.Now.Day;
            GameDataManager.Instance.Save();
		}
	}
	
}
