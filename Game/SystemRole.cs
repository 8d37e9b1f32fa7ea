/*
 * Keeps the player's driver roster: which of six roles sits in each of four driver seats, and each
 * role's level, star level and chip count, plus counters for upgrades and chip drops. InitData
 * fills this state from a JSON object. Every number passes through Encrypt into a string field,
 * and the getters read it back through DeCodeToInt, so callers only ever see ints. GetTotalHp and
 * GetTotalATK count the main seat in full and the three other seats at 30%, taking per-level stats
 * from God.Instance.driverM with the key from GetID. The other methods map each RoleIndex to
 * display text, sprite names, prices and chip thresholds.
 */
using UnityEngine;
using LitJson;

public class SystemRole : MonoBehaviourBase
{
    /// <summary>
    /// Set by the first Awake. Later copies remove themselves so that Instance keeps pointing to
    /// the first one.
    /// </summary>
    static SystemRole instance;
    public static SystemRole Instance
    {
        get
        {
            return SystemRole.instance;
        }
    }

    float[] weight = new float[] { 
        0.004f,
        0.0041f, 0.0042f, 0.0043f, 0.0044f, 0.0045f, 0.0046f, 0.0047f, 0.0048f, 0.0049f,
        0.0051f, 0.0052f, 0.0053f, 0.0054f, 0.0055f, 0.0056f, 0.0057f, 0.0058f, 0.0059f, 0.006f,

        0.007f,
        0.0071f, 0.0071f, 0.0072f, 0.0072f, 0.0073f, 0.0073f, 0.0074f, 0.0074f, 0.0075f, 0.0075f,
        0.0076f, 0.0076f, 0.0077f, 0.0077f, 0.0078f, 0.0078f, 0.0079f, 0.0079f, 0.008f,
        0.009f,
        0.0091f, 0.0092f, 0.0093f, 0.0094f, 0.0095f, 0.0096f, 0.0097f, 0.0098f, 0.0099f, 0.0101f,
        0.0102f, 0.0103f, 0.0104f, 0.0105f, 0.0106f, 0.0107f, 0.0108f, 0.0109f, 0.011f,
        0.012f,
        0.0121f, 0.0121f, 0.0122f, 0.0122f, 0.0123f, 0.0123f, 0.0124f, 0.0124f, 0.0125f, 0.0125f,
        0.0126f, 0.0126f, 0.0127f, 0.0127f, 0.0128f, 0.0128f, 0.0129f, 0.0129f, 0.013f,
        0.014f,
        0.0141f, 0.0142f, 0.0143f, 0.0144f, 0.0145f, 0.0146f, 0.0147f, 0.0148f, 0.0149f, 0.0151f,
        0.0152f, 0.0153f, 0.0154f, 0.0155f, 0.0156f, 0.0157f, 0.0158f, 0.0159f, 0.016f
    };
    //设置主司机
    public RoleIndex MainDriver = RoleIndex.MrA;
    //五号位司机
    public RoleIndex Driver02;
    //六号为司机
    public RoleIndex Driver03;
    //七号位司机
    public RoleIndex Driver04;
    /// <summary>
    /// Holds Encrypt output. It is read by GetDropChipTimes and written by SetDropChipTimes and
    /// InitData.
    /// </summary>
    string dropChipTimes;
    //升级次数
    string upTimes;
    /// <summary>
    /// Each role's level, chip count and star level lives in its own string field holding Encrypt
    /// output. Levels and stars are written only by InitData, chip counts also by SetChipCount, and
    /// all of them are read through DeCodeToInt.
    /// </summary>
    string MrALv;
    string MrBLv;
    string MrCLv;
    string MrDLv;
    string MrMaKuSiLv;
    string MrShanDianLv;
    string MrAChipCount;
    string MrBChipCount;
    string MrCChipCount;
    string MrDChipCount;
    string MrMaKuSiChipCount;
    string MrShanDianChipCount;
    string MrAStarLv;
    string MrBStarLv;
    string MrCStarLv;
    string MrDStarLv;
    string MrMaKuSiStarLv;
    string MrShanDianStarLv;
    /// <summary>
    /// Seat open flags, fully rewritten by SetDriverPos. Entry 0 of openDriverSeat maps to
    /// DriverPos01.
    /// </summary>
    public bool DriverPos01 = false;
    public bool DriverPos02 = false;
    public bool DriverPos03 = false;
    public bool DriverPos04 = false;
    /// <summary>
    /// Seat texts filled by SetDriverPosTerm from desc entries 1 to 3. Seat one has no text field.
    /// </summary>
    public string DriverPosTerm02 = "";
    public string DriverPosTerm03 = "";
    public string DriverPosTerm04 = "";

