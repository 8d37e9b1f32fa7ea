/*
 * Runs the end-of-battle screen. InitData hides every result view, records win or fail, and clears
 * dropList. In level mode it also plays sounds, may open the tank gift and posts the settlement to
 * the server; three seconds later ShowAds shows whatever ad matches the SDK type. The server reply
 * arrives in FHttpLevelModeCallback, which fills dropList, updates stored currencies and progress,
 * and then reaches OverPrompt, either at once or after the drops are saved. OverPrompt shows a
 * short banner and, after a delay, the win or fail view, and those views read dropList from this
 * singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOver : MonoBehaviour
{
	private static UIOver instance;

	public UILabel dimondBoundOfLevelModel;

	public GameObject winGUI;
	public GameObject failGUI;
	public GameObject infiniteGUI;

	public GameObject effectYanHua;
	public Transform yanhuaPoint;

	public AudioClip clipV;
	public AudioClip clipF;

	public AudioClip clipOfWP;
	public AudioClip clipOfFP;

	public GameObject bg;
	public GameObject winPrompt;
	public UILabel prompLabel;
	public GameObject eff_Bg;


	private EnumData.OverKind recordOverKind = EnumData.OverKind.Win;

	public List<BoundInfo> dropList = new List<BoundInfo>();

	public static UIOver Instance
	{
		get { return instance; }
	} 

	void Awake ()
	{
		// A second copy destroys only this component, not its GameObject, and the first one stays
		// as Instance.
		if (instance != null && instance != this)
		{
			Destroy(this);

			return;
		} 
		else 
		{
			instance = this;
		} 
	}
	
	public void InitData (EnumData.OverKind _overKind)
	{
		AudioManager.Instance.StopBG();

		bg.SetActive(false);
		winGUI.SetActive(false);
		failGUI.SetActive(false);
		infiniteGUI.SetActive(false);
		winPrompt.SetActive(false);

		eff_Bg.SetActive(false);

		recordOverKind = _overKind;

		// It is cleared before the request, so drops from an earlier battle never reach the result
		// views.
		dropList.Clear();

		if (God.Instance.levelDataM.IsLevelMode)
		{
			if (recordOverKind == EnumData.OverKind.Win)
			{
				AudioManager.Instance.Play(clipV, transform, false).Play();
				AudioManager.Instance.Play(clipOfWP, transform, false).Play();

				// A win opens the tank gift only when curLevelIndex is 13 or 27, while a fail
				// always opens it.
				if (God.Instance.levelDataM.curLevelIndex == 13 || God.Instance.levelDataM.curLevelIndex == 27)
				{
					GiftManager.ShowTankGift(true);
				}
			}
			else
			{
				AudioManager.Instance.Play(clipF, transform, false).Play();
				AudioManager.Instance.Play(clipOfFP, transform, false).Play();

				GiftManager.ShowTankGift(true);
			}

			Settle_LevelModel();
		}
		else
		{
			Settle_MaterialLevel();
		}


		if (ClickSDK.sdkType == ClickSDKType.TongYong)
		{
			AndroidCallUnity.Instance.LoadFullScreenVideo();
		}

		Invoke("ShowAds", 3f);
	}


	void ShowAds()
	{
		if (ClickSDK.ADS_ACTIVE)
		{
			switch (ClickSDK.sdkType)
			{
				case ClickSDKType.OPPO:
					AndroidCallUnity.Instance.ShowInteractionAD(1, "插屏_结算");
					break;

				case ClickSDKType.VIVO:
					AndroidCallUnity.Instance.ShowInteractionAD(2, "插屏_结算");
					break;

				case ClickSDKType.TongYong:
					AndroidCallUnity.Instance.PlayFullScreenVideo();
					AndroidCallUnity.Instance.LoadFullScreenVideo();
					break;
			}
		}
	}

	void Settle_LevelModel ()
	{
		// Stars start at 1, go up once if either the time goal or the HP goal is met, and go up
		// again if both are. Example: maxHp 200 with prefectHp 50 gives a threshold of 100. Hp 120
		// passes, and gameTime 90 against prefectTime 60 fails, so starLv is 2. HP must be
		// strictly above the threshold.
		int starLv = 1;
		LevelInfo info = God.Instance.levelDataM.GetLevelInfo();

		if (GameingDataSystem.Instance.gameTime <= info.prefectTime || HeroManager.Instance.mainHero.Hp > HeroManager.Instance.mainHero.maxHp * (info.prefectHp / 100f))
		{
			starLv ++;
		}

		if (GameingDataSystem.Instance.gameTime <= info.prefectTime && HeroManager.Instance.mainHero.Hp > HeroManager.Instance.mainHero.maxHp * (info.prefectHp / 100f))
		{
			starLv ++;
		}

		if (recordOverKind == EnumData.OverKind.Win)
		{
			// Only a win records stars, and Mathf.Max keeps a lower result from replacing the
			// stored best.
			info.passStarLv = Mathf.Max(info.passStarLv, starLv);
		}

		//发送网络请求
		print("关卡获得金币" + GameingDataSystem.Instance.mGold);
		m_TalkingData.Instance.TD_productGoldCount("关卡获得金币",GameingDataSystem.Instance.mGold);
		// The diamond and gold arguments are the in-battle counts minus the counts stored in
		// ServerData. starLv goes into the settlement form, not the port call.
		ServerManager.Instance.HTTP_ConnectionServer(
			ServerManager.Port_EndLevelGame(GameingDataSystem.Instance.mReviveTime, 
			God.Instance.levelDataM.GetLevelInfo().golds, 
		    GameingDataSystem.Instance.mGold, 
		    LevelData.DiamondCount_Gameing - ServerData.Instance.database.diamondCount, 
		    0,
		    0,
		    0,
		    recordOverKind,
		    LevelData.BossCount_Die),
		    ServerManager.Form_LevelModeSettlement(
			LevelData.TaskRecord_TankCount,
			LevelData.TaskRecord_RocketCarCount,
			LevelData.TaskRecord_KaQiuShaCount,
			LevelData.TaskRecord_TurretCount,
			LevelData.TaskRecord_GuangLingTa,
			LevelData.TaskRecord_PropXueBaoCount,
			LevelData.TaskRecord_PropKuangBaoCount,
			LevelData.TaskRecord_PropHuDunCount,
			LevelData.TaskRecord_PropTimeStop,
			LevelData.TaskRecord_PropTieQiao,
			LevelData.TaskRecord_HeroHP,
			0,
			starLv,
			LevelData.TaskRecord_MuXiangZiCount,
			LevelData.GoldCount_Gameing - ServerData.Instance.database.goldCount),
		    FHttpLevelModeCallback);
	}

	void FHttpLevelModeCallback (string p_text)
	{
		Debuger.Log("关卡模式结算>>" + p_text);

		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(p_text);

		// Everything below, including OverPrompt, runs only when ret is "1000"; any other reply
		// shows no result view from here.
		if (jsonData["ret"].ToString() == "1000")
		{
			for (int n = 0; n < jsonData["data"]["dropData"].Count; n++) 
			{
				dropList.Add(new BoundInfo(jsonData["data"]["dropData"][n]));
			}
			
			// With drops, OverPrompt waits until SaveBoundsObjectsNormal calls RefreshEquip;
			// without drops it runs at once.
			if (dropList.Count > 0)
			{
				ServerData.Instance.SaveBoundsObjectsNormal(jsonData["data"]["dropData"], RefreshEquip);
			}
			else
			{
				OverPrompt();
			}
			
			ServerData.Instance.SetDiamond(jsonData);
			ServerData.Instance.SetGold(jsonData);
			ServerData.Instance.SetLighting(jsonData);
			ServerData.Instance.SetLastRecoverLightTime(jsonData);
			ServerData.Instance.SetReviveTime(jsonData);
			ServerData.Instance.SetUnLockLevel(jsonData);
			God.Instance.user.SetExpBallCount(jsonData);
			
			if (recordOverKind == EnumData.OverKind.Win)
			{
				ServerData.Instance.SetLevelPassData();
			}
		}
	}

	//结算材料关卡
	void Settle_MaterialLevel ()
	{

	}

	void FHttpMaterialCallback (string p_text)
	{
		OverPrompt();
	}


	void RefreshEquip (string p_text)
	{
		if (God.Instance.levelDataM.IsLevelMode)
		{
			OverPrompt();
		}
	}

	void ShowWin ()
	{
		UIBanner.Instance.Show();

		eff_Bg.SetActive(true);
		bg.SetActive(true);
		winPrompt.SetActive(false);
		winGUI.SetActive(true);
	}

	void ShowFail ()
	{
		UIBanner.Instance.Show();

		bg.SetActive(true);
		winPrompt.SetActive(false);

		// Level mode shows failGUI; any other mode shows the infinite view together with the
		// background effect.
		if (God.Instance.levelDataM.IsLevelMode)
		{
			failGUI.SetActive(true);
		}
		else
		{
			eff_Bg.SetActive(true);
			infiniteGUI.SetActive(true);
		}
	}

	void OverPrompt ()
	{
		Debug.Log("OverPrompt<<....");

		// Each branch sets the prompt label and shows winPrompt right away. The result view
		// follows after the Invoke delay, and ShowWin or ShowFail then hides winPrompt again.
		switch(recordOverKind)
		{
			case EnumData.OverKind.Win:
				Invoke("ShowWin", 2f);

				prompLabel.text = "战斗胜利";
				winPrompt.SetActive(true);
				break;

			case EnumData.OverKind.Fail:

				// A fail in a material_puTong level still uses the win view, after 2 seconds
				// instead of 1.
				if (God.Instance.levelDataM.curKind == LevelKind.material_puTong)
				{
					Invoke("ShowWin", 2f);
					prompLabel.text = "闯关失败";
					winPrompt.SetActive(true);
				}
				else
				{
					prompLabel.text = "闯关失败";
					Invoke("ShowFail", 1f);
					winPrompt.SetActive(true);
				}
				break;
		}
	}
}
