//PropItemShop
using UnityEngine;

public class UIPropItemShop : MonoBehaviour
{

	/// <summary>
	/// 当前是哪个面板
	/// </summary>
	public enum EnumPropItemUI
	{
		eHotSale,
		ePropItemShop,
		ePkgShop,
		eVIPShop,
		eBounsShop,
		eChallengeShop,
		eIAP
	}
	
	/// <summary>
	/// `mShowUIType` defaults to the package shop. The refresh handlers read it at click time to
	/// decide which shop to refresh.
	/// </summary>
	private EnumPropItemUI _mShowUIType = EnumPropItemUI.ePkgShop;
	public EnumPropItemUI mShowUIType {
		get {
			return _mShowUIType;
		}
		set {
			_mShowUIType = value;
		}
	}


	//道具面板的类型-布局
	public GameObject[] mUIContainer;

	public Transform mInitPoint;
	public Transform mEndPoint;

	//道具栏Button
	private GameObject mPropItemShopButton;
	private GameObject mPkgShopButton;
	private GameObject mVIPShopButton;
	private GameObject mBounsShopButton;
	private GameObject mChallengeShopButton;
	public GameObject _btIAP;
	public GameObject mChallengeRefreshButton;
	public GameObject mBounsRefreshButton;

	public GameObject mbackButton;

	public UILabel mBounsRefreshTimerLabel;
	public UILabel mChallengeRefreshTimerLabel;

	public UIScrollView mTitleButtonScrollView;
	public UIScrollView mItemScrollView;
	public UIScrollView _scrollViewIap;

	public UIPanel mScrollViewPanel;

	public UILabel mBounsPointLabel;
	public UILabel mChallengeCoinLable;


	public GameObject mArrowRight;
	public GameObject mArrowLeft;

	public GameObject mHotSaleBg;

	public const string refreshPropUIPrefabURI = "GUI/PropShopPrefab/Panel_RefreshShop";
	private static UIPropItemShop instance;

	public static UIPropItemShop Instance {
		get {
			return instance;
		}
	}

	private void Awake ()
	{
		// Set before any lookup so that other scripts, such as hot-sale cells, can read Instance
		// in their own Awake. If several shops wake, the last one is the one kept.
		instance = this;

		initButtonListener ();
		// Replaces any inspector value with the panel on the item scroll view.
		mScrollViewPanel = mItemScrollView.gameObject.GetComponent<UIPanel> ();
	}
	
	private void Start ()
	{
	}

	private void OnEnable ()
	{
		Debuger.Log ("UIPropItemShop enable");
		// Shows the current bonus points and challenge coins each time the shop is enabled.
		updateCurrencyUI (God.Instance.pvpInfo.bounsPoint, God.Instance.user.challengeCoin);

		// Offers the gift_5 purchase popup if it has not been bought yet. A true `giftToShop`
		// suppresses it for this one enable only, because the flag is cleared right after.
		if (!God.Instance.user.buyed_gifts.Contains ("gift_5") && !GiftManager.giftToShop) {
			UIIAPGift.Create("gift_5");
		}
		GiftManager.giftToShop = false;
	}

	private void OnDisable ()
	{

	}

	#region Button Listener
	private void initButtonListener ()
	{
		// Each tab is expected at child/TitleItem_* under the title scroll view. If one is
		// missing, the chained lookup throws a NullReferenceException.
		mPropItemShopButton = mTitleButtonScrollView.transform.FindChild ("child").FindChild ("TitleItem_Prop").gameObject;
		mPkgShopButton = mTitleButtonScrollView.transform.FindChild ("child").FindChild ("TitleItem_Pkg").gameObject;
		// Replaces whatever was assigned to the public `_btIAP` with the tab found here.
		_btIAP = mTitleButtonScrollView.transform.FindChild("child").FindChild("TitleItem_IAP").gameObject;
		mChallengeShopButton = mTitleButtonScrollView.transform.FindChild ("child").FindChild ("TitleItem_Challenge").gameObject;
		
		
		UIEventListener.Get (_btIAP).onClick = BtIAPCallback;
		UIEventListener.Get (mPropItemShopButton).onClick = propItemShopButtonCallBack;
		UIEventListener.Get (mPkgShopButton).onClick = pkgShopButtonCallBack;
		UIEventListener.Get (mChallengeShopButton).onClick = challengeShopButtonCallBack;
		UIEventListener.Get (mbackButton).onClick = backButtonCallBack;
		
		
		// Both refresh buttons share one handler, which picks the shop from `mShowUIType`.
		UIEventListener.Get (mChallengeRefreshButton).onClick = refreshButtonCallBack;
		UIEventListener.Get (mBounsRefreshButton).onClick = refreshButtonCallBack;
	}

	
	private void backButtonCallBack (GameObject pSender)
	{
		// `Invoke` uses the method name as a string, so renaming `hidePropShopUI` would make the
		// back button do nothing.
		Invoke ("hidePropShopUI", 0.1f);

	}
	
