/*
 * Keeps one long-lived Global object for the running game and exposes settings, login fields,
 * guide flags, banner slots and pay identifiers as properties. Most of these properties read and
 * write through the single DataAccess field, each with its own key string and a fallback value
 * returned when nothing is stored. Awake sets the static instance that other code reaches through
 * Global.Instance, so those properties can only be reached that way after the first Global has
 * woken. A few members derive values from other singletons instead: StarCount_Total walks
 * ServerData arrays, BulletDisplayForCheck reads the selected tank from God, and controlModel
 * falls back to UserData. The rank helpers work as a set: XunZhangCountOfJunXian holds medal
 * thresholds, GetJunXian turns a count into a rank, and JunXianImageName and JunXianName turn a
 * rank into a sprite name and display text.
 */
using UnityEngine;

public class Global : MonoBehaviour {
    /// <summary>
    /// Shared by every Global component; Awake decides which one it points at.
    /// </summary>
    private static Global instance;

    /// <summary>
    /// Backing store for nearly every property below; each property uses its own key string, so
    /// renaming a key leaves values stored under the old key unreachable.
    /// </summary>
    private DataAccess data = new DataAccess();
    /// <summary>
    /// Filled by the controlModel setter with the value read back right after writing.
    /// </summary>
    private string _controlModel = string.Empty;

    public bool DebugModel = false;
    public string Notice = string.Empty;
    /// <summary>
    /// Held only in memory on this instance, unlike most values here, so it starts at 0 on every
    /// run.
    /// </summary>
    private int userRanking = 0;
    private string udid = string.Empty;
    public System.TimeSpan Timer = new System.TimeSpan();
    /// <summary>
    /// The hours, minutes, seconds constructor is used, so this span is fifty minutes.
    /// </summary>
    public System.TimeSpan NUllTimer = new System.TimeSpan(0,50,0);
    public long ServerTime = 0;
    public bool BossAppear = false;

    /// <summary>
    /// Unity creates MonoBehaviours itself; the field initializers above run for each instance,
    /// including a duplicate that Awake then destroys.
    /// </summary>
    public Global()
    {
    }
    /// <summary>
    /// Returns the static field without creating anything, so callers get null before any Global
    /// has woken.
    /// </summary>
    public static Global Instance
    {
        get
        {
            return instance;
        }
    }

    public AudioSource NoSource
    {
        get
        {
            // Reuses an AudioSource already on this GameObject and adds one only when none is
            // found, so repeated reads return the same component.
            AudioSource _as = gameObject.GetComponent<AudioSource>();
            if (_as == null) _as = gameObject.AddComponent<AudioSource>();
            return _as;
        }
    }

    public GameQuality gameQuality
    {
        // Stored as an int and cast back; with nothing stored, the default 0 yields the
        // GameQuality member whose value is 0, and any stored int is cast without a range check.
        get { return (GameQuality)data.DataReadInt("gameQuality", 0); }
        set { data.DataWrite("gameQuality", (int)value); }
    }

    void Awake()
    {
        MIXAdapter.InitMIX("YOUR_MIX_APP_ID");
        
        MIXAdapter.PreloadMIX("default");
        Application.targetFrameRate = 60;
        // A Global that wakes while another is already the instance destroys its own GameObject,
        // keeping the first as the single instance; Unity carries out Destroy at the end of the
        // frame, not immediately.
        if (instance != null && instance != this) {
            Destroy(gameObject);
        } else {
            instance = this;
        }
        // Keeps the GameObject, and with it this component and its AudioSource, alive when scenes
        // change.
        DontDestroyOnLoad(gameObject);
    }

