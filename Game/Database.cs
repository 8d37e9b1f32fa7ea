/*
 * Holds the player's in-memory game state: plain public fields for settings, JSON caches and level
 * progress, plus seven counters kept only as strings returned by
 * GameingDataSystem.Instance.Encrypt. Each counter's int property decodes on get and encodes on
 * set, so every read and write must go through the property rather than the backing string. The
 * constructor first stores an encoded 0 in every backing string, then assigns starting values
 * through the properties. Level progress lives in six 100-entry int arrays, and tank data in a
 * Warehouse instance created with the object.
 */
using System.Collections.Generic;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.GZip;
using LitJson;
using UnityEngine;


public class Database 
{
    public Database()
    {

        Debuger.Log(Application.persistentDataPath);
        // Every backing string gets an encoded 0 before any property can be read, because a getter
        // hands the stored string straight to DeCodeToInt; histroyFighting, keyOfChouJiang and
        // medalCount are not assigned again below, so they start at 0.
        __histroyFighting = GameingDataSystem.Instance.Encrypt(0);
        __keyOfChouJiang = GameingDataSystem.Instance.Encrypt(0);
        __medalCount = GameingDataSystem.Instance.Encrypt(0);
        __goldCount = GameingDataSystem.Instance.Encrypt(0);
        __diamondCount = GameingDataSystem.Instance.Encrypt(0);
        __lightingCount = GameingDataSystem.Instance.Encrypt(0);
        __xiongBaoCount = GameingDataSystem.Instance.Encrypt(0);

        // Replaces the field's default of 0, so a new Database starts with unLockLevel at 45.
        unLockLevel = 45;

        nickName = string.Empty;
        // These assignments go through the property setters, so each replaces an encoded 0; for
        // example goldCount = 50000 stores Encrypt(50000) in __goldCount.
        goldCount = 50000;
        diamondCount = 100;
        lightingCount = 0;
        xiongBaoCount = 7;
        lastRecoverLightTime = 0;

        // Field initializers run before the constructor body, so passNumber already exists here as
        // 100 zeros; the loop writes 0 into each entry, and the other five level arrays keep their
        // default zeros.
        for (int i = 0; i < passNumber.Length; ++i)
        {
            passNumber[i] = 0;
        }
    }

    /// <summary>判断是否开启CDKEY  (true:开启 false:关闭)</summary> 
    public bool openCDKey;
    public int unLockLevel;
    public int todayGoldChipCount;
    /// <summary>
    /// The JsonData caches from here to g_userActive have no initializer, so each is null until
    /// some code assigns it.
    /// </summary>
    public JsonData emailInfo;//邮件缓存
    public JsonData firendsAddInfo;//好友请求缓存
    public int goldLevelTimes = 0;
    public JsonData taskData;//任务缓存
    public JsonData registLogin;//注册登陆奖励缓存
    public JsonData dailyGetLight;//每日领闪电次数 最后领取时间缓存
    public JsonData g_LotteryConf;//抽奖配置
    public JsonData g_ActiveConf; //活动信息
    public JsonData g_ContinualConf; //连续登录
    public JsonData g_userActive; //用户活动信息
    public long continueLoginTime;
    /// <summary> 连续登陆4次领取徽章 </summary>
    public int continueLoginCount;
    /// <summary> 服务器时间记录 </summary>
    public long nowServerTime;
    /// 可以在游戏当中随便修改的东西，不用准确
    public string nickName;
    ///  -----------------------------------------------------
    #region 敏感数据
    /// <summary> 玩家的战斗数（历史记录）</summary>
    string __histroyFighting;
    /// <summary> 抽奖钥匙(历史记录)</summary>
    string __keyOfChouJiang;
    /// <summary> 奖章的数量 </summary>
    string __medalCount;
    /// <summary> 金币的数量 </summary>
    string __goldCount;
    /// <summary> 钻石的数量 </summary>
    string __diamondCount;
    /// <summary> 闪电的数量 </summary>
    string __lightingCount;
    /// <summary> 熊宝的数量 </summary>
    string __xiongBaoCount;

