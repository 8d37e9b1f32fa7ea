/*
 * Holds the game's static lookup data and per-level state: sprite name constants, dialogue rows,
 * task counters, in-level gold and diamond balances, task texts and tables indexed by level. Level
 * numbers appear in two forms: the task-type arrays hold 1-based numbers, while in the task-text
 * and elite-name arrays level 1 sits at index 0. The in-level balances exist only as encrypted
 * strings. ResetDeCodeData seeds them from the saved database, and every later add or read goes
 * through GameingDataSystem's Encrypt and DeCodeToInt. The task counters are plain statics that
 * ClearTaskRecord clears together.
 */
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// 图标，材质，项链名称
/// </summary>
public class ImageData
{
    /// <summary>
    /// Several of these constants share a value (the "hz", "sjtz" and "tank_small" entries), so
    /// those names resolve to the same asset.
    /// </summary>
    public const string goldIco = "resources_Gold";
    public const string dimondIco = "resources_diamond";
    public const string lightingIco = "resources_lightning";
    public const string tongQiangTieBiIco = "";
    public const string chaoJiDaoDanIco = "";
    public const string hongZhaJiIco = "";
    public const string pointDark = "point_unselecte";
    public const string pointBright = "point_selecte";
    public const string hpName = "life";
    public const string attackName = "gjl";
    public const string timeStopName = "sjtz";
    public const string BaoHuName = "bhz";
    public const string TieQiaoName = "tq";
    public const string XunZhangName = "hz";
    public const string hpBackName = "jxb";
    public const string clsName = "qps";
    public const string failImageName = "lose";
    public const string winImageName = "win";
    public const string failFontName = "0lose";
    public const string winFontName = "0win";
    public const string listDarkBg = "ranking_2";
    public const string listBrightBg = "ranking_1";
    public const string tankName = "tank_small";
    public const string chilunName = "hz";
    public const string timeName = "sjtz";
    public const string huiXiongName = "tank_small";
    public const string tianQiName = "hz";
    public const string huanYingName = "sjtz";
}
/// <summary>
/// Every field and helper here is static, so all callers share one copy and a value persists until
/// some code reassigns it.
/// </summary>
public class LevelData {
    public class npcLevel { public TankKind tank; public int lv; public npcLevel(TankKind _tank, int _lv) { tank = _tank; lv = _lv; } }
    public class equipLevel { public int atk; public int hp; public equipLevel(int p_atk, int p_hp) { atk = p_atk; hp = p_hp; } }
    public class Say
    {
        /// <summary>
        /// Column positions within one dialogue row of strings. Say(string[]) reads columns 2 to 5
        /// through these and never reads columns 0 and 1.
        /// </summary>
        private enum enFields
        {
            k_fields_levelid = 0, //关卡ID
            k_fields_modelid = 1, //模型ID
            k_fields_position = 2,//位置
            k_fields_role = 3,//角色
            k_fields_soundfile = 4,//声音文件
            k_fields_content = 5,  //内容
        }
        public SayPosition mPosition;
        public SayRole mSayRole = SayRole.Null;
        public string sayContent = string.Empty;
        public string soundid;

        /// <summary>
        /// Builds a line from a parsed row. Position and role come from int.Parse of columns 2 and
        /// 3 and are cast straight to the enums, so a role cell of "4" gives SayRole.Null. A
        /// non-numeric cell throws FormatException, a row shorter than six entries throws
        /// IndexOutOfRangeException, and a number outside an enum's range is still cast without
        /// error.
        /// </summary>
        public Say(string[] values)
        {
            mPosition = (SayPosition)int.Parse(values[((int)enFields.k_fields_position)]);
            mSayRole = (SayRole)int.Parse(values[((int)enFields.k_fields_role)]);
            sayContent = values[((int)enFields.k_fields_content)];
            soundid = values[((int)enFields.k_fields_soundfile)];
        }
        /// <summary>
        /// When the caller gives no sound id, it defaults to "-1".
        /// </summary>
        public Say(SayPosition _pos, SayRole _role, string _content, string _soundid = "-1")
        {
            mPosition = _pos;
            mSayRole = _role;
            sayContent = _content;
            soundid = _soundid;
        }
    }
    public enum SayPosition
    {
        Left,
        Right,
    }
    public enum SayRole
    {
        /// <summary>
        /// Ordinals run Male1 = 0, Female1 = 1, Male2 = 2, Female2 = 3, Null = 4, Angela = 5, and
        /// Say(string[]) maps the role column by these numbers.
        /// </summary>
        Male1, Female1, Male2, Female2,Null,Angela
    }
    public static UIGotoType goType = UIGotoType.ActiveCenter;
    public static int materialLevelIndex = 0;
    public static int goldLevelIndex = 0;
    public static string lastControl = string.Empty;

