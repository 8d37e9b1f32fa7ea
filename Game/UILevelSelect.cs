/*
 * Drives a level-select screen with three level kinds (normal, elite and hell). Awake lays out the
 * level buttons in a fixed-spacing row, draws a dotted path between them, attaches a star display
 * to each button and wires the click handlers. Each time the screen is enabled, it runs the
 * callback for the kind stored in God.Instance.levelDataM.curKind. That callback restyles the
 * three kind buttons, repaints every level's icon, progress path and stars from the kind's unlock
 * count, then moves the highlight frame and scrolls the panel to the current level. The shared
 * state is levelDataM's curKind and curLevelIndex: RefreshInfo writes them before RefreshCheckPos
 * reads them.
 */
using UnityEngine;
using System.Collections;

public class UILevelSelect : MonoBehaviour
{
	public GameObject down;
	public Transform downPoint;
	public Transform centerPoint;
	public GameObject _panel;
	
	public UILabel la_Stars;//龙玉显示
	public GameObject tanHaoOfBoundLevel;
	public GameObject lockJingYing;
	public GameObject lockDiYu;
	
	public GameObject bgPuTong;//背景
	public GameObject bgDiYu;
	public GameObject bgJingYing;
	
	public GameObject[] levelTag;//关数tag
	public GameObject[] levelButtons;//关卡按钮
	public UISprite[] levelPath;//进度条
	public UISprite[] levelLock;//锁
	public UISprite[] levelIco;//关卡锁上的背景
	public UIStarLevel[] levelStars;//评星图标
	public GameObject checkedIco;//选择框
	
	public GameObject buttonBack;
	public GameObject buttonTank;//坦克按钮
	public GameObject btRule;//规则说明
	public GameObject _btArmorLibrary;//炮弹库按钮
	
	public GameObject btPuTongLevel;//普通
	public GameObject btJingYingLevel;//精英
	public GameObject btDiYuLevel;//地狱
	
