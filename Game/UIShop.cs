/*
 * Drives the currency shop screen. SetShow sends a purchase type to the matching panel. IAPShow
 * rebuilds a two-page grid of offer items from the ShopManager lists and wires each buy button.
 * The click callbacks turn a button name back into a list index for ShopManager's pay methods. The
 * icos, Counts, freeCounts, prices and buyButtons lists run in parallel with one entry per item,
 * and FixedUpdate swaps the page arrows using the scroll panel's clip offset, which Awake caches.
 * Enabling slides the panel in and hides the tank objects; the back button slides it out and
 * deactivates it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Globalization;

public class UIShop : MonoBehaviour
{

	public GameObject tankOfShopM;
	public GameObject _tanks;
	/// <summary>
	/// Logs every read before returning the backing field, so each show or hide of the tanks object
	/// made through this property leaves a trace.
	/// </summary>
	public GameObject tanks
	{
		get
		{
			Debuger.Log("tanks........");
			return _tanks;
		}
	}
	public GameObject tanksOfTankJieMian;
	public GameObject xingQiusOfTankSuo;
	/// <summary>
	/// Set in Awake and never cleared in this class, so Instance is null until a shop object has
	/// woken; the first-recharge and skill panels read it.
	/// </summary>
	private static UIShop instance;
	public static UIShop Instance
	{
		get
		{
			return instance;
		}
	}
	public GameObject animationObj;
	public Transform initPoint;
	public Transform endPoint;
	
	public GameObject buttonBack;
	public GameObject btLeft;
	public GameObject btRight;
	public Transform Items;
	
	private int m_buttonIndex = 0;
	
	/// <summary>
	/// When PropShopManager.Instance is missing, the menu UI is cleared down to the account view
	/// and the shop UI is instantiated, and only then is the prop shop switched to its IAP page.
	/// Gold and lightning each instantiate their own UI instead.
	/// </summary>
	public void SetShow(IAPType _type)
	{
		switch(_type)
		{
		case IAPType.diamond:
			if(!PropShopManager.Instance)
			{
				UIMananger.Instance.DestroyAll();
				
				MenuSceneUIManager.Instance.HideAll();
				MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
				MenuSceneUIManager.Instance.mainGUI.SetActive(false);
				
				UIMananger.Instance.InstantiateUI(GameUI.Shop);
			}
			UIPropItemShop.Instance.mShowUIType = UIPropItemShop.EnumPropItemUI.eIAP;
			PropShopManager.Instance.exchangeUI(UIPropItemShop.EnumPropItemUI.eIAP);
			break;
		case IAPType.gold:
			UIMananger.Instance.InstantiateUI(GameUI.DianJin);
			break;
		case IAPType.lighting:
			UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
			break;
		}
	}
	private IAPType curShowIAP;
	/// <summary>
	/// Parallel lists with one entry per item built in IAPShow; index i in each refers to the same
	/// item, counting across both pages.
	/// </summary>
	private List<UISprite> icos = new List<UISprite>();
	private List<UILabel> freeCounts = new List<UILabel>();
	private List<UILabel> prices = new List<UILabel>();
	private List<UILabel> Counts = new List<UILabel>();
	private List<GameObject> buyButtons = new List<GameObject>();
	
	/// <summary>
	/// Clip panel of the scroll view, cached in Awake and read by FixedUpdate to decide which page
	/// arrow to show.
	/// </summary>
	private UIPanel t_panel;
	
	/// <summary>
	/// Coroutine that clears both pages, creates one item prefab per offer, lays them out six per
	/// page and fills them for the given type.
	/// </summary>
	private IEnumerator IAPShow(IAPType _type)  
	{
		btLeft.SetActive(false);
		btRight.SetActive(false);
		for(int i = 0; i < Items.transform.FindChild("Item01").childCount; i++)
		{
			Destroy(Items.transform.FindChild("Item01").GetChild(i).gameObject);
		}
		for(int i = 0; i < Items.transform.FindChild("Item02").childCount; i++)
		{
			Destroy(Items.transform.FindChild("Item02").GetChild(i).gameObject);
		}
		// Destroy only takes effect at the end of the frame, so waiting here keeps the old
		// children out of the childCount reads below.
		yield return new WaitForFixedUpdate();
		curShowIAP = _type;
		
		// For diamonds, the month card and the fight fund each add a slot while still purchasable.
		// With 6 diamond packs, an unbought fund and a month card startTime below 0, 8 items are
		// made.
		int _listLength = 0;
		switch(_type)
		{
		case IAPType.diamond:
			_listLength = ShopManager.Instance.mIAPDiamond.Count;
			if(UserData.Instance.mFightFund.noBuy)
			{
				_listLength++;
			}
			if(UserData.Instance.mMonthCard.startTime < 0)
			{
				_listLength++;
			}
			btDiamond.GetComponent<UIToggle>().value = true;
			break;
		case IAPType.gold:
			_listLength = ShopManager.Instance.mIAPGold.Count;
			btGold.GetComponent<UIToggle>().value = true;
			break;
		case IAPType.lighting:
			_listLength = ShopManager.Instance.mIAPLight.Count;
			btLight.GetComponent<UIToggle>().value = true;
			break;
		}
		
		UIScrollView _view = Items.parent.GetComponent<UIScrollView>();
		// All items go into Item01 first; those past the sixth are moved to Item02 after the
		// layout loop.
		for(int i = 0; i < _listLength; i++)
		{
			GameObject _item = NGUITools.AddChild(Items.transform.FindChild("Item01").gameObject, Resources.Load("ItemPrefabOfShop") as GameObject);
		}
		_view.ResetPosition();
		
		List<Transform> t_tranArr = new List<Transform>();
		t_tranArr.Clear();
		
		Transform t_item01 = Items.transform.FindChild("Item01");
		icos.Clear();
		Counts.Clear();
		freeCounts.Clear();
		prices.Clear();
		buyButtons.Clear();
		for(int i = 0; i < t_item01.childCount; i++)
		{
			// These lists are cleared before this loop, so each call refills them; the loops below
			// index them from 0.
			icos.Add(t_item01.GetChild(i).FindChild("ico").GetComponent<UISprite>());
			Counts.Add(t_item01.GetChild(i).FindChild("count").GetComponent<UILabel>());
			freeCounts.Add(t_item01.GetChild(i).FindChild("tag").GetComponent<UILabel>());
			prices.Add(t_item01.GetChild(i).FindChild("Buy").FindChild("Label").GetComponent<UILabel>());
			buyButtons.Add(t_item01.GetChild(i).FindChild("Buy").gameObject);
			
			// Index 6 and above form the second page; they are collected here and reparented after
			// the loop so childCount does not change while iterating.
			if(i >= 6)
			{
				t_tranArr.Add(t_item01.GetChild(i));
			}
			
			Transform t_tran = t_item01.GetChild(i);
			t_tran.name = i.ToString();
			// Grid slots are columns at x -285, 0 and 285 and rows at y 90 then -100, filled left
			// to right with the top row first.
			if(i == 0)
			{
				t_tran.localPosition = new Vector3(-285f,90f,0);
			}
			if(i == 1)
			{
				t_tran.localPosition = new Vector3(0,90f,0);
			}
			if(i == 2)
			{
				t_tran.localPosition = new Vector3(285f,90f,0);
			}
			if(i == 3)
			{
				t_tran.localPosition = new Vector3(-285f,-100f,0);
			}
			if(i == 4)
			{
				t_tran.localPosition = new Vector3(0,-100f,0);
			}
			if(i == 5)
			{
				t_tran.localPosition = new Vector3(285f,-100f,0);
			}
		}
		
		for(int i = 0; i < t_tranArr.Count; i++)
		{
			t_tranArr[i].parent = Items.transform.FindChild("Item02");
		}
		
		Transform t_item02 = Items.transform.FindChild("Item02");
		//如果Item02没有子物体，则把它隐藏
		if(t_tranArr.Count <= 0)
		{
			t_item02.gameObject.SetActive(false);
		}
		else
		{
			t_item02.gameObject.SetActive(true);
		}
		// The second page reuses the same six slots; any child beyond the sixth keeps its prefab
		// position.
		for(int i = 0; i < t_item02.childCount; i++)
		{
			Transform t_tran = t_item02.GetChild(i);
			if(i == 0)
			{
				t_tran.localPosition = new Vector3(-285f,90f,0);
			}
			if(i == 1)
			{
				t_tran.localPosition = new Vector3(0,90f,0);
			}
			if(i == 2)
			{
				t_tran.localPosition = new Vector3(285f,90f,0);
			}
			if(i == 3)
			{
				t_tran.localPosition = new Vector3(-285f,-100f,0);
			}
			if(i == 4)
			{
				t_tran.localPosition = new Vector3(0,-100f,0);
			}
			if(i == 5)
			{
				t_tran.localPosition = new Vector3(285f,-100f,0);
			}
		}
		
		// Prices use the zh-CN currency format with no decimals, so 28 with c0 prints as the yuan
		// sign followed by 28.
		CultureInfo Culinfo = CultureInfo.CreateSpecificCulture("zh-Cn");
		switch(_type)
		{
		case IAPType.diamond:
			// Only the diamond list can span two pages, so only it enables the right arrow.
			btRight.SetActive(true);
			// t_index counts the slots taken by the month card and the fight fund, which fill
			// slots 0 and 1 in that order. Pack k then sits at slot k + t_index, so with t_index
			// 2, slot 2 shows mIAPDiamond[0].
			int t_index = 0;
			if(UserData.Instance.mMonthCard.startTime < 0)
			{
				icos[t_index].spriteName = "YueKa";
				icos[t_index].MakePixelPerfect();
				Counts[t_index].text = "月卡";
				freeCounts[t_index].text = "总计\n3320钻";
				prices[t_index].text = 28.ToString("c0", Culinfo) + "购买";
				UIEventListener.Get(buyButtons[t_index]).onClick = BtMonthCardCallback;
				t_index++;
			}
			if(UserData.Instance.mFightFund.noBuy)
			{
				icos[t_index].spriteName = "JiJin";
				icos[t_index].MakePixelPerfect();
				Counts[t_index].text = "成长基金";
				freeCounts[t_index].text = "总计\n5600钻";
				prices[t_index].text = 188.ToString("c0", Culinfo) + "购买";
				UIEventListener.Get(buyButtons[t_index]).onClick = BtFightFundCallback;
				t_index++;
			}
			for(int i = t_index; i < icos.Count; i++)
			{
				icos[i].spriteName = ShopManager.Instance.mIAPDiamond[i - t_index].icoName;
				icos[i].MakePixelPerfect();
				Counts[i].text = ShopManager.Instance.mIAPDiamond[i - t_index].count.ToString("N0") + "钻石";
				bool isSend = false;
				// A pack shows the first-purchase tag only if it has a freeCount and its buyId is
				// not in sendList. Otherwise a positive cmpFreeCount shows a bonus tag, and
				// anything else hides the tag.
				for(int j = 0; j < UserData.Instance.mShouChouData.sendList.Count; j++)
				{
					if(ShopManager.Instance.mIAPDiamond[i - t_index].buyId == UserData.Instance.mShouChouData.sendList[j])
					{
						isSend = true;
						break;
					}
				}
				if(ShopManager.Instance.mIAPDiamond[i - t_index].freeCount > 0 && !isSend)
				{
					freeCounts[i].gameObject.SetActive(true);
					freeCounts[i].text = "首次\n双倍";
				}
				else if(ShopManager.Instance.mIAPDiamond[i - t_index].cmpFreeCount > 0)
				{
					freeCounts[i].gameObject.SetActive(true);
					freeCounts[i].text = "赠送\n" + ShopManager.Instance.mIAPDiamond[i - t_index].cmpFreeCount + "钻";
				}
				else
				{
					freeCounts[i].gameObject.SetActive(false);
				}
				
				prices[i].text = ShopManager.Instance.mIAPDiamond[i - t_index].price.ToString("c0", Culinfo) + "购买";
				// The button name carries the list index, not the slot, and BtDiamondCallback
				// parses it back; for example, slot 3 with t_index 2 is named 1.
				buyButtons[i].name = (i - t_index).ToString();
				UIEventListener.Get(buyButtons[i]).onClick = BtDiamondCallback;
			}
			break;
		case IAPType.gold:
			// Gold and lightning fill from slot 0 with no extra items; their prices are diamond
			// amounts, so no currency format is used.
			for(int i = 0; i < ShopManager.Instance.mIAPGold.Count; i++)
			{
				icos[i].spriteName = ShopManager.Instance.mIAPGold[i].icoName;
				icos[i].MakePixelPerfect();
				Counts[i].text = ShopManager.Instance.mIAPGold[i].count.ToString("N0") + "金币";
				if(ShopManager.Instance.mIAPGold[i].freeCount > 0)
				{
					freeCounts[i].gameObject.SetActive(true);
					freeCounts[i].text = "赠送\n" + ShopManager.Instance.mIAPGold[i].freeCount + string.Empty;
				}
				else
				{
					freeCounts[i].gameObject.SetActive(false);
				}
				prices[i].text = ShopManager.Instance.mIAPGold[i].price + "钻购买";
				buyButtons[i].name = i.ToString();
				UIEventListener.Get(buyButtons[i]).onClick = BtGoldCallback;
			}
			break;
		case IAPType.lighting:
			for(int i = 0; i < ShopManager.Instance.mIAPLight.Count; i++)
			{
				icos[i].spriteName = ShopManager.Instance.mIAPLight[i].icoName;
				Counts[i].text = ShopManager.Instance.mIAPLight[i].count.ToString("N0") + "闪电";
				freeCounts[i].gameObject.SetActive(false);
				prices[i].text = ShopManager.Instance.mIAPLight[i].price + "钻购买";
				buyButtons[i].name = i.ToString();
				UIEventListener.Get(buyButtons[i]).onClick = BtLightCallback;
			}
			break;
		}
	}
	
	public enum IAPType{					//货币的购买方式
		gold,								//用钻石购买游戏币
		diamond,							//用人民币购买钻石
		lighting							//用钻石购买闪电
	};
	
	public enum CurrencyType{				//购买方式：钻石或人民币
		Diamond,
		RMB
	};
	
	
	private GameObject btDiamond;
	private GameObject btGold;
	private GameObject btLight;
	
	private void FixedUpdate()
	{
		// The arrows flip at the page edges: a clip offset of 850 or more shows the left arrow,
		// and 50 or less shows the right. Between those values the current arrow stays, and when
		// both arrows are hidden nothing changes.
		if(btRight.activeSelf)
		{
			if(t_panel.clipOffset.x >= 850)
			{
				btRight.SetActive(false);
				btLeft.SetActive(true);
			}
		}
		if(btLeft.activeSelf)
		{
			if(t_panel.clipOffset.x <= 50)
			{
				btLeft.SetActive(false);
				btRight.SetActive(true);
			}
		}
	}
	
	private void Awake()
	{
		instance = this;
		t_panel = Items.parent.GetComponent<UIPanel>();
		// The three tab toggles are looked up by name under Container; IAPShow sets their UIToggle
		// value to mark the active tab.
		btDiamond = transform.FindChild("Container").FindChild("Toggle_Diamond").gameObject;
		btGold = transform.FindChild("Container").FindChild("Toggle_Gold").gameObject;
		btLight = transform.FindChild("Container").FindChild("Toggle_Light").gameObject;
		
		UIEventListener.Get(buttonBack).onClick = OnBackCallback;
		UIEventListener.Get(btDiamond).onClick = ToggleDiamondCallback;
		UIEventListener.Get(btGold).onClick = ToggleGoldCallback;
		UIEventListener.Get(btLight).onClick = ToggleLightCallback;
		
	}
	
	
	private void OnEnable()
	{
		tankOfShopM.SetActive(false);
		tanksOfTankJieMian.SetActive(false);
		
		// Resets to initPoint each time, so the one-second bounce to endPoint replays on every
		// enable.
		animationObj.transform.position = initPoint.position;
		iTween.MoveTo(animationObj, iTween.Hash("position",endPoint.position,"time",1,"easeType", iTween.EaseType.easeOutBounce));
	}
	
	private void OnDisable()
	{
		tanksOfTankJieMian.SetActive(true);
		tankOfShopM.SetActive(true);
	}
	
	private void PayFunc(string pid, bool isSuccess)
	{
	}
	/// <summary>
	/// Passed as the completion delegate of both special purchases, so finishing one rebuilds the
	/// diamond view, whose slot count depends on the month card and fund state.
	/// </summary>
	private void MonthCardOrFightFundBuyFinish()
	{
		SetShow(IAPType.diamond);
	}
	private void BtMonthCardCallback(GameObject p_bt)
	{
		ShopManager.Instance.PayMonthCard(new ShopManager.DE_PayMonthCard(MonthCardOrFightFundBuyFinish));
	}
	
	private void BtFightFundCallback(GameObject p_bt)
	{
		ShopManager.Instance.PayFightFund(new ShopManager.DE_PayFightFund(MonthCardOrFightFundBuyFinish));
	}
	
	/// <summary>
	/// The button name set in IAPShow is the list index; int.Parse throws if the name is not
	/// numeric.
	/// </summary>
	private void BtDiamondCallback(GameObject p_bt)
	{
		ShopManager.Instance.PayDiamond(ShopManager.Instance.mIAPDiamond[int.Parse(p_bt.name)]);
	}
	private void BtGoldCallback(GameObject p_bt)
	{
		ShopManager.Instance.PayGold(ShopManager.Instance.mIAPGold[int.Parse(p_bt.name)]);
	}
	private void BtLightCallback(GameObject p_bt)
	{
		ShopManager.Instance.PayLighting(ShopManager.Instance.mIAPLight[int.Parse(p_bt.name)]);
	}
	
	/// <summary>
	/// The panel starts a one-second slide back, but HideSelf deactivates it after 0.3 seconds.
	/// Toggling an active mainGUI off and on runs its OnDisable and OnEnable handlers again.
	/// </summary>
	private void OnBackCallback(GameObject _button)
	{
		UITeachSay.Instance.TeachEnd();
		iTween.MoveTo(animationObj, iTween.Hash("position",initPoint.position,"time",1));
		Invoke("HideSelf",0.3f);
		if(MenuSceneUIManager.Instance.mainGUI.activeSelf)
		{
			MenuSceneUIManager.Instance.mainGUI.SetActive(false);
			MenuSceneUIManager.Instance.mainGUI.SetActive(true);
		}
		if(MenuSceneUIManager.Instance.tankGUI.activeSelf)
		{
		}
	}
	
	private void ToggleDiamondCallback(GameObject p_bt)
	{
		SetShow(IAPType.diamond);
	}
	private void ToggleGoldCallback(GameObject p_bt)
	{
		SetShow(IAPType.gold);
	}
	private void ToggleLightCallback(GameObject p_bt)
	{
		SetShow(IAPType.lighting);
	}
	
	/// <summary>
	/// Called by name through Invoke from OnBackCallback, so renaming it breaks that call.
	/// </summary>
	void HideSelf()
	{
		gameObject.SetActive(false);
	}
}