    /// <summary>
    /// ClearTaskRecord does not reset this counter.
    /// </summary>
    public static int BossCount_Die = 0;

    //任务记录
	public static int TaskRecord_TankCount = 0;

    public static int TaskRecord_RocketCarCount = 0;

    public static int TaskRecord_KaQiuShaCount = 0;

    public static int TaskRecord_TurretCount = 0;

    public static int TaskRecord_GuangLingTa = 0;

    public static int TaskRecord_PropXueBaoCount = 0;

    public static int TaskRecord_PropKuangBaoCount = 0;

    public static int TaskRecord_PropHuDunCount = 0;

    public static int TaskRecord_PropTimeStop = 0;

    public static int TaskRecord_PropTieQiao = 0;

    /// <summary>
    /// Starts at 1 rather than 0, and ClearTaskRecord restores it to 1 as well.
    /// </summary>
    public static int TaskRecord_HeroHP = 1;

	public static int TaskRecord_MuXiangZiCount = 0;

    public static int TaskRecord_KuangBao = 0;

    //记录当前关卡的数据，不是本地数据！！！

	private static string __DiamondCount_Gameing;
    /// <summary>
    /// Seeds both in-level balances from the saved diamond and gold counts. It has to run before
    /// the Add methods or either getter, because those decode the stored strings and would
    /// otherwise work on values never taken from the save.
    /// </summary>
    public static void ResetDeCodeData()
    {
		__DiamondCount_Gameing = GameingDataSystem.Instance.Encrypt(ServerData.Instance.database.diamondCount);
		__GoldCount_Gameing =  GameingDataSystem.Instance.Encrypt(ServerData.Instance.database.goldCount);
    }
    /// <summary>
    /// Decodes the current balance, adds p_count and re-encrypts the sum. A negative p_count lowers
    /// it, and no bound is applied. Example: a stored 120 plus 30 is saved encrypted as 150.
    /// </summary>
    public static void AddDiamondCount_Gameing(int p_count)
    {
        __DiamondCount_Gameing = GameingDataSystem.Instance.Encrypt(DiamondCount_Gameing + p_count);
    }
    public static void AddGoldCount_Gameing(int p_count)
    {
		__GoldCount_Gameing = GameingDataSystem.Instance.Encrypt(GoldCount_Gameing + p_count);
    }