	private GameObject _arrowLeft;
	private GameObject _arrowRight;
	
	
	Transform _transform;
	private int temp;
	/// <summary>
	/// Three slots for the kind buttons: the chosen kind goes to the first slot at full scale, and
	/// the other two go to the lower slots at 0.8 scale.
	/// </summary>
	private Vector3 posY01 = new Vector3(110,202,0);
	private Vector3 posY02 = new Vector3(87,127,0);
	private Vector3 posY03 = new Vector3(87,57,0);
	/// <summary>
	/// Rebuilds levelStars and levelIco from scratch, so any values assigned to them in the
	/// inspector are replaced here.
	/// </summary>
	void Awake()
	{
		_transform = this.transform;
		_arrowLeft = _transform.Find("Panel_arrow").Find("GameObject").Find("ButtonLeft").gameObject;
		_arrowRight = _transform.Find("Panel_arrow").Find("GameObject").Find("ButtonRight").gameObject;
		_panel.GetComponent<UIScrollView>().onMomentumMove += ScrollFinish;
		
		//初始化关卡位置,关卡脚本赋值,显示每个关卡对应的星星
		levelStars = new UIStarLevel[levelButtons.Length];
		// Has one entry fewer than levelButtons because the layout loop starts at index 1; button
		// 0 keeps its own position and is left off the dotted path.
		Vector3[] centers = new Vector3[levelButtons.Length-1];
		for(int i = 1; i < levelButtons.Length; i++)
		{
			Vector3 temp = levelButtons[i].transform.localPosition;
			if(temp.y > 120)
				temp.y = 120;
			if(temp.y < -150)
				temp.y = -150;
			// Clamps y to the range -150..120 and spaces buttons 120 units apart from x = -365, so
			// button 1 lands at x -365 and button 3 at x -125.
			levelButtons[i].transform.localPosition = new Vector3(-365 + 120 * (i - 1),temp.y,temp.z);
			
			levelButtons[i].transform.Find("path").gameObject.SetActive(false);
			
			centers[i-1] = levelButtons[i].transform.localPosition;
		}
		//添加碰撞体
		NGUITools.AddWidgetCollider(levelButtons[0].transform.parent.parent.gameObject);
		NGUITools.AddWidget<UIWidget>(levelButtons[0].transform.parent.parent.gameObject);
		//生成路径点
		Vector3[] pos = PointController.PointList(centers,15);
		for(int i = 0; i < pos.Length; i++)
		{
			GameObject go = NGUITools.AddChild(levelButtons[0].transform.parent.gameObject,Resources.Load("GUI/Challenge/point") as GameObject);
			go.transform.localPosition = pos[i];
			UISprite spr = go.GetComponent<UISprite>();
			spr.spriteName = "dian";
			spr.MakePixelPerfect();
		}
		for(int i = 0; i < levelButtons.Length; i++)
		{
			// The click listener sits on a child that has the same name as its button, and
			// OnLevelCallback parses that name as the level number, so these names must be
			// integers.
			UIEventListener.Get(levelButtons[i].transform.Find(levelButtons[i].name).gameObject).onClick = OnLevelCallback;
			GameObject starObj = NGUITools.AddChild(levelButtons[i],Resources.Load("StarsOfLevelSelect") as GameObject);
			starObj.transform.localPosition = new Vector3(0,-30,0);
			levelStars[i] = starObj.GetComponent<UIStarLevel>();
		}
		UIEventListener.Get(buttonTank).onClick = OnTankCallback;
		UIEventListener.Get(buttonBack).onClick = OnBackCallback;
		UIEventListener.Get(btPuTongLevel).onClick = BtPuTongLevelCallback;
		UIEventListener.Get(btJingYingLevel).onClick = BtJingYingLevelCallback;
		UIEventListener.Get(btDiYuLevel).onClick = btDiYuLevelCallback;
		
		// Each levelIco entry is the "BackgroundLv" sibling of a lock sprite, and every lock is
		// hidden. The inner loop indexes levelStars with the same i, so levelLock must not be
		// longer than levelButtons.
		levelIco = new UISprite[levelLock.Length];
		for(int i = 0; i < levelLock.Length; i++)
		{
			levelIco[i] = levelLock[i].transform.parent.FindChild("BackgroundLv").GetComponent<UISprite>();
			levelLock[i].gameObject.SetActive(false);
			for(int j = 0; j < levelStars[i].transform.childCount; j++)
			{
				levelStars[i].transform.GetChild(j).GetComponent<UISprite>().spriteName = "levelStar";
				levelStars[i].transform.GetChild(j).GetComponent<UISprite>().MakePixelPerfect();
				levelStars[i].transform.GetChild(j).GetComponent<UISprite>().depth = 20;
			}
		}
		UIEventListener.Get(btRule).onClick = BtRuleCallback;
		UIEventListener.Get(_btArmorLibrary).onClick = BtArmorLibraryCallback;
	}
	
	/// <summary>
	/// Moves each button's same-named child back to local zero; buttons without such a child are
	/// skipped.
	/// </summary>
	public void BtPosReset()
	{
		for(int i = 0; i < levelButtons.Length; i++)
		{
			Transform trans = levelButtons[i].transform.Find(levelButtons[i].name);
			if(trans!=null)
			{
				trans.localPosition = Vector3.zero;
			}
		}
	}
	
