/*
 * Shows one shop grid cell. In Awake it looks up its child widgets by fixed names. `updateItemUI`
 * then fills them from `mAttr`: name, icon, price with a currency icon or a formatted cash price,
 * a sold-out marker and a count badge. The time and limit badges are shown, hidden and filled by
 * their own methods, so callers set `mAttr` first, call `updateItemUI`, and then adjust the
 * badges.
 */
using UnityEngine;
using System.Globalization;

public class UIPropItemShop_Item : MonoBehaviour
{
	// Member Variables 
	#region Member Variables
	public UISprite mBackground;
	public UILabel mDescLabel;
	public UISprite mIcon;
	public UILabel mIconCountLabel;
	public UILabel mPriceLabel;
	public UISprite mPriceIco;

	public UISprite mTimeBg;
	public UISprite mLimitBg;
	public UILabel mTimeDescLabel;
	public UILabel mTimeDayLabel;
	public UILabel mLimitBgDescLabel;
	public UILabel mLimitBgDayLabel;
	
	public GameObject mSaleOverObj;

	//玩家物品属性
	public PropShopItemAttr mAttr;
	#endregion //Member Variables


	#region MonoBehaviour
	// Awake
	private void Awake ()
	{
		initCompontents ();
	}

	#endregion //MonoBehaviour
	// Functions 
	# region Functions

#region Init Functions
	public void initCompontents ()
	{
		// Needs children named descLabel, icon/conutLabel, priceObj/priceIco, priceObj/priceLabel,
		// timeBg, limitBg (each with descLabel and dayLabel) and saleOver. If any of them is
		// missing, the chained lookup throws a NullReferenceException.
		mBackground = transform.GetComponent<UISprite> ();
		mDescLabel = transform.Find ("descLabel").GetComponent<UILabel> ();
		mIcon = transform.Find ("icon").GetComponent<UISprite> ();
		mIconCountLabel = transform.Find ("icon").Find ("conutLabel").GetComponent<UILabel> ();
		mPriceIco=transform.FindChild("priceObj").Find("priceIco").GetComponent<UISprite>();
		mPriceLabel = transform.FindChild("priceObj").Find("priceLabel").GetComponent<UILabel> ();
		

		mTimeBg = transform.Find("timeBg").GetComponent<UISprite> ();
		mLimitBg = transform.Find("limitBg").GetComponent<UISprite> ();
		
		mTimeDescLabel = mTimeBg.transform.Find("descLabel").GetComponent<UILabel> ();
		mTimeDayLabel = mTimeBg.transform.Find("dayLabel").GetComponent<UILabel> ();
		mLimitBgDescLabel = mLimitBg.transform.Find("descLabel").GetComponent<UILabel> ();
		mLimitBgDayLabel = mLimitBg.transform.Find("dayLabel").GetComponent<UILabel> ();
		
		mSaleOverObj = transform.Find ("saleOver").gameObject;
		// A new cell starts without the sold-out marker; `updateItemUI` sets it again from
		// `mAttr.isBuy`.
		mSaleOverObj.SetActive (false);



	}
#endregion

#region Update Functions

