using UnityEngine;
using System.Collections.Generic;

public class LevelAbount : MonoBehaviour {

	public GameObject[] stars;

	private static LevelAbount instance;
	
	private Transform _transform;
	private UILabel _titlePuTong;
	private UILabel _titleJingYing;
	private UILabel _titleDiYu;
	private UILabel _times;
	private UILabel _lighting;					
	private UILabel _fight;						
	private UILabel _taskTarget;				
	private UILabel _targetStar02;				
	private UILabel _targetStar03;

	private GameObject _btStart;
	private GameObject _btSaoDang;
	private GameObject _btAddTimes;

	private GameObject _btClose;

	private LevelInfo _levelInfo;
	
	private LightAnimation _lightAni;						//光效
	
	private List<UISprite> _spriMaterials = new List<UISprite>();
	
	public static LevelAbount Instance
	{
		get{
			return instance;
		}
	}
	
	private UILabel _title
	{
		get{
            LevelKind _kind =  God.Instance.levelDataM.curKind;
            switch (_kind)
            {
                case LevelKind.puTongLevel :
				return _titlePuTong;
                case LevelKind.jingYingLevel:
                return _titleJingYing;
                default:
                return _titleDiYu;
            }
		}
	}
	
	void Awake()
	{
		instance = this;
		
		_transform = transform;

		_btStart = _transform.FindChild("ani").FindChild("buttonStart").gameObject;
		_btSaoDang = _transform.FindChild("ani").FindChild("buttonSaoDang").gameObject;
		_btAddTimes = _transform.FindChild("ani").FindChild("buttonAdd").gameObject;
		_btClose = _transform.FindChild("ani").FindChild("Image Button_Close").gameObject;

		_titlePuTong = _transform.FindChild("ani").FindChild("title_puTong").GetComponent<UILabel>() as UILabel;
		_titleJingYing = _transform.FindChild("ani").FindChild("title_jingYing").GetComponent<UILabel>() as UILabel;
		_titleDiYu = _transform.FindChild("ani").FindChild("title_diYu").GetComponent<UILabel>() as UILabel;
		
		_times = _transform.FindChild("ani").FindChild("Times").GetComponent<UILabel>() as UILabel;						
		_lighting = _transform.FindChild("ani").FindChild("Lighting").GetComponent<UILabel>() as UILabel;					
		_fight = _transform.FindChild("ani").FindChild("fight").GetComponent<UILabel>() as UILabel;						
		_taskTarget = _transform.FindChild("ani").FindChild("Label_levelTarget").GetComponent<UILabel>() as UILabel;
		
		_targetStar02 = _transform.FindChild("ani").FindChild("star02Target").GetComponent<UILabel>() as UILabel;				
		_targetStar03 = _transform.FindChild("ani").FindChild("star03Target").GetComponent<UILabel>() as UILabel;


		_lightAni = _transform.Find("ani").Find("LightAnimation").GetComponent<LightAnimation>() as LightAnimation;
		_lightAni.animationFinishEvent += OnLightAnimationCallback;

		Transform t_material = _transform.FindChild("ani").FindChild("dropMaterials");
		
		for(int i = 0; i < t_material.childCount; i++){
			_spriMaterials.Add(t_material.GetChild(i).GetComponent<UISprite>() as UISprite);
		}

		UIEventListener.Get(_btStart).onClick = OnStartCallback;
		UIEventListener.Get(_btSaoDang).onClick = BtSaoDangCallback;
		UIEventListener.Get(_btClose).onClick = OnCloseCallback;
		UIEventListener.Get(_btAddTimes).onClick = BtAddTimesCallback;
	}
	
	public void OnEnable()
	{
        SystemTeach.Instance.ShowTeach(TeachStep.TankUpgrade, 10);
		int t_levelIndex = God.Instance.levelDataM.curLevelIndex;
		_levelInfo = God.Instance.levelDataM.GetLevelInfo();
		MapInfo t_mapInfo = God.Instance.levelDataM.GetMapInfo(_levelInfo.mapIndex);
		
		//=============标题
      _titlePuTong.text = God.Instance.levelDataM.curKind == LevelKind.puTongLevel ? "普通副本" + t_levelIndex+" " : string.Empty;
      _titleJingYing.text = God.Instance.levelDataM.curKind == LevelKind.jingYingLevel ? "精英副本" + t_levelIndex+" " : string.Empty;
      _titleDiYu.text = God.Instance.levelDataM.curKind == LevelKind.diYuLevel ? "地狱副本" + t_levelIndex+" " : string.Empty;
		_title.text += _levelInfo.name;
		
		//消耗透明的次数 
		_lighting.text = string.Empty + _levelInfo.expendLight;
		
		//战斗力
		_fight.text =(God.Instance.user.fightValue < _levelInfo.fighting ? "[ff0000]" : string.Empty) + _levelInfo.fighting.ToString("N0");
		
		//过关任务目标
		_taskTarget.text = "[00ff77]过关目标：[-]" + t_mapInfo.taskIntro;

		//关卡评价任务
		_targetStar02.text = "[FFBF0F]2星目标：[00ffff]" + _levelInfo.prefectTime + "秒内过关";
		_targetStar03.text = "[FFBF0F]3星目标：[00ffff]HP剩余" + _levelInfo.prefectHp + "%以上";


		//是否可以累计挑战
		if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel)
		{
			_btAddTimes.SetActive(false);		
		}else
		{
			_btAddTimes.SetActive(true);	
		}
		