    /// <summary>
    /// Decodes on every read and never caches the plain number, so the encrypted string stays the
    /// only copy.
    /// </summary>
    public static int DiamondCount_Gameing
    {
        get { return GameingDataSystem.Instance.DeCodeToInt(__DiamondCount_Gameing); }
    }
	private static string __GoldCount_Gameing;
    public static int GoldCount_Gameing
    {
		get { return GameingDataSystem.Instance.DeCodeToInt(__GoldCount_Gameing); }
    }
    /// <summary>
    /// 清除任务记录
    /// </summary>
    public static void ClearTaskRecord()
    {
        // Resets every task counter, but leaves BossCount_Die and the encrypted balances
        // untouched.
        TaskRecord_TankCount = 0;
        TaskRecord_RocketCarCount = 0;
        TaskRecord_KaQiuShaCount = 0;
        TaskRecord_TurretCount = 0;
        TaskRecord_GuangLingTa = 0;

        TaskRecord_PropXueBaoCount = 0;
        TaskRecord_PropKuangBaoCount = 0;
        TaskRecord_PropHuDunCount = 0;
        TaskRecord_PropTimeStop = 0;
        TaskRecord_PropTieQiao = 0;

        TaskRecord_HeroHP = 1;

        TaskRecord_KuangBao = 0;

        TaskRecord_MuXiangZiCount = 0;
    }
    /// <summary>
    /// 判定数组中是否存在某个数
    /// </summary>
    /// <param name="p_Arr"></param>
    /// <param name="p_target"></param>
    /// <returns></returns>
    protected static bool InArray(int[] p_Arr, int p_target)
    {
        // Linear scan that stops at the first match. An empty array returns false, and a null
        // array throws NullReferenceException at p_Arr.Length.
        bool _bool = false;
        for (int i = 0; i < p_Arr.Length; i++)
        {
            if (p_Arr[i] == p_target)
            {
                _bool = true;
                break;
            }
        }
        return _bool;
    }
    /// <summary>
    /// Level groups by task type, using 1-based level numbers. Together the six arrays cover levels
    /// 1 to 45, with each number in exactly one group, so the order of the checks in LevelTaskType
    /// does not change its result within that range.
    /// </summary>
    private static int[] quanJianDiJun = { 1, 4, 13, 18, 23, 28, 34, 39, 44 };
    private static int[] shouWeiJiDi = { 2, 6, 11, 16, 21, 26, 31, 36, 41 };
    private static int[] shouJiJingHe = { 3, 14, 19, 29, 42 };
    private static int[] jiShaBoss = { 5, 10, 15, 20, 25, 30, 35, 40, 45 };
    private static int[] quiHuiTask = { 7, 17, 22, 27, 32, 37, 43 };
    private static int[] zhanLingRenWu = { 8, 9, 12, 24, 33, 38 };
    /// <summary>
    /// 判定任务类型.[12f953]绿色，[00ffff]青色，[ff0000]红色，[ffffff]白色
    /// </summary>
    /// <param name="p_lv"></param>
    /// <returns></returns>
    public static string LevelTaskType(int p_lv)
    {
        // Starts from the label prefix and appends the name of the first group that contains p_lv.
        // Example: p_lv = 10 is found only in jiShaBoss. A level outside 1–45, such as 0 or 46,
        // matches no group and returns just the prefix.
        string str = "[00ffff]任务类型：[ffffff]";
        if (InArray(quanJianDiJun, p_lv))
        { str += "全歼敌军"; }
        else if (InArray(shouWeiJiDi, p_lv))
        { str += "守卫基地"; }
        else if (InArray(shouJiJingHe, p_lv))
        { str += "收集晶核"; }
        else if (InArray(jiShaBoss, p_lv))
        { str += "击杀BOSS"; }
        else if (InArray(quiHuiTask, p_lv))
        { str += "摧毁任务"; }
        else if (InArray(zhanLingRenWu, p_lv))
        { str += "占领任务"; }
        return str;
    }