    #region ChangeActiveBanner
    public int activeBanner001
    {
        // Each of the twenty banner slots is stored under its own key and reads -1 until something
        // writes it, so -1 marks a slot with no stored value.
        get { return data.DataReadInt("activeBanner001", -1); }
        set { data.DataWrite("activeBanner001", value); }
    }
    public int activeBanner002
    {
        get { return data.DataReadInt("activeBanner002", -1); }
        set { data.DataWrite("activeBanner002", value); }
    }
    public int activeBanner003
    {
        get { return data.DataReadInt("activeBanner003", -1); }
        set { data.DataWrite("activeBanner003", value); }
    }
    public int activeBanner004
    {
        get { return data.DataReadInt("activeBanner004", -1); }
        set { data.DataWrite("activeBanner004", value); }
    }
    public int activeBanner005
    {
        get { return data.DataReadInt("activeBanner005", -1); }
        set { data.DataWrite("activeBanner005", value); }
    }
    public int activeBanner006
    {
        get { return data.DataReadInt("activeBanner006", -1); }
        set { data.DataWrite("activeBanner006", value); }
    }
    public int activeBanner007
    {
        get { return data.DataReadInt("activeBanner007", -1); }
        set { data.DataWrite("activeBanner007", value); }
    }
    public int activeBanner008
    {
        get { return data.DataReadInt("activeBanner008", -1); }
        set { data.DataWrite("activeBanner008", value); }
    }
    public int activeBanner009
    {
        get { return data.DataReadInt("activeBanner009", -1); }
        set { data.DataWrite("activeBanner009", value); }
    }
    public int activeBanner010
    {
        get { return data.DataReadInt("activeBanner010", -1); }
        set { data.DataWrite("activeBanner010", value); }
    }
    public int activeBanner011
    {
        get { return data.DataReadInt("activeBanner011", -1); }
        set { data.DataWrite("activeBanner011", value); }
    }
    public int activeBanner012
    {
        get { return data.DataReadInt("activeBanner012", -1); }
        set { data.DataWrite("activeBanner012", value); }
    }
    public int activeBanner013
    {
        get { return data.DataReadInt("activeBanner013", -1); }
        set { data.DataWrite("activeBanner013", value); }
    }
    public int activeBanner014
    {
        get { return data.DataReadInt("activeBanner014", -1); }
        set { data.DataWrite("activeBanner014", value); }
    }
    public int activeBanner015
    {
        get { return data.DataReadInt("activeBanner015", -1); }
        set { data.DataWrite("activeBanner015", value); }
    }
    public int activeBanner016
    {
        get { return data.DataReadInt("activeBanner016", -1); }
        set { data.DataWrite("activeBanner016", value); }
    }
    public int activeBanner017
    {
        get { return data.DataReadInt("activeBanner017", -1); }
        set { data.DataWrite("activeBanner017", value); }
    }
    public int activeBanner018
    {
        get { return data.DataReadInt("activeBanner018", -1); }
        set { data.DataWrite("activeBanner018", value); }
    }
    public int activeBanner019
    {
        get { return data.DataReadInt("activeBanner019", -1); }
        set { data.DataWrite("activeBanner019", value); }
    }
    public int activeBanner020
    {
        get { return data.DataReadInt("activeBanner020", -1); }
        set { data.DataWrite("activeBanner020", value); }
    }
    #endregion

    //login data 
    public string UserName
    {
        // Reads an empty string when no name is stored.
        get { return data.DataReadString("userName", string.Empty); }
        set { data.DataWrite("userName", value); }
    }

    public string UserKey
    {
        // Uses the same store and empty default as UserName; SaveKey below is a separate flag that
        // this property does not consult.
        get { return data.DataReadString("userKey", string.Empty); }
        set { data.DataWrite("userKey", value); }
    }

    public bool SaveKey
    {
        // Defaults to true, so with nothing stored the flag reads as set.
        get { return data.DataReadBool("saveUserKey", true); }
        set { data.DataWrite("saveUserKey", value); }
    }

    public string PayRequestId
    {
        // The key strings here (requestId, goodsId) differ from the property names, so stored data
        // must be looked up by the key.
        get { return data.DataReadString("requestId", string.Empty); }
        set { data.DataWrite("requestId", value); }
    }

    public string PayGoodsId
    {
        get { return data.DataReadString("goodsId", string.Empty); }
        set { data.DataWrite("goodsId", value); }
    }

