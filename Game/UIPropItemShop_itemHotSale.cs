/*
 * Extends a shop cell for the hot-sale panel. Its badges are hidden, and it drives a countdown
 * label that belongs to the shop's hot-sale background. Once per second it compares `endTime` with
 * the server time plus the seconds since startup, writes the days and time left, and deactivates
 * the cell when the time has run out.
 */
using UnityEngine;
using System;

public class UIPropItemShop_itemHotSale : UIPropItemShop_Item {

	public UILabel mTimerLabel;
	private long endTime;
	DateTime  dt = System.DateTime.Now;
	// Awake
	private void Awake ()
	{
		initCompontents ();
		// Needs `UIPropItemShop.Instance` to be set already, and a timerBg/timerLabel child under
		// its `mHotSaleBg`.
		mTimerLabel = UIPropItemShop.Instance.mHotSaleBg.transform.Find("timerBg").Find("timerLabel").GetComponent<UILabel>();
	}
	
	/// <summary>
	/// The base method is not virtual, so this one only hides it. A call through a
	/// UIPropItemShop_Item reference runs the base version and leaves the badges as they were.
	/// </summary>
	public void updateItemUI ()
	{
		base.updateItemUI ();
		mTimeBg.gameObject.SetActive (false);
		mLimitBg.gameObject.SetActive (false);

	}

	void Start () {
		// The first update runs immediately, then once every second.
		InvokeRepeating("updateRefreshTimerBar",0,1);
	}

	//设置时间
	public void setEndTime (long endTime)
	{
		this.endTime = endTime;
	}


	public void updateRefreshTimerBar ()
	{
		// Remaining time is `endTime` minus (the lottery info's server time plus
		// `Time.realtimeSinceStartup` seconds).
		System.TimeSpan _timerTime = ServerManager.GetServerDate (endTime) - ServerManager.GetServerDate (UserData.Instance.mLotteryInfo.nowServerTime).AddSeconds (Time.realtimeSinceStartup);
		
		// E.g. 1 day 2 h 3 min 4 s shows "01天  02:03:04".
		mTimerLabel.text = string.Format ("{0:00}天  {1:00}:{2:00}:{3:00}", (int)_timerTime.TotalDays,_timerTime.Hours, _timerTime.Minutes, _timerTime.Seconds);
		
		// A negative remainder deactivates the cell; otherwise it is kept active.
		if (_timerTime.TotalSeconds < 0) {
			gameObject.SetActive(false);
		}else{
			gameObject.SetActive(true);
		}
	}
	
}