	private void BtIAPCallback(GameObject p_bt){
		// The tab handlers only forward the chosen panel type to `PropShopManager.exchangeUI`.
		PropShopManager.Instance.exchangeUI (EnumPropItemUI.eIAP);
	}
	
	
	private void propItemShopButtonCallBack (GameObject pSender)
	{
		PropShopManager.Instance.exchangeUI (EnumPropItemUI.ePropItemShop);
	}
	
	private void pkgShopButtonCallBack (GameObject pSender)
	{
		PropShopManager.Instance.exchangeUI (EnumPropItemUI.ePkgShop);
	}
	
	private void vipShopButtonCallBack (GameObject pSender)
	{
		PropShopManager.Instance.exchangeUI (EnumPropItemUI.eVIPShop);
	}
	
	private void bounsShopButtonCallBack (GameObject pSender)
	{
		PropShopManager.Instance.exchangeUI (EnumPropItemUI.eBounsShop);
	}
	
	private void challengeShopButtonCallBack (GameObject pSender)
	{
		PropShopManager.Instance.exchangeUI (EnumPropItemUI.eChallengeShop);
	}
	#endregion

	#region Button CallBackFunction

	private void refreshButtonCallBack (GameObject pSender)
	{
		GameObject refreshUIPrefab;
		// Loads the dialog prefab on every click and parents it to this shop, so it is destroyed
		// along with the shop.
		refreshUIPrefab = (GameObject)Instantiate (Resources.Load (refreshPropUIPrefabURI));
		refreshUIPrefab.transform.parent = transform;
		
		UIPropShop_refresh _refreshUI = refreshUIPrefab.GetComponent<UIPropShop_refresh> ();
		_refreshUI.init ();
		// Only the bonus and challenge shops get a description; any other type keeps the prefab's
		// text.
		if(mShowUIType == EnumPropItemUI.eBounsShop){
			_refreshUI.setDesc("是否花费             刷新积分商城？");
		}else if(mShowUIType == EnumPropItemUI.eChallengeShop){
			_refreshUI.setDesc("是否花费             刷新挑战商城？");
		}
	}

	/// <summary>
	/// Sends the manual-refresh request for the shop in `mShowUIType`. The matching PropShopManager
	/// callback handles the reply, and other shop types do nothing.
	/// </summary>
	public void refreshYesButtonCallBack(GameObject pSender){
		if (mShowUIType == EnumPropItemUI.eBounsShop) {
			ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_ScoreShopHandRefresh (), PropShopManager.Instance.refreshBounsShopFinished);
		}else if (mShowUIType == EnumPropItemUI.eChallengeShop) {
			ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_PropChallengeShopRefreshHandler (), PropShopManager.Instance.refreshChallengeShopFinished);
		}
	}
	#endregion


	#region Update Function
	private void updateRefreshChallengeShopTimerBar ()
	{
		// Remaining time is `refreshTime` minus (server time plus the seconds of
		// `Time.realtimeSinceStartup` passed since `runTime`).
		System.TimeSpan timerTime = ServerManager.GetServerDate (PropShopManager.Instance.mChallengeShopData.refreshTime) - ServerManager.GetServerDate (ServerData.Instance.database.nowServerTime).AddSeconds (Time.realtimeSinceStartup - PropShopManager.Instance.mChallengeShopData.runTime);

		// Total hours are not wrapped at 24, so 26 h 5 min 3 s shows "26:05:03".
		mChallengeRefreshTimerLabel.text = string.Format ("{0:00}:{1:00}:{2:00}", (int)timerTime.TotalHours, timerTime.Minutes, timerTime.Seconds);
		// When the time left goes below zero, this requests the automatic-refresh port rather than
		// the manual one used by `refreshYesButtonCallBack`.
		if (timerTime.TotalSeconds < 0) {
			ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_PropChallengeShopRefresh (), PropShopManager.Instance.refreshChallengeShopFinished);
		}
	}

	private void updateRefreshBounsShopTimerBar ()
	{
		System.TimeSpan timerTime = ServerManager.GetServerDate (PropShopManager.Instance.mBounsShopShopData.refreshTime) - ServerManager.GetServerDate (ServerData.Instance.database.nowServerTime).AddSeconds (Time.realtimeSinceStartup - PropShopManager.Instance.mBounsShopShopData.runTime);
		
		mBounsRefreshTimerLabel.text = string.Format ("{0:00}:{1:00}:{2:00}", (int)timerTime.TotalHours, timerTime.Minutes, timerTime.Seconds);
		if (timerTime.TotalSeconds < 0) {
			ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_ScoreShopAutoRefresh (), PropShopManager.Instance.refreshBounsShopFinished);
		}
	}

	public void updateCurrencyUI (int bounsCount, int challengeCount)
	{
		// A negative count leaves that label unchanged, so a caller can update just one of the
		// two.
		if (bounsCount >= 0) {
			mBounsPointLabel.text = bounsCount.ToString ();
		}
		
		if (challengeCount >= 0) {
			mChallengeCoinLable.text = challengeCount.ToString ();
		}
	}

	private void hidePropShopUI ()
	{
		// Destroys this shop, then shows the main menu again.
		UIMananger.Instance.DestroyUI (gameObject);
		MenuSceneUIManager.Instance.mainGUI.SetActive (true);

	}
	#endregion
}
