/*
 * Runs the achievement screen. On start it fetches achievement progress from the server, stores it
 * through SystemChengJiu and lists the TiaoZhanGuanQia category. Each category button swaps
 * infoList for that category's entries and restarts the InitList coroutine, which rebuilds one
 * prefab row per entry and fills it by index. A row's Go button either claims a finished
 * achievement, keeping it in curBound until the server answers, or opens the screen named by its
 * gotoUI. After a successful claim, the progress is stored again, the matching category is
 * reloaded and an alert shows the reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class UIChengJiu : MonoBehaviour
{
	private Transform mTransform;
	private Transform parentTransform;
	/// <summary>
	/// These lists run parallel to the grid rows: GetUI refills them in child order, and InitList
	/// reads entry i of each for infoList[i].
	/// </summary>
	private List<UISprite> icos = new List<UISprite>();
	private List<UILabel> titles = new List<UILabel>();
	private List<UILabel> desc = new List<UILabel>();
	
	private List<UISprite> boundIcos = new List<UISprite>();
	private List<UILabel> boundCount = new List<UILabel>();
	private List<UILabel> textProgress = new List<UILabel>();
	private List<GameObject> btGos = new List<GameObject>();
	private List<GameObject> locks = new List<GameObject>();
	
	private GameObject btBack;
	
	
	/// <summary>
	/// Holds the entries of the category now shown. It must be set before InitList starts, because
	/// row buttons map back into it by index.
	/// </summary>
	private List<ChengJiuConfigInfo> infoList;
	
	public GameObject btTiaoZhanLevel;
	
	public GameObject btYongWangZhiQian;
	
	public GameObject btTiShengEquip;
	
	public GameObject btTiShengZhuangJia;
	
	public GameObject btDriver;
	
	// 领取奖励用到的数据
	private ChengJiuConfigInfo curBound;
	
	void Awake()
	{
		mTransform = this.transform;
		parentTransform = mTransform.FindChild("Scroll View_Desc").FindChild("UIGrid");
		
		btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		UIEventListener.Get (btBack).onClick = BtBackCallback;
		// The five category buttons are inspector fields that Awake uses directly, so they must be
		// assigned in the scene.
		UIEventListener.Get(btTiaoZhanLevel).onClick = BtTiaoZhanLevelCallback;
		UIEventListener.Get(btYongWangZhiQian).onClick = BtYongWangZhiQianCallback;
		UIEventListener.Get(btTiShengEquip).onClick = BtTiShengEquipCallback;
		UIEventListener.Get(btTiShengZhuangJia).onClick = BtTiShengZhuangJiaCallback;
		UIEventListener.Get(btDriver).onClick = BtDriverCallback;
		
		BtIndex_GameScene.Instance.btAchievementBack = btBack;
		BtIndex_GameScene.Instance.btAchievementUpEquip = btTiShengEquip;
		BtIndex_GameScene.Instance.btAchievementTiaoZhanLevel = btTiaoZhanLevel;
		BtIndex_GameScene.Instance.btAchievementZhiQian = btYongWangZhiQian;
		BtIndex_GameScene.Instance.btAchievementUpZhuangjia = btTiShengZhuangJia;
		BtIndex_GameScene.Instance.btAchievementDriver = btDriver;
	}
	
	void Start()
	{
		// The first list appears only after this request succeeds, through FHttpChengJiuProgress.
		ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_GetChengJiuJinDu(), FHttpChengJiuProgress);
	}
	
	private bool GetUI()
	{
		// Clears first because InitList calls this after every rebuild; without it, rows from
		// earlier lists would stay at the front and shift every index.
		icos.Clear();
		titles.Clear();
		desc.Clear();
		boundIcos.Clear();
		boundCount.Clear();
		textProgress.Clear();
		btGos.Clear();
		locks.Clear();
		
		// Depends on each row prefab having children with exactly these names; the method always
		// reports true.
		for(int i=0;i<parentTransform.childCount;i++)
		{
			icos.Add(parentTransform.GetChild(i).FindChild("Ico").GetComponent<UISprite>());
			titles.Add(parentTransform.GetChild(i).FindChild("LabelTitle").GetComponent<UILabel>());
			desc.Add(parentTransform.GetChild(i).FindChild("LabelDesc").GetComponent<UILabel>());
			boundIcos.Add(parentTransform.GetChild(i).FindChild("IcoBound").GetComponent<UISprite>());
			
			boundCount.Add(parentTransform.GetChild(i).FindChild("textBoundCount").GetComponent<UILabel>());
			textProgress.Add(parentTransform.GetChild(i).FindChild("progress").GetComponent<UILabel>());
			btGos.Add(parentTransform.GetChild(i).FindChild("Go").gameObject);
			locks.Add(parentTransform.GetChild(i).FindChild("lock").gameObject);
		}
		return true;
	}
	
	
	// 初始化列表，对应的按钮点击后加载该列表
	private IEnumerator InitList()
	{
		// 刷新各成就分类按钮上的小红点（感叹号）：有可领取奖励的分类才显示
		btTiaoZhanLevel.transform.FindChild("tanHao").gameObject.SetActive(false);
		btYongWangZhiQian.transform.FindChild("tanHao").gameObject.SetActive(false);
		btTiShengEquip.transform.FindChild("tanHao").gameObject.SetActive(false);
		btTiShengZhuangJia.transform.FindChild("tanHao").gameObject.SetActive(false);
		btDriver.transform.FindChild("tanHao").gameObject.SetActive(false);
		
		// Every badge is hidden above and shown here only for categories where HasBound reports a
		// claimable reward, so a badge cannot outlive its reward.
		if(SystemChengJiu.Instance.HasBound(ChengJiuBigType.JiaShiYuan))
		{	btDriver.transform.FindChild("tanHao").gameObject.SetActive(true);		}
		
		if(SystemChengJiu.Instance.HasBound(ChengJiuBigType.TiaoZhanGuanQia))
		{	btTiaoZhanLevel.transform.FindChild("tanHao").gameObject.SetActive(true);		}
		
		if(SystemChengJiu.Instance.HasBound(ChengJiuBigType.TiShengZhuangBei))
		{	btTiShengEquip.transform.FindChild("tanHao").gameObject.SetActive(true);		}
		
		if(SystemChengJiu.Instance.HasBound(ChengJiuBigType.TiShengZhuangJia))
		{	btTiShengZhuangJia.transform.FindChild("tanHao").gameObject.SetActive(true);		}
		
		if(SystemChengJiu.Instance.HasBound(ChengJiuBigType.YongWangZhiQian))
		{	btYongWangZhiQian.transform.FindChild("tanHao").gameObject.SetActive(true);		}
		
		// 加载滑动列表UIPanel
		for(int index=0;index<parentTransform.childCount;index++)
		{
			// Destroy is deferred, so childCount and the indices stay stable through this loop.
			// Waiting for the frame end lets the removals finish, so GetUI sees only the new rows.
			Destroy(parentTransform.GetChild(index).gameObject);
		}
		yield return new WaitForEndOfFrame();
		
		for(int index=0;index<infoList.Count;index++)
		{
			// Each row is named after its index, in the same order as infoList.
			GameObject t_obj = NGUITools.AddChild(parentTransform.gameObject,Resources.Load("GUI/ItemPrefabOfChengJiu01") as GameObject);
			t_obj.name = index.ToString();
		}
		parentTransform.GetComponent<UIGrid>().Reposition();
		
		// After the grid lays out the new rows, the scroll view is moved back to its start.
		parentTransform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		if(GetUI())
		{
			for(int i=0;i<infoList.Count;i++)
			{
				// The lock overlay stays visible unless the entry's funType is already unlocked; a
				// click checks again with true instead of false.
				if(UserData.Instance.UnlockGongNeng(infoList[i].funType,false))
				{
					locks[i].SetActive(false);
				}
				
				// 对应图标，名称，描述
				icos[i].spriteName = infoList[i].IcoName;
				
				titles[i].text = infoList[i].title;
				desc[i].text = infoList[i].desc;
				
				boundIcos[i].spriteName = infoList[i].BoundIcoName;
				boundCount[i].text = infoList[i].boundCount.ToString();
				
				// The cast truncates: 3 of 10 gives 0.3*100, shown as "完成度：30%", while 2 of 3
				// gives 66.66, shown as 66%.
				textProgress[i].text = "完成度：" + (int)((float)infoList[i].times/(float)infoList[i].targetCount*100) + "%";
				UIEventListener.Get(btGos[i]).onClick = BtGoCallback;
				
				// A finished entry switches its button to the 领奖 label and background and hides
				// the go graphic; unfinished rows keep the prefab's look.
				if(infoList[i].times >= infoList[i].targetCount)
				{
					btGos[i].transform.FindChild("Label").GetComponent<UILabel>().text = "领奖";
					btGos[i].transform.FindChild("Label").gameObject.SetActive(true);
				    btGos[i].transform.FindChild("bg").gameObject.SetActive(true);
					btGos[i].transform.FindChild("go").gameObject.SetActive(false);
				}
				
				// The row index is stored in the button name, and BtGoCallback parses it back to
				// find the entry.
				btGos[i].name = i.ToString();
				
				// The second row's button is registered with BtIndex_GameScene whenever
				// TiShengZhuangJia has a claimable reward, whichever category is shown.
				if(i == 1 && SystemChengJiu.Instance.HasBound(ChengJiuBigType.TiShengZhuangJia))
				{
					BtIndex_GameScene.Instance.btAchievementGetGift = btGos[i];
				}
			}
		}
	}
	
	// Back按钮
	private void BtBackCallback(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(this.gameObject);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}
	
	// 前往
	private void BtGoCallback(GameObject p_bt)
	{
		// Relies on the name set in InitList; int.Parse throws on a name that is not a number.
		int index = int.Parse(p_bt.name);
		if(UserData.Instance.UnlockGongNeng(infoList[index].funType,true))
		{
			if(infoList[index].times >= infoList[index].targetCount)
			{
				m_TalkingData.Instance.TD_getAccomplishment(infoList[index].typeId, infoList[index].id);
				// 请求领取奖励
				curBound = infoList[index];
				ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetChengJiuBounds(infoList[index].id),FHttpLingQuFinish);
			}
			else
			{
				// The three shop targets open over this screen, so it is kept for them; every
				// other target destroys it first.
				if(infoList[index].gotoUI != UIGotoType.ShopGold && infoList[index].gotoUI != UIGotoType.ShopDiamond && infoList[index].gotoUI != UIGotoType.ShopLight)
				{
					UIMananger.Instance.DestroyUI(this.gameObject);
				}
				UIMananger.Instance.UIGoTo(infoList[index].gotoUI);
			}
		}

	}
	
	// 挑战关卡
	private void BtTiaoZhanLevelCallback(GameObject p_bt)
	{
		infoList = SystemChengJiu.Instance.GetChengJiuShowList(ChengJiuBigType.TiaoZhanGuanQia);
		StartCoroutine("InitList");
	}
	
	// 勇往直前
	private void BtYongWangZhiQianCallback(GameObject p_bt)
	{
		infoList = SystemChengJiu.Instance.GetChengJiuShowList(ChengJiuBigType.YongWangZhiQian);
		StartCoroutine("InitList");
	}
	
	// 提升装备
	private void BtTiShengEquipCallback(GameObject p_bt)
	{
		infoList = SystemChengJiu.Instance.GetChengJiuShowList(ChengJiuBigType.TiShengZhuangBei);
		StartCoroutine("InitList");
	}
	
	// 提升装甲
	private void BtTiShengZhuangJiaCallback(GameObject p_bt)
	{
		infoList = SystemChengJiu.Instance.GetChengJiuShowList(ChengJiuBigType.TiShengZhuangJia);
		StartCoroutine("InitList");
	}
	
	// 驾驶员
	private void BtDriverCallback(GameObject p_bt)
	{
		infoList = SystemChengJiu.Instance.GetChengJiuShowList(ChengJiuBigType.JiaShiYuan);
		StartCoroutine("InitList");
	}
	
	// 进度返回
	private void FHttpChengJiuProgress(string p_text)
	{
		Debuger.Log("FHttpChengJiuProgress<<" + p_text);
		JsonData t_data = JsonMapper.ToObject(p_text);
		// Only ret "1000" counts as success; any other reply is ignored.
		if(t_data["ret"].ToString() == "1000")
		{
			SystemChengJiu.Instance.SetProgress(t_data);
			infoList = SystemChengJiu.Instance.GetChengJiuShowList(ChengJiuBigType.TiaoZhanGuanQia);
			StartCoroutine("InitList");
		}
	}
	
	// 领取奖励
	private void FHttpLingQuFinish(string p_text)
	{
		Debuger.Log("FHttpLingQuFinish<<" + p_text);
		JsonData t_data = JsonMapper.ToObject(p_text);
		if(t_data["ret"].ToString() == "1000")
		{
			// The claim reply is stored like a progress reply, so the rebuilt list and badges show
			// the claimed state.
			SystemChengJiu.Instance.SetProgress(t_data);
			
			// Maps the claimed type back to the category that lists it and reloads that category.
			// For example, pvpWin reloads YongWangZhiQian and upStar reloads TiShengZhuangJia; a
			// type not named here reloads nothing.
			switch(curBound.type)
			{
			case ChengJiuType.elite:
				BtTiaoZhanLevelCallback(this.gameObject);
				break;
			case ChengJiuType.fightValue:
				BtYongWangZhiQianCallback(this.gameObject);
				break;
			case ChengJiuType.getDriver:
				BtDriverCallback(this.gameObject);
				break;
			case ChengJiuType.getEquip:
				BtTiShengEquipCallback(this.gameObject);
				break;
			case ChengJiuType.getTank:
				BtTiShengZhuangJiaCallback(this.gameObject);
				break;
			case ChengJiuType.hell:
				BtTiaoZhanLevelCallback(this.gameObject);
				break;
			case ChengJiuType.infinite:
				BtTiaoZhanLevelCallback(this.gameObject);
				break;
			case ChengJiuType.mission:
				BtTiaoZhanLevelCallback(this.gameObject);
				break;
			case ChengJiuType.pvpWin:
				BtYongWangZhiQianCallback(this.gameObject);
				break;
			case ChengJiuType.upDriver:
				BtDriverCallback(this.gameObject);
				break;
			case ChengJiuType.upDriverStar:
				BtDriverCallback(this.gameObject);
				break;
			case ChengJiuType.upEquip:
				BtTiShengEquipCallback(this.gameObject);
				break;
			case ChengJiuType.upStar:
				BtTiShengZhuangJiaCallback(this.gameObject);
				break;
			case ChengJiuType.upTank:
				BtTiShengZhuangJiaCallback(this.gameObject);
				break;
			}
			
			// Only diamond or gold rewards are reported to analytics; every reward is still saved
			// below.
			if(ServerData.Instance.IsDiamond(curBound.boundId))
			{
				m_TalkingData.Instance.TD_productDiamond("成就奖励钻石", curBound.boundCount);
			}
			else if(ServerData.Instance.IsGold(curBound.boundId))
			{
				m_TalkingData.Instance.TD_productGoldCount("成就奖励金币", curBound.boundCount);
			}
			
			// Saving the reward comes last, and its callback shows the alert, which reads curBound
			// again.
			ServerData.Instance.SaveBoundsObjects(curBound.boundId , curBound.boundCount,OnHandleFinsh);
		}
	}
	
	void OnHandleFinsh(string _text)
    {
        UIAlertView av = PublicUIManager.Instance.CreateAlertView ();
        av.SetLabelText("恭喜您达成成就任务");
        av.SetAbount ("完成成就任务越多，获得的奖励越丰厚！");

        AlertItem[] items = new AlertItem[1];
        // The alert shows one small item built from the reward's icon and count.
        items [0] = new AlertItem (curBound.BoundIcoName,curBound.boundCount,"-1");
		av.SetItems(items,UIAlertView.DisplayType.smallIco);
    }
	
}