	void OnEnable()
	{
		// Starts with only the right arrow shown, matching a panel scrolled to its left end.
		_arrowLeft.SetActive(false);
		_arrowRight.SetActive(true);
		MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.LevelSelectMenu;
		la_Stars.text = "" + LevelStarSystem.Instance.GetTotalStarCount();
		
		
		LevelKind _kind = God.Instance.levelDataM.curKind;
		// An unknown kind falls back to normal. The elite and hell callbacks do nothing if their
		// unlock check fails, which leaves the screen unrefreshed.
		switch(_kind)
		{
		case LevelKind.puTongLevel:
			BtPuTongLevelCallback(this.gameObject);
			break;
		case LevelKind.jingYingLevel:
			BtJingYingLevelCallback(this.gameObject);
			break;
		case LevelKind.diYuLevel:
			btDiYuLevelCallback(this.gameObject);
			break;
		default:
			BtPuTongLevelCallback(this.gameObject);
			break;
		}
		
		buttonTank.SetActive(UserData.Instance.UnlockGongNeng(GongNengType.GoldLevel01, false));
		// Each lock icon is shown only while its kind is not unlocked.
		lockJingYing.SetActive(!UserData.Instance.UnlockGongNeng(GongNengType.EilteLevel, false));
		lockDiYu.SetActive(!UserData.Instance.UnlockGongNeng(GongNengType.HellLevel, false));
		
		tanHaoOfBoundLevel.SetActive(false);
		
		// The exclamation marker is shown when either goldLevelTimes or JingJi_TimeUsed is above
		// zero.
		if(ServerData.Instance.database.goldLevelTimes > 0 || ActiveSystem.Instance.JingJi_TimeUsed > 0)
		{
			tanHaoOfBoundLevel.SetActive(true);
		}
		
		StartCoroutine("Display");
	}
	
	/// <summary>
	/// Blocks input until the end of the frame plus 0.3 s, then shows the tutorial and unlock
	/// prompts. After another 0.2 s it re-anchors the down widget.
	/// </summary>
	IEnumerator Display()
	{
		M_UIInputBan.Instance.Open();
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(0.3f);
		M_UIInputBan.Instance.Close();
		//新手提示
		SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_selectlv,0);
		
		//功能解锁提示
		SystemTeach.Instance.UnGongNengPrompt();
		