    //游戏的数据
    public string controlModel
    {
        // The fallback is the element at index 1 of UserData.Instance.controlType and is evaluated
        // on every read, even when a value is stored, so reading before UserData.Instance exists,
        // or with fewer than two entries in that array, throws instead of returning a default.
        get { return data.DataReadString("controlModel", UserData.Instance.controlType[1]); }
        set
        {
            data.DataWrite("controlModel", value);
            // Reads back through the store after writing, so _controlModel holds what a later get
            // would return, fallback included.
            _controlModel = data.DataReadString("controlModel", UserData.Instance.controlType[1]);
        }
    }
    public int UserRanking
    {
        // Plain field access; nothing here touches the data store.
        get { return userRanking; }
        set { userRanking = value; }
    }

    public string GetColorValue(string _str) {
        // Each matched code returns a six-digit hex RGB value wrapped in square brackets; unknown
        // codes, and null, match no case and fall through to the literal word "none" rather than a
        // color tag.
        switch (_str) {
            case "ba":
                return "[ffffff]";
            case "hu":
                return "[fff000]";
            case "lv":
                return "[53ea1c]";
            case "la":
                return "[1ab2ff]";
            case "zi":
                return "[c106d2]";
        }
        return "none";
    }

    public int UserScore
    {
        // Stored under the key "userScoreForList", not the property name, and reads 0 when unset.
        get { return data.DataReadInt("userScoreForList", 0); }
        set { data.DataWrite("userScoreForList", value); }
    }
    public int LoginAmount
    {
        // Reads 0 when nothing is stored under "lianxuLogin".
        get { return data.DataReadInt("lianxuLogin", 0); }
        set { data.DataWrite("lianxuLogin", value); }
    }
    public string LastLoginTime
    {
        // Stored as a plain string; this class never parses it, so its format is whatever the
        // writer uses.
        get { return data.DataReadString("lastLoginTime", string.Empty); }
        set { data.DataWrite("lastLoginTime", value); }
    }

    //已经通过了多少个关卡
    public int StarCount_Total()
    {
        // Counts nonzero entries in the three first-pass arrays of ServerData.Instance.database,
        // so every nonzero slot adds exactly one whatever its value. Example: passOfFirst
        // {5,0,3,1} with the other two arrays {0} gives 2, because index 0 is never read and an
        // array of length 1 adds nothing.
        int starCount = 0;
        // Starting at 1 means slot 0 is never counted, even when it is nonzero; the same holds for
        // the elite and hell loops below.
        for (int i = 1; i < ServerData.Instance.database.passOfFirst.Length; i++)
        {
            if (ServerData.Instance.database.passOfFirst[i] != 0)
            {
                starCount++;
            }
        }
        for (int i = 1; i < ServerData.Instance.database.elitePassOfFirst.Length; i++)
        {
            if (ServerData.Instance.database.elitePassOfFirst[i] != 0)
            {
                starCount++;
            }
        }
        for (int i = 1; i < ServerData.Instance.database.hellPassOfFirst.Length; i++)
        {
            if (ServerData.Instance.database.hellPassOfFirst[i] != 0)
            {
                starCount++;
            }
        }
        return starCount;
    }

    public bool Guide_Bombers
    {
        // Each Guide_ flag has its own key and reads false until true is written.
        get { return data.DataReadBool("guidebomber", false); }
        set { data.DataWrite("guidebomber", value); }
    }

    public bool Guide_Level01_start
    {
        get { return data.DataReadBool("guidelevel01start", false); }
        set { data.DataWrite("guidelevel01start", value); }
    }
    public bool Guide_Prop_start
    {
        get { return data.DataReadBool("guidepropstart", false); }
        set { data.DataWrite("guidepropstart", value); }
    }

    public bool Guide_Control
    {
        get { return data.DataReadBool("guidecontrol", false); }
        set { data.DataWrite("guidecontrol", value); }
    }

    public bool Guide_Level02_up
    {
        get { return data.DataReadBool("guidelevel02up", false); }
        set { data.DataWrite("guidelevel02up", value); }
    }
    public bool Guide_tank_up
    {
        get { return data.DataReadBool("guidetankup", false); }
        set { data.DataWrite("guidetankup", value); }
    }

