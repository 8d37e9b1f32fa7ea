/*
 * Builds and runs the panel for the XinShouSongTank event. Awake reads that event's info from
 * ActiveSystem and clones one row prefab per entry into the scroll view's first child. It caches
 * each row's widgets in parallel arrays indexed like activeInfo.Info, then fills them from the
 * entry and from any matching completion record in mCompletes. Each row is named after its index,
 * so the shared click handler can map a button back to its entry. OnEnable starts a
 * once-per-second countdown to the event's end, and the two button callbacks close this panel,
 * either to claim a reward or to reopen the event center.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class UIActive_SongTank_TE : MonoBehaviourBase
{
	GameObject bt_back;
	UIScrollView parentScroll;

	UILabel[] titles;
	UILabel[] rewardCounts;
	UILabel[] jinDus;
	UISprite[] icos;
	UISprite[] bars;
	GameObject[] bts;
	UILabel time;
	UITexture banner;

	/// <summary>
	/// Holds the last matched record that has met its target but is not yet claimed; when several
	/// records qualify, the later one in mCompletes wins.
	/// </summary>
	public ActiveSystem.ActiveComplete curComplete;

	ActiveSystem.ActiveItemInfo activeInfo;
	void Awake()
	{
		activeInfo=ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.XinShouSongTank);
		bt_back=transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		time=transform.FindChild("time").GetComponent<UILabel>();
		parentScroll=transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		int infoCount=activeInfo.Info.Count;


		titles=new UILabel[infoCount];
		rewardCounts=new UILabel[titles.Length];
		jinDus=new UILabel[titles.Length];
		icos=new UISprite[titles.Length];
		bars=new UISprite[titles.Length];
		bts=new GameObject[titles.Length];
		for(int i=0;i<infoCount;i++)
		{
			// Rows are only appended here, and the gathering loop below reads every child of the
			// container into arrays sized by infoCount, so the container must start empty.
			NGUITools.AddChild(parentScroll.transform.GetChild(0).gameObject,Resources.Load("GUI/ActiveUI/ItemPrefabOfActive_A") as GameObject);
		}

		Transform ts=parentScroll.transform.GetChild(0);
		for(int i=0;i<ts.childCount;i++)
		{
			// The row name is its index, which BT_ViewCallback parses back into a position in
			// activeInfo.Info.
			ts.GetChild(i).name=i.ToString();
			titles[i]=ts.GetChild(i).FindChild("title").GetComponent<UILabel>();
			rewardCounts[i]=ts.GetChild(i).FindChild("count").GetComponent<UILabel>();
			jinDus[i]=ts.GetChild(i).FindChild("content").GetComponent<UILabel>();
			icos[i]=ts.GetChild(i).FindChild("ico").GetComponent<UISprite>();
			bars[i]=ts.GetChild(i).FindChild("bar").GetComponent<UISprite>();
			bts[i]=ts.GetChild(i).FindChild("btView").gameObject;
		}




		bts[0].SetActive(true);

		banner=transform.FindChild("Banner").GetComponent<UITexture>();
		StartCoroutine(LoadLocalImage(activeInfo.path_Banner,banner));


		for(int j=0;j<infoCount;j++)
		{
			titles[j].transform.parent.name=j.ToString();

			titles[j].text=activeInfo.Info[j].abount;
			// Only the first award of each entry is shown: its attachType picks the icon and
			// decides the tooltip, and its attachCount gives the number.
			string id=activeInfo.Info[j].award[0]["attachType"].ToString();
			icos[j].spriteName=ServerData.Instance. GetItemIconName(id);
			rewardCounts[j].text=activeInfo.Info[j].award[0]["attachCount"].ToString();
			if(ServerData.Instance.IsWareHouseId(id))
			{
				
				UISpritePromptInfo.Get(icos[j].gameObject).SetInfo(id,0);
			}

			// Every row starts in the in-progress style with zero progress, and level tasks count
			// as one step; the matching loop below overrides this for entries that have a
			// completion record with the same id.
			ActiveSystem.Instance.SetBT_ActiveJinXingZhong(bts[j]);

			if(activeInfo.Info[j].isLevelTask)
			{
				jinDus[j].text="（0/1）";
			}
			else
			{
				jinDus[j].text="（0/"+activeInfo.Info[j].targetCount+"）";
			}
			bars[j].fillAmount=0;

			UIEventListener.Get(bts[j]).onClick=BT_ViewCallback;

			for(int n=0;n<ActiveSystem.Instance.mCompletes.Count;n++)
			{
				if(activeInfo.Info[j].id==ActiveSystem.Instance.mCompletes[n].id)
				{
					if(activeInfo.Info[j].isLevelTask)
					{
					}
					else
					{
						jinDus[j].text="（"+ActiveSystem.Instance.mCompletes[n].curTimes+"/"+
							+ActiveSystem.Instance.mCompletes[n].targetTime+"）";
					}

					// Target reached: the bar fills, and the button gets the claimed style if
					// isGet is set, otherwise the completed style with the record kept in
					// curComplete. For example, curTimes 3 and targetTime 3 gives (3/3) and a full
					// bar.
					if(ActiveSystem.Instance.mCompletes[n].curTimes>=ActiveSystem.Instance.mCompletes[n].targetTime)
					{

						bars[j].fillAmount=1;
						if(activeInfo.Info[j].isLevelTask)
						{
							jinDus[j].text="（1/1）";
						}
						
						bts[j].SetActive(true);
						
						if(ActiveSystem.Instance.mCompletes[n].isGet)
						{
							ActiveSystem.Instance.SetBT_ActiveYiLingQu(bts[j]);
						}
						else
						{
							curComplete=ActiveSystem.Instance.mCompletes[n];
							ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[j]);
							
						}
					}
					else if(ActiveSystem.Instance.mCompletes[n].index==7)
					{
						jinDus[j].text="（1/1）";
						bars[j].fillAmount=1;
						bts[j].SetActive(true);
						if(ActiveSystem.Instance.mCompletes[n].isGet)
						{
							ActiveSystem.Instance.SetBT_ActiveYiLingQu(bts[j]);
						}
						else
						{
							curComplete=ActiveSystem.Instance.mCompletes[n];
							ActiveSystem.Instance.SetBT_ActiveYiWanCheng(bts[j]);
							
						}
					}
					if(ActiveSystem.Instance.mCompletes[n].curTimes<ActiveSystem.Instance.mCompletes[n].targetTime)
					{
						
						bts[j].SetActive(true);
					}
				}
				
				
			}
			// The grid is laid out and the scroll position reset 0.1 s later, after Awake has
			// returned; this call runs once per entry.
			this.Invoke("Refresh",0.1f);
			
		}
		UIEventListener.Get(bt_back).onClick=BT_ExitCallback;

	}

	void Refresh()
	{
		parentScroll.transform.GetChild(0).GetComponent<UIGrid>().Reposition();
		parentScroll.ResetPosition();
	}

	/// <summary>
	/// Awake runs before the first OnEnable, so activeInfo is already set when the countdown reads
	/// endTime.
	/// </summary>
	void OnEnable()
	{
		StartCoroutine("TimeUpdate");
	}

	/// <summary>
	/// Estimates the server's current time as the serverTime snapshot plus the real seconds elapsed
	/// since gameStartTime, and subtracts that from the event's endTime. For example, 90 s after a
	/// 10:00:00 snapshot with an end of 12:00:00, the label shows 00天 01:58:30. At or past the end
	/// it shows the end text. The loop lasts until the component is disabled or destroyed, which
	/// stops the coroutine.
	/// </summary>
	IEnumerator TimeUpdate()
	{
		while(true)
		{
			TimeSpan t_span=ServerManager.GetServerDate(activeInfo.endTime)-ServerManager.GetServerDate(ActiveSystem.Instance.serverTime).AddSeconds(Time.realtimeSinceStartup-ActiveSystem.Instance.gameStartTime);
			
			if (t_span.TotalSeconds <= 0)
			{
				time.text = "活动结束";
			}
			else
			{
				time.text = "剩余时间：" + t_span.Days.ToString("00") + "天 " + t_span.Hours.ToString("00") + ":" + t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
				
			}

			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so activeInfo can still be read for the gift
	/// request that follows.
	/// </summary>
	void BT_ViewCallback(GameObject p_bt)
	{
		Destroy(gameObject);
		ActiveSystem.Instance.GetActiveGift(activeInfo.Info[int.Parse(p_bt.transform.parent.name)],ActiveSystem.ActiveType.XinShouSongTank);
	}

	/// <summary>
	/// Reopens the event center in gift mode or in normal mode, depending on whether this event's
	/// typeID counts as a gift event.
	/// </summary>
	void BT_ExitCallback(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(gameObject);
		UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(ActiveSystem.Instance.IsGiftActive(activeInfo.typeID));

	}
}