    #region~任务梗概
	/// <summary>
	/// One briefing per level, and the trailing markers put level 1 at index 0, so level n is read
	/// at index n−1.
	/// </summary>
	public static string[] levelTaskAbount = { "突袭红狼外围基地，[12f953]全歼[ffffff]敌方坦克！",//1
        "坚守[12f953]60[-]秒，[12f953]保护[ffffff]我方[12f953]基地[ffffff]不被反政府武装突破！",//2
        "阻止反政府军的计划，夺回3枚[12f953]晶核[ffffff]！", //3
        "反政府武装的增援部队到达，奎恩和丽莎埋伏在此地[12f953]全歼[ffffff]他们！",		
		"到达敌军[12f953]赛尔[ffffff]基地，消灭新型研制的[12f953]黑龙坦克！[ffffff]",//5
        "[12f953]保护[ffffff]赛尔基地内部的我方[12f953]基地[ffffff]，[12f953]60秒[ffffff]内不被敌人攻陷！",
        "[12f953]清除[ffffff]赛尔基地中所有[12f953]敌方炮塔[ffffff]！",
        "切断反政府军补给，立即出击！炸毁[12f953]核能电厂[ffffff]！",
        "发现3座敌方的[12f953]晶石矿场[ffffff]，接近矿场让工程师停止矿场的运作！",
        "成功狙击敌人增援，敌人派出最强[12f953]赤龙装甲[ffffff]守护防线，突破它！",//10
        "突破敌方防线后，找到了我方的[12f953]临时基地[ffffff]，保护它[12f953]60秒钟[ffffff]！",
        "敌军撤离时在核电站安放了[12f953]纳米炸弹[ffffff]，火速前去[12f953]拆除炸弹[-]！",
        "赛尔基地基本收复，[12f953]全歼[ffffff]剩余[12f953]敌人[ffffff]的武装力量！",
        "新的[12f953]临时基地[ffffff]缺少动力供应，寻找到[12f953]3块晶核[ffffff]以提供电力！",
        "消灭[12f953]毒龙坦克[ffffff]以及[12f953]红狼[ffffff]残党！", //15
        "进驻航空城[12f953]茵菲尼特[ffffff]，建立我方临时基地，[12f953]坚守75秒[ffffff]！",
        "打乱敌人部署！[12f953]摧毁[ffffff]敌方所有的后勤[12f953]补给塔[ffffff]！",//17
        "[12f953]全歼[ffffff]敌方前进基地的[12f953]所有坦克[ffffff]，夺回航空城前方据点！",
        "临时基地的资源严重匮乏，立即去[12f953]3处晶石矿场[ffffff]采集能源！",
        "[12f953]黑龙坦克[ffffff]再次出现，立即出击，务必将其彻底摧毁！",
        "临时基地被敌军发现，大量部队强攻过来，[12f953]坚守75秒！[-]",
        "主动出击！摧毁敌方前沿[12f953]临时基地[ffffff]！", //22
        "敌方基地已经摧毁，追击敌方残余部队，[12f953]全歼敌方坦克[-]！",
        "切断反抗军在[12f953]航空城[ffffff]后勤补给，炸掉[12f953]核能电厂[ffffff]！",
        "[12f953]赤龙坦克[ffffff]再次出现，将其歼灭！",
        "阻挡敌人的反扑！\n[12f953]坚守基地75秒！[-]", //26
        "[12f953]摧毁6辆[-]红狼研制的新型陆战级[12f953]导弹车[-]！",//27
        "进攻敌方据点！[12f953]全歼敌方坦克[-]！",
        "建立我方基地需要更多能源，抢先获得关卡中[12f953]3枚晶核[ffffff]！",
        "摧毁[12f953]毒龙坦克[ffffff]，彻底解放航空城[12f953]茵菲尼特[ffffff]！",
        "[12f953]坚守90秒！[-]在敌人的[12f953]科技城-欧塞尔[ffffff]建立临时基地！", //31
        "新目标！摧毁[-]在科技城的[12f953]敌方基地[-]！",//32
        "[12f953]占领[-]敌方[12f953]矿场[-]！彻底切断他们的能源供给！",//33
        "阻挡敌方增援部队，[12f953]全歼敌方所有坦克[-]！", //34
        "消灭[12f953]黑龙王坦克[ffffff]以及[12f953]红狼[ffffff]残党！",//35
        "敌人正在猛攻我军临时基地！立即回防！[12f953]坚守基地90秒！[-]",//36
        "进攻敌方防御阵地！[12f953]摧毁[-]所有敌方[12f953]炮塔[ffffff]！",
        "修复我方被攻占的核电站，[12f953]拆除[-]敌军留下的[12f953]炸弹[-]！",
        "闪电突袭敌方军工厂！[12f953]全歼[-]敌方[12f953]坦克[-]！",
        "反攻时刻到了！全线进攻前，[12f953]击杀[-]敌方最新型的[12f953]赤龙装甲",//40
        "重回旧地，却发现联军基地正遭受围攻！[12f953]坚守基地90秒！[-]",//41
        "收回临时基地，需要[12f953]5颗晶核[ffffff]回复能源！",//42
        "[12f953]摧毁[-]地方在[12f953]科技城-欧塞尔[ffffff]最后的[12f953]临时基地[ffffff]！",
        "深入科技城内部基地，一鼓作气[12f953]全歼所有敌方坦克[-]！",
        "摧毁[12f953]毒龙坦克[ffffff]，彻底解放科技城[12f953]欧塞尔[ffffff]！",};//45
    #endregion