    public bool Guide_Revive
    {
        get { return data.DataReadBool("guiderevive", false); }
        set { data.DataWrite("guiderevive", value); }
    }

    public bool Guide_CiBaoTa
    {
        get { return data.DataReadBool("guideciBaota", false); }
        set { data.DataWrite("guideciBaota", value); }
    }

    public int NoticeVersion
    {
        // Reads -1 until a version is stored, which is below 0 and any other nonnegative version
        // number.
        get { return data.DataReadInt("noticeVersion", -1); }
        set { data.DataWrite("noticeVersion", value); }
    }

    public void TongGuanTimesRefresh(System.DateTime _nowTime)
    {
        
    }

    public int GoodsCap(EnumData.GoodsKind _goods)
    {
        // All four listed kinds share the same cap of 999.
        switch (_goods)
        {
            case EnumData.GoodsKind.ChaoJiDaoDan:
                return 999;
            case EnumData.GoodsKind.HongZhaJiQun:
                return 999;
            case EnumData.GoodsKind.TongQiangTieBi:
                return 999;
            case EnumData.GoodsKind.XiongBaoMoShi:
                return 999;
            default:
                // Any other kind logs an error and returns -1, so a caller comparing a count
                // against the result must handle -1 separately.
                Debug.LogError("Dev: goods is none");
                return -1;
        }
    }

    public bool Music
    {
        // Music and Sound each read true until a false is stored.
        get { return data.DataReadBool("music", true); }
        set { data.DataWrite("music", value); }
    }
    public bool Sound
    {
        get { return data.DataReadBool("sound", true); }
        set { data.DataWrite("sound", value); }
    }

    public string LastPassNumberUpdate
    {
        // Stored under "lastReshLevel", a key that differs from the property name; empty when
        // unset.
        get { return data.DataReadString("lastReshLevel", string.Empty); }
        set { data.DataWrite("lastReshLevel", value); }
    }

    public int MaxLightingCount
    {
        // Fixed value with no setter and no stored key, so every read gives 999.
        get { return 999; }
    }

    //临时选坦克，跳转到商店使用，2013/12/4
    public TankKind TempCheckedTank
    {
        get
        {
            // Turns a stored token back into a TankKind; an empty or unrecognised string gives
            // TankKind.Null. Example: after the setter stores "hejin" for JiDongZS, this returns
            // JiDongZS.
            switch (data.DataReadString("tempcheckedtank", string.Empty))
            {
                case "huixiong": return TankKind.NaMiTK;
                case "tianqi": return TankKind.ShengHuaZZ;
                case "huanying": return TankKind.HuanYingJG;
                case "hejin": return TankKind.JiDongZS;
                case "feiji": return TankKind.HunDunFY;
                case "xiongMao": return TankKind.GangTieYX;
                default: return TankKind.Null;
            }
        }
        set
        {
            // Tokens must match the getter's cases exactly for a round trip; a TankKind not listed
            // here writes nothing and leaves the previous token in place.
            switch (value)
            {
                case TankKind.NaMiTK: data.DataWrite("tempcheckedtank", "huixiong"); break;
                case TankKind.ShengHuaZZ: data.DataWrite("tempcheckedtank", "tianqi"); break;
                case TankKind.HuanYingJG: data.DataWrite("tempcheckedtank", "huanying"); break;
                case TankKind.JiDongZS: data.DataWrite("tempcheckedtank", "hejin"); break;
                case TankKind.HunDunFY: data.DataWrite("tempcheckedtank", "feiji"); break;
                case TankKind.GangTieYX: data.DataWrite("tempcheckedtank", "xiongMao"); break;
                case TankKind.Null: data.DataWrite("tempcheckedtank", string.Empty); break;
            }
        }
    }