    /// <summary>
    /// Each get runs DeCodeToInt and each set runs Encrypt, so goldCount += 100 is one decode and
    /// one encode: 50000 is decoded, 50100 is computed, and Encrypt(50100) replaces __goldCount.
    /// The six properties below follow the same pattern, each with its own backing string.
    /// </summary>
    public int histroyFighting
    {
        get 
        {
            return GameingDataSystem.Instance.DeCodeToInt(__histroyFighting);
        }
        set 
        {
            __histroyFighting = GameingDataSystem.Instance.Encrypt(value);
        }
    }

    public int keyOfChouJiang
    {
        get
        {
            return GameingDataSystem.Instance.DeCodeToInt(__keyOfChouJiang);
        }
        set
        {
            __keyOfChouJiang = GameingDataSystem.Instance.Encrypt(value);
        }
    }

    public int medalCount
    {
        get
        {
            return GameingDataSystem.Instance.DeCodeToInt(__medalCount);
        }
        set
        {
            __medalCount = GameingDataSystem.Instance.Encrypt(value);
        }
    }

    public int goldCount
    {
        get
        {
            return GameingDataSystem.Instance.DeCodeToInt(__goldCount);
        }
        set
        {
            __goldCount = GameingDataSystem.Instance.Encrypt(value);
        }
    }

    public int diamondCount
    {
        get
        {
            return GameingDataSystem.Instance.DeCodeToInt(__diamondCount);
        }
        set
        {
            __diamondCount = GameingDataSystem.Instance.Encrypt(value);
        }
    }

    public int lightingCount
    {
        get
        {
            return GameingDataSystem.Instance.DeCodeToInt(__lightingCount);
        }
        set
        {
            __lightingCount = GameingDataSystem.Instance.Encrypt(value);
        }
    }

    public int xiongBaoCount
    {
        get
        {
            return GameingDataSystem.Instance.DeCodeToInt(__xiongBaoCount);
        }
        set
        {
            __xiongBaoCount = GameingDataSystem.Instance.Encrypt(value);
        }
    }
    #endregion

    /// <summary> 每日领闪电次数 </summary> 
    public List<giveTime> giveLightTime = new System.Collections.Generic.List<giveTime>();

    /// <summary> 重排关卡判定 </summary>
    public int reviveTimes;
    ///  ----------------------------------------------------
    #region 公共数据
    /// <summary> 历史最大分数 </summary>
    public int maxScore;
    /// <summary> 新手引导步骤 </summary>
    public int mTeachStep = 76;
    /// <summary>
    /// search01First and search10First start at 1, while the four propTeach fields below start at
    /// 0.
    /// </summary>
    public int search01First = 1;
    public int search10First = 1;
    public int propTeachOfTimeStop;
    public int propTeachOfTieQiao;
    public int propTeachOfXueBao;
    public int propTeachOfWuDi;
    #endregion

    #region 坦克专用的数据
    /// <summary> 当前坦克的等级 </summary>
    public Warehouse warehouse = new Warehouse();

    #endregion

    #region 重构存储系统关卡数据专用
    /// <summary>
    /// Each of the six level arrays holds 100 ints, so valid indexes run from 0 to 99 and a larger
    /// index throws IndexOutOfRangeException.
    /// </summary>
    public int[] passNumber = new int[100];
    public int[] passOfFirst = new int[100];

    public int[] elitePassNumber = new int[100];
    public int[] elitePassOfFirst = new int[100];

    public int[] hellPassOfFirst = new int[100];
    public int[] hellPassNumber = new int[100];
    #endregion
    public float netTime = 20;

    /// <summary>
    /// Starts at 0 here and is set to 0 again by the constructor.
    /// </summary>
    public long lastRecoverLightTime = 0;
    public float gameStartTime_GetLighting;

    private int _tt;
    /// <summary>
    /// Reads and writes _tt directly, with no encoding, unlike the counters in the sensitive-data
    /// region.
    /// </summary>
    public int saveDataCount
    {
        get
        {
            return _tt;
        }
        set
        {
            _tt = value;
        }
    }
}