		for (int i = 0; i < stars.Length; i++)
		{
			if (i < _levelInfo.passStarLv)
			{
				stars[ i].SetActive(true);
			}else
			{
				stars[ i].SetActive(false);	
			}
		}
		
		//======剩余时间
		if (LevelData.OwnPassNumber() < 0)
		{
			_times.text = "无限制";
		}else if (LevelData.OwnPassNumber() == 0)
		{
			_times.text = "[ff0000]" + LevelData.OwnPassNumber().ToString();
		}else
		{
			_times.text = string.Empty + LevelData.OwnPassNumber().ToString();
		}
		
		for(int i = 0; i < _spriMaterials.Count; i++){
			if (i < _levelInfo.dropList.Count)
			{
				print("_levelInfo.dropList[i]<<" + _levelInfo.dropList[i]);
				_spriMaterials[i].spriteName=(God.Instance.goodsInfoM.goodsInfoList[_levelInfo.dropList[i]] as GoodsInfo).icoName;
				UISpritePromptInfo.Get((_spriMaterials[i] as UISprite).gameObject).SetInfo(_levelInfo.dropList[i], 0);
			}else
			{
				_spriMaterials[i].spriteName=string.Empty;
			}
		}
		//快速闪退
		if (t_levelIndex == 0)
		{
			OnStartCallback(this.gameObject);
		}
	}
	
	void DisplayAbout ()
	{
		this.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 设置按钮颜色
	/// </summary>
	/// <param name="_color">Color.</param>
	public void SetButtonColor(UIWarehouse.ButtonColor _color,UISprite _bg,UILabel _text)
	{
		switch (_color)
		{
		case UIWarehouse.ButtonColor.green:
			_bg.spriteName = "InGame_Button2";
			_text.color = new Color(1.0f/255,82.0f/255,33.0f/255);
			_text.effectColor = new Color(196.0f/255,236.0f/255,163.0f/255);
			break;
		case UIWarehouse.ButtonColor.yellow:			//黄色
			_bg.spriteName = "InGame_Button1";
			_text.color = new Color(181.0f/255,44.0f/255,0.0f/255);
			_text.effectColor = new Color(255.0f/255,193.0f/255,35.0f/255);
			break;
		case UIWarehouse.ButtonColor.blue:						//蓝色
			_bg.spriteName = "InGame_Button3";
			_text.color = new Color(2.0f/255,40.0f/255,103.0f/255);
			_text.effectColor = new Color(54.0f/255,211.0f/255,253.0f/255);
			break;
		case UIWarehouse.ButtonColor.purple:
			_bg.spriteName = "InGame_Button4";
			_text.color = new Color(109.0f/255,2.0f/255,153.0f/255);
			_text.effectColor = new Color(228.0f/255,148.0f/255,249.0f/255);
			break;
		}
	}

	
	//================回调
	/// <summary>
	/// 光束动画播完后的 回调
	/// </summary>
	void OnLightAnimationCallback()
	{
		UIMananger.Instance.DestroyUI(this.gameObject);
		MenuSceneUIManager.Instance.levelSelectGUI.SetActive(false);
		MenuSceneUIManager.Instance.propGUI.SetActive(true);      
	}
	
	/// <summary>
	/// 开始按钮回调
	/// </summary>
	/// <param name="_button">_button.</param>
	void OnStartCallback(GameObject _button)
	{
		//挑战次数不足
		if (LevelData.OwnPassNumber() == 0)
		{
			UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().SetPrompt(PromptInfo.lackOfTiaoZhanTime);
			return;
		}
		//透明不足
		if (ServerData.Instance.database.lightingCount < _levelInfo.expendLight)
		{
			UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
			return;
		}
		//战力不足
		if (God.Instance.user.fightValue < _levelInfo.fighting)
		{
			UIMananger.Instance.DestroyUI(this.gameObject);
			MenuSceneUIManager.Instance.zhanlibuzuGUI.SetActive(true);
			return;
		}
		
		//仓库已满
		if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel)
		{
			if (ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.CaiLiao).Count >= UserData.Instance.PackageTopCount)
			{
				UIMananger.Instance.DestroyUI(this.gameObject);
				MenuSceneUIManager.Instance.lackOfCangKuGUI.SetActive(true);
				return;
			}
		}
		
		//播放扫光动画
		_lightAni.PlayAnimation();
	}
	
	/// <summary>
	/// 关闭按钮回调
	/// </summary>
	/// <param name="_button">_button.</param>
	void OnCloseCallback(GameObject _button)
	{
		if (MenuSceneUIManager.Instance)
		{
			MenuSceneUIManager.Instance.levelSelectGUI.GetComponent<UILevelSelect>().BtPosReset();
		}
		
		UIMananger.Instance.DestroyUI(this.gameObject);
	}
	
	void BtSaoDangCallback(GameObject p_bt)
	{
		Debug.Log("BtSaoDangCallback");
		if (_levelInfo.passStarLv < 3)
		{
			UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide)
				.GetComponent<UIPromptInfo_AutoHide>()
				.SetPrompt(PromptInfo.lackOfSaoDangStar);
	
			return;
		} 
		GameObject t_go = UIMananger.Instance.InstantiateUI(GameUI.SaoDang);
#if IOS
        if (t_go != null)
        {
            string[] t_strs = new string[1];

            t_strs[0] = ServerData.Instance.user.userName;
            t_go.SendMessage("SetInfo", t_strs);
        }
#endif
	}
	
	//打开添加次数界面
	void BtAddTimesCallback(GameObject p_bt)
	{
		UIMananger.Instance.InstantiateUI(GameUI.ResetLevelTimes);
	}
}