    private void SetTankHpLevel(TankKind _tank, int _val)
    {
        // Writes one per-tank key holding the given value; TankKind.Null and any unlisted kind
        // write nothing. The key for HunDunFY is spelled feiJihp with a capital J, unlike the
        // lower-case feiji token used by TempCheckedTank, so readers of this key must use the same
        // spelling.
        switch (_tank)
        {
            case TankKind.NaMiTK: data.DataWrite("huixionghp", _val); break;
            case TankKind.ShengHuaZZ: data.DataWrite("tianqihp", _val); break;
            case TankKind.HuanYingJG: data.DataWrite("huanyinghp", _val); break;
            case TankKind.JiDongZS: data.DataWrite("hejinhp", _val); break;
            case TankKind.HunDunFY: data.DataWrite("feiJihp", _val); break;
            case TankKind.GangTieYX: data.DataWrite("xiongMaohp", _val); break;
        }
    }

    public EnumData.bulletDisplay BulletDisplayForCheck
    {
        get
        {
            // Depends on God.Instance.tankM being set; the result follows the currently selected
            // tank, not TempCheckedTank.
            switch (God.Instance.tankM.curSelectTank)
            {
                case TankKind.NaMiTK:
                    return EnumData.bulletDisplay.xiaodaodan;               
                case TankKind.ShengHuaZZ:
                    return EnumData.bulletDisplay.xinBullet;
                case TankKind.HuanYingJG:
                    return EnumData.bulletDisplay.superDaoDan;
                case TankKind.JiDongZS:
                    return EnumData.bulletDisplay.iceBall;
                case TankKind.HunDunFY:
                    return EnumData.bulletDisplay.shayuDaoDan;
                case TankKind.GangTieYX:
                    return EnumData.bulletDisplay.lanQiu;
                default:
                    // Unlisted tanks, including TankKind.Null, log an error but still return
                    // bengdou, so callers always get a value.
                    Debug.LogError("bulletKind is error");
                    return EnumData.bulletDisplay.bengdou;
            }
        }        
    }

    private void SetTankATKLevel(TankKind _tank, int _val)
    {
        // Mirrors SetTankHpLevel with an Attack suffix on each key; unlisted kinds write nothing.
        switch (_tank)
        {
            case TankKind.NaMiTK: data.DataWrite("huixiongAttack", _val); break;
            case TankKind.ShengHuaZZ: data.DataWrite("tianqiAttack", _val); break;
            case TankKind.HuanYingJG: data.DataWrite("huanyingAttack", _val); break;
            case TankKind.JiDongZS: data.DataWrite("hejinAttack", _val); break;
            case TankKind.HunDunFY: data.DataWrite("feiJiAttack", _val); break;
            case TankKind.GangTieYX: data.DataWrite("xiongMaoAttack", _val); break;
        }
    }

