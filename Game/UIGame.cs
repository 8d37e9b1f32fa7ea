/*
 * Runs the in-game HUD as one scene-wide instance. Awake finds child widgets by fixed paths, wires
 * the button listeners and subscribes to the gold event. Each OnEnable then resets labels, boxes,
 * prompts, the help button and the countdown timers for the current level kind through
 * InitShowInfo. GameBTManager pushes fire and skill progress into FireStateCallback and
 * SkillStateCallback, which share one tank progress bar whose hiding is delayed with Invoke. Item
 * prompts are queued and shown one at a time from Update, while the BiSha button loops between
 * active time and cooldown through SkillCDEffect end callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGame : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject, and OnEnable returns
    /// early on a copy.
    /// </summary>
    static private UIGame instance;

    public static UIGame Instance
    {
        get
        {
            return instance;
        }
    }

	//无尽模式时间
	public GameObject endlessTime;
	/// <summary>
	/// Countdown label under endlessTime; a TimeLimit placed on it calls OnRageStart when it runs
	/// out.
	/// </summary>
	UILabel _time;
	/// <summary>
	/// Remaining NPC count label, filled in InitShowInfo and by RefreshNpc.
	/// </summary>
	UILabel _npc;
    public GameObject mJoyStick;

    //关卡阶段
    public UILabel levelName;

    //连击动画控件
    public GameObject lianJIUI;

    public GameObject taskUI;

    //无尽模式界面控件
    public GameObject infiniteUI;
    public GameObject infiniteOverUI;

    public GameObject hongkuang;

    
    //提示界面UI
    public GameObject taskPrompt;

    //任务达成特效
    public GameObject starEffec;

    // 任务达成音效
    public AudioClip taskClip;

    public UILianJIOfGame lianJI;

	//遥感对象	
	public GameObject objYaoGan;
	//开火按钮
	public GameObject objFire;

    #region 属性定义

    /// <summary>
    /// While true, Update adds frame time to skillTimer and ends the hero skill once the timer
    /// reaches skillInfo.skillTime.
    /// </summary>
    private bool skilling = false;

    /// <summary>
    /// Seconds elapsed in the current skill; EndSkillTime jumps it straight to skillTime, so the
    /// next Update with skilling set ends the skill.
    /// </summary>
    private float skillTimer = 0.0f;

    private Transform _transform;

    private UILabel _labScores;

    private UILabel _labGolds;

    private UILabel _labLevelName;

    private UILabel _labLevelTaskTitle;

    private UILabel _labLevelTask;

    private UILabel _labTaskCount;

    private ParticleSystem _taskFinishEffect;

    private UILabel _labScore2;

    private GameObject _btPause;

    private GameObject _btSkill01;

    private GameObject _btSkill02;

    private UILabel _labSkillTime01;

    private UILabel _labSkillTime02;

    private UISprite _sprSkillIco01;

    private UISprite _sprSkillIco02;

    private UISprite _sprSkillMask01;

    private UISprite _sprSkillMask02;

    // 必杀按钮.
    private GameObject _btBiSha01;

    private GameObject _btBiSha02;

    private UILabel _labBiShaTime01;

    private UILabel _labBiShaTime02;

    private UISprite _sprBiShaIco01;

    private UISprite _sprBiShaIco02;

    private UISprite _sprBiShaMask01;

    private UISprite _sprBiShaMask02;

    private GameObject _promptHpBack;

    private GameObject _promptTimeStop;

    private GameObject _promptXunZhang;

    private GameObject _promptTieQiao;

    private GameObject _promptBaoHuZhao;

    private GameObject _promptLianJiMan;

    private GameObject _promptSkillMan;

    private GameObject _promptBiShaMan;

    // 回車帮助按钮.
    private GameObject _btHelp;

    private UISprite _sprHelpIco;

    private UILabel _labHelpTime;

    // 支持火炮按钮光传值的进度条.
    private UISprite _fireBar;

    /// <summary>
    /// Fill strip inside btSkill_02, driven by SkillStateCallback in the same way _fireBar is
    /// driven by FireStateCallback.
    /// </summary>
    private UISprite _skillBar;

    // 坦克释放技能时的进度条.
    private UISprite _skillBar_tank;

    // 火炮 和 技能释放时的残影
    private GameObject _fireScrap;

    private GameObject _skillScrap;

    // 技能按钮长按状态监听.
    private bool _skillPress;

    // 宝箱
    private Transform _boxParent;
    /// <summary>
    /// One sprite per child of "Boxs", in sibling order; InitShowInfo pairs sprite i with
    /// challengeLevelM.boxLevels[i].
    /// </summary>
    private List<UISprite> _boxs = new List<UISprite>();

    // 道具提示列表.
    private List<int> promptData = new List<int>();

    /// <summary>
    /// Holds all eight prompt objects; IsPrompting scans it so at most one queued prompt is started
    /// while another is visible.
    /// </summary>
    private List<GameObject> _promptList = new List<GameObject>();

    #endregion

    #region 辅助类API

    /// <summary>
    /// Each helper below reads the joystick setting on every access and returns the 02 widget under
    /// FireBts in joystick mode, else the 01 widget; SetBtPos activates the pair picked by the same
    /// setting.
    /// </summary>
    private GameObject _btSkill
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _btSkill02 : _btSkill01);
        }
    }

    private UILabel _labSkillTime
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _labSkillTime02 : _labSkillTime01);
        }
    }

    private UISprite _sprSkillIco
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _sprSkillIco02 : _sprSkillIco01);
        }
    }

    private UISprite _sprSkillMask
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _sprSkillMask02 : _sprSkillMask01);
        }
    }

    // 必杀按钮辅助属性.
    private GameObject _btBiSha
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _btBiSha02 : _btBiSha01);
        }
    }

    private UILabel _labBiShaTime
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _labBiShaTime02 : _labBiShaTime01);
        }
    }

    private UISprite _sprBiShaIco
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _sprBiShaIco02 : _sprBiShaIco01);
        }
    }

    private UISprite _sprBiShaMask
    {
        get
        {
            return (UserData.Instance.IsJoystickControl() ? _sprBiShaMask02 : _sprBiShaMask01);
        }
    }

    #endregion

    /// <summary>
    /// A duplicate instance is destroyed before it touches any widget, so only the first instance
    /// holds the references below.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        _transform = transform;

        #region 寻找实例相关的控件.
        _boxs.Clear();
        // Box sprites are collected in sibling order because InitShowInfo indexes them against
        // boxLevels.
        _boxParent = _transform.Find("Boxs");
        for(int i = 0; i < _boxParent.childCount; i++)
        {
            _boxs.Add(_boxParent.GetChild(i).GetComponent<UISprite>());
        }

        _btPause = _transform.FindChild("ButtonPause").gameObject;

        _labScores = _transform.FindChild("LabelScores").GetComponent<UILabel>();

        _labScore2 = _labScores.transform.FindChild("score2").GetComponent<UILabel>();

        _labGolds = _transform.FindChild("LabelGolds").GetComponent<UILabel>();

        var _taskInfo = _transform.FindChild("taskInfo");

        _labLevelName = _taskInfo.FindChild("LevelName").GetComponent<UILabel>();

        _labLevelTask = _taskInfo.FindChild("levelTask").GetComponent<UILabel>();

        // The count label is the first child of levelTask; in challenge mode NpcCount moves it to
        // sit right after the task text.
        _labTaskCount = _labLevelTask.transform.GetChild(0).GetComponent<UILabel>();

        _labTaskCount.text = string.Empty;

        _labLevelTaskTitle = _taskInfo.FindChild("title").GetComponent<UILabel>();

        _taskFinishEffect = _taskInfo.Find("Effect_UI").GetComponent<ParticleSystem>();

        var _info = _transform.FindChild("PropPrompt");

        _promptHpBack = _info.FindChild("hpBack").gameObject;

        _promptTimeStop = _info.FindChild("timeStop").gameObject;

        _promptXunZhang = _info.FindChild("xunZhang").gameObject;

        _promptTieQiao = _info.FindChild("tieQiao").gameObject;

        _promptBaoHuZhao = _info.FindChild("baoHuZhao").gameObject;

        _promptLianJiMan = _info.FindChild("lianjiman").gameObject;

        _promptSkillMan = _info.FindChild("skillman").gameObject;
        _promptBiShaMan = _info.FindChild("bishaman").gameObject;

        // List order does not follow PropKind order; Update maps each kind to its object with a
        // switch, and this list only serves IsPrompting and the reset loop.
        _promptList.Add(_promptHpBack);
        _promptList.Add(_promptTimeStop);
        _promptList.Add(_promptXunZhang);
        _promptList.Add(_promptTieQiao);
        _promptList.Add(_promptBaoHuZhao);
        _promptList.Add(_promptLianJiMan);
        _promptList.Add(_promptSkillMan);
        _promptList.Add(_promptBiShaMan);

        _btSkill01 = _transform.FindChild("btSkill_01").gameObject;
        _btSkill02 = _transform.Find("FireBts").FindChild("btSkill_02").gameObject;
        _labSkillTime01 = _btSkill01.transform.FindChild("time").GetComponent<UILabel>();

        _sprSkillIco01 = _btSkill01.transform.FindChild("Sprite_ico").GetComponent<UISprite>();

        _sprSkillMask01 = _btSkill01.transform.FindChild("Sprite_mask").GetComponent<UISprite>();

        _labSkillTime02 = _btSkill02.transform.FindChild("time").GetComponent<UILabel>();

        _sprSkillIco02 = _btSkill02.transform.FindChild("Sprite_ico").GetComponent<UISprite>();

        _sprSkillMask02 = _btSkill02.transform.FindChild("Sprite_mask").GetComponent<UISprite>();


        // 必杀按钮.
        _btBiSha01 = _transform.FindChild("btBiSha_01").gameObject;

        _btBiSha02 = _transform.Find("FireBts").FindChild("btBiSha_02").gameObject;

        _labBiShaTime01 = _btBiSha01.transform.FindChild("time").GetComponent<UILabel>();

        _sprBiShaIco01 = _btBiSha01.transform.FindChild("Sprite_ico").GetComponent<UISprite>();

        _sprBiShaMask01 = _btBiSha01.transform.FindChild("Sprite_mask").GetComponent<UISprite>();

        _labBiShaTime02 = _btBiSha02.transform.FindChild("time").GetComponent<UILabel>();

        _sprBiShaIco02 = _btBiSha02.transform.FindChild("Sprite_ico").GetComponent<UISprite>();

        _sprBiShaMask02 = _btBiSha02.transform.FindChild("Sprite_mask").GetComponent<UISprite>();

        // 帮助按钮.
        _btHelp = _transform.FindChild("btHelp").gameObject;
        _labHelpTime = _btHelp.transform.FindChild("time").GetComponent<UILabel>();
        _sprHelpIco = _btHelp.transform.FindChild("Sprite_ico").GetComponent<UISprite>();


        _time = endlessTime.transform.FindChild("time").GetComponent<UILabel>();
        _npc = endlessTime.transform.FindChild("npc").GetComponent<UILabel>();

        // The fire bar lives on ButtonFire under FireBts, so it belongs to the joystick button
        // layout.
        _fireBar = _transform.Find("FireBts").Find("ButtonFire").Find("fireBar").GetComponent<UISprite>();
        _skillBar = _btSkill02.transform.Find("skillBar").GetComponent<UISprite>();

        _skillBar_tank = _transform.Find("skillBar").GetComponent<UISprite>();

        _fireScrap = _transform.Find("FireBts").Find("fireScrap").gameObject;

        _skillScrap = _transform.Find("FireBts").Find("skillScrap").gameObject;

        // Both afterimages start hidden and both bars start empty, so no charge appears before the
        // first callback arrives.
        _fireScrap.SetActive(false);
        _skillScrap.SetActive(false);

        _fireBar.fillAmount = 0f;
        _skillBar.fillAmount = 0.0f;
        #endregion

        // Pause replaces any onClick handler with =, while the others add with +=. The skill
        // buttons use onPress because holding matters there: press and release map to Launch and
        // Idle in BT_SkillCallback.
        UIEventListener.Get(_btPause).onClick = OnGamePauseCallback;

        UIEventListener.Get(_btSkill01).onPress += BT_SkillCallback;

        UIEventListener.Get(_btBiSha01).onClick += BT_BiShaCallback;

        UIEventListener.Get(_btSkill02).onPress += BT_SkillCallback;

        UIEventListener.Get(_btBiSha02).onClick += BT_BiShaCallback;

        UIEventListener.Get(_btHelp).onClick += BtHelpCallback;

        #region 监听事件.
        // Gold changes reach the label through UpdateGold as they happen; RefreshShowInfo only
        // writes the value at round start.
        GameingDataSystem.Instance.goldEvent += UpdateGold;
        #endregion
    }

    #region 残影方法封装.
    /// <summary>
    /// With p_flash true, the fire afterimage is shown full and its alpha tween starts. With false,
    /// the tween stops and alpha returns to 1, but the object stays active. FireStateCallback hides
    /// it on the next non-Scrap value because the tween is then disabled.
    /// </summary>
    public void FireScrap(bool p_flash)
    {
        if (p_flash)
        {
            _fireScrap.SetActive(true);
            _fireScrap.GetComponent<TweenAlpha>().enabled = true;
            _fireScrap.GetComponent<UISprite>().fillAmount = 1f;
        }
        else
        {
            _fireScrap.GetComponent<TweenAlpha>().enabled = false;
            _fireScrap.GetComponent<UISprite>().alpha = 1f;
        }
    }

    /// <summary>
    /// Same flash handling for the skill afterimage; SkillStateCallback hides it once its alpha
    /// tween is off.
    /// </summary>
    public void SkillScrap(bool p_flash)
    {
        if (p_flash)
        {
            _skillScrap.SetActive(true);
            _skillScrap.GetComponent<TweenAlpha>().enabled = true;
            _skillScrap.GetComponent<UISprite>().fillAmount = 1f;
        }
        else
        {
            _skillScrap.GetComponent<TweenAlpha>().enabled = false;
            _skillScrap.GetComponent<UISprite>().alpha = 1f;
        }
    }

    #endregion

    #region 火炮UI传值监听.
    // 火炮使用 UI 传值监听.
    private void FireStateCallback(FireState p_state, float p_value)
    {
        // On Scrap, a tank bar that is full (fillAmount at least 1) starts its scale tween, and a
        // hide is scheduled one second later either way. The fire bar is then emptied and the
        // afterimage takes p_value as its fill. Any other state writes p_value to the fire bar and
        // hides an afterimage that is not flashing.
        if (p_state == FireState.Scrap)
        {
            if (_skillBar_tank.fillAmount >= 1f)
            {
                _skillBar_tank.GetComponent<TweenScale>().enabled = true;
            }
            Invoke("HideSkillbar_tank", 1f);
            _fireBar.fillAmount = 0f;
            _fireScrap.GetComponent<UISprite>().fillAmount = p_value;
            if (!_fireScrap.activeSelf)
            {
                _fireScrap.SetActive(true);
            }
        }
        else
        {
            _fireBar.fillAmount = p_value;
            if (_fireScrap.activeSelf && !_fireScrap.GetComponent<TweenAlpha>().enabled)
            {
                _fireScrap.SetActive(false);
            }

            // While the hero skill is active, the shared tank bar is left to SkillStateCallback,
            // so the two inputs do not fight over it.
            if (HeroManager.Instance.mainHero.skillState)
            {
                return;
            }

            // The 0.5 threshold sets visibility: a value of 0.7 shows the bar at fill 0.7, while a
            // value of 0.3 starts the delayed hide and leaves the fill as it was.
            if (p_value > 0.5f)
            {
                ShowSkillBar_Tank(true);
                _skillBar_tank.fillAmount = p_value;
            }
            else
            {
                ShowSkillBar_Tank(false);
            }
        }
    }

    /// <summary>
    /// Showing from hidden activates the bar at alpha 0 and plays its UIPlayTween forward. Hiding
    /// plays the tween in reverse and deactivates the bar 0.5 s later.
    /// </summary>
    private void ShowSkillBar_Tank(bool p_show)
    {
        if (p_show)
        {
            if (!_skillBar_tank.gameObject.activeSelf)
            {
                _skillBar_tank.gameObject.SetActive(true);
                _skillBar_tank.alpha = 0f;
                UIPlayTween _pt = _skillBar_tank.GetComponent<UIPlayTween>();
                _pt.Play(true);
            }
        }
        else
        {
            // A hide already pending, either this 0.5 s one or the 1 s one from a Scrap, blocks a
            // new one, so a stream of low values does not keep restarting the delay.
            if (IsInvoking("HideSkillbar_tank")) return;

            if (_skillBar_tank.gameObject.activeSelf)
            {
                Invoke("HideSkillbar_tank", 0.5f);
                UIPlayTween _pt = _skillBar_tank.GetComponent<UIPlayTween>();
                _pt.Play(false);
            }
        }
    }

    private void HideSkillbar_tank()
    {
        _skillBar_tank.gameObject.SetActive(false);
    }

    // 技能使用 UI 传值监听.
    private void SkillStateCallback(FireState p_state, float p_value)
    {
        // Mirrors FireStateCallback for the skill button, with two differences. Non-Scrap values
        // also switch off the tank bar scale tween that a full bar started. The tank bar is left
        // alone while GameBTManager.firePress is set.
        if (p_state == FireState.Scrap)
        {
            if (_skillBar_tank.fillAmount >= 1f)
            {
                _skillBar_tank.GetComponent<TweenScale>().enabled = true;
            }
            Invoke("HideSkillbar_tank", 1f);
            _skillBar.fillAmount = 0f;
            _skillScrap.GetComponent<UISprite>().fillAmount = p_value;
            if (!_skillScrap.activeSelf)
            {
                _skillScrap.SetActive(true);
            }
        }
        else
        {
            _skillBar_tank.GetComponent<TweenScale>().enabled = false;
            _skillBar.fillAmount = p_value;
            if (_skillScrap.activeSelf && !_skillScrap.GetComponent<TweenAlpha>().enabled)
            {
                _skillScrap.SetActive(false);
            }

            if(GameBTManager.Instance.firePress)
            {
                return;
            }

            if (p_value > 0.5f)
            {
                ShowSkillBar_Tank(true);
                _skillBar_tank.fillAmount = p_value;
            }
            else
            {
                ShowSkillBar_Tank(false);
            }
        }
    }

    #endregion

    /// <summary>
    /// 设置攻击按钮的位置,和注册传值事件.
    /// </summary>
    public void SetBtPos()
    {
        // Activates the skill and BiSha buttons that match the control mode and subscribes both
        // progress callbacks to GameBTManager.
        if (UserData.Instance.IsJoystickControl())
        {
            _btSkill01.SetActive(false);
            _btSkill02.SetActive(true);

            _btBiSha01.SetActive(false);
            _btBiSha02.SetActive(true);
        }
        else
        {
            _btSkill01.SetActive(true);
            _btSkill02.SetActive(false);

            _btBiSha01.SetActive(true);
            _btBiSha02.SetActive(false);
        }

        GameBTManager.Instance.FireScrapRecord += FireStateCallback;

        GameBTManager.Instance.SkillScrapRecord += SkillStateCallback;
    }

    /// <summary>
    /// Resets the HUD for a new round from God's level data. It runs on every OnEnable of the live
    /// instance.
    /// </summary>
    private void InitShowInfo()
    {
        _taskFinishEffect.gameObject.SetActive(false);

        // 隐藏宝箱.
        _boxParent.gameObject.SetActive(false);

        _labTaskCount.text = string.Empty;

        _boxParent.parent.Find("Background").gameObject.SetActive(false);

        
        // Challenge (infinite) levels show the box row and its background; other kinds keep them
        // hidden from the lines above.
        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            _boxParent.gameObject.SetActive(true);
        
            _boxParent.parent.Find("Background").gameObject.SetActive(true);
            
            // Example with five box sprites and three boxLevels: sprites 0–2 take a colour from
            // bId and alpha 1 if passed, else 0.5, while sprites 3–4 are set to 0.5 and keep their
            // current sprite. A bId outside 1–5 leaves an empty sprite name, and ids 2 and 3 share
            // a sprite.
            for(int i = 0; i < _boxs.Count; i++)
            {
                // 还有没有生存的宝箱
                if (i < God.Instance.challengeLevelM.boxLevels.Count)
                {
                    string _spNameTemp = string.Empty;

                    int _idTemp = God.Instance.challengeLevelM.boxLevels[i].bId;
                    switch(_idTemp)
                    {
                        case 1:
                            _spNameTemp = "baoxiang_huang";
                            break;
                        case 2:
                            _spNameTemp = "baoxiang_lv";
                            break;
                        case 3:
                            _spNameTemp = "baoxiang_lv";
                            break;
                        case 4:
                            _spNameTemp = "baoxiang_lan";
                            break;
                        case 5:
                            _spNameTemp = "baoxiang_zi";
                            break;
                        default:
                            break;
                    }

                    _boxs[i].spriteName = _spNameTemp;

                    // 渐灰UI是为了隐藏宝箱
                    if (God.Instance.challengeLevelM.boxLevels[i].isPass)
                    {
                        _boxs[i].alpha = 1f;
                    }
                    else
                    {
                        _boxs[i].alpha = 0.5f;
                    }

                }
                else // 已经生存的宝箱渐灰掉
                {
                    _boxs[i].alpha = 0.5f;
                }
            }
        }
        
        // 帮助按钮初始状态.
        _skillPress = false;

        

        // The help button appears only while help info exists and has not been used; its icon
        // comes from goodsInfoList, indexed by the id that tankM returns for the help tank.
        if (HelpSystem.Instance.mHelpInfo == null || HelpSystem.Instance.mHelpInfo.helpEnd)
        {
            _btHelp.SetActive(false);
        }
        else
        {
            _labHelpTime.text = string.Empty;

            _btHelp.SetActive(true);

            _sprHelpIco.spriteName = God.Instance.goodsInfoM.goodsInfoList[God.Instance.tankM.GetEmailID_ofTank(HelpSystem.Instance.mHelpInfo.tank)].icoName;

            print(_sprHelpIco.spriteName);
        }

        // All prompts are hidden and the queue is emptied, so items queued in the previous round
        // never show in this one.
        for (int i = 0; i < _promptList.Count; i++)
        {
            _promptList[i].gameObject.SetActive(false);
        }

        if (promptData.Count > 0)
        {
            promptData.Clear();
        }

        // SetBtPos must run before SetBiShaCD so that the BiSha helper properties point at the
        // button that is now active.
        SetBtPos();

        // 设置必杀.
        SetBiShaCD();

        // Any TimeLimit left on the task label from a previous round is removed first, so an old
        // countdown cannot fire OnEnd.
        if(_labLevelTask.GetComponent<TimeLimit>())
        {
            Destroy(_labLevelTask.GetComponent<TimeLimit>());
        }

        if (God.Instance.levelDataM.IsLevelMode)
        {
            _labLevelTaskTitle.text = "过关目标";

            levelName.text = "关卡[FFCA0B]" + God.Instance.levelDataM.curLevelIndex;

            UIMananger.Instance.InstantiateUI(GameUI.GameTask);

            var _mapInfo = God.Instance.levelDataM.GetMapInfo();

            // A "targetnull" map turns the task label into a countdown of targetTime that ends in
            // OnEnd. Other maps show the intro with "0/total", where total comes from
            // objTotalCount keyed by targetType.
            if (_mapInfo.targetType == "targetnull")
            {
                TimeLimit.Get(_labLevelTask.gameObject, _mapInfo.targetTime, _mapInfo.taskIntro).mEnd = OnEnd;
            }
            else
            {
                _labLevelTask.text = string.Empty;
                _labLevelTask.text = _mapInfo.taskIntro + "（0/" + GameManager.Instance.objTotalCount[_mapInfo.targetType] + "）";
            }
        }
        else
        {
            levelName.text = string.Empty;

            _labLevelTask.text = "无";

            print("GameingDataSystem.GameingState.Gameing<<" + GameingDataSystem.GameingState.Gameing);
            // Outside level mode, the game state is set to Gameing here directly.
            GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
        }

        _npc.text = GameingDataSystem.Instance.mNpcSurplusCount.ToString();

        GameingDataSystem.Instance.isNpcRage = false;
        
        endlessTime.SetActive(false);

		// Both level mode and challenge levels get a rage countdown, and its label colour is reset
		// to white because OnRageStart turns it red. Level mode uses twice prefectTime (60 becomes
		// 120 s), while challenge uses a fixed 90 s.
		if ( God.Instance.levelDataM.IsLevelMode || God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
		{
            endlessTime.SetActive(true);
            _time.color = Color.white;

            if (God.Instance.levelDataM.IsLevelMode)
            {
                var _info = God.Instance.levelDataM.GetLevelInfo();
                TimeLimit.Get(_time.gameObject, _info.prefectTime * 2).mEnd = OnRageStart;
            }
            else
            {
                TimeLimit.Get(_time.gameObject, 90).mEnd = OnRageStart;
            }
		}

        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            infiniteUI.SetActive(true);

            _labLevelTaskTitle.text = "奖励任务";

            // The task text uses the challenge map's intro and total; boss levels then replace it
            // with their own text.
            if (God.Instance.challengeLevelM.IsTaskLLevel())
            {
                _labLevelTask.text = God.Instance.challengeLevelM.curMapInfo.taskIntro + "（0/" + GameManager.Instance.objTotalCount[God.Instance.challengeLevelM.curMapInfo.targetType] + "）";

                if (God.Instance.challengeLevelM.IsBossLevel())
                {
                    _labLevelTask.text = "血量剩余50%过关";
                }
            }
            else
            {
                _labLevelTask.text = "无";
            }

            levelName.text = God.Instance.challengeLevelM.levelIntro_color;
        }

        // 刷新显示.
        RefreshShowInfo();

        // The flare component that TE_NGUI_Flare_Imange.Get returns for the BiSha icon is
        // destroyed at once, and the icon is set to its back sprite to match the cooldown that
        // SetBiShaCD started above.
        _sprSkillIco.spriteName = SkillSystem.Instance.SkillIcoName_back();

        Destroy(TE_NGUI_Flare_Imange.Get(_sprBiShaIco.gameObject, SkillSystem.Instance.BiShaIcoName_back(), SkillSystem.Instance.BiShaIcoName_front()));

        _sprBiShaIco.spriteName = SkillSystem.Instance.BiShaIcoName_back();

        #region 监听事件

        // NPC count changes from GameManager are routed through RefreshNpcCount into the NpcCount
        // setter.
        GameManager.Instance.eventNpcCount += RefreshNpcCount;
        #endregion
    }

    /// <summary>
    /// Writes the current gold and score from GameingDataSystem; later changes come through
    /// UpdateGold and UpdateScore.
    /// </summary>
    private void RefreshShowInfo()
    {
        // 金币.
        _labGolds.text = GameingDataSystem.Instance.mGold.ToString();

        // 得分.
        _labScores.text = GameingDataSystem.Instance.mScore.ToString();
	}

     void OnEnable()
    {
        // A duplicate that is about to be destroyed is skipped, so the reset runs only on the live
        // instance.
        if (instance != this) return;
        InitShowInfo();

        if (God.Instance.levelDataM.IsMaterialLevel)
        {
            infiniteUI.GetComponent<UIInfiniteStartPrompt>().SetDisplay("第1波来袭！");
        }

        if (God.Instance.levelDataM.IsLevelMode && God.Instance.levelDataM.curLevelIndex == 0) //剧情第一关 不能暂停
        {
            _btPause.SetActive(false);
        }
        else
        {
            _btPause.SetActive(true);
        }

        // The teach prompt for the game scene is requested each time the HUD is enabled.
        SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_game_challenge, (int)0);
    }
    /// <summary>
    /// Fired when the rage countdown ends. It sets isNpcRage, turns the timer red and boosts every
    /// enemy that has an NpcAI. For example, maxHp 200 becomes 2000, Hp is set to a fixed 1000000,
    /// the hp bar is re-initialised with 2000, and atk 15 becomes 150.
    /// </summary>
    void OnRageStart()
    {
        GameingDataSystem.Instance.isNpcRage = true;

        _time.color = Color.red;

        for (int i = 0; i < GameManager.Instance.Enemys.Count; i++)
        {
            if (GameManager.Instance.Enemys[i].GetComponent<NpcAI>())
            {
                GameManager.Instance.Enemys[i].GetComponent<NpcAI>().maxHp *= 10;
                GameManager.Instance.Enemys[i].GetComponent<NpcAI>().Hp = 1000000f;
                GameManager.Instance.Enemys[i].GetComponent<NpcAI>().hpBar.Init(GameManager.Instance.Enemys[i].GetComponent<NpcAI>().maxHp);

                GameManager.Instance.Enemys[i].GetComponent<NpcAI>().atk *= 10;
            }
        }

        // 狂暴的时候出现 APP的警告界面........
        PublicUIManager.Instance.Warning.SetActive(true);
    }

    // 挑战 和 关卡 到时间或者任务中止时调用的方法.
    void OnEnd()
    {
        // Challenge levels record the rage flag in LevelData and show the warning. In level mode,
        // OnEnd is attached only for "targetnull" maps, and reaching it there ends the game as a
        // win.
        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            LevelData.TaskRecord_KuangBao = 1;

            // 狂暴的时候出现 APP的警告界面........
            PublicUIManager.Instance.Warning.SetActive(true);
        }
        else
        {
            var _mapInfo = God.Instance.levelDataM.GetMapInfo();

            if (_mapInfo.targetType == "targetnull")
            {
                // 时间或血量
                GameManager.Instance.GameOver(EnumData.OverKind.Win);
            }
        }

        // The skill icon goes back to its back sprite in both branches.
        _sprSkillIco.spriteName = SkillSystem.Instance.SkillIcoName_back();
    }


    void OnDisable()
    {
        // hongkuang is switched off whenever the HUD is disabled, so it never stays visible across
        // rounds.
        hongkuang.SetActive(false);
    }

    /// <summary>
    /// 回车支援按钮.
    /// </summary>
    /// <param name="p_bt"></param>
    private void BtHelpCallback(GameObject p_bt)
    {
        // Hides the button, transforms the main hero into the help tank and marks the help as
        // ended, so InitShowInfo keeps the button hidden afterwards; the nickname is added one
        // second later.
        _btHelp.SetActive(false);

        HeroManager.Instance.BianShen(HelpSystem.Instance.mHelpInfo.tank);

        HelpSystem.Instance.mHelpInfo.helpEnd = true;

        Invoke("invokeNickName", 1f);
    }

    private void invokeNickName()
    {
        HeroManager.Instance.mainHero.AddName(HelpSystem.Instance.mHelpInfo.nickName);
    }

    /// <summary>
    /// Forces the running skill to finish on the next Update by setting the timer to its full
    /// duration.
    /// </summary>
    public void EndSkillTime()
    {
        skillTimer = HeroManager.Instance.mainHero.skillInfo.skillTime;
    }

    void Update()
    {
        // Game time only builds up while this component is enabled and updating.
        GameingDataSystem.Instance.gameTime += Time.deltaTime;

        if (skilling)
        {
            skillTimer += Time.deltaTime;

            // When the timer reaches skillTime, the hero skill state is cleared and the timer
            // reset before SkillSystem is told the skill has ended.
            if (skillTimer >= HeroManager.Instance.mainHero.skillInfo.skillTime)
            {
                HeroManager.Instance.mainHero.skillState = false;
                skillTimer = 0.0f;
                skilling = false;
                SetSkillCD();

                SkillSystem.Instance.SkillEnd_Hero();
            }
        }

        // At most one queued prompt starts per frame, and only when every prompt object is
        // inactive. For example, with a queue of [dj006, dj001], BaoHuZhao shows and is removed,
        // and HpBack waits until it hides.
        if (promptData.Count > 0)
        {
            if (IsPrompting())
                return;

            switch ((PropKind)promptData[0])
            {
                case PropKind.dj001:
                    _promptHpBack.SetActive(true);
                    break;
                case PropKind.dj002:
                    _promptXunZhang.SetActive(true);
                    break;
                case PropKind.dj003:
                    _promptSkillMan.SetActive(true);
                    break;
                case PropKind.dj004:
                    _promptBiShaMan.SetActive(true);
                    break;
                case PropKind.dj005:
                    _promptLianJiMan.SetActive(true);
                    break;
                case PropKind.dj006:
                    _promptBaoHuZhao.SetActive(true);
                    break;
                case PropKind.dj007:
                    _promptTimeStop.SetActive(true);
                    break;
                case PropKind.dj008:
                    _promptTieQiao.SetActive(true);
                    break;
                default:
                    break;
            }

            // The head entry is removed even for an unmatched kind, so unknown values are dropped
            // rather than stalling the queue.
            promptData.RemoveAt(0);
        }
    }

    /// <summary>
    /// True while any of the eight prompt objects is active.
    /// </summary>
    private bool IsPrompting()
    {
        for (int i = 0; i < _promptList.Count; i++)
        {
            if (_promptList[i].activeSelf)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Adds to the tail of the queue; the same kind added twice is shown twice.
    /// </summary>
    public void UpdatePropPrompt(PropKind p_kind)
    {
        promptData.Add((int)p_kind);
    }

    /// <summary>
    /// Handler for GameingDataSystem.goldEvent; it shows the value it receives.
    /// </summary>
    void UpdateGold(int _val)
    {
        _labGolds.text = _val.ToString();
    }

    public void UpdateScore()
    {
        _labScores.text = GameingDataSystem.Instance.mScore.ToString();
    }

    /// <summary>
    /// The incoming value is not used; the setter rebuilds the text from GameManager's
    /// objStatistics and objTotalCount for the map's targetType. Level mode rewrites the task label
    /// as "intro (done/total)". Challenge mode keeps the intro in the task label and puts the count
    /// in the child label.
    /// </summary>
    public string NpcCount
    {
        set
        {
            if (God.Instance.levelDataM.IsLevelMode)
            {
                MapInfo _mapInfo = God.Instance.levelDataM.GetMapInfo();

                if (_mapInfo.targetType != "targetnull")
                {
                    _labTaskCount.text = string.Empty;
                    _labLevelTask.text = _mapInfo.taskIntro + "（" + GameManager.Instance.objStatistics[_mapInfo.targetType] + "/" + GameManager.Instance.objTotalCount[_mapInfo.targetType] + "）";
                }
            }
            else if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
            {
                ChallengeMapInfo _cMapInfo = God.Instance.challengeLevelM.curMapInfo;

                if (_cMapInfo.targetType != "targetnull")
                {
                    _labLevelTask.text = _cMapInfo.taskIntro;

                    _labTaskCount.text = string.Empty;

                    // The count label is placed at x equal to the task label's width, so it
                    // follows the intro text.
                    _labTaskCount.transform.localPosition = new Vector3(_labLevelTask.width, 0f, 0f);

                    _labTaskCount.text = "（" + GameManager.Instance.objStatistics[_cMapInfo.targetType] + "/" + GameManager.Instance.objTotalCount[_cMapInfo.targetType] + "）";

                    // Scaling to 1.3 and tweening back to one over 0.3 s pops the count on every
                    // update. For example, 3 of 5 shows "（3/5）".
                    _labTaskCount.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

                    TweenScale.Begin(_labTaskCount.gameObject, 0.3f, Vector3.one);

                    // When done equals total, the count text is replaced and the finish particle
                    // effect plays.
                    if (GameManager.Instance.objStatistics[_cMapInfo.targetType] == GameManager.Instance.objTotalCount[_cMapInfo.targetType])
                    {
                        _labTaskCount.text = "（已达成）";
                        _taskFinishEffect.gameObject.SetActive(true);
                        _taskFinishEffect.Play(true);
                    }
                }
            }
        }
    }

    public void TaskAnimation()
    {
        // Spawns the effect prefab at the task label's world position with no rotation.
        GameObject _sprStar = Instantiate(Resources.Load("bombEffect/Effect_QiuBaoZha"), _labLevelTask.transform.position, Quaternion.identity) as GameObject;
    }

    // 用于更新NPC个数.
    void RefreshNpcCount(int p_val)
    {
        // Event handler that routes the count into the NpcCount setter.
        NpcCount = p_val.ToString();
    }
    public void RefreshNpc(int p_val)
    {        
        // Writes the count straight to the NPC label that InitShowInfo filled.
        _npc.text = p_val.ToString();        
    }

    void OnGamePauseCallback(GameObject _button)
    {
        // The SDK pause call is made before any check, so it happens even when the game does not
        // pause.
        ClickSDK.Instance.Pause();

		// With a Home present, no pause happens once its Hp has reached 0.
		if(Home.Instance)
			if(Home.Instance.Hp <= 0) 			return;

        // Pausing needs the Gameing state or a visible teach GUI; otherwise the press is ignored.
        if(GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing && !PublicUIManager.Instance.teachGUI.activeSelf)return;

        PublicUIManager.Instance.PauseGUI.SetActive(true);
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
    }

    // 必杀按钮监听.
    void BT_BiShaCallback(GameObject p_bt)
    {
        // A mask fill of 0 marks the end of cooldown, set by BiShaCDEndCallback. Using the BiSha
        // switches the mask to vertical fill and runs a SkillCDEffect for biShaTime that ends in
        // BiShaTimeEnd.
        if (_sprBiShaMask.fillAmount == 0f)
        {
            HeroManager.Instance.mainHero.OpenBiSha();
            _sprBiShaMask.fillDirection = UIBasicSprite.FillDirection.Vertical;
            SkillCDEffect.Get(_sprBiShaMask.gameObject, _labBiShaTime, HeroManager.Instance.mainHero.bishaInfo.biShaTime).mEnd = BiShaTimeEnd;

            // The flare component on the icon is destroyed and the front sprite is set while the
            // BiSha is active.
            Destroy(TE_NGUI_Flare_Imange.Get(_sprBiShaIco.gameObject, SkillSystem.Instance.BiShaIcoName_back(), SkillSystem.Instance.BiShaIcoName_front()));
            _sprBiShaIco.spriteName = SkillSystem.Instance.BiShaIcoName_front();
        }
    }

    public void BiShaCDEndCallback()
    {
        // Setting the fill to 0 is what lets BT_BiShaCallback fire again.
        _sprBiShaMask.fillAmount = 0f;

        // 音频表现.
        AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/level_up"), transform, false).Play();

        // 图片Effect 表现.
        GameObject _effect = Instantiate(Resources.Load("Skill_show"), Vector3.zero, Quaternion.identity) as GameObject;
        // The effect is parented to whichever BiSha button is active for the current control mode
        // and reset to its origin at unit scale.
        _effect.transform.parent = _btBiSha.transform;
        _effect.transform.localPosition = Vector3.zero;
        _effect.transform.localScale = Vector3.one;

        TE_NGUI_Flare_Imange.Get(_sprBiShaIco.gameObject, SkillSystem.Instance.BiShaIcoName_back(), SkillSystem.Instance.BiShaIcoName_front());
    }

    void BiShaTimeEnd()
    {
        // The cooldown starts 0.1 s after the active time ends.
        Invoke("SetBiShaCD", 0.1f);
    }

    void SetBiShaCD()
    {
        // Radial fill and the biShaCd duration mark cooldown, ending in BiShaCDEndCallback. The
        // BiSha therefore cycles from cooldown to ready, then to active time, then back to
        // cooldown.
        _sprBiShaMask.fillDirection = UIBasicSprite.FillDirection.Radial360;

        SkillCDEffect.Get(_sprBiShaMask.gameObject, _labBiShaTime, HeroManager.Instance.mainHero.bishaInfo.biShaCd).mEnd = BiShaCDEndCallback;

        _sprBiShaIco.spriteName = SkillSystem.Instance.BiShaIcoName_back();
    }

    // 技能按钮监听.
    void BT_SkillCallback(GameObject p_bt, bool _isPressed)
    {
        // Presses are ignored while the current BiSha is SanShe or MaBiSanShe.
        if (HeroManager.Instance.mainHero.curBiSha == bishaKind.SanShe ||
            HeroManager.Instance.mainHero.curBiSha == bishaKind.MaBiSanShe)
        {
            return;
        }

        // The raw press state is stored before the Scrap check, so it stays current even when the
        // press has no other effect.
        _skillPress = _isPressed;

        // During Scrap, the skill state, the hero skill flag and openFire are left unchanged.
        if (GameBTManager.Instance.SkillStateRecord == FireState.Scrap)
        {
            return;
        }

        // Press maps to Launch and release maps to Idle. The hero's skill state and openFire follow
        // the press.
        GameBTManager.Instance.SkillStateRecord = _isPressed ? FireState.Launch : FireState.Idle;

        if (_isPressed)
        {
            // Pressing sets the hero skill flag and turns openFire on; releasing clears both.
            HeroManager.Instance.mainHero.skillState = true;

            if (!GameBTManager.Instance.openFire)
            {
                GameBTManager.Instance.openFire = true;
            }
        }
        else
        {
            HeroManager.Instance.mainHero.skillState = false;

            if (GameBTManager.Instance.openFire)
            {
                GameBTManager.Instance.openFire = false;
            }
        }      
    }

    public void CDEndCallback()
    {
    }

    void SkillTimeEnd()
    {
    }

    void SetSkillCD()
    {
    }
}