    void Awake()
    {
        // A duplicate removes only this component, not its GameObject, and leaves the existing
        // instance in place.
        if (SystemRole.instance != null && SystemRole.instance != this)
        {
            GameObject.Destroy(this);
            return;
        }
        SystemRole.instance = this;
    }

    /// <summary>
    /// True when any of the six roles is below level 1 while holding more than 20 chips; exactly 20
    /// chips does not count. All six checks run, so the order of the roles does not affect the
    /// result.
    /// </summary>
    public bool HasUpgradeRole()
    {
        bool flag = false;
        if (GetLv(RoleIndex.MrA) < 1 && GetChipCount(RoleIndex.MrA) > 20)
        {
            flag = true;
        }
        if ((GetLv(RoleIndex.MrB) < 1 && GetChipCount(RoleIndex.MrB) > 20))
        {
            flag = true;
        }
        if ((GetLv(RoleIndex.MrC) < 1 && GetChipCount(RoleIndex.MrC) > 20))
        {
            flag = true;
        }
        if ((GetLv(RoleIndex.MrD) < 1 && GetChipCount(RoleIndex.MrD) > 20))
        {
            flag = true;
        }
        if ((GetLv(RoleIndex.MrMaKuSi) < 1 && GetChipCount(RoleIndex.MrMaKuSi) > 20))
        {
            flag = true;
        }
        if ((GetLv(RoleIndex.MrShanDian) < 1 && GetChipCount(RoleIndex.MrShanDian) > 20))
        {
            flag = true;
        }
        return flag;
    }
    /// <summary>
    /// Maps ids 1 to 6 to roles. Any other id, such as 0, gives RoleIndex.Null, which GetHp and
    /// GetATK turn into 0 stats.
    /// </summary>
    RoleIndex GetRoleOfID(int p_id)
    {
        RoleIndex result = RoleIndex.Null;
        switch (p_id)
        {
            case 1:
                return RoleIndex.MrA;
            case 2:
                return RoleIndex.MrB;
            case 3:
                return RoleIndex.MrC;
            case 4:
                return RoleIndex.MrD;
            case 5:
                return RoleIndex.MrMaKuSi;
            case 6:
                return RoleIndex.MrShanDian;
        }
        return result;
    }
    /// <summary>
    /// Inverse of GetRoleOfID. Null or an unlisted role gives 0.
    /// </summary>
    public int GetIDOfRole(RoleIndex p_index)
    {
        int result = 0;
        switch (p_index)
        {
            case RoleIndex.MrA:
                return 1;
            case RoleIndex.MrB:
                return 2;
            case RoleIndex.MrC:
                return 3;
            case RoleIndex.MrD:
                return 4;
            case RoleIndex.MrMaKuSi:
                return 5;
            case RoleIndex.MrShanDian:
                return 6;
        }
        return result;
    }
    /// <summary>
    /// Clears all four flags before reading, so a seat is open only when its entry's text is
    /// exactly "1". The array must hold at least four entries or the indexing throws.
    /// </summary>
    public void SetDriverPos(JsonData p_jd)
    {
        DriverPos01 = false;
        DriverPos02 = false;
        DriverPos03 = false;
        DriverPos04 = false;

        if (p_jd["data"]["openDriverSeat"][0].ToString() == "1")
        {
            DriverPos01 = true;
        }
        if (p_jd["data"]["openDriverSeat"][1].ToString() == "1")
        {
            DriverPos02 = true;
        }
        if (p_jd["data"]["openDriverSeat"][2].ToString() == "1")
        {
            DriverPos03 = true;
        }
        if (p_jd["data"]["openDriverSeat"][3].ToString() == "1")
        {
            DriverPos04 = true;
        }
    }
    /// <summary>
    /// Only desc entries 1 to 3 are read, so desc needs at least four entries.
    /// </summary>
    public void SetDriverPosTerm(JsonData p_jd)
    {
        DriverPosTerm02 = p_jd["data"]["confData"]["driverSeatDesc"]["desc"][1].ToString();
        DriverPosTerm03 = p_jd["data"]["confData"]["driverSeatDesc"]["desc"][2].ToString();
        DriverPosTerm04 = p_jd["data"]["confData"]["driverSeatDesc"]["desc"][3].ToString();
    }
    /// <summary>
    /// Each seat id goes through GetRoleOfID, so an unknown id leaves that seat Null. Every (int)
    /// cast needs a JSON integer. A missing key or a wrong type throws partway through, which keeps
    /// the fields already assigned and leaves the rest unchanged.
    /// </summary>
    public void InitData(JsonData p_jd)
    {
        MainDriver = GetRoleOfID((int)p_jd["data"]["driverData"]["driverSeat"][0]);
        Driver02 = GetRoleOfID((int)p_jd["data"]["driverData"]["driverSeat"][1]);
        Driver03 = GetRoleOfID((int)p_jd["data"]["driverData"]["driverSeat"][2]);
        Driver04 = GetRoleOfID((int)p_jd["data"]["driverData"]["driverSeat"][3]);
        upTimes = Encrypt((int)p_jd["data"]["driverData"]["upTimes"]);
        dropChipTimes = Encrypt((int)p_jd["data"]["driverData"]["dropTimes"]);
        MrALv = Encrypt((int)p_jd["data"]["driverData"]["driver1"]);
        MrBLv = Encrypt((int)p_jd["data"]["driverData"]["driver2"]);
        MrCLv = Encrypt((int)p_jd["data"]["driverData"]["driver3"]);
        MrDLv = Encrypt((int)p_jd["data"]["driverData"]["driver4"]);
        MrMaKuSiLv = Encrypt((int)p_jd["data"]["driverData"]["driver5"]);
        MrShanDianLv = Encrypt((int)p_jd["data"]["driverData"]["driver6"]);
        MrAChipCount = Encrypt((int)p_jd["data"]["driverData"]["driver1_chips"]);
        MrBChipCount = Encrypt((int)p_jd["data"]["driverData"]["driver2_chips"]);
        MrCChipCount = Encrypt((int)p_jd["data"]["driverData"]["driver3_chips"]);
        MrDChipCount = Encrypt((int)p_jd["data"]["driverData"]["driver4_chips"]);
        MrMaKuSiChipCount = Encrypt((int)p_jd["data"]["driverData"]["driver5_chips"]);
        MrShanDianChipCount = Encrypt((int)p_jd["data"]["driverData"]["driver6_chips"]);
        MrAStarLv = Encrypt((int)p_jd["data"]["driverData"]["driver1_star"]);
        MrBStarLv = Encrypt((int)p_jd["data"]["driverData"]["driver2_star"]);
        MrCStarLv = Encrypt((int)p_jd["data"]["driverData"]["driver3_star"]);
        MrDStarLv = Encrypt((int)p_jd["data"]["driverData"]["driver4_star"]);
        MrMaKuSiStarLv = Encrypt((int)p_jd["data"]["driverData"]["driver5_star"]);
        MrShanDianStarLv = Encrypt((int)p_jd["data"]["driverData"]["driver6_star"]);
    }
    /// <summary>
    /// Null or unlisted roles are ignored, and nothing is stored.
    /// </summary>
    public void SetChipCount(RoleIndex p_role, int p_count)
    {
        switch (p_role)
        {
            case RoleIndex.MrA:
                MrAChipCount = Encrypt(p_count);
                break;
            case RoleIndex.MrB:
                MrBChipCount = Encrypt(p_count);
                break;
            case RoleIndex.MrC:
                MrCChipCount = Encrypt(p_count);
                break;
            case RoleIndex.MrD:
                MrDChipCount = Encrypt(p_count);
                break;
            case RoleIndex.MrMaKuSi:
                MrMaKuSiChipCount = Encrypt(p_count);
                break;
            case RoleIndex.MrShanDian:
                MrShanDianChipCount = Encrypt(p_count);
                break;
        }
    }
    //总生命值
    public int GetTotalHp()
    {
        // Returns 0 until the Driver feature is unlocked. Each side seat is scaled and truncated
        // on its own: a main HP of 1000 plus three seats of 333 gives 1000 + 99 + 99 + 99 = 1297.
        // Empty seats add 0 through GetHp's Null check.
        int result = 0;
        if (UserData.Instance.UnlockGongNeng(GongNengType.Driver, false))
        {
            result += GetHp(MainDriver, GetStarLv(MainDriver), GetLv(MainDriver));
            result += (int)(GetHp(Driver02, GetStarLv(Driver02), GetLv(Driver02)) * 0.3f);//30%
            result += (int)(GetHp(Driver03, GetStarLv(Driver03), GetLv(Driver03)) * 0.3f);
            result += (int)(GetHp(Driver04, GetStarLv(Driver04), GetLv(Driver04)) * 0.3f);
        }
        return result;
    }
    //总攻击力
    public int GetTotalATK()
    {
        // Uses the same unlock check, 30% weighting and per-seat truncation as GetTotalHp, applied
        // to attack values.
        int result = 0;
        if (UserData.Instance.UnlockGongNeng(GongNengType.Driver, false))
        {
            result += GetATK(MainDriver, GetStarLv(MainDriver), GetLv(MainDriver));
            result += (int)(GetATK(Driver02, GetStarLv(Driver02), GetLv(Driver02)) * 0.3f);
            result += (int)(GetATK(Driver03, GetStarLv(Driver03), GetLv(Driver03)) * 0.3f);
            result += (int)(GetATK(Driver04, GetStarLv(Driver04), GetLv(Driver04)) * 0.3f);
        }
        return result;
    }
    public float GetTotalScoreAdd()
    {
        // Skips Null seats here because GetLv returns -1 for them, which GetScoreAdd would turn
        // into -0.5. Example: main driver at level 5 gives 1.0, and one side seat at level 3 adds
        // 0.5 × 0.3 = 0.15, for 1.15.
        float resulit = 0;
        if (MainDriver != RoleIndex.Null)
        {
            resulit += GetScoreAdd(GetLv(MainDriver));
        }
        if (Driver02 != RoleIndex.Null)
        {
            resulit += GetScoreAdd(GetLv(Driver02)) * 0.3f;
        }
        if (Driver03 != RoleIndex.Null)
        {
            resulit += GetScoreAdd(GetLv(Driver03)) * 0.3f;
        }
        if (Driver04 != RoleIndex.Null)
        {
            resulit += GetScoreAdd(GetLv(Driver04)) * 0.3f;
        }
        return resulit;
    }
    public int GetUpTimes()
    {
        return DeCodeToInt(upTimes);
    }
    public void SetUpTimes(int p_times)
    {
        upTimes = Encrypt(p_times);
    }
    public int GetDropChipTimes()
    {
        return DeCodeToInt(dropChipTimes);
    }
    public void SetDropChipTimes(int p_Times)
    {
        dropChipTimes = Encrypt(p_Times);
    }
    /// <summary>
    /// Upgrade count up to which GetUpPrice and GetUpPriceIco use the small price: 10 normally, or
    /// 35 for any VIP level above 0.
    /// </summary>
    int GoldDiamondValue()
    {
        int resulut = 10;
        if (UserData.Instance.mVIPInfo.vipLv > 0)
        {
            resulut = 35;
        }
        return resulut;
    }
    /// <summary>
    /// While GetUpTimes is at or below GoldDiamondValue, the small price of 10 per star applies,
    /// matching the diamond icon. After that the larger price applies. Example: a non-VIP player at
    /// star 3 with 10 upgrades pays 30, and with 11 upgrades pays 8200. Star levels outside 1 to 5
    /// give 0.
    /// </summary>
    public int GetUpPrice(int p_starLv)
    {
        int result = 0;
        switch (p_starLv)
        {
            case 1:
                if (GetUpTimes() > GoldDiamondValue())
                {
                    result = 2500;
                }
                else
                {
                    result = 10;
                }
                break;
            case 2:
                if (GetUpTimes() > GoldDiamondValue())
                {
                    result = 3500;
                }
                else
                {
                    result = 20;
                }
                break;
            case 3:
                if (GetUpTimes() > GoldDiamondValue())
                {
                    result = 8200;
                }
                else
                {
                    result = 30;
                }
                break;
            case 4:
                if (GetUpTimes() > GoldDiamondValue())
                {
                    result = 26000;
                }
                else
                {
                    result = 40;
                }
                break;
            case 5:
                if (GetUpTimes() > GoldDiamondValue())
                {
                    result = 84000;
                }
                else
                {
                    result = 50;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// Uses the same threshold test as GetUpPrice, so the icon always matches the kind of price
    /// shown.
    /// </summary>
    public string GetUpPriceIco(int p_starLv)
    {
        string result = "";
        if (GetUpTimes() > GoldDiamondValue())
        {
            result = "resources_Gold";
        }
        else
        {
            result = "resources_diamond";
        }
        return result;
    }
    /// <summary>
    /// Null or unlisted roles give 0 chips.
    /// </summary>
    public int GetChipCount(RoleIndex p_index)
    {
        int result = 0;
        switch (p_index)
        {
            case RoleIndex.MrA:
                return DeCodeToInt(MrAChipCount);
            case RoleIndex.MrB:
                return DeCodeToInt(MrBChipCount);
            case RoleIndex.MrC:
                return DeCodeToInt(MrCChipCount);
            case RoleIndex.MrD:
                return DeCodeToInt(MrDChipCount);
            case RoleIndex.MrMaKuSi:
                return DeCodeToInt(MrMaKuSiChipCount);
            case RoleIndex.MrShanDian:
                return DeCodeToInt(MrShanDianChipCount);
        }
        return result;
    }
    /// <summary>
    /// Unlisted roles, including Null, give -1 rather than 0.
    /// </summary>
    public int GetLv(RoleIndex p_index)
    {
        int result = -1;
        switch (p_index)
        {
            case RoleIndex.MrA:
                return DeCodeToInt(MrALv);
            case RoleIndex.MrB:
                return DeCodeToInt(MrBLv);
            case RoleIndex.MrC:
                return DeCodeToInt(MrCLv);
            case RoleIndex.MrD:
                return DeCodeToInt(MrDLv);
            case RoleIndex.MrMaKuSi:
                return DeCodeToInt(MrMaKuSiLv);
            case RoleIndex.MrShanDian:
                return DeCodeToInt(MrShanDianLv);
        }
        return result;
    }
    /// <summary>
    /// Unlisted roles, including Null, give -1.
    /// </summary>
    public int GetStarLv(RoleIndex p_index)
    {
        int result = -1;
        switch (p_index)
        {
            case RoleIndex.MrA:
                return DeCodeToInt(MrAStarLv);
            case RoleIndex.MrB:
                return DeCodeToInt(MrBStarLv);
            case RoleIndex.MrC:
                return DeCodeToInt(MrCStarLv);
            case RoleIndex.MrD:
                return DeCodeToInt(MrDStarLv);
            case RoleIndex.MrMaKuSi:
                return DeCodeToInt(MrMaKuSiStarLv);
            case RoleIndex.MrShanDian:
                return DeCodeToInt(MrShanDianStarLv);
        }
        return result;
    }
    /// <summary>
    /// Returns fixed display text per role, with a fallback string for Null.
    /// </summary>
    public string GetSkillName(RoleIndex p_index)
    {
        string result = "Bug啦！！！";
        switch (p_index)
        {
            case RoleIndex.MrA:
                return "雷霆霹雳";
            case RoleIndex.MrB:
                return "时空停滞";
            case RoleIndex.MrC:
                return "粉红地狱";
            case RoleIndex.MrD:
                return "领袖意志";
            case RoleIndex.MrMaKuSi:
                return "雷神怒击";
            case RoleIndex.MrShanDian:
                return "绝对领域";
        }
        return result;
    }
    /// <summary>
    /// Has text for star levels 1 to 5 only; any other level, including 0, keeps the default. Five
    /// roles prefix their text with a newline, and the last role does not.
    /// </summary>
    public string GetSkillAbount(RoleIndex p_index, int p_starLv)
    {
        string result = "路人甲";
        switch (p_index)
        {
            case RoleIndex.MrA:
                if (p_starLv == 1)
                {
                    result = "\n狂暴持续时间增加20%";
                }
                if (p_starLv == 2)
                {
                    result = "\n狂暴持续时间增加30%";
                }
                if (p_starLv == 3)
                {
                    result = "\n狂暴持续时间增加40%";
                }
                if (p_starLv == 4)
                {
                    result = "\n狂暴持续时间增加50%";
                }
                if (p_starLv == 5)
                {
                    result = "\n狂暴持续时间增加60%";
                }
                break;
            case RoleIndex.MrB:
                if (p_starLv == 1)
                {
                    result = "\n时间静止持续时间增加20%";
                }
                if (p_starLv == 2)
                {
                    result = "\n时间静止持续时间增加30%";
                }
                if (p_starLv == 3)
                {
                    result = "\n时间静止持续时间增加40%";
                }
                if (p_starLv == 4)
                {
                    result = "\n时间静止持续时间增加50%";
                }
                if (p_starLv == 5)
                {
                    result = "\n时间静止持续时间增加60%";
                }
                break;
            case RoleIndex.MrC:
                if (p_starLv == 1)
                {
                    result = "\n杀戮时间延长20%";
                }
                if (p_starLv == 2)
                {
                    result = "\n杀戮时间延长30%";
                }
                if (p_starLv == 3)
                {
                    result = "\n杀戮时间延长40%";
                }
                if (p_starLv == 4)
                {
                    result = "\n杀戮时间延长50%";
                }
                if (p_starLv == 5)
                {
                    result = "\n杀戮时间延长60%";
                }
                break;
            case RoleIndex.MrD:
                if (p_starLv == 1)
                {
                    result = "\n生命恢复的血量增加10%";
                }
                if (p_starLv == 2)
                {
                    result = "\n生命恢复的血量增加15%";
                }
                if (p_starLv == 3)
                {
                    result = "\n生命恢复的血量增加20%";
                }
                if (p_starLv == 4)
                {
                    result = "\n生命恢复的血量增加25%";
                }
                if (p_starLv == 5)
                {
                    result = "\n生命恢复的血量增加30%";
                }
                break;
            case RoleIndex.MrMaKuSi:
                if (p_starLv == 1)
                {
                    result = "\n杀戮时间的攻击力提升20%";
                }
                if (p_starLv == 2)
                {
                    result = "\n杀戮时间的攻击力提升30%";
                }
                if (p_starLv == 3)
                {
                    result = "\n杀戮时间的攻击力提升40%";
                }
                if (p_starLv == 4)
                {
                    result = "\n杀戮时间的攻击力提升50%";
                }
                if (p_starLv == 5)
                {
                    result = "\n杀戮时间的攻击力提升60%";
                }
                break;
            case RoleIndex.MrShanDian:
                if (p_starLv == 1)
                {
                    result = "每40秒增加一个可以吸收3次伤害的护盾";
                }
                if (p_starLv == 2)
                {
                    result = "每35秒增加一个可以吸收3次伤害的护盾";
                }
                if (p_starLv == 3)
                {
                    result = "每30秒增加一个可以吸收3次伤害的护盾";
                }
                if (p_starLv == 4)
                {
                    result = "每30秒增加一个可以吸收4次伤害的护盾";
                }
                if (p_starLv == 5)
                {
                    result = "每30秒增加一个可以吸收5次伤害的护盾";
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// Display name, also used to build the texts in GetChipName and GetChipAbount.
    /// </summary>
    public string GetName(RoleIndex p_index)
    {
        string result = "路人甲";
        switch (p_index)
        {
            case RoleIndex.MrA:
                return "奎恩";
            case RoleIndex.MrB:
                return "丽莎";
            case RoleIndex.MrC:
                return "莱娜";
            case RoleIndex.MrD:
                return "维加";
            case RoleIndex.MrMaKuSi:
                return "马库斯";
            case RoleIndex.MrShanDian:
                return "闪电";
        }
        return result;
    }
    public string GetRoleAbount(RoleIndex p_index)
    {
        string result = "路人甲";
        switch (p_index)
        {
            case RoleIndex.MrA:
                return "湛蓝雄鹰的急先锋，正义感爆棚，善于冲锋陷阵！";
            case RoleIndex.MrB:
                return "温柔善良的新兵教官，一直在寻找失散多年的弟弟！";
            case RoleIndex.MrC:
                return "炽热红狼的突击队长，善打硬仗，手段果决狠辣！";
            case RoleIndex.MrD:
                return "炽热红狼的指挥官，头脑冷静，智谋过人。";
            case RoleIndex.MrMaKuSi:
                return "粗犷的大叔，武器专家，年龄40多，性格开朗";
            case RoleIndex.MrShanDian:
                return "半机械改造人，丧失了人类的情感，机械人的音调";
        }
        return result;
    }
    /// <summary>
    /// Sprite name for each role; unlisted roles give "...".
    /// </summary>
    public string GetIco(RoleIndex p_index)
    {
        string result = "...";
        switch (p_index)
        {
            case RoleIndex.MrA:
                result = "boy01";
                break;
            case RoleIndex.MrB:
                result = "gril01";
                break;
            case RoleIndex.MrC:
                result = "gril02";
                break;
            case RoleIndex.MrD:
                result = "boy02";
                break;
            case RoleIndex.MrMaKuSi:
                result = "boy03";
                break;
            case RoleIndex.MrShanDian:
                result = "boy04";
                break;
        }

        return result;
    }
    /// <summary>
    /// Head sprite name for each role; unlisted roles give "...".
    /// </summary>
    public string GetHeadIco(RoleIndex p_index)
    {
        string result = "...";
        switch (p_index)
        {
            case RoleIndex.MrA:
                result = "DriverHead1";
                break;
            case RoleIndex.MrB:
                result = "DriverHead2";
                break;
            case RoleIndex.MrC:
                result = "DriverHead3";
                break;
            case RoleIndex.MrD:
                result = "DriverHead4";
                break;
            case RoleIndex.MrMaKuSi:
                result = "DriverHead5";
                break;
            case RoleIndex.MrShanDian:
                result = "DriverHead6";
                break;
        }
        return result;
    }
    /// <summary>
    /// Gets the score add.
    /// </summary>
    public float GetScoreAdd(int p_lv)
    {
        // 0.25 per level above 1: level 1 gives 0, level 5 gives 1.0, and level 0 gives -0.25.
        float result = 0f;
        result = (p_lv - 1) * 0.25f;
        return result;
    }
    /// <summary>
    /// Chips needed for star 1 to 5. Any other value falls back to 300, the same as star 5.
    /// </summary>
    public int GetNeedChipCount(int p_star)
    {
        int result = 300;
        switch (p_star)
        {
            case 1:
                result = 10;
                break;
            case 2:
                result = 30;
                break;
            case 3:
                result = 50;
                break;
            case 4:
                result = 150;
                break;
            case 5:
                result = 300;
                break;
        }
        return result;
    }
    /// <summary>
    /// Chip card sprite for each role; unlisted roles give "...".
    /// </summary>
    public string GetChipIco(RoleIndex p_index)
    {
        string result = "...";
        switch (p_index)
        {
            case RoleIndex.MrA:
                result = "card_boy1";
                break;
            case RoleIndex.MrB:
                result = "card_girl1";
                break;
            case RoleIndex.MrC:
                result = "card_girl2";
                break;
            case RoleIndex.MrD:
                result = "card_boy2";
                break;
            case RoleIndex.MrMaKuSi:
                result = "card_boy3";
                break;
            case RoleIndex.MrShanDian:
                result = "card_boy4";
                break;
        }
        return result;
    }
    /// <summary>
    /// Builds the role name plus a fixed suffix. For an unlisted role it uses GetName's fallback
    /// name.
    /// </summary>
    public string GetChipName(RoleIndex p_index)
    {
        string result = "";
        result = GetName(p_index) + "的芯片";
        return result;
    }
    /// <summary>
    /// Levels are capped at 99 but have no lower bound. The lvInfo key joins the star number and
    /// the level as text: star 2, level 15 gives "215", and star 1, level 5 gives "15". The
    /// driverInfo key comes from GetID.
    /// </summary>
    public int GetHp(RoleIndex p_index, int p_starLv, int p_lv)
    {
        if (p_index == RoleIndex.Null)
        {
            return 0;
        }
        else
        {
            if (p_lv > 99)
            {
                p_lv = 99;
            }
            return God.Instance.driverM.driverInfo[GetID(p_index)].lvInfo[p_starLv + p_lv.ToString()].hp;
        }
    }
    /// <summary>
    /// Uses the same capping and key as GetHp but reads atk.
    /// </summary>
    public int GetATK(RoleIndex p_index, int p_starLv, int p_lv)
    {
        if (p_index == RoleIndex.Null)
        {
            return 0;
        }
        else
        {
            if (p_lv > 99)
            {
                p_lv = 99;
            }
            return God.Instance.driverM.driverInfo[GetID(p_index)].lvInfo[p_starLv + p_lv.ToString()].atk;
        }
    }
    /// <summary>
    /// Key into driverInfo; Null or unlisted roles give an empty string.
    /// </summary>
    public string GetID(RoleIndex p_index)
    {
        string result = "";
        switch (p_index)
        {
            case RoleIndex.MrA:
                result = "CP001";
                break;
            case RoleIndex.MrB:
                result = "CP002";
                break;
            case RoleIndex.MrC:
                result = "CP003";
                break;
            case RoleIndex.MrD:
                result = "CP004";
                break;
            case RoleIndex.MrMaKuSi:
                result = "CP005";
                break;
            case RoleIndex.MrShanDian:
                result = "CP006";
                break;
        }
        return result;
    }
    /// <summary>
    /// Description built around GetName's result.
    /// </summary>
    public string GetChipAbount(RoleIndex p_index)
    {
        string result = "";
        result = "用来解锁/进阶驾驶员【" + GetName(p_index) + "】";
        return result;
    }
}