    public string JunXianImageName(EnumData.MiliRank _miliRank)
    {
        // Each name is "JunXian_" followed by the enum member's name, for example ShaoWei02 gives
        // "JunXian_ShaoWei02". A rank with no case here falls through to the XinBing sprite name.
        switch (_miliRank)
        {
            case EnumData.MiliRank.LieBing01: return "JunXian_LieBing01";
            case EnumData.MiliRank.LieBing02: return "JunXian_LieBing02";
            case EnumData.MiliRank.LieBing03: return "JunXian_LieBing03";
            case EnumData.MiliRank.XiaShi01: return "JunXian_XiaShi01";
            case EnumData.MiliRank.XiaShi02: return "JunXian_XiaShi02";
            case EnumData.MiliRank.XiaShi03: return "JunXian_XiaShi03";
            case EnumData.MiliRank.ZhongShi01: return "JunXian_ZhongShi01";
            case EnumData.MiliRank.ZhongShi02: return "JunXian_ZhongShi02";
            case EnumData.MiliRank.ZhongShi03: return "JunXian_ZhongShi03";
            case EnumData.MiliRank.ShangShi01: return "JunXian_ShangShi01";
            case EnumData.MiliRank.ShangShi02: return "JunXian_ShangShi02";
            case EnumData.MiliRank.ShangShi03: return "JunXian_ShangShi03";
            case EnumData.MiliRank.ShaoWei01: return "JunXian_ShaoWei01";
            case EnumData.MiliRank.ShaoWei02: return "JunXian_ShaoWei02";
            case EnumData.MiliRank.ShaoWei03: return "JunXian_ShaoWei03";
            case EnumData.MiliRank.ZhongWei01: return "JunXian_ZhongWei01";
            case EnumData.MiliRank.ZhongWei02: return "JunXian_ZhongWei02";
            case EnumData.MiliRank.ZhongWei03: return "JunXian_ZhongWei03";
            case EnumData.MiliRank.ShangWei01: return "JunXian_ShangWei01";
            case EnumData.MiliRank.ShangWei02: return "JunXian_ShangWei02";
            case EnumData.MiliRank.ShangWei03: return "JunXian_ShangWei03";
            case EnumData.MiliRank.ShaoXiao01: return "JunXian_ShaoXiao01";
            case EnumData.MiliRank.ShaoXiao02: return "JunXian_ShaoXiao02";
            case EnumData.MiliRank.ShaoXiao03: return "JunXian_ShaoXiao03";
            case EnumData.MiliRank.ZhongXiao01: return "JunXian_ZhongXiao01";
            case EnumData.MiliRank.ZhongXiao02: return "JunXian_ZhongXiao02";
            case EnumData.MiliRank.ZhongXiao03: return "JunXian_ZhongXiao03";
            case EnumData.MiliRank.ShangXiao01: return "JunXian_ShangXiao01";
            case EnumData.MiliRank.ShangXiao02: return "JunXian_ShangXiao02";
            case EnumData.MiliRank.ShangXiao03: return "JunXian_ShangXiao03";
            case EnumData.MiliRank.ShaoJiang01: return "JunXian_ShaoJiang01";
            case EnumData.MiliRank.ShaoJiang02: return "JunXian_ShaoJiang02";
            case EnumData.MiliRank.ShaoJiang03: return "JunXian_ShaoJiang03";
            case EnumData.MiliRank.ZhongJiang01: return "JunXian_ZhongJiang01";
            case EnumData.MiliRank.ZhongJiang02: return "JunXian_ZhongJiang02";
            case EnumData.MiliRank.ZhongJiang03: return "JunXian_ZhongJiang03";
            case EnumData.MiliRank.ShangJiang01: return "JunXian_ShangJiang01";
            case EnumData.MiliRank.ShangJiang02: return "JunXian_ShangJiang02";
            case EnumData.MiliRank.ShangJiang03: return "JunXian_ShangJiang03";
            case EnumData.MiliRank.YuanShuai: return "JunXian_YuanShuai";
            // XinBing and any value not listed above end up here.
            default: return "JunXian_XinBing";
        }
    }