		yield return new WaitForSeconds(0.2f);
		down.GetComponent<UIWidget>().ResetAndUpdateAnchors();
	}
	
	/// <summary>
	/// Called on momentum moves and when the end-case spring scrolls finish. It shows both arrows,
	/// then hides the left one near the start (x above -10) and the right one near the end (x below
	/// -6285); the springs to 8 and to -6300 fall on these two sides.
	/// </summary>
	private void ScrollFinish()
	{
		_arrowRight.SetActive(true);
		_arrowLeft.SetActive(true);
		if(_panel.transform.localPosition.x > -10)
		{
			_arrowLeft.SetActive(false);
		}
		if(_panel.transform.localPosition.x < -6285)
		{
			_arrowRight.SetActive(false);
		}
	}
	
	//选择关卡类型
	IEnumerator BtLevelType(LevelKind p_kind)
	{
		// Waits one fixed update before moving and scaling the buttons. The two kinds not chosen
		// keep a fixed order, normal before elite before hell.
		yield return new WaitForFixedUpdate();
		switch(p_kind)
		{
		case LevelKind.puTongLevel://普通关卡
			btPuTongLevel.transform.localPosition = posY01;
			btJingYingLevel.transform.localPosition = posY02;
			btDiYuLevel.transform.localPosition = posY03;
			btPuTongLevel.transform.localScale = new Vector3(1,1,1);
			btJingYingLevel.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			btDiYuLevel.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			break;
		case LevelKind.jingYingLevel://精英关卡
			btJingYingLevel.transform.localPosition = posY01;
			btPuTongLevel.transform.localPosition = posY02;
			btDiYuLevel.transform.localPosition = posY03;
			btJingYingLevel.transform.localScale = new Vector3(1,1,1);
			btPuTongLevel.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			btDiYuLevel.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			break;
		case LevelKind.diYuLevel://地狱关卡
			btDiYuLevel.transform.localPosition = posY01;
			btPuTongLevel.transform.localPosition = posY02;
			btJingYingLevel.transform.localPosition = posY03;
			btDiYuLevel.transform.localScale = new Vector3(1,1,1);
			btPuTongLevel.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			btJingYingLevel.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			break;
		}
	}
	//设置按钮状态
	void SetBtLevel(LevelKind p_kind)
	{
		StartCoroutine(BtLevelType(p_kind));
	}
	//进度条及关卡数显示
	void SetLevelNumberAndPath(int p_num)
	{
		// Parses each parent's name as a level number and shows the tags and fills the paths for
		// numbers below p_num; with p_num 5, levels 0 to 4 are shown and filled. A non-integer
		// name throws.
		for(int i = 0; i < levelTag.Length; i++)
		{
			if(int.Parse(levelTag[i].transform.parent.name) < p_num)
			{
				levelTag[i].SetActive(true);
			}
			else
			{
				levelTag[i].SetActive(false);
			}
		}
		
		for(int i = 0; i< levelPath.Length; i++)
		{
			if(int.Parse(levelPath[i].transform.parent.name) < p_num)
			{
				levelPath[i].fillAmount = 1;
			}
			else
			{
				levelPath[i].fillAmount = 0;
			}
		}
	}
	//刷新已经通过的关卡面板位置
	void RefreshCheckPos()
	{
		// The highlight is placed first because SetLevelPanelPos reads checkedIco's new x
		// position.
		CheckedIco(God.Instance.levelDataM.curLevelIndex);
		SetLevelPanelPos(God.Instance.levelDataM.curLevelIndex);
	}
	
	public void SetLevelPanelPos(int p_num)
	{
		// Levels 7 to 54 centre the panel on the highlight frame, 55 and above scroll to the end
		// at -6300, and 6 or below scroll to the start at 8. Only the two end cases set onFinished
		// to ScrollFinish.
		if(p_num > 6 && p_num < 55)
		{
			SpringPanel.Begin(_panel,new Vector3(-checkedIco.transform.localPosition.x,0,0),200);
		}
		else if(p_num >= 55)
		{
			SpringPanel temp = SpringPanel.Begin(_panel,new Vector3(-6300,0,0),200);
			temp.onFinished = ScrollFinish;
		}
		else
		{
			SpringPanel temp = SpringPanel.Begin(_panel,new Vector3(8,0,0),200);
			temp.onFinished = ScrollFinish;
		}
	}
	//刷新界面信息
	void RefreshInfo(LevelKind p_kind)
	{
		bgPuTong.SetActive(false);
		bgJingYing.SetActive(false);
		bgDiYu.SetActive(false);
		// Stored before the star loop, which looks up level info by curKind.
		God.Instance.levelDataM.curKind = p_kind;
		int _level = 1;
		bool isLocked = false;
		// 关卡"解锁状态"的图片
		string _spriteName = string.Empty;
		// 关卡"未解锁状态"的图片
		string _lockSpriteName = string.Empty;
		switch(p_kind)
		{
		case LevelKind.puTongLevel://普通
			bgPuTong.transform.GetComponent<UIPlayTween>().Play(true);
			_panel.transform.GetComponent<UIPlayTween>().Play(true);
			// Levels numbered below _level count as unlocked. A curLevelIndex of 0 is treated as
			// unset and becomes the highest unlocked level; for example, an unLockLevel of 12
			// gives 11.
			_level = ServerData.Instance.database.unLockLevel;
			if(God.Instance.levelDataM.curLevelIndex == 0)
				God.Instance.levelDataM.curLevelIndex = _level - 1;
			// 关卡的图片: 普通模式 Level_blue
			_spriteName = "Level_blue";
			// 关卡未解锁的图片: Level_lock
			_lockSpriteName = "Level_lock";
			// This flag is only set for the normal kind, so the "tks" hint objects show only
			// there.
			isLocked = true;
			break;
		case LevelKind.jingYingLevel://精英
			bgJingYing.transform.GetComponent<UIPlayTween>().Play(true);
			_panel.transform.GetComponent<UIPlayTween>().Play(true);
			_level = LevelStarSystem.Instance.UnlockLevelOfJingYing();
			if(God.Instance.levelDataM.curLevelIndex == 0)
				God.Instance.levelDataM.curLevelIndex = _level - 1;
			// 关卡的图片: 精英模式 Level_JingYing
			_spriteName = "Level_JingYing";
			// 关卡未解锁的图片: Level_lock_yellow
			_lockSpriteName = "Level_lock_yellow";
			break;
		case LevelKind.diYuLevel://地狱
			bgDiYu.transform.GetComponent<UIPlayTween>().Play(true);
			_panel.transform.GetComponent<UIPlayTween>().Play(true);
			_level = LevelStarSystem.Instance.UnlockLevelDiYu();
			if(God.Instance.levelDataM.curLevelIndex == 0)
				God.Instance.levelDataM.curLevelIndex = _level - 1;
			_spriteName = "Level_DiYu";
			_lockSpriteName = "Level_lock_purple";
			break;
		}
		
		//设置进度条
		SetLevelNumberAndPath(_level);
		//刷新每一关的图标
		for(int i = 0; i < levelIco.Length; i++)
		{
			// 该关卡对应的每X个关卡的提示
			if(levelIco[i].transform.parent.parent.FindChild("tks"))
			{
				GameObject tskObj = levelIco[i].transform.parent.parent.FindChild("tks").gameObject;
				if(tskObj)
				{
					if(isLocked)
						tskObj.SetActive(true);
					else
						tskObj.SetActive(false);
				}
			}
			if(int.Parse(levelIco[i].transform.parent.name) < _level)
			{
				// 已经解锁关卡的图片
				levelIco[i].spriteName = _spriteName;
				// Unlocked levels whose number divides by 5 (0, 5, 10 and so on) use the red icon
				// instead of the kind's icon.
				if( int.Parse(levelIco[i].transform.parent.name) % 5 == 0)
					levelIco[i].spriteName = "Level_red";
			}
			else
			{
				// 未解锁关卡的图片
				levelIco[i].spriteName = _lockSpriteName;
			}
			levelIco[i].MakePixelPerfect();
		}
		//刷新每一关的星级
		for(int i = 0; i < levelStars.Length; i++)
		{
			LevelInfo tempInfo = God.Instance.levelDataM.GetLevelInfo(God.Instance.levelDataM.curKind,int.Parse(levelStars[i].transform.parent.name));
			// The button for level 0 stays visible with its stars hidden for the normal kind and
			// is hidden for the other kinds.
			if(levelStars[i].transform.parent.name == "0")
			{
				if(God.Instance.levelDataM.curKind == LevelKind.puTongLevel)
				{
					levelStars[i].transform.parent.gameObject.SetActive(true);
					levelStars[i].gameObject.SetActive(false);
				}
				else
					levelStars[i].transform.parent.gameObject.SetActive(false);
			}
			// When there is no info, the star display keeps whatever it showed before.
			if(tempInfo != null)
			{
				levelStars[i].SetStarLevel(tempInfo.passStarLv);
			}
		}
	}
	//选中高亮
	public void CheckedIco(int _level)
	{
		// The uncapped index is stored before it is clamped for display: 63 is stored while the
		// frame sits on button 60. If no button name matches, the frame does not move.
		God.Instance.levelDataM.curLevelIndex = _level;
		
		if(_level > 60)
			_level = 60;
		
		for(int i = 0; i < levelButtons.Length; i++)
		{
			if(int.Parse(levelButtons[i].name) == _level)
			{
				checkedIco.transform.position = levelButtons[i].transform.position;
				break;
			}
		}
		
		// Multiples of 5 other than 0 get the red frame; every other level takes its kind's
		// colour.
		if(_level%5 == 0 && _level!=0)
		{
			checkedIco.GetComponent<LevelSelectedAnimation>().SetRed();
		}
		else
		{
			switch(God.Instance.levelDataM.curKind)
			{
			case LevelKind.puTongLevel:
				checkedIco.GetComponent<LevelSelectedAnimation>().SetBlue();
				break;
			case LevelKind.jingYingLevel:
				checkedIco.GetComponent<LevelSelectedAnimation>().SetYellow();
				break;
			case LevelKind.diYuLevel:
				checkedIco.GetComponent<LevelSelectedAnimation>().SetPurple();
				break;
			}
		}
	}
	void SetSelectLevel(int _level)
	{
		// Levels above the kind's cap (60, 45 or 30) open the lack-of-level panel. Levels below
		// the cap that are not yet unlocked are ignored without any message. Unlocked levels still
		// need enough stars unless they have been bought.
		int maxLevel = 0;
		switch (God.Instance.levelDataM.curKind)
		{
		case LevelKind.puTongLevel:
			maxLevel = 60;
			break;
		case LevelKind.jingYingLevel:
			maxLevel = 45;
			break;
		case LevelKind.diYuLevel:
			maxLevel = 30;
			break;
		}
		if(_level > maxLevel)
		{
			MenuSceneUIManager.Instance.lackOfLevelGUI.SetActive(true);
		}
		else
		{
			if(_level < LevelStarSystem.Instance.Unlocklevel(God.Instance.levelDataM.curKind))
			{
				if(LevelStarSystem.Instance.LackOfStars(_level)&&!LevelStarSystem.Instance.IsBuy(_level.ToString()))
				{
					MenuSceneUIManager.Instance.lackOfStarGUI.SetActive(true);
					UILackOfStar.Instance.SetStarCount(LevelStarSystem.Instance.LackOfStarsInfo(_level));
				}
				else
				{
					CheckedIco(_level);
					UIMananger.Instance.InstantiateUI(GameUI.levelAbount);
				}
			}
		}
	}
	
	void BtRuleCallback(GameObject p_bt)
	{
		MenuSceneUIManager.Instance.LevelRule.SetActive(true);
	}
	
	void BtArmorLibraryCallback(GameObject p_bt)
	{
		this.gameObject.SetActive(false);
		// backTarget is set before the tank GUI is activated, so it is already in place when that
		// GUI enables.
		MenuSceneUIManager.Instance.tankGUI.GetComponent<UITank>().backTarget = 2;
		MenuSceneUIManager.Instance.tankGUI.SetActive(true);
	}
	
	private void OnTankCallback(GameObject _button)
	{
		this.gameObject.SetActive(false);
		UIMananger.Instance.InstantiateUI(GameUI.EveryDayActiveUI);
	}
	private void OnBackCallback(GameObject _button)
	{		
		this.gameObject.SetActive(false);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}
	void OnLevelCallback(GameObject _button)
	{
		SetSelectLevel(int.Parse(_button.name));
	}
	//普通关卡
	void BtPuTongLevelCallback(GameObject p_bt)
	{
		// The button restyle runs in a coroutine and lands on the next fixed update, after
		// RefreshInfo and RefreshCheckPos have already run.
		SetBtLevel(LevelKind.puTongLevel);
		RefreshInfo(LevelKind.puTongLevel);
		RefreshCheckPos();
	}
	//精英关卡
	void BtJingYingLevelCallback(GameObject p_bt)
	{
		if(UserData.Instance.UnlockGongNeng(GongNengType.EilteLevel,true))
		{
			SetBtLevel(LevelKind.jingYingLevel);
			RefreshInfo(LevelKind.jingYingLevel);
			RefreshCheckPos();
		}
	}
	//地狱关卡
	void btDiYuLevelCallback(GameObject p_bt)
	{
		if(UserData.Instance.UnlockGongNeng(GongNengType.HellLevel,true))
		{
			SetBtLevel(LevelKind.diYuLevel);
			RefreshInfo(LevelKind.diYuLevel);
			RefreshCheckPos();
		}
	}
}
