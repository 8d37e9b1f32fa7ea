/*
 * Popup that hides the shop's tank display while it is enabled and closes on its confirm button.
 * When the player's VIP level is 0 or less and the gift switch is on, it also shows a gift button.
 */
using UnityEngine;

public class UIGoldBuZu : MonoBehaviour {

	public GameObject buttonYes;
	public Transform _btGetGift;

	void Awake() {
		_btGetGift = transform.Find("ani").Find("buyButton");
		UIEventListener.Get(buttonYes).onClick = OnYesCallback;

		if(_btGetGift != null){
			UIEventListener.Get(_btGetGift.gameObject).onClick = BtGetGiftCallback;
			_btGetGift.gameObject.SetActive(UserData.Instance.mVIPInfo.vipLv<=0 && GiftManager.VipSwitch);
			// When the gift button ends up hidden, the sibling Label gets a fixed message instead.
			if(!_btGetGift.gameObject.activeSelf ){
				_btGetGift.parent.Find("Label").GetComponent<UILabel>().text = "今日的升级次数已满！";
			}
		}
	}

	void OnEnable() {
		if(UIShop.Instance){
			UIShop.Instance.tanks.SetActive(false);
		}
	}
	
	void OnDisable() {
		if(UIShop.Instance){
			UIShop.Instance.tanks.SetActive(true);
		}
	}

	void OnYesCallback(GameObject _button) {
		gameObject.SetActive(false);
		// Only a panel named Panel_LackOGold opens the DianJin UI, and only while a shop exists.
		if(UIShop.Instance && gameObject.name == "Panel_LackOGold"){
			UIMananger.Instance.InstantiateUI(GameUI.DianJin);
		}
	}

	void BtGetGiftCallback(GameObject p_bt){
		UIIAPGift.Create("gift_1");
		OnYesCallback(p_bt);
	}
}