    public string JunXianName(EnumData.MiliRank _miliRank)
    {
        // Gives display text for the same ranks as JunXianImageName. Each rank below YuanShuai has
        // three levels shown as Lv1 to Lv3, YuanShuai has no level suffix, and unlisted values get
        // the default text.
        switch (_miliRank)
        {
            case EnumData.MiliRank.LieBing01: return "列兵Lv1";
            case EnumData.MiliRank.LieBing02: return "列兵Lv2";
            case EnumData.MiliRank.LieBing03: return "列兵Lv3";
            case EnumData.MiliRank.XiaShi01: return "下士Lv1";
            case EnumData.MiliRank.XiaShi02: return "下士Lv2";
            case EnumData.MiliRank.XiaShi03: return "下士Lv3";
            case EnumData.MiliRank.ZhongShi01: return "中士Lv1";
            case EnumData.MiliRank.ZhongShi02: return "中士Lv2";
            case EnumData.MiliRank.ZhongShi03: return "中士Lv3";
            case EnumData.MiliRank.ShangShi01: return "上士Lv1";
            case EnumData.MiliRank.ShangShi02: return "上士Lv2";
            case EnumData.MiliRank.ShangShi03: return "上士Lv3";
            case EnumData.MiliRank.ShaoWei01: return "少尉Lv1";
            case EnumData.MiliRank.ShaoWei02: return "少尉Lv2";
            case EnumData.MiliRank.ShaoWei03: return "少尉Lv3";
            case EnumData.MiliRank.ZhongWei01: return "中尉Lv1";
            case EnumData.MiliRank.ZhongWei02: return "中尉Lv2";
            case EnumData.MiliRank.ZhongWei03: return "中尉Lv3";
            case EnumData.MiliRank.ShangWei01: return "上尉Lv1";
            case EnumData.MiliRank.ShangWei02: return "上尉Lv2";
            case EnumData.MiliRank.ShangWei03: return "上尉Lv3";
            case EnumData.MiliRank.ShaoXiao01: return "少校Lv1";
            case EnumData.MiliRank.ShaoXiao02: return "少校Lv2";
            case EnumData.MiliRank.ShaoXiao03: return "少校Lv3";
            case EnumData.MiliRank.ZhongXiao01: return "中校Lv1";
            case EnumData.MiliRank.ZhongXiao02: return "中校Lv2";
            case EnumData.MiliRank.ZhongXiao03: return "中校Lv3";
            case EnumData.MiliRank.ShangXiao01: return "上校Lv1";
            case EnumData.MiliRank.ShangXiao02: return "上校Lv2";
            case EnumData.MiliRank.ShangXiao03: return "上校Lv3";
            case EnumData.MiliRank.ShaoJiang01: return "少将Lv1";
            case EnumData.MiliRank.ShaoJiang02: return "少将Lv2";
            case EnumData.MiliRank.ShaoJiang03: return "少将Lv3";
            case EnumData.MiliRank.ZhongJiang01: return "中将Lv1";
            case EnumData.MiliRank.ZhongJiang02: return "中将Lv2";
            case EnumData.MiliRank.ZhongJiang03: return "中将Lv3";
            case EnumData.MiliRank.ShangJiang01: return "上将Lv1";
            case EnumData.MiliRank.ShangJiang02: return "上将Lv2";
            case EnumData.MiliRank.ShangJiang03: return "上将Lv3";
            case EnumData.MiliRank.YuanShuai: return "元帅";
            default: return "新兵";
        }
    }

