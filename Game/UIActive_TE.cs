/*
 * Builds the event list, titled either as the gift center or as the event center. Init must be
 * called after the panel is instantiated: it picks events from ActiveSystem.mActives by mode,
 * drops those that have lapsed or been used up, then clones one row per remaining event and caches
 * that row's widgets in arrays indexed like curActive. Each row's button state is set by event
 * type. A coroutine then refreshes each row's time or count label every second. The shared click
 * handler maps a button back to its event through the row name, then opens that event's screen or
 * claims its gift.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class UIActive_TE : MonoBehaviourBase
{
	GameObject bt_back;
	UIScrollView parentScroll;
	public UILabel  textTitle;
	UILabel[] titles;
	UILabel[] abounts;
	UILabel[] times;
	UITexture[] icos;
	GameObject[] news;
	GameObject[] hots;
	GameObject[] btViews;
	GameObject[] hasGifts;


	/// <summary>
	/// These are the icons of the GoldLevel and TankBiXuSi rows, set in Init when those events are
	/// listed; the two scroll methods read the icon's parent row position.
	/// </summary>
	public GameObject IcoMaterialLevel;
	public GameObject IcoGoldLevel;


	/// <summary>
	/// Events shown, in row order; each row's name is its index in this list.
	/// </summary>
	List<ActiveSystem.ActiveItemInfo> curActive=new List<ActiveSystem.ActiveItemInfo>() ;

	/// <summary>
	/// Springs the scroll panel until the row holding IcoMaterialLevel sits at the top. Moving the
	/// panel by the negative of the row's local y cancels that offset: a row at y -240 moves the
	/// panel to y 240, with spring strength 100.
	/// </summary>
	public void SetMaterialLevel()
	{
		SpringPanel.Begin(parentScroll.gameObject,new Vector3(0,-IcoMaterialLevel.transform.parent.localPosition.y,0),100);
	}

	public void SetGoldLevel()
	{
		SpringPanel.Begin(parentScroll.gameObject,new Vector3(0,-IcoGoldLevel.transform.parent.localPosition.y,0),100);
	}
	/// <summary>
	/// Call this once per instance, since it only appends to curActive and to the row container.
	/// </summary>
	public void Init(bool p_isGiftActive)
	{
		ActiveSystem.Instance.gift_activeType=ActiveSystem.ActiveType.Null;
		if(p_isGiftActive)
			textTitle.text="礼包中心";
		else
			textTitle.text="活动中心";

		// Gift mode keeps only gift events; normal mode keeps the other events but also leaves out
		// TankBiXuSi and GoldLevel.
		for(int m=0;m<ActiveSystem.Instance.mActives.Count;m++)
		{
			if(p_isGiftActive)
			{
				if(ActiveSystem.Instance.IsGiftActive(ActiveSystem.Instance.mActives[m].typeID))
				{
					curActive.Add(ActiveSystem.Instance.mActives[m]);
				}
			}
			else
			{
				if(!ActiveSystem.Instance.IsGiftActive(ActiveSystem.Instance.mActives[m].typeID)&&

				   ActiveSystem.Instance.mActives[m].activeType!=ActiveSystem.ActiveType.TankBiXuSi&&
				   ActiveSystem.Instance.mActives[m].activeType!=ActiveSystem.ActiveType.GoldLevel
				   )  
				{
					curActive.Add(ActiveSystem.Instance.mActives[m]);
				}
			}


		}
		//过滤掉不需要的活动
		List<ActiveSystem.ActiveItemInfo> tDel=new List<ActiveSystem.ActiveItemInfo>();
		// Entries to drop are collected in tDel and removed after the scan, because removing from
		// curActive while indexing through it would skip the following entry.
		for(int index=0;index<curActive.Count;index++)
		{
			if(curActive[index].activeType==ActiveSystem.ActiveType.MingYunChouJiang)
			{
				// The deadline is midnight at the start of the seventh day after the first-login
				// date. A first login at 15:00 on one day expires at 00:00 seven days later,
				// whatever the login hour. Now is estimated as in TimeUpdate.
				DateTime _lastTime=ServerManager.GetServerDate(ServerManager.FirstLonginTime).Date;

				TimeSpan t_span=_lastTime.AddDays(7).Date-ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup-ActiveSystem.Instance.gameStartTime);
				if(t_span.TotalSeconds<=0)
				{
					tDel.Add(curActive[index]);
				}
			}
			// This event is dropped once the user's first-charge data has isBuy set.
			if(curActive[index].activeType==ActiveSystem.ActiveType.ChongZhiYouJiang&&UserData.Instance.mShouChouData.isBuy)
			{
				tDel.Add(curActive[index]);
			}
			// Drops the event when any entry has a claimed completion record with index 7. Several
			// such records add it to tDel more than once; each extra Remove then finds nothing, as
			// long as curActive holds the event once.
			if(curActive[index].activeType==ActiveSystem.ActiveType.XinShouSongTank)
			{
				//完成的活动删除
				for(int m=0;m<curActive[index].Info.Count;m++)
				{
					
					for(int ma=0;ma<ActiveSystem.Instance.mCompletes.Count;ma++)
					{
						if(curActive[index].Info[m].id==ActiveSystem.Instance.mCompletes[ma].id)
						{
							if(ActiveSystem.Instance.mCompletes[ma].index==7&&ActiveSystem.Instance.mCompletes[ma].isGet)
							{
								tDel.Add(curActive[index]);
							}
							
						}
					}
					
				}

			}
			//首充返钻活动判断
			if(curActive[index].activeType==ActiveSystem.ActiveType.ShouChongFanZuan)
			{
				// Only users with a positive count are checked. The event is dropped once the
				// stored day reaches the total from ShouChongActive_Day, and the test is the same
				// whether or not getDate falls on today's server date.
				if(UserData.Instance.mShouChouData.count>0)
				{
					int tCurActive_TotalDay=ActiveSystem.Instance.ShouChongActive_Day();
					DateTime cDate= ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime);
					
					DateTime getDate=ServerManager.GetServerDate(UserData.Instance.mShouChouData.getDate);
					if(cDate.Date!=getDate.Date)
					{
						if(tCurActive_TotalDay<=UserData.Instance.mShouChouData.day)
						{
							tDel.Add(curActive[index]);
						}
						
					}
					else
					{
						if(tCurActive_TotalDay<=UserData.Instance.mShouChouData.day)
						{
							tDel.Add(curActive[index]);
						}
						
					}
				}
			}
			
		}
		for(int n=0;n<tDel.Count;n++)
		{
			curActive.Remove(tDel[n]);
		}//过滤掉不需要的活动

		bt_back=transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		parentScroll=transform.FindChild("Scroll View").GetComponent<UIScrollView>();

		titles=new UILabel[curActive.Count];
		abounts=new UILabel[titles.Length];
		times=new UILabel[titles.Length];
		icos=new UITexture[titles.Length];
		news=new GameObject[titles.Length];
		hots=new GameObject[titles.Length];
		hasGifts=new GameObject[titles.Length];
		btViews=new GameObject[titles.Length];

	

		// Rows are only appended, and the loop below reads every child of the container into
		// arrays sized by curActive.Count, so the container must start empty.
		for(int i=0;i<curActive.Count;i++)
		{
			NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject,Resources.Load("GUI/ActiveUI/ItemPrefabOfActive") as GameObject);
		}

		Transform ts=parentScroll.transform.GetChild(0);
		for(int i=0;i<ts.childCount;i++)
		{
			// BT_ViewCallback parses this name back into an index in curActive.
			ts.GetChild(i).name=i.ToString();
			titles[i]=ts.GetChild(i).FindChild("title").GetComponent<UILabel>();
			abounts[i]=ts.GetChild(i).FindChild("content").GetComponent<UILabel>();
			times[i]=ts.GetChild(i).FindChild("time").GetComponent<UILabel>();
			icos[i]=ts.GetChild(i).FindChild("ico").GetComponent<UITexture>();
			news[i]=ts.GetChild(i).FindChild("new").gameObject;
			hots[i]=ts.GetChild(i).FindChild("hot").gameObject;
			hasGifts[i]=ts.GetChild(i).FindChild("tanHao").gameObject;
			btViews[i]=ts.GetChild(i).FindChild("btView").gameObject;
			if(curActive[i].activeType==ActiveSystem.ActiveType.GoldLevel)
			{
				IcoGoldLevel=icos[i].gameObject;
			}
			if(curActive[i].activeType==ActiveSystem.ActiveType.TankBiXuSi)
			{
				IcoMaterialLevel=icos[i].gameObject;
			}
		}
		
		for(int j=0;j<curActive.Count;j++)
		{
			Debug.Log(curActive[j].title+":"+curActive[j].activeType);
			titles[j].text=curActive[j].title;
			abounts[j].text=curActive[j].abount;
			StartCoroutine(LoadLocalImage(curActive[j].path_Ico,icos[j]));
			icos[j].MakePixelPerfect();
			// Markers start hidden and are switched on only by the matching gift, new and hot
			// flags below.
			news[j].SetActive(false);
			hots[j].SetActive(false);
			hasGifts[j].SetActive(false);

			if(ActiveSystem.Instance.HasGift(curActive[j].activeType))
			{
				hasGifts[j].SetActive(true);
			}
			
			if(curActive[j].isNew)
				news[j].SetActive(true);
			
			if(curActive[j].isHot)
				hots[j].SetActive(true);
			
			UIEventListener.Get(btViews[j]).onClick=BT_ViewCallback;




			//某些活动需要直接关闭
			if(curActive[j].activeType==ActiveSystem.ActiveType.HuoDongLevelAdd1)
			{
				btViews[j].SetActive(false);
			}
			if(curActive[j].activeType==ActiveSystem.ActiveType.LevelDropDouble)
			{
				btViews[j].SetActive(false);
			}
			if(curActive[j].activeType==ActiveSystem.ActiveType.ChongZhiYouJiang)
			{
				btViews[j].SetActive(false);
				// The button is shown only when a completion record carries this event's id, and
				// it is first given the completed style.
				for(int mm=0;mm<ActiveSystem.Instance.mCompletes.Count;mm++)
				{
					if(curActive[j].id==ActiveSystem.Instance.mCompletes[mm].id)
					{
						btViews[j].SetActive(true);
						ActiveSystem.Instance.SetBT_ActiveYiWanCheng(btViews[j]);
					}
					// Only this event's own claimed completion record marks the button as claimed.
					if(curActive[j].id==ActiveSystem.Instance.mCompletes[mm].id&&ActiveSystem.Instance.mCompletes[mm].isGet)
					{
						ActiveSystem.Instance.SetBT_ActiveYiLingQu(btViews[j]);
					}
				}

			}
			// JinBiShuangBei is shown as in progress only while IsActiveTime reports the current
			// time inside one of its dayTime windows.
			if(curActive[j].activeType==ActiveSystem.ActiveType.JinBiShuangBei)
			{
				if(ActiveSystem.Instance.IsActiveTime(curActive[j].dayTime))
				{
					btViews[j].SetActive(true);
					ActiveSystem.Instance.SetBT_ActiveJinXingZhong(btViews[j]);
				}
				else
				{
					btViews[j].SetActive(false);
				}
			}
			else if(curActive[j].activeType==ActiveSystem.ActiveType.LevelDropDouble||
				curActive[j].activeType==ActiveSystem.ActiveType.HuoDongLevelAdd1
				||curActive[j].activeType==ActiveSystem.ActiveType.ChongZhiYouJiang)
			{

				btViews[j].SetActive(true);
				ActiveSystem.Instance.SetBT_ActiveJinXingZhong(btViews[j]);
			}
			else if(curActive[j].activeType==ActiveSystem.ActiveType.ShanDianTianTianSong)
			{
				// Both logs index dayTime[0] and dayTime[1] and cast startTime to int, so this
				// event needs at least two windows with integer start times, or Init throws here.
				print("curActive[i].dayTimecurActive[i].dayTime<<"+(int)(curActive[j].dayTime[0]["startTime"])+"<<"+curActive[j].dayTime[0]["endTime"]);
				print("curActive[i].dayTimecurActive[i].dayTime<<"+(int)(curActive[j].dayTime[1]["startTime"])+"<<"+curActive[j].dayTime[1]["endTime"]);
				if(ActiveSystem.Instance.IsActiveTime(curActive[j].dayTime))
				{
					btViews[j].SetActive(true);
					// Inside an active window the button shows the completed style while
					// IsLightingWeiLingQu is true, and the claimed style otherwise; outside every
					// window it is hidden.
					if(ActiveSystem.Instance.IsLightingWeiLingQu(curActive[j].dayTime))
					{
						ActiveSystem.Instance.SetBT_ActiveYiWanCheng(btViews[j]);
					}
					else 
					{
						ActiveSystem.Instance.SetBT_ActiveYiLingQu(btViews[j]);
					}
				}

				else
				{
					btViews[j].SetActive(false);
				}
				
			}
			else if(curActive[j].activeType==ActiveSystem.ActiveType.ShouChongSongLi)
			{
				if(ActiveSystem.Instance.IsShouChongOver())
				{
					btViews[j].SetActive(false);
				}
			}
			else if(curActive[j].activeType==ActiveSystem.ActiveType.GoldLevel)
			{
				// GoldLevel is hidden once goldLevelTimes reaches zero or below; otherwise the
				// button gets the enter style.
				if(ServerData.Instance.database.goldLevelTimes<=0)
				{
					btViews[j].SetActive(false);
				}
				else
					ActiveSystem.Instance.SetBT_ActiveJinRu(btViews[j]);
			}
		}
		parentScroll.ResetPosition();

		UIEventListener.Get(bt_back).onClick=BT_ExitCallback;
		StartCoroutine("TimeUpdate");
		// Completion records are requested only after the rows are built, so the mCompletes checks
		// above use whatever ActiveSystem held before this call.
		ActiveSystem.Instance.GetActiveComplete();

		
	}
	
	/// <summary>
	/// Updates every row's label each second until the component is disabled or destroyed. times,
	/// btViews, hasGifts and curActive share indexes, so curActive must not change after Init.
	/// </summary>
	IEnumerator TimeUpdate()
	{
		while(true)
		{
			for(int i=0;i<times.Length;i++)
			{
				if(curActive[i].activeType==ActiveSystem.ActiveType.GoldLevel)
				{
					times[i].text="今日剩余 "+ServerData.Instance.database.goldLevelTimes+" 次";
				}
				else if(curActive[i].activeType==ActiveSystem.ActiveType.TankBiXuSi)
				{
					// The TankBiXuSi label uses JingJi_TimeUsed as its count.
					times[i].text="今日剩余 "+ActiveSystem.Instance.JingJi_TimeUsed+" 次";
				}

				else if(curActive[i].activeType==ActiveSystem.ActiveType.MingYunChouJiang)
				{
					DateTime _lastTime=ServerManager.GetServerDate(ServerManager.FirstLonginTime).Date;


					// Uses the same seven-day deadline as Init; once it passes, the row's button
					// and gift marker are hidden for as long as the panel stays open.
					TimeSpan t_span=_lastTime.AddDays(7).Date-ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup-ActiveSystem.Instance.gameStartTime);
					if(t_span.TotalSeconds<=0)
					{
						times[i].text="活动结束";
						times[i].enabled=true;
						btViews[i].gameObject.SetActive(false);
						hasGifts[i].SetActive(false);
						
					}
					else
					{
						times[i].text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
						
					}

				}
				else
				{
					{
						// Remaining time is endTime minus the estimated server time. For example,
						// 3 days 4 h 5 min 6 s left shows 03天 04:05:06, and a day count above 99
						// prints in full, since "00" only pads.
						TimeSpan t_span=ServerManager.GetServerDate(curActive[i].endTime)-ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup-ActiveSystem.Instance.gameStartTime);

						
						if (t_span.TotalSeconds <= 0)
						{
							times[i].text = "活动结束";
							times[i].enabled=true;
							btViews[i].gameObject.SetActive(false);
							hasGifts[i].SetActive(false);
							
						}
						else
						{
							times[i].text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
							
						}
					}
					
				}
				
			}

			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Looks up the event through the row name set in Init. Most listed types destroy this panel
	/// and open that event's own screen. JinBiShuangBei, GoldLevel and any type not listed do
	/// nothing, and the two claim cases keep the panel open.
	/// </summary>
	void BT_ViewCallback(GameObject p_bt)
	{
		switch(curActive[int.Parse(p_bt.transform.parent.name)].activeType)
		{
		case ActiveSystem.ActiveType.JinBiShuangBei:
			break;
		case ActiveSystem.ActiveType.LeiJiChongZhi:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveLeiJiChongZhi);
			break;
		case ActiveSystem.ActiveType.MeiRiChongZhi:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveMeiRiChongZhi);
			break;
		case ActiveSystem.ActiveType.MingYunChouJiang:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveMingYunLunPan);
			break;
		case ActiveSystem.ActiveType.ShanDianTianTianSong:

			// The button style and marker change before the gift request is sent, so the row shows
			// claimed whatever the request returns.
			ActiveSystem.Instance.SetBT_ActiveYiLingQu(p_bt);
			//声明已领取
			p_bt.transform.parent.Find("tanHao").gameObject.SetActive(false);//关闭感叹号

			ActiveSystem.Instance.GetActiveGift(curActive[int.Parse(p_bt.transform.parent.name)],ActiveSystem.ActiveType.ShanDianTianTianSong);
			break;
		case ActiveSystem.ActiveType.ShouChongSongLi:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveShouChong);
			break;
		case ActiveSystem.ActiveType.ShouChongFanZuan:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveShouChouFanZuan);
			break;
		case ActiveSystem.ActiveType.TankBiXuSi:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveTankBiXuSi);
			break;
		case ActiveSystem.ActiveType.TanSuoDeZiZhuang:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveTanSuoDePurple);
			break;
		case ActiveSystem.ActiveType.XinShouSongTank:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveXinShouSongTank);
			break;
		case ActiveSystem.ActiveType.ShareGift:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveShare);
			break;

		case ActiveSystem.ActiveType.GoldKey:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveGoldKey);
			break;
		case ActiveSystem.ActiveType.GoldLevel:
			break;
		case ActiveSystem.ActiveType.CardMonth:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveCardMonth);
		break;
			case ActiveSystem.ActiveType.FightFund:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveFightFund);
			break;
			case ActiveSystem.ActiveType.AddFriends:
			UIMananger.Instance.DestroyUI(gameObject);
			UIMananger.Instance.InstantiateUI(GameUI.ActiveAddFriends);
			break;
        case ActiveSystem.ActiveType.ChongZhiYouJiang:
            // Hiding the button right after the request leaves no way to press it again in this
            // panel.
            ActiveSystem.Instance.GetActiveGift(curActive[int.Parse(p_bt.transform.parent.name)], ActiveSystem.ActiveType.ChongZhiYouJiang);
            btViews[int.Parse(p_bt.transform.parent.name)].SetActive(false);
            break;
		}
	}

	/// <summary>
	/// Handles the JSON reply that starts the gold level, and acts only when ret is 1000. It logs
	/// an instance-entry event, closes this panel and stores data.times as today's remaining runs.
	/// It then clears the level and session state and loads the arena given by data.arenaIndex with
	/// isGoldLevel set. Any other ret changes nothing, and a reply without ret throws at the first
	/// lookup.
	/// </summary>
	private void FHTTPStartGoldLevel(string p_text)
	{
		Debuger.Log("FHTTPStartGoldLevel<<"+p_text);
		
		JsonData _json_data = JsonMapper.ToObject(p_text);
		print(_json_data["ret"].ToString());
		if (_json_data["ret"].ToString() == "1000")
		{
			m_TalkingData.Instance.TD_enterInstanceMission("金币副本", 0);
			UIMananger.Instance.DestroyUI(gameObject);
			ServerData.Instance.SetGoldLevelTimes((int)_json_data["data"]["times"]);
			int arenaIndex = (int)_json_data["data"]["arenaIndex"];
			LevelData.ResetDeCodeData();
			LevelData.BossCount_Die = 0;
			LevelData.ClearTaskRecord();
			GameingDataSystem.Instance.ResetData();
			Loading.Instance.Open(arenaIndex.ToString());

			ActiveSystem.Instance.isGoldLevel=true;
		}
	}
	/// <summary>
	/// Returns to the main menu by destroying this panel directly, not through UIMananger, and then
	/// reactivating mainGUI.
	/// </summary>
	void BT_ExitCallback(GameObject p_bt)
	{
		Destroy(gameObject);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}
}