    /// <summary>
    /// Each row holds six ints. No value in a column falls from one row to the next, and the final
    /// rows repeat one identical row, so any index into that tail yields the same numbers.
    /// </summary>
    public static int[,] ZhanLiBuZuData = new int[,]{ 
	    //玩家HP,ATK,
	    //npc1HP,ATK,
	    //npc2HP,ATK,
	    //npc3HP,ATK
		{1, 1, 1, 1, 1, 1,}, 
		{1, 1, 1, 1, 1, 1,}, 
		{2, 1, 1, 1, 1, 1,}, 
		{3, 1, 1, 1, 1, 1,}, 
		{4, 1, 1, 1, 1, 1,}, 
		{5, 1, 1, 1, 1, 1,}, 
		{6, 2, 1, 1, 1, 1,}, 
		{7, 3, 1, 1, 1, 1,}, 
		{8, 4, 1, 1, 1, 1,}, 
		{9, 4, 1, 1, 1, 1,}, 
		{11, 5, 2, 1, 1, 1,}, 
		{12, 6, 3, 2, 1, 1,}, 
		{13, 7, 4, 3, 2, 1,}, 
		{14, 8, 5, 4, 3, 1,}, 
		{15, 9, 6, 5, 4, 2,}, 
		{15, 10, 7, 6, 5, 3,}, 
		{15, 11, 8, 7, 7, 4,}, 
		{15, 13, 10, 9, 8, 6,}, 
		{15, 15, 11, 10, 10, 7,}, 
		{15, 16, 13, 11, 11, 9,}, 
		{15, 18, 14, 12, 12, 10,}, 
		{15, 19, 15, 14, 13, 11,}, 
		{15, 21, 16, 15, 14, 12,}, 
		{15, 22, 18, 16, 15, 13,}, 
		{15, 24, 19, 17, 16, 14,}, 
		{15, 25, 20, 18, 17, 15,}, 
		{15, 26, 21, 19, 18, 16,}, 
		{15, 28, 22, 20, 19, 17,}, 
		{15, 29, 23, 21, 20, 18,}, 
		{15, 30, 24, 22, 21, 19,}, 
		{15, 30, 26, 23, 22, 20,}, 
		{15, 30, 30, 27, 25, 22,}, 
		{15, 30, 33, 30, 28, 26,}, 
		{15, 30, 37, 33, 31, 29,}, 
		{15, 30, 40, 36, 34, 31,}, 
		{15, 30, 40, 38, 36, 33,}, 
		{15, 30, 40, 40, 39, 36,}, 
		{15, 30, 40, 40, 41, 38,}, 
		{15, 30, 40, 40, 43, 40,}, 
		{15, 30, 40, 40, 46, 42,}, 
		{15, 30, 40, 40, 48, 44,}, 
		{15, 30, 40, 40, 50, 47,}, 
		{15, 30, 40, 40, 50, 49,}, 
		{15, 30, 40, 40, 50, 50,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
		{15, 30, 40, 40, 50, 52,}, 
	};

    /// <summary>
    /// Index i holds 92 + 6·i. Index 0 is 92, index 10 is 152, and the last, index 44, is 356.
    /// </summary>
    public static int[] SalaryOfLevel = new int[]
    {
        92, 98, 104, 110, 116, 
        122, 128, 134, 140, 146, 
        152, 158, 164, 170, 176, 
        182, 188, 194, 200, 206, 
        212, 218, 224, 230, 236, 
        242, 248, 254, 260, 266, 
        272, 278, 284, 290, 296, 
        302, 308, 314, 320, 326, 
        332, 338, 344, 350, 356
    };

    /// <summary>
    /// Works from (_level + 1) % 5: remainder 1 gives 4, 2 or 3 give 2, and 4 or 0 give 1. Example:
    /// _level 0 → 4, _level 2 → 2, _level 4 → 1. The final 0 is reached only when a negative _level
    /// leaves a negative remainder, such as −3 giving −2.
    /// </summary>
    private static int MaxPassNumber(int _level)
    {
        if ((_level + 1) % 5 == 1)
        {
            return 4;
        }
        else if ((_level + 1) % 5 == 2 || (_level + 1) % 5 == 3)
        {
            return 2;
        }
        else if ((_level + 1) % 5 == 0 || (_level + 1) % 5 == 4)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns how many of three runs remain on the current elite or hell level: 3 minus the stored
    /// pass count, clamped at 0. Example: 1 recorded pass leaves 2, and 4 leaves 0. Any other level
    /// kind returns −1.
    /// </summary>
    public static int OwnPassNumber()
    {
        int result = -1;
        // curLevelIndex is treated as 1-based, so level 1 reads entry 0 of the pass arrays.
        int _level = God.Instance.levelDataM.curLevelIndex - 1;
        switch (God.Instance.levelDataM.curKind)
        {
            case LevelKind.jingYingLevel:// 精英任务
                result = 3 - ServerData.Instance.database.elitePassNumber[_level];
                if (result < 0)
                    result = 0;
                break;
            case LevelKind.diYuLevel://地狱
                result = 3 - ServerData.Instance.database.hellPassNumber[_level];
                if (result < 0)
                    result = 0;
                break;
        }
        return result;
    }

    /// <summary>
    /// Each entry is "Elite_" plus a two-digit level, with Elite_01 at index 0.
    /// </summary>
    public static string[] JingYingGuanQiaName = new string[]
    {
            "Elite_01",  
            "Elite_02",  
            "Elite_03",  
            "Elite_04",  
            "Elite_05",  
            "Elite_06",  
            "Elite_07",  
            "Elite_08",  
            "Elite_09",  
            "Elite_10",  
            "Elite_11",  
            "Elite_12",  
            "Elite_13",  
            "Elite_14",  
            "Elite_15",  
            "Elite_16",  
            "Elite_17",  
            "Elite_18",  
            "Elite_19",  
            "Elite_20",  
            "Elite_21",  
            "Elite_22",  
            "Elite_23",  
            "Elite_24",  
            "Elite_25",  
            "Elite_26",  
            "Elite_27",  
            "Elite_28",  
            "Elite_29",  
            "Elite_30",  
            "Elite_31",  
            "Elite_32",  
            "Elite_33",  
            "Elite_34",  
            "Elite_35",  
            "Elite_36",  
            "Elite_37",  
            "Elite_38",  
            "Elite_39",  
            "Elite_40",  
            "Elite_41",  
            "Elite_42",  
            "Elite_43",  
            "Elite_44",  
            "Elite_45",  
    };

    /// <summary>
    /// Chooses by _level % 5: remainders 0 and 2 give −1, 1 and 3 give 5, and 4 gives 3. Example:
    /// _level 7 → 2 → −1, and _level 9 → 4 → 3. A negative _level leaves a negative remainder that
    /// matches no case, so it returns 0.
    /// </summary>
    public static int levelLimit(int _level)
    {
        int result = 0;
        switch (_level % 5)
        {
            case 0://Boss
                result = -1;
                break;
            case 1://狙击
                result = 5;
                break;
            case 2://提升
                result = -1;
                break;
            case 3://狙击
                result = 5;
                break;
            case 4://护送
                result = 3;
                break;
        }
        return result;
    }

    /// <summary>
    /// Rolls how many material items a drop of the given colour yields, from 0 to 3. Once the
    /// warehouse holds 50 or more material items it returns 0 without rolling. Any colour other
    /// than the white, green and blue pairs also returns 0.
    /// </summary>
    public static int ExpMaterialCount(EnumData.ColorValue _color)
    {
        if (ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.CaiLiao).Count >= 50)
        {
            return 0;
        }
        int result = 0;
        int ram = 0;
        if (_color == EnumData.ColorValue.White || _color == EnumData.ColorValue.EliteWhite)
        {
            // Random.Range with int bounds excludes the maximum, so ram is 0–99 and each threshold
            // is a percentage. For white, 0 comes 5% of the time, 1 50%, 2 30% and 3 15%. Example:
            // ram 60 gives 2 here but 1 in the green branch.
            ram = UnityEngine.Random.Range(0, 100);
            if (ram < 5)
            {
                result = 0;
            }
            else if (ram < 55)
            {
                result = 1;
            }
            else if (ram < 85)
            {
                result = 2;
            }
            else
            {
                result = 3;
            }
        }
        else if (_color == EnumData.ColorValue.Green || _color == EnumData.ColorValue.EliteGreen)
        {
            // For green, 0 comes 5% of the time, 1 60%, 2 25% and 3 10%.
            ram = UnityEngine.Random.Range(0, 100);
            if (ram < 5)
            {
                result = 0;
            }
            else if (ram < 65)
            {
                result = 1;
            }
            else if (ram < 90)
            {
                result = 2;
            }
            else
            {
                result = 3;
            }
        }
        else if (_color == EnumData.ColorValue.Blue || _color == EnumData.ColorValue.EliteBlue)
        {
            // For blue, 0 comes 5% of the time, 1 70%, 2 20% and 3 5%, so the chance of 0 is the
            // same for every colour.
            ram = UnityEngine.Random.Range(0, 100);
            if (ram < 5)
            {
                result = 0;
            }
            else if (ram < 75)
            {
                result = 1;
            }
            else if (ram < 95)
            {
                result = 2;
            }
            else
            {
                result = 3;
            }
        }
        return result;
    }
}