	public void updateItemUI ()
	{
		mDescLabel.text = mAttr.name;
		mIcon.spriteName = mAttr.iconPath;
		mPriceLabel.text = mAttr.price.ToString ();
		mIcon.spriteName = mAttr.iconPath;

		// Package cells shrink the icon's parent sprite to 1x1 and hide its other children, so
		// only the gift icon is drawn.
		if (mAttr.UIType == UIPropItemShop.EnumPropItemUI.ePkgShop) {
			Transform fatherIcon = mIcon.transform.parent;
			fatherIcon.GetComponent<UISprite>().width = 1;
			fatherIcon.GetComponent<UISprite>().height = 1;
			
			for (int i = 0; i < fatherIcon.childCount; i++) {
				if (fatherIcon.GetChild(i) != mIcon.transform) {
					fatherIcon.GetChild(i).gameObject.SetActive(false);
				} 
			}
			
			string iconname = string.Empty ;
			switch (mAttr.index) {
			case "gift_1":
				iconname = "icon_gift_vip";
				break;
			case "gift_2":
				iconname = "icon_gift_tank";
				break;
			case "gift_3":
				iconname = "icon_gift_gold";
				break;
			case "gift_4":
				iconname = "icon_gift_material";
				break;
			case "gift_5":
				iconname = "icon_gift_new";
				break;
			case "firstGift":
				iconname = "icon_gift_firstBuy";
				break;
			// An index not listed here leaves the sprite name empty.
			default:
				break;
			}
			mIcon.spriteName = iconname;
			// Resizes the icon to the native size of the chosen gift sprite.
			mIcon.MakePixelPerfect ();		
		}

		
		// "A" is a cash price. No currency icon is shown, and the label is parsed back to an int
		// and formatted as zh-CN currency with no decimals, so 30 becomes "¥30". This depends on
		// the label still holding the price written above.
		if (mAttr.priceType == "A") {
			mPriceIco.enabled = false;
			mPriceLabel.text =  System.Int32.Parse(mPriceLabel.text).ToString("c0",Culinfo);
		} else {
			mPriceIco.enabled = true;
			if (mAttr.priceType == "B") {
				// Every other letter picks its icon from the goods table. B and E both use ME002.
				// A letter not listed here keeps the icon visible with its previous sprite.
				mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList ["ME002"].icoName;
			} else if (mAttr.priceType == "C") {
				mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList ["ME001"].icoName;
			} else if (mAttr.priceType == "D") {
				mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList ["ME003"].icoName ;
			} else if( mAttr.priceType == "E"){
				mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME002"].icoName;
			}else if( mAttr.priceType == "F"){
				mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME004"].icoName;
			}else if( mAttr.priceType == "G"){
				mPriceIco.spriteName = God.Instance.goodsInfoM.goodsInfoList["ME005"].icoName;
			}
		}

		
		if(mAttr.isBuy){
			mSaleOverObj.SetActive(true);
		}else{
			mSaleOverObj.SetActive(false);
		}
		
		
		// A count of 0 or 1 hides the badge; 5 shows "x5".
		if (mAttr.itemCount <= 1) {
			mIconCountLabel.gameObject.SetActive(false);
		} else {
			mIconCountLabel.gameObject.SetActive(true);
			mIconCountLabel.text = "x" + mAttr.itemCount.ToString ();
		}

	}

	
#endregion

# endregion // Functions

	/// <summary>
	/// This is a field initializer, so it is ready before Awake and `updateItemUI` run.
	/// </summary>
	private CultureInfo Culinfo = CultureInfo.CreateSpecificCulture("zh-Cn");


	public void showTimeMarkUI(bool isShow){
		mTimeBg.gameObject.SetActive (isShow);
	}
	public void showLimitMarkUI(bool isShow){
		mLimitBg.gameObject.SetActive (isShow);
	}
	
	public void updateTimeMarkContent(string  descLabel ,int day){
		// A null or empty description keeps the label's current text; the day count is always
		// rewritten, e.g. 3 gives "03天".
		if (descLabel != null && descLabel != string.Empty) {
			mTimeDescLabel.text =string.Format ("{0}", descLabel);
		}
		mTimeDayLabel.text = string.Format ("{0:00}天", day);
	}
	
	public void updateLimitMarkContent(string  descLabel ,int curTime , int countTime){
		if (descLabel != null && descLabel != string.Empty ) {
			mLimitBgDescLabel.text =string.Format ("{0}", descLabel);
		}
		
		// E.g. curTime 2 and countTime 5 give "(2/5)".
		mLimitBgDayLabel.text = string.Format ("({0}/{1})", curTime, countTime);
	}
	
}
