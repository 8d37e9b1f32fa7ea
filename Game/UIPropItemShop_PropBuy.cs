/*
 * Runs a purchase confirmation dialog. Awake wires the close and buy buttons found under
 * `mBackground`. The caller sets `mConf`, `mItemAttr` and `mUIType`, then calls `initUI`, which
 * looks up the labels and fills the title, name, description, price and currency icon. A buy click
 * checks the purchase limit, then the VIP level for VIP shop items, then the currency. Only if all
 * three pass does it ask PropShopManager to send the purchase and destroy the dialog. The static
 * Instance points to the most recently woken dialog.
 */
using UnityEngine;

public class UIPropItemShop_PropBuy : MonoBehaviour
{
	/// <summary>
	/// One-letter price-type codes. UIPropItemShop_Item compares against the same letters when
	/// drawing shop cells.
	/// </summary>
	public const string IAP_PriceType_RMB = "A";
	public const string IAP_PriceType_Diamond="B";
	public const string IAP_PriceType_Gold="C";
	public const string IAP_PriceType_Medal="D";
	public const string IAP_PriceType_Chips="E";
	public const string IAP_PriceType_BounsPoint="F";
	public const string IAP_PriceType_ChallengeCoin="G";

	public enum EnumUIPropItemShopPropType
	{
	ePropBuyUI,
	ePkgBuyUI
	}
	
	public PropShopConf mConf;          //商品属性
	public PropShopItemAttr mItemAttr;

	public UIPropItemShop_PropBuy.EnumUIPropItemShopPropType mUIType;

	public GameObject mBackground;
	
	protected UIButton mCloseButton;
	protected GameObject mBuyButton;

	protected UILabel mTitleLabel;
	protected UILabel mNameLabel;
	protected UILabel mDescLabel;

	protected UILabel mPricelabel;
	protected UISprite mPriceIco;

	private static UIPropItemShop_PropBuy instance;
	
	
	public static UIPropItemShop_PropBuy Instance {
		get {
			return instance;
		}
	}
	
	private void Awake ()
	{
		instance = this;

		mCloseButton = mBackground.transform.Find ("closeButton").GetComponent<UIButton> ();
		UIEventListener.Get (mCloseButton.gameObject).onClick = closeButtonCallBack;
		
		mBuyButton = mBackground.transform.Find ("buyButton").gameObject;
		UIEventListener.Get (mBuyButton).onClick = buyButtonCallBack;

	}
	
