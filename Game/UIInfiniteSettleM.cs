/*
 * Runs the end-of-run settlement for the endless mode. Start hides the box and summary panels and
 * sends the settlement request. On success the callback fills dropEquipList and dropList and saves
 * currency values. If any equipment dropped, it refreshes the warehouse list first. Then it posts
 * the score to the ranking, and that reply opens the box panel when there is equipment, otherwise
 * the summary panel. The box panel's button leads to the summary panel, and the summary panel's
 * button clears level info, destroys this UI and exits the game.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UIInfiniteSettleM : MonoBehaviour {
	static UIInfiniteSettleM instance;
	public static UIInfiniteSettleM Instance{get{return instance;}}
	
	GameObject _boxUI;
	GameObject _settle;
	
	GameObject _btGet;
	GameObject _btContinue;
	
	Transform  _transform;
	
	/// <summary>
	/// UIInfiniteSettle_box and UIInfiniteSettle_settle read these lists through Instance when
	/// enabled, so they must be filled before either panel is activated.
	/// </summary>
	public List<BoundInfo> dropList=new List<BoundInfo>();
	public List<BoundInfo> dropEquipList=new List<BoundInfo>();
	
	void Awake(){
		// Set in Awake so Instance is available before any Start or OnEnable reads the drop lists.
		instance=this;
	}
	
	// Use this for initialization
	void Start () 
	{
		_transform=transform;
		_boxUI=_transform.FindChild("Container_box").gameObject;
		_settle=_transform.FindChild("Container_settle").gameObject;
		_btGet=_boxUI.transform.FindChild("ButtonContinue").gameObject;
		_btContinue=_settle.transform.FindChild("ButtonContinue").gameObject;
		
		UIEventListener.Get(_btGet).onClick=BtGetCallback;
		UIEventListener.Get(_btContinue).onClick=BtContiuneCallback;
		
		// Both panels start hidden; only the HTTP callbacks or the Get button open one.
		_boxUI.SetActive(false);
		_settle.SetActive(false);
		
		
		Settle_InfiniteLevel();
	}
	
	///----------------ui callback--------------------
	void BtGetCallback(GameObject p_bt){
		_boxUI.SetActive(false);
		_settle.SetActive(true);
	}
	void BtContiuneCallback(GameObject p_bt){
		God.Instance.challengeLevelM.ClearLevelInfo();
		UIMananger.Instance.DestroyUI(gameObject);
		GameManager.Instance.GameExit();
	}

	//-----------http callback-----------
	void Settle_InfiniteLevel()
	{
		// ScoresAdd is set equal to mScore here, so every total below (mScore + ScoresAdd) is
		// twice the run score. For example, 300 points are sent and shown as 600.
		GameManager.Instance.ScoresAdd=GameingDataSystem.Instance.mScore;
		
		int isWashedKill=0;
		
		m_TalkingData.Instance.TD_productGoldCount("无限关卡获得金币",GameingDataSystem.Instance.mGold);
		
		// The diamond argument is the run's diamond count minus the stored account count, and
		// isWashedKill is always passed as 0 from this method.
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_EndEndlessLevel(GameingDataSystem.Instance.mReviveTime, GameingDataSystem.Instance.mScore+GameManager.Instance.ScoresAdd,(int)God.Instance.challengeLevelM.curLevelIndex.x,(int)God.Instance.challengeLevelM.curLevelIndex.x, GameingDataSystem.Instance.mGold,God.Instance.challengeLevelM.getBoxCount, LevelData.DiamondCount_Gameing - ServerData.Instance.database.diamondCount, 0, 0, 0,LevelData.BossCount_Die),
													   ServerManager.Form_EndEndlessSettlement(LevelData.TaskRecord_TankCount, LevelData.TaskRecord_RocketCarCount, LevelData.TaskRecord_KaQiuShaCount, 
											   		   LevelData.TaskRecord_TurretCount, LevelData.TaskRecord_GuangLingTa,LevelData.TaskRecord_PropXueBaoCount, LevelData.TaskRecord_PropKuangBaoCount,LevelData.TaskRecord_PropHuDunCount, 
											   		   LevelData.TaskRecord_PropTimeStop, LevelData.TaskRecord_PropTieQiao, LevelData.TaskRecord_KuangBao, LevelData.TaskRecord_MuXiangZiCount,GameingDataSystem.Instance.mGoldChip,isWashedKill),
										   		   new ServerManager.EventHandlerServerFinish(FHttpInfiniteCallback));
	}
	void FHttpInfiniteCallback(string p_text)
	{
		Debuger.Log("挑战模式结算>>"+p_text);
		JsonData result= JsonMapper.ToObject(p_text);
	
		// "1000" is the success code; on any other code the summary panel opens with no drops.
		if(result["ret"].ToString()=="1000")
		{
			
			for (int i=0; i<result["data"]["dropData"].Count; i++) {
				// dropData fills the equipment list shown as boxes. dropData2 fills the other
				// rewards, which are also saved straight to ServerData.
				dropEquipList.Add(new BoundInfo(result["data"]["dropData"][i]));
			}
			
			for (int i=0; i<result["data"]["dropData2"].Count; i++) {
				dropList.Add(new BoundInfo(result["data"]["dropData2"][i]));
			}
			ServerData.Instance.SaveBoundsObjectsNormal(result["data"]["dropData2"],null);
			
			// With equipment drops the warehouse list is reloaded before the score post. Without
			// them the score is posted at once.
			if(dropEquipList.Count>0)
			{
				RefreshEquip();
			}
			else 
			{
				RefreshScore();
			}	
			
			
			ServerData.Instance.SetDiamond(result);
			ServerData.Instance.SetGold(result);
			ServerData.Instance.SetLighting(result);
			ServerData.Instance.SetLastRecoverLightTime(result);
			ServerData.Instance.SetReviveTime(result);
			God.Instance.user.SetChallengeCoin(result);
		}
		else
		{
			_settle.SetActive(true);
		}
		
	}

	void RefreshScore()
	{
		RankData rankData = new RankData(GameingDataSystem.Instance.mScore+GameManager.Instance.ScoresAdd);
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_RankUpScore(rankData),ServerManager.Form_RankUpScore(rankData),new ServerManager.EventHandlerServerFinish(FHttpUpdateScoreCallback));
	}
	
	void FHttpUpdateScoreCallback(string _text)
	{
		Debuger.Log("upScoreOver>>"+_text);
		// Picks the panel from the same list, so equipment drops always pass through the box panel
		// before the summary.
		if(dropEquipList.Count>0){
			_boxUI.SetActive(true);
		}else{
			_settle.SetActive(true);
		}
	}
	
	void RefreshEquip(){
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetWarahouseList(),new ServerManager.EventHandlerServerFinish(FHttpEquipUpdateCallback));
	}
	
	void FHttpEquipUpdateCallback(string p_text) {
		Debuger.Log("FHttpEquipUpdateCallback>>"+p_text);
		JsonData result= JsonMapper.ToObject(p_text);
		// Only a "1000" reply stores the equipment list and continues to the score post. Any other
		// reply ends the chain here with no panel opened.
		if (result["ret"].ToString() == "1000") {
			ServerData.Instance.SetEquipList(result);
			RefreshScore();
		}
	}
}
