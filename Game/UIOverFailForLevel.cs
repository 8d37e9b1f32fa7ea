/*
 * Shows the level-failure panel with a hint and the current versus recommended fight value, and
 * leaves the game through one of three buttons. OnEnable writes ActiveCenter to LevelData.goType
 * as the default. The tank and driver buttons overwrite it before calling GameExit, so goType
 * holds that button's choice when GameExit runs.
 */
using UnityEngine;


public class UIOverFailForLevel : MonoBehaviour
{
	public GameObject buttonContinue;
	public UILabel textPrompt;
	public UILabel textFigth;
	public GameObject btQiangHua;
	public GameObject btDriver;


	void Awake ()
	{
		UIEventListener.Get(buttonContinue).onClick = OnContinueCallback;
		UIEventListener.Get(btQiangHua).onClick = BtQiangHuaCallback;
		UIEventListener.Get(btDriver).onClick = BtDriverCallback;
	}
	
	void OnEnable ()
	{
		LevelInfo info = God.Instance.levelDataM.GetLevelInfo();
		LevelData.goType = UIGotoType.ActiveCenter;
		textPrompt.text = LevelStarSystem.Instance.GetLevelFailPrompt();
		textFigth.text = "当前战力：" + God.Instance.user.fightValue + "    推荐战力："+info.fighting;
	}
	
	void OnContinueCallback (GameObject _button)
	{
		NGUITools.SetActive(PublicUIManager.Instance.OverGUI, false);
		
		GameManager.Instance.GameExit();
	}

	void BtQiangHuaCallback(GameObject p_bt){
		LevelData.goType = UIGotoType.TankBase;
		OnContinueCallback(p_bt);
	}

	void BtDriverCallback(GameObject p_bt){
		// The driver button exits only when UnlockGongNeng returns true; otherwise the panel stays
		// open.
		if (UserData.Instance.UnlockGongNeng(GongNengType.Driver, true))
		{
			LevelData.goType = UIGotoType.Driver;
			OnContinueCallback(p_bt);
		}
	}
}
