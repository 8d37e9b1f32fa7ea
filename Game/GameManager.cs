/*
 * Runs one play session in a level scene. Awake mutes sound and music and clears the counters, and
 * the Start coroutine then sets up the time limit, camera and hero. After one second it restores
 * audio, spawns the bomber and calls StartGame for the opening dialog and music. During play,
 * SetObjTotalCount and SetObjStatistics count registered and destroyed objects by type string, and
 * JudgeOver_NPC reacts to the remaining NPC count; both decide a win from the level kind. GameOver
 * moves the shared gameplay state to Overing and chooses a result screen, NextSceneOfInfinite
 * loads the next infinite map, and GameExit returns to the Main scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using static EnumData;
/// <summary>
/// 游戏数据管理
/// </summary>
public class GameManager : MonoBehaviourBase {
    /// <summary>
    /// Signature of eventNpcCount, which receives the destroyed count of the current target type.
    /// </summary>
    public delegate void NPCCount(int p_count);
    /// <summary>
    /// 镜头距离坦克的距离
    /// </summary>
    public float cameraDistance = 10f;
    /// <summary>
    /// 镜头距离坦克的高度
    /// </summary>
    public float cameraHeight = 15f;
    /// <summary>
    /// 镜头转向阻尼
    /// </summary>
    public float cameraRotDamping;
    /// <summary>
    /// 当前天气
    /// </summary>
    public WeatherType mWeather;
    /// <summary>
    /// Assigned in Awake, so Instance returns whichever GameManager awoke most recently.
    /// </summary>
    private static GameManager instance;
    private List<Transform> _enemys = new List<Transform>();
    /// <summary>
    /// Keys are type strings passed to SetObjStatistics; the value is how many of that type were
    /// destroyed.
    /// </summary>
    public Dictionary<string, int> objStatistics = new Dictionary<string, int>();  //已消灭物体的统计
    /// <summary>
    /// Same keys as objStatistics; the value is how many of that type were registered through
    /// SetObjTotalCount.
    /// </summary>
    public Dictionary<string, int> objTotalCount = new Dictionary<string, int>();  //物体总数的统计
    public GameObject cameCamera;        // 镜头
    public GameObject naMiPrefab;        //娜米
    public GameObject mainNpc;           //地图上出现的训练师
    public GameObject[] suiPians;        //碎片预设
    //*****************MATERIAL*****************
    public Material[] ToonMaterials;                //奖励坦克材质...
    public Material[] TransfrMaterials;
    public Material[] UnitMaterials;
    public Material _soliderMaterial;           //所有士兵的材质
    public Texture _soliderHuang;
    public GameObject prefabOfHum;              //其他玩家坦克
    //*****************EFFECT*****************
    public GameObject effect_FallingLeaves;     //丛林的落叶
    public GameObject effect_Rain;              //下雨
    public GameObject effect_snow;              //下雪
    public GameObject effect_sandstorm;         //沙尘暴
    public GameObject effectDeath;              //坦克死亡
    public GameObject effectDeathBig;           //巨型坦克死亡
    public GameObject bomber;                   //投弹机预设
    public bool SuperTank = false;

    //LevelMode...
    private int _scoreAdd;
    /// <summary>
    /// Fired with the current destroyed count whenever a target-type object is destroyed, in level
    /// mode or in an infinite task level that is not a boss level.
    /// </summary>
    public NPCCount eventNpcCount;

    //bg sound Move...
    private bool tempSound = false;
    private bool tempMusic = false;
    public AudioClip clipOfWP;
    public AudioClip clipOfAddHP;

    public static GameManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Muting happens here, before any setup in Start, so nothing plays until Start restores the
    /// settings after its first one-second wait.
    /// </summary>
    void Awake() {
        tempSound = Global.Instance.Sound;
        tempMusic = Global.Instance.Music;
        Global.Instance.Sound = false;
        Global.Instance.Music = false;
        instance = this;
        // Starts from empty counters, so the comparisons in SetObjStatistics only see objects
        // registered in this scene.
        Enemys.Clear();
        objStatistics.Clear();
        objTotalCount.Clear();
    }

    IEnumerator Start()
    {
        Debuger.Log("JoinLevel==" + Application.loadedLevelName);
        // Gameplay state is set to Pauseing while the camera, hero and intro are being prepared.
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);

        //计时功能打开...
        if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel)
        {
            MapInfo t_info = God.Instance.levelDataM.GetMapInfo();
            GameingDataSystem.Instance.SetTimeLimit(t_info.targetTime);
        }

        //初始化镜头和坦克   
        UnityEngine.Object camer = Instantiate(Instance.cameCamera, HeroManager.Instance.initPoint.position, Quaternion.identity);
        HeroManager.Instance.InitData();

        // The loading screen closes and audio returns only after this one-second wait.
        yield return new WaitForSeconds(1f);

        Loading.Instance.Close();
        Global.Instance.Sound = tempSound;
        Global.Instance.Music = tempMusic;

        // The bomber is spawned at x = 1000, away from the origin.
        Instantiate(bomber, new Vector3(1000f, 0, 0), Quaternion.identity);
        yield return new WaitForSeconds(1f);

        StartGame();
    }

    public void StartGame()
    {
        tools.GameLog(this, "StartGame curLevelIndex : " + God.Instance.levelDataM.curLevelIndex);
        print("ServerData.Instance.database.unLockLevel<<" + ServerData.Instance.database.unLockLevel);
        print("God.Instance.levelDataM.curLevelIndex<<" + God.Instance.levelDataM.curLevelIndex);
        // Level 0 in ordinary mode gets teaching dialog 0. Otherwise the start dialog shows only
        // in level mode when unLockLevel equals curLevelIndex + 1; for example, index 4 with
        // unLockLevel 5 shows it. In every other case the game GUI is shown at once.
        if (God.Instance.levelDataM.curLevelIndex == 0 && God.Instance.levelDataM.curKind == LevelKind.puTongLevel)
        {
            //ACTION: 游戏开始...
            UISay.Instance.SetKind_teach(0);
        }
        else if (ServerData.Instance.database.unLockLevel == God.Instance.levelDataM.curLevelIndex + 1 && God.Instance.levelDataM.IsLevelMode == true)
        {
            UISay.Instance.SetKind(UISay.KindOfSay.Start);
        }
        else
        {
            PublicUIManager.Instance.GameGUI.SetActive(true);
        }
        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
            UITeachSayingame.Instance.ShowTeach(NewPlayerTeachStep.ininfinitylv);

        AudioManager.Instance.StopBG();
        // Invoked by method name after the length of the start jingle, so background music begins
        // when the jingle ends; renaming GameMusic would break this without a compile error.
        Invoke("GameMusic",AudioManager.Instance.clipGameStart.length);
        AudioManager.Instance.Play(AudioManager.Instance.clipGameStart, transform).Play();
        
    }

    /// <summary>
    /// In ordinary levels, an index below 15 gets clipGame01 and any other index gets clipGame02.
    /// In other level kinds, the Gold mode gets clipGame01 and every other mode gets clipGame02.
    /// </summary>
    void GameMusic() {
        if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel)
        {
            if (God.Instance.levelDataM.curLevelIndex < 15)
            {
                AudioManager.Instance.PlayBG(AudioManager.Instance.clipGame01);
            }
            else if (God.Instance.levelDataM.curLevelIndex >= 15 && God.Instance.levelDataM.curLevelIndex < 30)
            {
                AudioManager.Instance.PlayBG(AudioManager.Instance.clipGame02);
            }
            else
            {
                AudioManager.Instance.PlayBG(AudioManager.Instance.clipGame02);
            }
        }
        else
        {
            if (ActiveSystem.Instance.mJinJiMode == ActiveSystem.JingJiMode.Gold)
            {
                AudioManager.Instance.PlayBG(AudioManager.Instance.clipGame01);
            }
            else if (ActiveSystem.Instance.mJinJiMode == ActiveSystem.JingJiMode.Gold)
            {
                AudioManager.Instance.PlayBG(AudioManager.Instance.clipGame02);
            }
            else
            {
                AudioManager.Instance.PlayBG(AudioManager.Instance.clipGame02);
            }
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    bool _canOver = true;
    public void GameOver(OverKind _overKind)
    {
        if (_canOver == false)
            return;
        _canOver = false;

        if (GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Overing)
            return;

        // Unity's bool check on the hero object skips this when the hero is missing or destroyed.
        if (HeroManager.Instance.mainHero)
            HeroManager.Instance.mainHero.BaoHuZhaoStart();

        ///结算.如果是变身，开战前变身，强制补齐损失...
        if (GameingDataSystem.Instance.bianShenTank != TankKind.Null)
        {
            God.Instance.tankM.curSelectTank = GameingDataSystem.Instance.bianShenTank;
            GameingDataSystem.Instance.bianShenTank = TankKind.Null;
        }
        StartCoroutine(GameOvering(_overKind));
    }

    /// <summary>
    /// Gold and material levels wait 2 s and open their own statistics UI. An ordinary win shows
    /// the end dialog after 2 s, but only when unLockLevel equals curLevelIndex (not curLevelIndex
    /// + 1 as in StartGame) and the index is not 0. All other cases go through GameOverCutGUI.
    /// </summary>
    IEnumerator GameOvering(OverKind p_overKind)
    {
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Overing);
        PublicUIManager.Instance.GameGUI.SetActive(false);
        if (God.Instance.levelDataM.curKind == LevelKind.goldLevel)
        {
            yield return new WaitForSeconds(2f);
            UIMananger.Instance.InstantiateUI(GameUI.GoldLevelStatistics);
            UMengData.Instance.FinishLevel("Gold" + LevelData.goldLevelIndex);
        }
        else if (God.Instance.levelDataM.IsMaterialLevel)
        {
            yield return new WaitForSeconds(2f);
            UIMananger.Instance.InstantiateUI(GameUI.MaterialLevelStatistics);
            UMengData.Instance.FinishLevel("Material" + (int)God.Instance.levelDataM.curKind);
        }
        else if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel && p_overKind == OverKind.Win &&
            ServerData.Instance.database.unLockLevel == God.Instance.levelDataM.curLevelIndex && God.Instance.levelDataM.curLevelIndex != 0)
        {
            // Called by method name, so EndSay must keep this name.
            Invoke("EndSay", 2f);
        }
        else
        {
            StartCoroutine("GameOverCutGUI", p_overKind);
        }

        // In level mode the result is also reported after the screen branch; the key joins the
        // curKind enum name with the level id.
        if (God.Instance.levelDataM.IsLevelMode)
        {
            LevelInfo t_info = God.Instance.levelDataM.GetLevelInfo();
            if (p_overKind == OverKind.Win)
                UMengData.Instance.FinishLevel(God.Instance.levelDataM.curKind + t_info.levelId.ToString());
            else
                UMengData.Instance.FailLevel(God.Instance.levelDataM.curKind + t_info.levelId.ToString());
        }
    }

    void EndSay()
    {
        UISay.Instance.SetKind(UISay.KindOfSay.End);
    }

    public void GameOverCutGUI(OverKind _overKind)
    {
        // Started by name, so it can also be stopped by name with StopCoroutine.
        StartCoroutine("OverDelay", _overKind);
    }
    /// <summary>
    /// A win shows infiniteOverUI for 4 s before anything else, while a fail skips that wait. Level
    /// and material modes then show OverGUI, initialised with the result; infinite levels instead
    /// open the InfiniteSettle UI.
    /// </summary>
    IEnumerator OverDelay(OverKind _overKind)
    {
        print("_overKind<<" + _overKind + "<<" + God.Instance.levelDataM.curKind + "<<" + God.Instance.levelDataM.IsLevelMode);
        if (_overKind == OverKind.Win)
        {
            UIGame.Instance.infiniteOverUI.SetActive(true);
            yield return new WaitForSeconds(4f);
        }

        if (God.Instance.levelDataM.IsLevelMode || God.Instance.levelDataM.IsMaterialLevel)
        {
            UIGame.Instance.infiniteOverUI.SetActive(false);
            PublicUIManager.Instance.OverGUI.SetActive(true);
            PublicUIManager.Instance.uiOver.InitData(_overKind);
            PublicUIManager.Instance.GameGUI.SetActive(false);
        }
        else if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            UIMananger.Instance.InstantiateUI(GameUI.InfiniteSettle);
        }
    }

    /// <summary>
    /// The setter swaps the whole list; Awake clears whichever list is current at that time.
    /// </summary>
    public List<Transform> Enemys
    {
        set { _enemys = value; }
        get { return _enemys; }
    }
    /// <summary>
    /// 判断NPC
    /// </summary>
    public void JudgeOver_NPC()
    {
        // UIGame may not exist in every scene, so the refresh is skipped when it is absent.
        if (UIGame.Instance)
            UIGame.Instance.RefreshNpc(GameingDataSystem.Instance.mNpcSurplusCount);


        // Nothing ends until the remaining NPC count reaches zero or drops below it.
        if (GameingDataSystem.Instance.mNpcSurplusCount <= 0)
        {
            switch (God.Instance.levelDataM.curKind)
            {
                case LevelKind.puTongLevel:
                    break;
                case LevelKind.infiniteLevel:
                    //完成无尽关卡=================
                    if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel && God.Instance.challengeLevelM.IsTaskLLevel() &&
                        God.Instance.challengeLevelM.IsBossLevel() && HeroManager.Instance.mainHero.Hp > HeroManager.Instance.mainHero.maxHp * 0.5f)
                    {
                        God.Instance.challengeLevelM.levelInfos[(int)God.Instance.challengeLevelM.curLevelIndex.x].levelInfos[(int)God.Instance.challengeLevelM.curLevelIndex.y].isFinishTask = true;
                    }
                    //过关->继续下一关的判断...
                    NextSceneOfInfinite();
                    GameingDataSystem.Instance.goldAutoDis = 50;
                    HeroManager.Instance.ResetLianJISkill();
                    break;
                  
				case LevelKind.material_puTong:
					break;
                case LevelKind.goldLevel:
                    GameOver(OverKind.Win);
                    HeroManager.Instance.ResetLianJISkill();
                    break;
            }
            // Material levels are matched by IsMaterialLevel after the switch, so any kind it
            // accepts wins here once NPCs run out.
            if (God.Instance.levelDataM.IsMaterialLevel)
            {
                GameOver(OverKind.Win);
                HeroManager.Instance.ResetLianJISkill();
            }
        }
    }

    /// <summary>
    /// Adds one to the destroyed count for p_type, creating the entry at 1. When p_type is the
    /// map's target, objTotalCount must already contain it, or the indexer throws.
    /// </summary>
    public void SetObjStatistics(string p_type, Vector3 p_pos)
    {
        if (objStatistics.ContainsKey(p_type))
        {
            int t_count = objStatistics[p_type] + 1;
            objStatistics[p_type] = t_count;
        }
        else
        {
            objStatistics.Add(p_type, 1);
        }

        if (God.Instance.levelDataM.IsLevelMode == true)
        {
            MapInfo t_info = God.Instance.levelDataM.GetMapInfo();
            if (t_info.targetType == p_type)
            {
                if (this.eventNpcCount != null)
                    this.eventNpcCount(objStatistics[p_type]);
                if (UIGame.Instance)
                    UIGame.Instance.NpcCount = string.Empty;

                // With a total of 3, the third destroyed target gives 3 >= 3 and ends the level as
                // a win. Level 0 first shows teaching dialog 12.
                if (objStatistics[p_type] >= objTotalCount[p_type])
                {
                    if (God.Instance.levelDataM.IsLevelMode == true &&
                        God.Instance.levelDataM.curLevelIndex == 0)
                    {
                        UISay.Instance.SetKind_teach(12);
                    }
                    GameOver(OverKind.Win);
                }
            }
        }
        else if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            // In infinite mode only non-boss task levels count toward the target. Each kill spawns
            // an effect at the kill position, loaded from Resources by path. Reaching the total
            // marks the task finished but does not end the game.
            ChallengeMapInfo t_info = God.Instance.challengeLevelM.curMapInfo;
            Debug.Log("t_info.targetType<<" + t_info.targetType + "<<" + p_type);
            if (t_info.targetType == p_type && God.Instance.challengeLevelM.IsTaskLLevel() && !God.Instance.challengeLevelM.IsBossLevel())
            {
                Instantiate(Resources.Load("bombEffect/Effect_Qiu"), p_pos, Quaternion.identity);

                if (this.eventNpcCount != null)
                    this.eventNpcCount(objStatistics[p_type]);
                if (objStatistics[p_type] >= objTotalCount[p_type])
                {
                    God.Instance.challengeLevelM.levelInfos[(int)God.Instance.challengeLevelM.curLevelIndex.x].levelInfos[(int)God.Instance.challengeLevelM.curLevelIndex.y].isFinishTask = true;
                }
            }
        }
    }

    /// <summary>
    /// Adds one per call, so each spawned object must be registered exactly once for the win
    /// comparison to match.
    /// </summary>
    public void SetObjTotalCount(string p_type)
    {
        if (objTotalCount.ContainsKey(p_type))
        {
            int t_count = objTotalCount[p_type] + 1;
            objTotalCount[p_type] = t_count;
        }
        else
        {
            objTotalCount.Add(p_type, 1);
        }
    }
    /// <summary>
    /// 加分放到一个中心管理...
    /// </summary>
    public int ScoresAdd
    {
        // The setter computes a bonus rather than storing value. With helper info, _scoreAdd is
        // replaced by the friend or stranger formula and then the role bonus is added. Without
        // helper info, the role bonus is added to the previous _scoreAdd, so it accumulates across
        // sets.
        set
        {
            if (HelpSystem.Instance.mHelpInfo != null)
            {
                Tank t_tank = God.Instance.tankM.GetTankInfo(HelpSystem.Instance.mHelpInfo.tank);
                int t_customerLv = HelpSystem.Instance.mHelpInfo.tankLv;
                int t_customerFight = HelpSystem.Instance.mHelpInfo.fight;
                //朋友助战双倍积分
                if (HelpSystem.Instance.mHelpInfo.isFriend)
                {
                    _scoreAdd = (int)HelpSystem.Instance.ScoreAdd_Friend(t_customerFight, value);
                }
                //客户助战积分
                else
                {
                    _scoreAdd = (int)HelpSystem.Instance.ScoreAdd_Stranger(t_customerFight, value);
                }
            }
            // Treats the role bonus as a percentage and truncates it to an int; for example, value
            // 50 with a total of 15 gives 7.5, which becomes 7.
            _scoreAdd += (int)((value * SystemRole.Instance.GetTotalScoreAdd()) / 100f);
        }
        get
        {
            return _scoreAdd;
        }
    }

    /// <summary>
    /// 无尽关卡-进入下一地图...
    /// </summary>
    bool _canNextSceneOfInfinite = true;
    /// <summary>
    /// Runs only once per GameManager until GameExit re-arms it. When the x index of curLevelIndex
    /// reads "19", the run ends as a fail instead of loading another map.
    /// </summary>
    public void NextSceneOfInfinite()
    {
        if (_canNextSceneOfInfinite == false)
            return;
        _canNextSceneOfInfinite = false;

        GameingDataSystem.Instance.ResetData_PassInfiniteLevel();

        UIGame.Instance.lianJI.gameObject.SetActive(false);
        GameingDataSystem.Instance.SetTimeLimit(0);
        if (God.Instance.challengeLevelM.curLevelIndex.x.ToString() == "19")
            Instance.GameOver(OverKind.Fail);

        else
            StartCoroutine("LoadInfinite");
    }
    /// <summary>
    /// Waits 2 s, plays clipOfWP, shows infiniteOverUI for 2 s, then hides it and the whole game
    /// UI. The index is refreshed before GetLevelName is read, so the scene name is taken after the
    /// advance.
    /// </summary>
    IEnumerator LoadInfinite()
    {
        yield return new WaitForSeconds(2f);
        AudioManager.Instance.Play(clipOfWP, transform).Play();

        UIGame.Instance.infiniteOverUI.SetActive(true);
        yield return new WaitForSeconds(2f);
        UIGame.Instance.infiniteOverUI.SetActive(false);
        UIGame.Instance.gameObject.SetActive(false);

        God.Instance.challengeLevelM.RefreshCurLevelIndex();
        Loading.Instance.Open(God.Instance.challengeLevelM.GetLevelName());
    }
    /// <summary>
    /// 回到Main...
    /// </summary>
    public void GameExit()
    {
        // Re-arms NextSceneOfInfinite, then opens the Main scene and switches background music to
        // the menu clip.
        _canNextSceneOfInfinite = true;
        Loading.Instance.Open("Main");
        AudioManager.Instance.PlayBG(AudioManager.Instance.clipBgMenu);
    }

}