    public EnumData.MiliRank GetJunXian(int _xunzhangCount)
    {
        // Tests thresholds from the highest rank down and returns the first one reached, which
        // depends on XunZhangCountOfJunXian rising strictly with rank. Example: 265 is below
        // ShangWei01's 300 and every higher threshold, then meets ZhongWei03's 260, so the result
        // is ZhongWei03.
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.YuanShuai)) return EnumData.MiliRank.YuanShuai;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangJiang03)) return EnumData.MiliRank.ShangJiang03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangJiang02)) return EnumData.MiliRank.ShangJiang02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangJiang01)) return EnumData.MiliRank.ShangJiang01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongJiang03)) return EnumData.MiliRank.ZhongJiang03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongJiang02)) return EnumData.MiliRank.ZhongJiang02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongJiang01)) return EnumData.MiliRank.ZhongJiang01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoJiang03)) return EnumData.MiliRank.ShaoJiang03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoJiang02)) return EnumData.MiliRank.ShaoJiang02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoJiang01)) return EnumData.MiliRank.ShaoJiang01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangXiao03)) return EnumData.MiliRank.ShangXiao03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangXiao02)) return EnumData.MiliRank.ShangXiao02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangXiao01)) return EnumData.MiliRank.ShangXiao01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongXiao03)) return EnumData.MiliRank.ZhongXiao03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongXiao02)) return EnumData.MiliRank.ZhongXiao02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongXiao01)) return EnumData.MiliRank.ZhongXiao01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoXiao03)) return EnumData.MiliRank.ShaoXiao03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoXiao02)) return EnumData.MiliRank.ShaoXiao02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoXiao01)) return EnumData.MiliRank.ShaoXiao01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangWei03)) return EnumData.MiliRank.ShangWei03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangWei02)) return EnumData.MiliRank.ShangWei02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangWei01)) return EnumData.MiliRank.ShangWei01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongWei03)) return EnumData.MiliRank.ZhongWei03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongWei02)) return EnumData.MiliRank.ZhongWei02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongWei01)) return EnumData.MiliRank.ZhongWei01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoWei03)) return EnumData.MiliRank.ShaoWei03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoWei02)) return EnumData.MiliRank.ShaoWei02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShaoWei01)) return EnumData.MiliRank.ShaoWei01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangShi03)) return EnumData.MiliRank.ShangShi03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangShi02)) return EnumData.MiliRank.ShangShi02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ShangShi01)) return EnumData.MiliRank.ShangShi01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongShi03)) return EnumData.MiliRank.ZhongShi03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongShi02)) return EnumData.MiliRank.ZhongShi02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.ZhongShi01)) return EnumData.MiliRank.ZhongShi01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.XiaShi03)) return EnumData.MiliRank.XiaShi03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.XiaShi02)) return EnumData.MiliRank.XiaShi02;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.XiaShi01)) return EnumData.MiliRank.XiaShi01;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.LieBing03)) return EnumData.MiliRank.LieBing03;
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.LieBing02)) return EnumData.MiliRank.LieBing02;
        // Any count below 10, including zero and negative counts, falls through to XinBing.
        if (_xunzhangCount >= XunZhangCountOfJunXian(EnumData.MiliRank.LieBing01)) return EnumData.MiliRank.LieBing01;
        return EnumData.MiliRank.XinBing;
    }

    public int XunZhangCountOfJunXian(EnumData.MiliRank _miliRank)
    {
        // Thresholds rise strictly: by 10 up to 100, by 20 up to 260, then in larger, uneven steps
        // up to 1500. A changed value must keep that order, because GetJunXian checks ranks
        // top-down and stops at the first threshold reached.
        switch (_miliRank)
        {
            case EnumData.MiliRank.LieBing01: return 10;
            case EnumData.MiliRank.LieBing02: return 20;
            case EnumData.MiliRank.LieBing03: return 30;
            case EnumData.MiliRank.XiaShi01: return 40;
            case EnumData.MiliRank.XiaShi02: return 50;
            case EnumData.MiliRank.XiaShi03: return 60;
            case EnumData.MiliRank.ZhongShi01: return 70;
            case EnumData.MiliRank.ZhongShi02: return 80;
            case EnumData.MiliRank.ZhongShi03: return 90;
            case EnumData.MiliRank.ShangShi01: return 100;
            case EnumData.MiliRank.ShangShi02: return 120;
            case EnumData.MiliRank.ShangShi03: return 140;
            case EnumData.MiliRank.ShaoWei01: return 160;
            case EnumData.MiliRank.ShaoWei02: return 180;
            case EnumData.MiliRank.ShaoWei03: return 200;
            case EnumData.MiliRank.ZhongWei01: return 220;
            case EnumData.MiliRank.ZhongWei02: return 240;
            case EnumData.MiliRank.ZhongWei03: return 260;
            case EnumData.MiliRank.ShangWei01: return 300;
            case EnumData.MiliRank.ShangWei02: return 330;
            case EnumData.MiliRank.ShangWei03: return 360;
            case EnumData.MiliRank.ShaoXiao01: return 390;
            case EnumData.MiliRank.ShaoXiao02: return 420;
            case EnumData.MiliRank.ShaoXiao03: return 460;
            case EnumData.MiliRank.ZhongXiao01: return 500;
            case EnumData.MiliRank.ZhongXiao02: return 540;
            case EnumData.MiliRank.ZhongXiao03: return 580;
            case EnumData.MiliRank.ShangXiao01: return 620;
            case EnumData.MiliRank.ShangXiao02: return 700;
            case EnumData.MiliRank.ShangXiao03: return 750;
            case EnumData.MiliRank.ShaoJiang01: return 800;
            case EnumData.MiliRank.ShaoJiang02: return 850;
            case EnumData.MiliRank.ShaoJiang03: return 900;
            case EnumData.MiliRank.ZhongJiang01: return 950;
            case EnumData.MiliRank.ZhongJiang02: return 1000;
            case EnumData.MiliRank.ZhongJiang03: return 1100;
            case EnumData.MiliRank.ShangJiang01: return 1200;
            case EnumData.MiliRank.ShangJiang02: return 1300;
            case EnumData.MiliRank.ShangJiang03: return 1400;
            case EnumData.MiliRank.YuanShuai: return 1500;
            // XinBing and unlisted ranks need no medals; GetJunXian never tests this value.
            default: return 0;
        }
    }
}