	public void buyButtonCallBack (GameObject pSender)
	{
		Debuger.Log ("goumai" + pSender.name);
		Debuger.Log ("price" + mConf.price);

		// The checks run in order, and any failure returns with the dialog still open. Reaching
		// the limit returns with no prompt.
		if (mItemAttr.buyTimes >= mItemAttr.maxBuyTimes) {
			return;
		}
		Debug.Log(mItemAttr.UIType);
		Debug.Log (UserData.Instance.mVIPInfo.vipLv+"___"+mConf.vipLv);
		// VIP shop items also need the player's VIP level to be at least `mConf.vipLv`; otherwise
		// a prompt is shown.
		if (mItemAttr.UIType == UIPropItemShop.EnumPropItemUI.eVIPShop && UserData.Instance.mVIPInfo.vipLv < mConf.vipLv) {
			UIMananger.Instance.InstantiateUI (GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().SetPrompt (PromptInfo.lackOfVipLv);
			return;
		}
		
		if (!isEnoughCurrency (mConf.price, mConf.priceType)) {
			return;
		}

		// Shortages have already shown their own prompts inside `isEnoughCurrency`.
		PropShopManager.Instance.requestBuyPropShopGoodsCallBack ();
		Destroy (gameObject);
	}


	
	private bool isEnoughCurrency (int price, string priceType)
	{
		bool _return = false;

		// Returns true only when the matching balance covers the price. E.g. a price of 50
		// diamonds with 30 owned opens the LackOfDiamond panel and returns false. Cash ("A"),
		// chips ("E") and unknown types always return false, so the buy goes no further.
		if (priceType == IAP_PriceType_RMB) {
			_return = false;
		}else if(priceType == IAP_PriceType_Diamond){
			if(ServerData.Instance.database.diamondCount >= price){
				_return = true;
			}else{
				PublicUIManager.Instance.LackOfDiamond.SetActive(true);
			}
		}else if(priceType == IAP_PriceType_Gold){
			if (ServerData.Instance.database.goldCount >= price) {
				_return = true;
			} else {
				PublicUIManager.Instance.LackOfGold.SetActive (true);
			}
		}else if(priceType == IAP_PriceType_Medal){
			if (ServerData.Instance.database.medalCount >= price) {
				_return = true;
			} else {
				UIMananger.Instance.InstantiateUI (GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().SetPrompt (PromptInfo.DataError);
			}
		}else if(priceType == IAP_PriceType_Chips){
			//do nothing
		}else if(priceType == IAP_PriceType_BounsPoint){
			if (God.Instance.pvpInfo.bounsPoint >= price) {
				_return = true;
			} else {
				UIMananger.Instance.InstantiateUI (GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide> ().SetPrompt (PromptInfo.lackOfJiFen);
			}
		}else if(priceType == IAP_PriceType_ChallengeCoin){
			if (God.Instance.user.challengeCoin >= price) {
				_return = true;
			} else {
				UIMananger.Instance.InstantiateUI (GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide> ().SetPrompt (PromptInfo.lackOfTiaoZhanBi);
			}
		}
		
		return _return;
	}
	
	public void closeButtonCallBack (GameObject pSender)
	{
		Destroy (gameObject);
	}


	public	virtual void initUI (string titleName, string name,string desc)
	{
		
		// Puts the dialog at its parent's origin at unit scale.
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		
		mTitleLabel = mBackground.transform.Find ("titleLabel").GetComponent<UILabel> ();
		mDescLabel = mBackground.transform.Find ("descLabel").GetComponent<UILabel> ();
		// Relies on `mBuyButton`, which Awake sets when the prefab is instantiated.
		mPriceIco = mBuyButton.transform.Find("priceIco").GetComponent<UISprite>();
		mPricelabel = mBuyButton.transform.Find ("priceLabel").GetComponent<UILabel> ();

		// Only the single-item layout has a name label. For the package layout `mNameLabel` stays
		// null, so `setName` does nothing.
		if (mUIType == 
		    UIPropItemShop_PropBuy.EnumUIPropItemShopPropType.ePropBuyUI) {
			mNameLabel = mBackground.transform.Find ("nameLabel").GetComponent<UILabel> ();
		} 
		
		setTitleContent (titleName);
		
		setName (name);

		setDescContent (desc);

		setPrice (mConf.price.ToString ());
		
		setPriceIco (mConf.priceType);

		if (mUIType ==
		    UIPropItemShop_PropBuy.EnumUIPropItemShopPropType.ePropBuyUI) {
			setInfo ();
		}
		
	}
	
	public void setTitleContent (string content)
	{
		// Each setter returns early when its label or its value is null and leaves the text
		// unchanged.
		if (mTitleLabel == null || content == null) {
			return;
		}
		
		mTitleLabel.text = content;
	}
	
	public void setName (string name)
	{
		if (mNameLabel == null || name == null) {
			return;
		}
		
		mNameLabel.text = name;
	}
	
	public void setDescContent (string content)
	{
		if (mDescLabel == null || content == null) {
			return;
		}
		
		mDescLabel.text = content;
	}

	public void setPrice (string price)
	{
		if (mPricelabel == null || price == null) {
			return;
		}
		mPricelabel.text = price;
	}

	public void setPriceIco (string priceType)
	{
		// Cash ("A") and unknown types leave the icon's sprite unchanged.
		if (priceType == IAP_PriceType_Diamond) {
			mPriceIco.spriteName =   God.Instance.goodsInfoM.goodsInfoList ["ME002"].icoName;
		} else if (priceType == IAP_PriceType_Gold) {
			mPriceIco.spriteName =  God.Instance.goodsInfoM.goodsInfoList ["ME001"].icoName ;
		} else if (priceType == IAP_PriceType_Medal) {
			mPriceIco.spriteName =   God.Instance.goodsInfoM.goodsInfoList ["ME003"].icoName;
		} else if (priceType == IAP_PriceType_Chips) {
			mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME002"].icoName;
		} else if (priceType == IAP_PriceType_BounsPoint) {
			mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME004"].icoName;
		} else if (priceType == IAP_PriceType_ChallengeCoin) {
			mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME005"].icoName;
		}
	}
	public void setInfo ()
	{
		// Reads the star level and icon from the goods-table entry for `mConf.itemId`.
		int _starLv = God.Instance.goodsInfoM.goodsInfoList [mConf.itemId].starLv;
		UIStarLevel _starLvUI = mBackground.transform.FindChild ("stars").GetComponent<UIStarLevel> ();
		_starLvUI.SetStarLevel (_starLv);
		UISprite _icon = mBackground.transform.FindChild ("icon").GetComponent<UISprite> ();
		_icon.spriteName = God.Instance.goodsInfoM.goodsInfoList [mConf.itemId].icoName;
	}
}
