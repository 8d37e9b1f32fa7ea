/*
 * Runs a popup that confirms a prop shop refresh at a cost of 100 diamonds. Awake publishes the
 * instance, looks up its labels and buttons by child name under mBackground, and works out _count
 * from VIP data. init reads the manual refresh count for whichever shop UIPropItemShop is showing.
 * Either button destroys the popup, and buying passes the confirmation to UIPropItemShop only when
 * there are enough diamonds.
 */
using UnityEngine;

public class UIPropShop_refresh : MonoBehaviour {
	private static UIPropShop_refresh instance;
	
	public GameObject mBackground;
	
	protected UIButton mCloseButton;
	protected GameObject mBuyButton;
	
	protected UILabel mTitleLabel;
	protected UILabel mDescLabel;
	
	protected UILabel mPricelabel;
	protected UISprite mPriceIco;
	
	protected UILabel mTimesLabel;
	
	private int _count;
	private int _times;
	
	public static UIPropShop_refresh Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		// Instance points at the most recently awakened popup.
		instance = this;
		
		mCloseButton = mBackground.transform.Find("closeButton").GetComponent<UIButton>();
        UIEventListener.Get(mCloseButton.gameObject).onClick = closeButtonCallBack;
		
	    mBuyButton = mBackground.transform.Find("buyButton").gameObject;
        UIEventListener.Get(mBuyButton).onClick = buyButtonCallBack;
		
        mPricelabel = mBackground.transform.Find("diamondIco").Find("countLabel").GetComponent<UILabel>();
		
		mPricelabel.text = "x100";
		
		mDescLabel = mBackground.transform.Find("descLabel").GetComponent<UILabel>();
		
		mTimesLabel = mBackground.transform.Find("timesLabel").GetComponent<UILabel>();
		
		
		
		// _count is 3 plus the VIP bonus truncated to an int: a bonus of 2 gives 5.
		_count=3+(int)VipData.GetVipResetstorePlus();
	}
	public void init(){
		
		transform.localPosition=Vector3.zero;
		transform.localScale=Vector3.one;
		
		if(UIPropItemShop.Instance.mShowUIType==UIPropItemShop.EnumPropItemUI.eBounsShop)
		{
			_times=PropShopManager.Instance.mBounsShopShopData.handtimes;
		}
		else if(UIPropItemShop.Instance.mShowUIType==UIPropItemShop.EnumPropItemUI.eChallengeShop)
		{
			_times=PropShopManager.Instance.mChallengeShopData.handtimes;
		}
		
		setTimesLabel();
	}

	public void setDesc( string desc )
	{
		mDescLabel.text = desc;
	}
	
	public void setTimesLabel()
	{
	}
	
	public void updateTimes(int times)
	{
		if(UIPropItemShop.Instance.mShowUIType==UIPropItemShop.EnumPropItemUI.eBounsShop)
		{
			_times=PropShopManager.Instance.mBounsShopShopData.handtimes;
		}
		else if(UIPropItemShop.Instance.mShowUIType==UIPropItemShop.EnumPropItemUI.eChallengeShop)
		{
			_times=PropShopManager.Instance.mChallengeShopData.handtimes;
		}
	}
	
	public void closeButtonCallBack( GameObject pSender )
	{
		Destroy( gameObject );
	}
	
	public void buyButtonCallBack( GameObject pSender )
	{
		// Destroy takes effect after this frame, so the diamond check and callback below still
		// run. With fewer than 100 diamonds, the amount shown on the x100 price label, the
		// lack-of-diamond panel opens instead.
		Destroy( gameObject );
		
		
		if(ServerData.Instance.database.diamondCount<100){
				PublicUIManager.Instance.LackOfDiamond.SetActive( true );
				return;
		}
		
		UIPropItemShop.Instance.refreshYesButtonCallBack(pSender);
		
	}
}
