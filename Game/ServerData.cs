/*
 * Keeps one persistent object that holds the player's account state in a Database instance and
 * fills it from server JSON replies. Most setters read a field under the reply's "data" object,
 * write it into database, and refresh the matching UIAccount display when that panel exists. A
 * coroutine started in Start adds one lighting point every 300 seconds while the count is below
 * 100, and it writes the countdown to the account panel. Reward methods pass item ids and counts
 * through UpdateBoundsCount, which adds each amount to its counter. If any id is a warehouse item,
 * they reload the warehouse from the server before calling the finish callback; otherwise the
 * callback runs at once. Because database is created in Start, setters called earlier would find
 * it null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using ICSharpCode.SharpZipLib.Zip;
using LitJson;

/// <summary>
/// Lives on a GameObject that survives scene loads; other code reaches it through Instance, and
/// most methods also go through Instance or instance rather than this, which is the same object
/// once Awake has run.
/// </summary>
public class ServerData : UnityEngine.MonoBehaviour 
{
    /// <summary>
    /// Set by the first ServerData to run Awake; later copies destroy their own GameObject, so this
    /// keeps pointing at the first one.
    /// </summary>
    private static ServerData instance;

    /// <summary>
    /// Shared store for counts, timers and warehouse lists; every setter here writes into it, and
    /// it stays null until Start runs.
    /// </summary>
    public  Database database;


    private static Dictionary<string, int> ip;
    public ServerData()
    {
    }

    public delegate void EventHandler();
    public event EventHandler SaveDataFinsh;

    public enum DataType
    {
        activeGetTimes,
        bomber,
        tongQiangTieBi,
        superCannon,
        gold,
        dimond,
        lighting,
        xunZhang,
        firstIapCount,
    }

    /// <summary>
    /// Returns null until some ServerData has run Awake, so callers that run very early must expect
    /// null.
    /// </summary>
    public static ServerData Instance
    {
        get { return instance; }
    }


    private void Awake()
    {
        // Logging is off by default and turned on only when running inside the Windows or macOS
        // editor, so device builds stay quiet.
        Debuger.EnableLog = false;
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)
        {
            Debuger.EnableLog = true;
        }

        // When a scene loads a second ServerData, that copy removes its whole GameObject and
        // returns before DontDestroyOnLoad, so only the first object is kept across scenes.
        if ((instance != null) && (instance != this))
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        // Needed so the singleton and its lighting coroutine keep running when scenes change.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);

    }



    private void Start()
    {
        // Created here rather than in Awake, so a duplicate destroyed in Awake never allocates its
        // own Database.
        database = new Database();
        // Starts the lighting countdown; StopAllNet stops it too, and nothing in this class starts
        // it again.
        StartCoroutine(FTimeUpdate());
    }
    /// <summary>
    /// Runs forever. Below the cap it computes the seconds left as the last grant time plus 300
    /// minus the current realtime. For example, with a last grant at 100 and realtime 250, it shows
    /// 100 + 300 - 250 = 150 seconds as "02:30". At zero or below it grants one point and restarts
    /// the 300-second window from now.
    /// </summary>
    IEnumerator FTimeUpdate()
    {
        while (true)
        {
            // At 100 points or more the countdown is neither shown nor advanced, and each pass
            // only waits one frame at the yield below.
            if (Instance.database.lightingCount < 100)
            {
                // The (int) cast truncates toward zero, so 0.7 seconds left already reads as 0 and
                // triggers the grant; an overdue value gives a negative span.
                TimeSpan t_span = new TimeSpan(0, 0, (int)(Instance.database.gameStartTime_GetLighting + 300 - UnityEngine.Time.realtimeSinceStartup));
                if (UIAccount.Instance)
                {
                    UIAccount.Instance.time.text = t_span.Minutes.ToString("00") + ":" + t_span.Seconds.ToString("00");
                }
                // Checks TotalSeconds so an overdue, negative span also counts as finished.
                if (t_span.TotalSeconds <= 0)
                {
                    // Goes through SetLighting so the panel refreshes along with the stored count.
                    Instance.SetLighting(Instance.database.lightingCount + 1);
                    // Resets from the current time, so any time past the deadline is not carried
                    // into the next window, and only one point is granted per pass.
                    database.gameStartTime_GetLighting = UnityEngine.Time.realtimeSinceStartup;
                }
                // Below the cap, each pass waits one second here and then one more frame at the
                // yield that follows.
                yield return new UnityEngine.WaitForSeconds(1);
            }
            yield return null;
        }


    }

    public void SaveData()
    {
    }


    /// <summary>
    /// 关卡通过
    /// </summary>
    public void SetLevelPassData()
    {
        // Normal levels are skipped when curLevelIndex is -1. Otherwise both arrays use
        // curLevelIndex + 1, so index 0 updates slot 1.
        if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel && God.Instance.levelDataM.curLevelIndex != -1)
        {
            // The pass count rises on every clear, while the first-pass flag below only moves from
            // 0 to 1 once.
            Instance.database.passNumber[God.Instance.levelDataM.curLevelIndex + 1]++;
            if (Instance.database.passOfFirst[God.Instance.levelDataM.curLevelIndex + 1] == 0)
            {
                Instance.database.passOfFirst[God.Instance.levelDataM.curLevelIndex + 1] = 1;                
            }
        }
        // For elite levels the count uses curLevelIndex - 1 and the first-pass flag uses
        // curLevelIndex; for example, index 3 increments elitePassNumber[2] and flags
        // elitePassOfFirst[3].
        if (God.Instance.levelDataM.curKind == LevelKind.jingYingLevel)
        {
            Instance.database.elitePassNumber[God.Instance.levelDataM.curLevelIndex - 1]++;
            if (Instance.database.elitePassOfFirst[God.Instance.levelDataM.curLevelIndex] == 0)
            {
                Instance.database.elitePassOfFirst[God.Instance.levelDataM.curLevelIndex] = 1;
            }
        }
        // Hell levels use the same offsets as elite levels, on the hell arrays.
        if (God.Instance.levelDataM.curKind == LevelKind.diYuLevel)
        {
            Instance.database.hellPassNumber[God.Instance.levelDataM.curLevelIndex - 1]++;
            if (Instance.database.hellPassOfFirst[God.Instance.levelDataM.curLevelIndex] == 0)
            {
                Instance.database.hellPassOfFirst[God.Instance.levelDataM.curLevelIndex] = 1;
            }
        }

    }

    /// <summary>
    /// 检查仓库是不是已经满了
    /// </summary>
    public bool IsLackOfWarehouse()
    {
        // True when either the equipment store or the material store has reached its limit; both
        // compare against the same PackageTopCount.
        if (IsLackOfWarehouse_Equip() || IsLackOfWarehouse_CaiLiao())
            return true;
        else
            return false;
    }
    /// <summary>
    /// 检查装备塔有没有满
    /// </summary>
    public bool IsLackOfWarehouse_Equip()
    {
        // The four equipment kinds share one limit. For example, with a limit of 50, lists of 20,
        // 10, 10 and 10 sum to 50 and count as full.
        int count = Instance.database.warehouse.GetList(EnumData.EquipKind.Cannon).Count
            + Instance.database.warehouse.GetList(EnumData.EquipKind.HuJia).Count
            + Instance.database.warehouse.GetList(EnumData.EquipKind.LvDai).Count
            + Instance.database.warehouse.GetList(EnumData.EquipKind.PaoTong).Count;
        if (count >= UserData.Instance.PackageTopCount)
        {
            return true;
        }
        else
            return false;
    }
    /// <summary>
    /// 检查材料仓是否已经满了
    /// </summary>
    public bool IsLackOfWarehouse_CaiLiao()
    {
        // Materials are checked alone against the same limit, so 50 materials fill that store even
        // when no equipment is held.
        if (Instance.database.warehouse.GetList(EnumData.EquipKind.CaiLiao).Count >= UserData.Instance.PackageTopCount)
        {
            return true;
        }
        else
            return false;
    }

    public void SetGoldChipOfToday(JsonData p_jd)
    {
        // The explicit LitJson int conversion requires the value to be stored as a JSON integer.
        database.todayGoldChipCount =(int)p_jd["data"]["equipChip"];
    }

    public void SetHistroyFighting(JsonData p_jd)
    {
        // Parses the text form instead of casting, so this field is accepted whether the server
        // sends it as a number or as a quoted string.
        database.histroyFighting = int.Parse(p_jd["data"]["tankFightValue"].ToString());
    }

    public void SetRegistLogin(JsonData p_jd)
    {
        database.registLogin = p_jd["data"]["registLogin"];
    }

    public void SetDailyGetLight(JsonData p_jd)
    {
        database.dailyGetLight = p_jd["data"]["dailyGetLight"];
    }

    /// <summary>
    /// 设置体力恢复时刻和已恢复体力数量
    /// </summary>
    public void SetLastRecoverLightTime(JsonData _jd)
    {
        // Stores the server's last recovery timestamp.
        database.lastRecoverLightTime = (long)_jd["data"]["lastRecoverLightTime"];
        TimeSpan t_span = new TimeSpan(0, ServerManager.GetServerDate(database.lastRecoverLightTime).Minute, ServerManager.GetServerDate(database.lastRecoverLightTime).Second);
        // Backdates the local countdown by the seconds already elapsed on the server. For example,
        // at realtime 20 with lightDurTime 120, the start becomes -100, and the coroutine shows
        // -100 + 300 - 20 = 180 seconds left.
        database.gameStartTime_GetLighting = UnityEngine.Time.realtimeSinceStartup - (long)_jd["data"]["lightDurTime"];
        // Only logs the times; the stored values are already set above.
        SetRecoverLightTime(_jd);
        
    }

    void SetRecoverLightTime(JsonData _jd)
    {
        // Reads "timestamp" at the top level of the reply, not under "data" like the other fields.
        Debuger.Log("cur>" + ServerManager.GetServerDate(long.Parse(_jd["timestamp"].ToString())));
        Debuger.Log("last>" + ServerManager.GetServerDate((long)_jd["data"]["lastRecoverLightTime"]));
    }

    /// <summary>
    /// 设置已复活次数
    /// </summary>
    public void SetReviveTime(JsonData _jd)
    {
        database.reviveTimes = (int)_jd["data"]["useReviveTimes"];
    }


    /// <summary>
    /// 设置玩家账号数据
    /// </summary>
    public void SetAccound(JsonData _jd)
    {
        // Expects goldCount, diamondCount and lightingCount all under "data"; each setter
        // refreshes its own display.
        SetGold(_jd);
        SetDiamond(_jd);
        SetLighting(_jd);
    }    

    public void SetGold(JsonData _jd)
    {
        SetGold((int)_jd["data"]["goldCount"]);        
    }

    /// <summary>
    /// Replaces the count outright, so callers that add gold pass the new total, as
    /// UpdateBoundsCount does.
    /// </summary>
    public void SetGold(int _count)
    {
        database.goldCount = _count;
        // A Unity object tests false when it is missing or destroyed, so the refresh is skipped
        // outside scenes that have the account panel.
        if (UIAccount.Instance)
        {
            UIAccount.Instance.RefreshGoldDisplay();
        }
    }

    public void SetDiamond(JsonData _jd)
    {
        SetDiamond((int)_jd["data"]["diamondCount"]);
    }

    public void SetDiamond(int _count)
    {
        database.diamondCount = _count;
        if (UIAccount.Instance)
        {
            UIAccount.Instance.RefreshDiamondDisplay();
        }
    }

    public void SetMedal(JsonData _jd)
    {
        // Goes through the two-argument overload, so syncing medals from the server never shows
        // the rank-up alert.
        SetMedal((int)_jd["data"]["medal"],true);
    }

    /// <summary>
    /// Sets the medal count and refreshes the display but skips the rank comparison done in
    /// SetMedal(int).
    /// </summary>
    public void SetMedal(int _count,bool p_)
    {
        EnumData.MiliRank t_rank = Global.Instance.GetJunXian(instance.database.medalCount);
        instance.database.medalCount = _count;
        if (UIAccount.Instance)
        {
            UIAccount.Instance.RefreshXunzhangDisplay();
        }

    }


    /// <summary>
    /// Captures the rank before the change so the rank after the change can be compared with it.
    /// </summary>
    public void SetMedal(int _count)
    {
        EnumData.MiliRank t_rank = Global.Instance.GetJunXian(instance.database.medalCount);
        instance.database.medalCount = _count;
        if (UIAccount.Instance)
        {
            UIAccount.Instance.RefreshXunzhangDisplay();
        }

        // The alert appears only when the new total maps to a different rank from GetJunXian; a
        // gain that stays within one rank only refreshes the display.
        if (Global.Instance.GetJunXian(instance.database.medalCount) != t_rank)
        {
            UIAlertView t_altView = PublicUIManager.Instance.CreateAlertView();
            t_altView.SetLabelText("军衔提升");
            t_altView.SetAbount("恭喜您！您的军衔已经成功提升到\n" + Global.Instance.GetColorValue("lv") + Global.Instance.JunXianName(Global.Instance.GetJunXian(instance.database.medalCount)));
            // An empty item array, so the alert shows only its title and text.
            AlertItem[] items = new AlertItem[0];
            t_altView.SetItems(items, UIAlertView.DisplayType.smallIco);
        }
    }

    /// <summary>
    /// 设置金币关挑战剩余次数
    /// </summary>
    public void SetGoldLevelTimes(JsonData p_jd)
    {        
        // The count is nested one level deeper, under data.goldArenaMission.times.
        SetGoldLevelTimes((int)p_jd["data"]["goldArenaMission"]["times"]);
    }
    public void SetGoldLevelTimes(int p_times)
    {
        database.goldLevelTimes = p_times;
    }


    public void SetLighting(JsonData _jd)
    {
        SetLighting((int)_jd["data"]["lightingCount"]);
    }

    /// <summary>
    /// Also called by the countdown coroutine each time it grants a point, so the display refreshes
    /// in both paths.
    /// </summary>
    public void SetLighting(int _count)
    {
        Debuger.Log("lighting>>" + _count);
        database.lightingCount = _count;
        if (UIAccount.Instance)
        {
            UIAccount.Instance.RefreshLightingDisplay();
        }
    }
    public void SetUnLockLevel(JsonData _jd)
    {
        database.unLockLevel = (int)_jd["data"]["unLockLevel"];
    }
    

    public void SetKeyOfChouJiang(JsonData _jd)
    {
        SetKeyOfChouJiang((int)_jd["data"]["lotteryKeyCount"]);
    } 

    /// <summary>
    /// Replaces the key count; reward code passes the old count plus the gain.
    /// </summary>
    public void SetKeyOfChouJiang(int _count)
    {
        database.keyOfChouJiang = _count;
    } 

    public void SetEmailInfo(JsonData _jd)
    {
        database.emailInfo = _jd["data"]["mailList"];
    }

    public void SetFirendAddEmail(JsonData _jd)
    {
        database.firendsAddInfo = _jd["data"]["freindAddMsg"];
    }




    /// <summary>
    /// Reads the array directly from the node given, not from a "data" field. The list is cleared
    /// first so repeated calls do not duplicate entries, and each entry is stamped with the current
    /// realtime.
    /// </summary>
    public void SetGiveLightTime(JsonData _jd)
    {

        database.giveLightTime.Clear();
        for (int i = 0; i < _jd.Count; i++)
        {
            giveTime t_gTime=new giveTime();
            t_gTime.id=_jd[i]["userId"].ToString();
            t_gTime.time = _jd[i]["sendTimestamp"].ToString();
            t_gTime.gameTime_giveLight = UnityEngine.Time.realtimeSinceStartup;
            database.giveLightTime.Add(t_gTime);
        }

    }

    /// <summary>
    /// 设置赠送体力时间
    /// </summary>
    public void SetGiveLightTime(string p_id,string p_time)
    {       
            // Drops the stored entry for this id and then appends a fresh one stamped with now, so
            // the id's latest send time sits at the end of the list.
            for (int i = 0; i < database.giveLightTime.Count; i++)
            {
                if (database.giveLightTime[i].id == p_id)
                {
                    database.giveLightTime.RemoveAt(i);
                }
            }
            giveTime t_gTime = new giveTime();
            t_gTime.id = p_id;
            t_gTime.time = p_time;
            t_gTime.gameTime_giveLight = UnityEngine.Time.realtimeSinceStartup;
            database.giveLightTime.Add(t_gTime);        
    }

    public void SetActiveInfo(JsonData _jd)
    {
        database.g_userActive = _jd["data"]["achieveActivity"];
    }

    #region 坦克等信息

    #region 当前选择坦克ID

    /// <summary>
    /// 设置当前选择的坦克
    /// </summary>
    public void SetSelectedTank(JsonData _jd)
    {
        // Converts the numeric id from the reply into a tank through ServerManager.GetTank_OfID.
        God.Instance.tankM.curSelectTank = ServerManager.GetTank_OfID((int)_jd["data"]["curSelectTank"]);
    }
    #endregion

    /// <summary>
    /// 设置坦克等级
    /// </summary>
    public void SetTankLevel(TankKind _tank, int _lv)
    {
        // Sends an analytics event only when the level actually changes. A new level of 1 counts
        // as opening the tank and any other new value as an upgrade; for example, 0 to 1 calls
        // OpenTank and 1 to 2 calls UpgradeTank. The level is assigned either way.
        if (_lv != God.Instance.tankM.GetTankInfo(_tank).curLv)
        {
            if (_lv == 1)
                UMengData.Instance.OpenTank(_tank);
            else
                UMengData.Instance.UpgradeTank(_tank);
            
        }
        God.Instance.tankM.GetTankInfo(_tank).curLv = _lv;
    }

    private void OpenTankOfReward(TankKind _tank)
    {
        // Raises a locked tank at level 0 to level 1, which sends OpenTank. A tank already at
        // level 3 stays at 3 and sends no event, so a duplicate reward does not lower its level.
        SetTankLevel(_tank, Math.Max(1, God.Instance.tankM.GetTankInfo(_tank).curLv));
    }
    #endregion

    #region 各类装备

    /// <summary>
    /// 设置各类塔装备信息
    /// </summary>
    public void SetEquipList(JsonData _data)
    {
        // Rebuilds all five lists from one reply, so the reply must carry all five arrays under
        // "data".
        SetCannonList(_data);
        SetHuJiaList(_data);
        SetLvDaiList(_data);
        SetPaoTongList(_data);
        SetCaiLiaoList(_data);
    }
    /// <summary>
    /// 设置塔的各类装备
    /// </summary>
    public void SetEquipList(EnumData.EquipKind _kind, JsonData _data)
    {
        // Kinds without a case here leave every list unchanged.
        switch (_kind)
        {
            case EnumData.EquipKind.Cannon: SetCannonList(_data); break;
            case EnumData.EquipKind.HuJia: SetHuJiaList(_data); break;
            case EnumData.EquipKind.LvDai: SetLvDaiList(_data); break;
            case EnumData.EquipKind.PaoTong: SetPaoTongList(_data); break;
            case EnumData.EquipKind.CaiLiao: SetCaiLiaoList(_data); break;
        }
    }

    /// <summary>
    /// 设置炮管装备
    /// </summary>
    public void SetCannonList(JsonData _data)
    {
        // The list is cleared before the rebuild, so the server reply replaces the local cannon
        // list completely rather than merging into it.
        JsonData jsondata = _data["data"]["mCannonList"];
        database.warehouse.mCannonList.Clear();
        for (int i = 0; i < jsondata.Count; i++)
        {
            Equip t_equip = new Equip();
            t_equip.kind = EnumData.EquipKind.Cannon;
            // Integers are cast straight to the enums with no range check, so the stored values
            // follow the server's numbering.
            t_equip.type = (EnumData.EquipType)(int)jsondata[i]["equipType"];
            t_equip.ID = jsondata[i]["_id"].ToString();
            // emailId is filled from the item's "itemId" field, not from "_id".
            t_equip.emailId = jsondata[i]["itemId"].ToString();
            t_equip.colorValue = (EnumData.ColorValue)(int)jsondata[i]["colorValue"];
            t_equip.add = (int)jsondata[i]["add"];
            t_equip.exp = (int)jsondata[i]["exp"];
            t_equip.level = (int)jsondata[i]["level"];
            t_equip.price = (int)jsondata[i]["price"];
            t_equip.isEquip = (bool)jsondata[i]["isEquip"];
            // The star level is not sent by the server; it is derived locally from the colour
            // value.
            t_equip.starLv = ModelEquip.Instance.GetStarLv_Equip(t_equip.colorValue);
            database.warehouse.mCannonList.Add(t_equip);
        }
    }
    /// <summary>
    /// 设置护甲装备
    /// </summary>
    public void SetHuJiaList(JsonData _data)
    {
        JsonData jsondata = _data["data"]["mArmouredList"];
        database.warehouse.mArmouredList.Clear();
        for (int i = 0; i < jsondata.Count; i++)
        {
            Equip t_equip = new Equip();
            t_equip.type = (EnumData.EquipType)(int)jsondata[i]["equipType"];
            t_equip.kind = EnumData.EquipKind.HuJia;
            t_equip.ID = jsondata[i]["_id"].ToString();
            t_equip.emailId = jsondata[i]["itemId"].ToString();
            t_equip.colorValue = (EnumData.ColorValue)(int)jsondata[i]["colorValue"];
            t_equip.add = (int)jsondata[i]["add"];
            t_equip.exp = (int)jsondata[i]["exp"];
            t_equip.level = (int)jsondata[i]["level"];
            t_equip.price = (int)jsondata[i]["price"];
            t_equip.isEquip = (bool)jsondata[i]["isEquip"];
            t_equip.starLv = ModelEquip.Instance.GetStarLv_Equip(t_equip.colorValue);
            database.warehouse.mArmouredList.Add(t_equip);
        }
    }
    /// <summary>
    /// 设置履带装备
    /// </summary>
    public void SetLvDaiList(JsonData _data)
    {
        JsonData jsondata = _data["data"]["mTrackList"];
        database.warehouse.mTrackList.Clear();
        for (int i = 0; i < jsondata.Count; i++)
        {
            Equip t_equip = new Equip();
            t_equip.type = (EnumData.EquipType)(int)jsondata[i]["equipType"];
            t_equip.kind = EnumData.EquipKind.LvDai;
            t_equip.ID = jsondata[i]["_id"].ToString();
            t_equip.emailId = jsondata[i]["itemId"].ToString();
            t_equip.colorValue = (EnumData.ColorValue)(int)jsondata[i]["colorValue"];
            t_equip.add = (int)jsondata[i]["add"];
            t_equip.exp = (int)jsondata[i]["exp"];
            t_equip.level = (int)jsondata[i]["level"];
            t_equip.price = (int)jsondata[i]["price"];
            t_equip.isEquip = (bool)jsondata[i]["isEquip"];
            t_equip.starLv = ModelEquip.Instance.GetStarLv_Equip(t_equip.colorValue);
            database.warehouse.mTrackList.Add(t_equip);
        }
    }
    /// <summary>
    /// 设置炮筒装备
    /// </summary>
    public void SetPaoTongList(JsonData _data)
    {
        JsonData jsondata = _data["data"]["mBarrelList"];
        database.warehouse.mBarrelList.Clear();
        for (int i = 0; i < jsondata.Count; i++)
        {
            Equip t_equip = new Equip();
            t_equip.type = (EnumData.EquipType)(int)jsondata[i]["equipType"];
            t_equip.kind = EnumData.EquipKind.PaoTong;
            t_equip.ID = jsondata[i]["_id"].ToString();
            t_equip.emailId = jsondata[i]["itemId"].ToString();
            t_equip.colorValue = (EnumData.ColorValue)(int)jsondata[i]["colorValue"];
            t_equip.add = (int)jsondata[i]["add"];
            t_equip.exp = (int)jsondata[i]["exp"];
            t_equip.level = (int)jsondata[i]["level"];
            t_equip.price = (int)jsondata[i]["price"];
            t_equip.isEquip = (bool)jsondata[i]["isEquip"];
            t_equip.starLv = ModelEquip.Instance.GetStarLv_Equip(t_equip.colorValue);
            database.warehouse.mBarrelList.Add(t_equip);
        }
    }
    /// <summary>
    /// 设置材料
    /// </summary>
    public void SetCaiLiaoList(JsonData _data)
    {
        JsonData jsondata = _data["data"]["mCaiLiaoList"];
        database.warehouse.mCaiLiaoList.Clear();
        for (int i = 0; i < jsondata.Count; i++)
        {
            // Materials read no equipType or add field, and their star level comes from
            // GetStarLv_CaiLiao instead of the equipment rule.
            Equip t_equip = new Equip();
            t_equip.kind = EnumData.EquipKind.CaiLiao;
            t_equip.ID = jsondata[i]["_id"].ToString();
            t_equip.emailId = jsondata[i]["itemId"].ToString();
            t_equip.colorValue = (EnumData.ColorValue)(int)jsondata[i]["colorValue"];
            t_equip.exp = (int)jsondata[i]["exp"];
            t_equip.level = (int)jsondata[i]["level"];
            t_equip.price = (int)jsondata[i]["price"];
            t_equip.isEquip = (bool)jsondata[i]["isEquip"];
            t_equip.starLv = ModelEquip.Instance.GetStarLv_CaiLiao(t_equip.colorValue);
            database.warehouse.mCaiLiaoList.Add(t_equip);
        }
    }


    /// <summary>
    /// Holds only the latest finish callback. A second SetWarehouseList issued before the first
    /// reply arrives replaces it, so both replies then call the newer callback.
    /// </summary>
    ServerManager.EventHandlerServerFinish _setWarehouseList;
    /// <summary>
    /// 设置仓库物品列表
    /// </summary>
    public void SetWarehouseList(ServerManager.EventHandlerServerFinish _finishCallback)
    {
        _setWarehouseList = _finishCallback;
        // The request is asynchronous; updateWarehouseList receives the reply text later.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetWarahouseList(), updateWarehouseList);
    }

    private void updateWarehouseList(string _text)
    {
        Debuger.Log("updateWarehouseList>>" + _text);
        JsonData jsonData = LitJson.JsonMapper.ToObject(_text);
        // Lists are replaced and the callback runs only when "ret" reads "1000". For any other
        // value nothing changes, and the caller's callback is never called.
        if (jsonData["ret"].ToString() == "1000")
        {
            SetEquipList(jsonData);
            // The callback gets an empty string, not the reply text.
            if (_setWarehouseList != null)
                _setWarehouseList(string.Empty);
        }
    }
    #endregion

    public void StopAllNet()
    {
        // Stops every coroutine started on this component, which includes the lighting countdown
        // from Start.
        StopAllCoroutines();
    }


    #region 奖励信件附件物品
    public string GetItemIconName(string tid)
    {
        Debuger.Log("tid<<" + tid);
        return God.Instance.goodsInfoM.goodsInfoList[tid].icoName;
    }

    /// <summary>
    /// 奖励信件附件物品>>显示
    /// </summary>
    public string BoundsObjectsToAbount(string _indexId, string _count)
    {
        // Builds the display text as the goods name, "x", then the count; for example, count "5"
        // gives name followed by "x5".
        return God.Instance.goodsInfoM.goodsInfoList[_indexId].name + "x" + _count;
    }

    /// <summary>
    /// 奖励信件附件物品>>保存服务器
    /// </summary>
    public void SaveBoundsObjects(LitJson.JsonData _attachment, ServerManager.EventHandlerServerFinish _finishCallback)
    {        

        // Each attachment is applied locally first. The warehouse is then reloaded at most once,
        // even when several attachments are warehouse items.
        bool _isUpdateWarehouseList = false;
        for (int i = 0; i < _attachment.Count; i++)
        {
            if (UpdateBoundsCount(_attachment[i]["attachType"].ToString(),(int)_attachment[i]["attachCount"]))            
                _isUpdateWarehouseList = true;            
        }

        if (!_isUpdateWarehouseList)
        {
            // This overload does not replace a null callback with SaveFinishCallbakc, so callers
            // must pass one.
            _finishCallback(string.Empty);
        }
        else
        {
            SetWarehouseList(_finishCallback);
        }
    }

    /// <summary>
    /// Empty handler that the other reward overloads use when a caller passes no callback.
    /// </summary>
    void SaveFinishCallbakc(string p_text)
    { 
    }

    /// <summary>
    /// 二维转一维
    /// </summary>
    public void SaveBoundsObjectsEr(LitJson.JsonData p_jd, ServerManager.EventHandlerServerFinish _finishCallback)
    {
        // Flattens a nested array in order; for example, [[a, b], [c]] becomes a, b, c, and each
        // element is read into a BoundInfo.
        List<BoundInfo> t_boundsObjects = new List<BoundInfo>();
        for (int i = 0; i < p_jd.Count; i++)
        {
            for (int j = 0; j < p_jd[i].Count; j++)
            {
                t_boundsObjects.Add(new BoundInfo(p_jd[i][j]));
            }
        }

        if (_finishCallback == null)
        {
            // Substitutes the empty handler so the calls below never invoke a null delegate.
            _finishCallback = SaveFinishCallbakc;
        }

        bool _isUpdateWarehouseList = false;

        // Every reward is applied before deciding; the flag stays true once any id is a warehouse
        // item.
        for (int i = 0; i < t_boundsObjects.Count; i++)
        {
            if (UpdateBoundsCount(t_boundsObjects[i].id, t_boundsObjects[i].count))
                _isUpdateWarehouseList = true;
        }

        if (!_isUpdateWarehouseList)
        {
            _finishCallback(string.Empty);
        }
        else
        {
            SetWarehouseList(_finishCallback);
        }
    }

    /// <summary>
    /// 奖励信件附件物品>>保存服务器
    /// </summary>
    public void SaveBoundsObjectsNormal(LitJson.JsonData _attachment, ServerManager.EventHandlerServerFinish _finishCallback)
    {
        if (_finishCallback == null)
        {
            _finishCallback = SaveFinishCallbakc;
        }
        bool _isUpdateWarehouseList = false;
        for (int i = 0; i < _attachment.Count; i++)
        {
            // Same flow as the mail-attachment overload, but the entries use "id" and "count" keys
            // instead of "attachType" and "attachCount".
            if (UpdateBoundsCount(_attachment[i]["id"].ToString(), (int)_attachment[i]["count"]))
                _isUpdateWarehouseList = true;
        }

        if (!_isUpdateWarehouseList)
        {
            _finishCallback(string.Empty);
        }
        else
        {
            SetWarehouseList(_finishCallback);
        }
    }

    public void SaveBoundsObjects(string _objId, int _count, ServerManager.EventHandlerServerFinish _finishCallback)
    {
        if (_finishCallback == null)
        {
            _finishCallback = SaveFinishCallbakc;
        }
        bool _isUpdateWarehouseList = false;
        // Single-item form of the same rule: local counters change at once, and only a warehouse
        // id triggers a server reload before the callback.
        if (UpdateBoundsCount(_objId, _count))
            _isUpdateWarehouseList = true;

        if (!_isUpdateWarehouseList)
        {
            _finishCallback(string.Empty);
        }
        else{
                SetWarehouseList(_finishCallback);
        }
    }

    /// <summary>
    /// The same ids appear as the TK cases in UpdateBoundsCount.
    /// </summary>
    static string[] _tankId = { "TK001", "TK002", "TK003", "TK004", "TK005", "TK006", "TK007", "TK008" };


    public bool IsDiamond(string _id)
    {
        // Matches the id that UpdateBoundsCount adds to the diamond count.
        if (_id == "ME002")
            return true;
        else
            return false;
    }
    public bool IsGold(string _id)
    {
        // Matches the id that UpdateBoundsCount adds to the gold count.
        if (_id == "ME001")
            return true;
        else
            return false;
    }

    public bool IsTankId(string _id)
    {
        // Linear search over the fixed id array; exact, case-sensitive string match.
        for (int i = 0; i < _tankId.Length; i++)
        {
            if (_tankId[i] == _id)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Holds US001 through US012, so IsUpStarMaterialId returns false for US013 to US016 even
    /// though UpdateBoundsCount applies those ids.
    /// </summary>
    static string[] _upStarMaterialId = { "US001", "US002", "US003", "US004", "US005", "US006", "US007", "US008", "US009", "US010", "US011", "US012" };

    public bool IsUpStarMaterialId(string _id)
    {
        for (int i = 0; i < _upStarMaterialId.Length; i++)
        {
            if (_upStarMaterialId[i] == _id)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Membership in this array decides whether a reward triggers a warehouse reload; none of these
    /// ids has a case in UpdateBoundsCount.
    /// </summary>
    static string[] _wareHouseIDs = { "EQLA001", "MT001", "MT002", "MT003", "MT004", "MT005", "MT006", "MT007", "MT008", "MT009", "MT010", "MT011", "MT012", "MT013", "MT014", "MT015", "MT016", "MT017", "MT018", "MT019", "MT020", "MT021", "MT022", "MT023", "MT024", "MT025", "MT026", "MT027", "MT028", "MT029", "MT030", "EQA001", "EQA002", "EQA003", "EQA004", "EQA005", "EQA006", "EQA007", "EQA008", "EQA009", "EQA010", "EQA011", "EQA012", "EQA013", "EQA014", "EQA015", "EQA016", "EQA017", "EQA018", "EQA019", "EQA020", "EQA021", "EQA022", "EQA023", "EQA024", "EQA025", "EQA026", "EQA027", "EQA028", "EQA029", "EQA030", "EQA031", "EQA032", "EQA033", "EQA034", "EQA035", "EQA036", "EQA037", "EQA038", "EQA039", "EQA040", "EQB001", "EQB002", "EQB003", "EQB004", "EQB005", "EQB006", "EQB007", "EQB008", "EQB009", "EQB010", "EQB011", "EQB012", "EQB013", "EQB014", "EQB015", "EQB016", "EQB017", "EQB018", "EQB019", "EQB020", "EQB021", "EQB022", "EQB023", "EQB024", "EQB025", "EQB026", "EQB027", "EQB028", "EQB029", "EQB030", "EQB031", "EQB032", "EQB033", "EQB034", "EQB035", "EQB036", "EQB037", "EQB038", "EQB039", "EQB040", "EQC001", "EQC002", "EQC003", "EQC004", "EQC005", "EQC006", "EQC007", "EQC008", "EQC009", "EQC010", "EQC011", "EQC012", "EQC013", "EQC014", "EQC015", "EQC016", "EQC017", "EQC018", "EQC019", "EQC020", "EQC021", "EQC022", "EQC023", "EQC024", "EQC025", "EQC026", "EQC027", "EQC028", "EQC029", "EQC030", "EQC031", "EQC032", "EQC033", "EQC034", "EQC035", "EQC036", "EQC037", "EQC038", "EQC039", "EQC040", "EQD001", "EQD002", "EQD003", "EQD004", "EQD005", "EQD006", "EQD007", "EQD008", "EQD009", "EQD010", "EQD011", "EQD012", "EQD013", "EQD014", "EQD015", "EQD016", "EQD017", "EQD018", "EQD019", "EQD020", "EQD021", "EQD022", "EQD023", "EQD024", "EQD025", "EQD026", "EQD027", "EQD028", "EQD029", "EQD030", "EQD031", "EQD032", "EQD033", "EQD034", "EQD035", "EQD036", "EQD037", "EQD038", "EQD039", "EQD040", "EQE001", "EQE002", "EQE003", "EQE004", "EQE005", "EQE006", "EQE007", "EQE008", "EQE009", "EQE010", "EQE011", "EQE012", "EQE013", "EQE014", "EQE015", "EQE016", "EQE017", "EQE018", "EQE019", "EQE020", "EQE021", "EQE022", "EQE023", "EQE024", "EQE025", "EQE026", "EQE027", "EQE028", "EQE029", "EQE030", "EQE031", "EQE032", "EQE033", "EQE034", "EQE035", "EQE036", "EQE037", "EQE038", "EQE039", "EQE040", "EQF001", "EQF002", "EQF003", "EQF004", "EQF005", "EQF006", "EQF007", "EQF008", "EQF009", "EQF010", "EQF011", "EQF012", "EQF013", "EQF014", "EQF015", "EQF016", "EQF017", "EQF018", "EQF019", "EQF020", "EQF021", "EQF022", "EQF023", "EQF024", "EQF025", "EQF026", "EQF027", "EQF028", "EQF029", "EQF030", "EQF031", "EQF032", "EQF033", "EQF034", "EQF035", "EQF036", "EQF037", "EQF038", "EQF039", "EQF040", "EQG001", "EQG002", "EQG003", "EQG004", "EQG005", "EQG006", "EQG007", "EQG008", "EQG009", "EQG010", "EQG011", "EQG012", "EQG013", "EQG014", "EQG015", "EQG016", "EQG017", "EQG018", "EQG019", "EQG020", "EQG021", "EQG022", "EQG023", "EQG024", "EQG025", "EQG026", "EQG027", "EQG028", "EQG029", "EQG030", "EQG031", "EQG032", "EQG033", "EQG034", "EQG035", "EQG036", "EQG037", "EQG038", "EQG039", "EQG040", "EQH001", "EQH002", "EQH003", "EQH004", "EQH005", "EQH006", "EQH007", "EQH008", "EQH009", "EQH010", "EQH011", "EQH012", "EQH013", "EQH014", "EQH015", "EQH016", "EQH017", "EQH018", "EQH019", "EQH020", "EQH021", "EQH022", "EQH023", "EQH024", "EQH025", "EQH026", "EQH027", "EQH028", "EQH029", "EQH030", "EQH031", "EQH032", "EQH033", "EQH034", "EQH035", "EQH036", "EQH037", "EQH038", "EQH039", "EQH040","EQE029" };

    /// <summary>
    /// Scans the whole array until the first match; an id not listed returns false after a full
    /// pass.
    /// </summary>
    public bool IsWareHouseId(string _id)
    {
        for (int i = 0; i < _wareHouseIDs.Length; i++)
        {
            if (_wareHouseIDs[i] == _id)
                return true;
        }
        return false;
    }
    static string[] _PuplerIDs = { "EQA025", "EQA026" ,"EQA027" ,"EQA028" ,"EQA029","EQA030","EQA031","EQA032","EQA033","EQA034","EQA035","EQA036","EQA037","EQA038","EQA039","EQA040","EQB025","EQB026","EQB027","EQB028","EQB029","EQB030","EQB031","EQB032","EQB033","EQB034","EQB035","EQB036","EQB037","EQB038","EQB039","EQB040","EQC025","EQC026","EQC027","EQC028","EQC029","EQC030","EQC031","EQC032","EQC033","EQC034","EQC035","EQC036","EQC037","EQC038","EQC039","EQC040","EQD025","EQD026","EQD027","EQD028","EQD029","EQD030","EQD031","EQD032","EQD033","EQD034","EQD035","EQD036","EQD037","EQD038","EQD039","EQD040","EQE025","EQE026","EQE027","EQE028","EQE029","EQE030","EQE031","EQE032","EQE033","EQE034","EQE035","EQE036","EQE037","EQE038","EQE039","EQE040","EQF025","EQF026","EQF027","EQF028","EQF029","EQF030","EQF031","EQF032","EQF033","EQF034","EQF035","EQF036","EQF037","EQF038","EQF039","EQF040","EQG025","EQG026","EQG027","EQG028","EQG029","EQG030","EQG031","EQG032","EQG033","EQG034","EQG035","EQG036","EQG037","EQG038","EQG039","EQG040","EQH025","EQH026","EQH027","EQH028","EQH029","EQH030","EQH031","EQH032","EQH033","EQH034","EQH035","EQH036","EQH037","EQH038","EQH039","EQH040"};
    /// <summary>
    /// Same linear, exact-match scan, over the purple id array.
    /// </summary>
    public bool IsPurpleId(string _id)
    {
        for (int i = 0; i < _PuplerIDs.Length; i++)
        {
            if (_PuplerIDs[i] == _id)
                return true;
        }
        return false;
    }


    /// <summary>
    /// Applies one reward to its local counter and returns whether the id is a warehouse item. Ids
    /// with a case here are never warehouse ids, so the result is true only for items that change
    /// nothing locally and must be fetched again from the server. Ids with no case and not in the
    /// array change nothing and return false.
    /// </summary>
    bool UpdateBoundsCount(string _objId, int _count)
    {        
        bool _isWareHouseId = false;
        switch (_objId)
        {
            // Currency and medal cases go through their setters, so the panel refreshes and a
            // medal gain can show the rank-up alert.
            case "ME001": SetGold(database.goldCount + _count); break;
            case "ME002": SetDiamond(database.diamondCount + _count); break;
            case "ME003": SetMedal(database.medalCount + _count); break;
            // These two fields are changed directly, with no display refresh.
            case "ME004": God.Instance.pvpInfo.bounsPoint += _count; break;
            case "ME005": God.Instance.user.challengeCoin += _count; break;


            case "PI004": SetLighting(database.lightingCount + _count); break;
            case "PI005": SetKeyOfChouJiang(database.keyOfChouJiang + _count); break;
            case "PI010": God.Instance.user.sweep += _count; break;
            case "PI011": God.Instance.user.searchSweep += _count; break;
            // Goes through SetExpBallCount with the new total rather than changing the field
            // directly.
            case "PI012": God.Instance.user.SetExpBallCount(God.Instance.user.expBallCount + _count); break;
            case "EM002": SystemCaiLiao.Instance.yunTieGreen += _count; break;
            case "EM003": SystemCaiLiao.Instance.yunTieBlue += _count; break;
            case "EM004": SystemCaiLiao.Instance.yunTiePuple += _count; break;
            case "EM006": SystemCaiLiao.Instance.yaoShiGreen += _count; break;
            case "EM007": SystemCaiLiao.Instance.yaoShiBlue += _count; break;
            case "EM008": SystemCaiLiao.Instance.yaoShiPuple += _count; break;
            case "EM010": SystemCaiLiao.Instance.JingHuaGreen += _count; break;
            case "EM011": SystemCaiLiao.Instance.JingHuaBlue += _count; break;
            case "EM012": SystemCaiLiao.Instance.JingHuaPuple += _count; break;
            case "EM014": SystemCaiLiao.Instance.ShuiJingGreen += _count; break;
            case "EM015": SystemCaiLiao.Instance.ShuiJingBlue += _count; break;
            case "EM016": SystemCaiLiao.Instance.ShuiJingPuple += _count; break;
            //强化材料
            case "US001": SystemCaiLiao.Instance.huoKongWhite += _count; break;
            case "US002": SystemCaiLiao.Instance.huoKongGreen += _count; break;
            case "US003": SystemCaiLiao.Instance.huoKongBlue += _count; break;
            case "US004": SystemCaiLiao.Instance.huoKongPuple += _count; break;
            case "US005": SystemCaiLiao.Instance.fangYuWhite += _count; break;
            case "US006": SystemCaiLiao.Instance.fangYuGreen += _count; break;
            case "US007": SystemCaiLiao.Instance.fangYuBlue += _count; break;
            case "US008": SystemCaiLiao.Instance.fangYuPuple += _count; break;
            case "US009": SystemCaiLiao.Instance.tongXinWhite += _count; break;
            case "US010": SystemCaiLiao.Instance.tongXinGreen += _count; break;
            case "US011": SystemCaiLiao.Instance.tongXinBlue += _count; break;
            case "US012": SystemCaiLiao.Instance.tongXinPuple += _count; break;
            case "US013": SystemCaiLiao.Instance.zhenTuWhite += _count; break;
            case "US014": SystemCaiLiao.Instance.zhenTuGreen += _count; break;
            case "US015": SystemCaiLiao.Instance.zhenTuBlue += _count; break;
            case "US016": SystemCaiLiao.Instance.zhenTuPuple += _count; break;
            //道具
            case "PK001": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK002": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK003": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK004": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK005": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK006": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK007": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK008": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK009": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK010": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK011": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK012": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK013": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK014": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK015": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK016": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK017": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK018": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK019": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK020": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK021": God.Instance.user.propBoxList.Add(_objId); break;
            case "PK022": God.Instance.user.propBoxList.Add(_objId); break;
            //角色碎片
            case "CP001": SystemRole.Instance.SetChipCount(RoleIndex.MrA, SystemRole.Instance.GetChipCount(RoleIndex.MrA) + _count); break;
            case "CP002": SystemRole.Instance.SetChipCount(RoleIndex.MrB, SystemRole.Instance.GetChipCount(RoleIndex.MrB) + _count); break;
            case "CP003": SystemRole.Instance.SetChipCount(RoleIndex.MrC, SystemRole.Instance.GetChipCount(RoleIndex.MrC) + _count); break;
            case "CP004": SystemRole.Instance.SetChipCount(RoleIndex.MrD, SystemRole.Instance.GetChipCount(RoleIndex.MrD) + _count); break;
            case "CP005": SystemRole.Instance.SetChipCount(RoleIndex.MrMaKuSi, SystemRole.Instance.GetChipCount(RoleIndex.MrMaKuSi) + _count); break;
            case "CP006": SystemRole.Instance.SetChipCount(RoleIndex.MrShanDian, SystemRole.Instance.GetChipCount(RoleIndex.MrShanDian) + _count); break;
            //坦克
            case "TK001": OpenTankOfReward(TankKind.JiDongZS); break;
            case "TK002": OpenTankOfReward(TankKind.HunDunFY); break;
            case "TK003": OpenTankOfReward(TankKind.NaMiTK); break;
            case "TK004": OpenTankOfReward(TankKind.ShengHuaZZ); break;
            case "TK005": OpenTankOfReward(TankKind.HuanYingJG); break;
            case "TK006": OpenTankOfReward(TankKind.GangTieYX); break;
            case "TK007": OpenTankOfReward(TankKind.HunDunZZ); break;
            case "TK008": OpenTankOfReward(TankKind.HeJinDT); break;
        }
        // Runs after the switch for every id; it stops at the first match.
        for (int i = 0; i < _wareHouseIDs.Length; i++)
        {
            if (_objId == _wareHouseIDs[i])
            {
                _isWareHouseId = true;
                break;
            }
        }

        return _isWareHouseId;
    }
    #endregion
    public void FlushTeachStep(int step)
    {
        // The token is the MD5 of a fixed prefix, the user id and the step. The URL is the base,
        // then the user id, step and token joined by "/"; for example, step 4 gives base + userId
        // + "/4/" + token.
        string t_token = Encoders.Md5Sum("TEACH_TOKEN_SALT_PLACEHOLDER" + ServerManager.UserID + step);
        string t_url = ServerManager.uploadTeachStep + ServerManager.UserID + "/" + step + "/" + t_token;
        // The reply is only logged; local state does not change.
        ServerManager.Instance.HTTP_ConnectionServer(t_url, FHttpTeachStep);
    }
    void FHttpTeachStep(string p_text)
    {
        Debuger.Log("TeachStep<<" + p_text);
    }
    public void RefreshPropTeach(EnumData.PropKind _kind)
    {
        // Maps the four prop kinds to 0 to 3; any other kind keeps 0 and is sent the same as
        // TieQiao.
        int t_kind = 0;
        switch (_kind)
        {

            case EnumData.PropKind.TieQiao: t_kind = 0; break;
            case EnumData.PropKind.TimeStop: t_kind = 1; break;
            case EnumData.PropKind.WuDi: t_kind = 2; break;
            case EnumData.PropKind.XueBao: t_kind = 3; break;
        }

        // Signed with the same scheme as FlushTeachStep, with the mapped kind number in place of
        // the step.
        string t_token = Encoders.Md5Sum("TEACH_TOKEN_SALT_PLACEHOLDER" + ServerManager.UserID + t_kind);
        Debuger.Log(ServerManager.urlTeachOfProps + ServerManager.UserID + "/" + t_kind + "/" + t_token);
        string t_url = ServerManager.urlTeachOfProps + ServerManager.UserID + "/" + t_kind + "/" + t_token;
        ServerManager.Instance.HTTP_ConnectionServer(t_url, FHttpRefreshTeachOfProp);
    }
    void FHttpRefreshTeachOfProp(string p_text)
    {
        Debuger.Log(p_text);
        JsonData t_jd = JsonMapper.ToObject(p_text);
    }



    /// <summary>
    /// Returns true once saveDataCount is zero or below; it checks the count at once and does not
    /// wait for pending saves.
    /// </summary>
    public bool IsSaveOver(EventHandler _callback)
    {

        if (database.saveDataCount > 0)
            return false;
        else
            return true;
    }

}
