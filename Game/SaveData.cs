/// <summary>
/// Defines string constants naming stored values: login history, sound settings, item and currency
/// counts, unlocked level, chosen tank, and per-tank upgrade entries. Code must use each constant's
/// value, which can differ from its name; for example lightingCount is "lightingcout" and xiongBaos
/// is "xiongbao". The per-tank keys form six groups of 13, each a tank's base string followed by a
/// stat suffix whose casing varies between groups.
/// </summary>
public class SaveData
{
    /// <summary>
    /// The value is all lower case; string comparison is case-sensitive, so "UserName" would be a
    /// different key.
    /// </summary>
    public const string UserName = "username";
    /// <summary> 连续登陆记录 </summary>
    public const string loginAmount = "lianxuLogin";
    public const string lastLoginTime = "lastLoginTime";
    /// <summary> 闪电回复时间记录 </summary>
    public const string lastLightTime = "lastLightTime";
    /// <summary> 每日领闪电次数最后领取时间 </summary>
    public const string lastReshLevel = "lastReshLevel";
    /// <summary>
    /// 游戏音乐开关
    /// </summary>
    public const string music = "music";
    /// <summary>
    /// 游戏声音开关
    /// </summary>
    public const string sound = "sound";
    /// <summary> 许愿星次数 </summary>
    public const string wish = "wish";
    /// <summary> 双倍奖励 </summary>
    public const string doubleGold = "doubleGold";
    /// <summary> 炸弹</summary>
    public const string bombers = "bombers";
    /// <summary> 熊宝 </summary>
    public const string xiongBaos = "xiongbao";
    /// <summary>
    /// 各种铁(钱)
    /// </summary>
    public const string cannons = "cannons";

    /// <summary> 已购买铁壳 </summary>
    public const string buyedTieQiao = "tieqiao";
    /// <summary> 已购生命上限</summary>
    public const string buyedHp = "buyHp";

    /// <summary>
    /// unLockLevel and newLevel have values equal to their identifiers, unlike many constants here.
    /// </summary>
    public const string unLockLevel = "unLockLevel";
    public const string newLevel = "newLevel";
    /// <summary> 当前选择的坦克 </summary>
    public const string curCheckedTank = "curCheckedTank";
    /// <summary> 再次进度条使用的坦克 </summary>
    public const string TempCheckedTank = "tempcheckedtank";

    /// <summary> 金币数量 </summary>
    public const string goldCount = "goldcount";
    /// <summary> 钻石数量 </summary>
    public const string diamondCount = "diamondcount";
    /// <summary> 闪电数量 </summary>
    public const string lightingCount = "lightingcout";

    //通用
    public const string huiXiongTank = "huixiong";
    /// <summary>
    /// These base strings, with huixiong above, begin the matching stat keys below; feiJi keeps its
    /// capital J and xiongMao its capital M.
    /// </summary>
    public const string tianQiTank = "tianqi";
    public const string huanYingTank = "huanying";
    public const string heJinTank = "hejin";
    public const string feiJiTank = "feiji";
    /// <summary>
    /// Named without the Tank suffix, although its stat constants below are named xiongMaoTank
    /// followed by the stat.
    /// </summary>
    public const string xiongMao = "xiongMao";
    //灰熊
    public const string huiXiongTankHp = "huixionghp";
    /// <summary>
    /// Each stat key is the base string plus a suffix: "huixiong" + "Attack" gives
    /// "huixiongAttack". Suffix casing differs between tanks, so use these constants rather than
    /// building keys by concatenation.
    /// </summary>
    public const string huiXiongTankAttack = "huixiongAttack";
    public const string huiXiongTankFire = "huixiongFire";
    public const string huiXiongTankBulletSpeed = "huixiongbulletSpeed";
    public const string huiXiongTankMoveSpeed = "huixiongmoveSpeed";
    public const string huiXiongTankTimeStop = "huixiongtimestop";
    public const string huiXiongTankBaoHu = "huixiongbaohu";
    public const string huiXiongTankTieQiao = "huixiongtieqiao";
    public const string huiXiongTankXunZhang = "huixiongxunzhang";
    public const string huiXiongTankShengmingHuifu = "huixiongshengminghuifu";
    public const string huiXiongTankCLS = "huixiongcls";
    public const string huiXiongTankGoldAdd = "huixionggoldadd";
    public const string huiXiongTankScoreAdd = "huixiongscoreadd";

    public const string tianQiTankHp = "tianqihp";
    public const string tianQiTankAttack = "tianqiAttack";
    public const string tianQiTankFire = "tianqiFire";
    public const string tianQiTankBulletSpeed = "tianqibulletSpeed";
    /// <summary>
    /// This group's move-speed suffix is all lower case: "tianqimovespeed", not the
    /// "tianqimoveSpeed" that concatenating the huixiong suffix would give.
    /// </summary>
    public const string tianQiTankMoveSpeed = "tianqimovespeed";
    public const string tianQiTankTimeStop = "tianqitimestop";
    public const string tianQiTankBaoHu = "tianqibaohu";
    public const string tianQiTankTieQiao = "tianqitieqiao";
    public const string tianQiTankXunZhang = "tianqixunzhang";
    public const string tianQiTankShengmingHuifu = "tianqishengminghuifu";
    public const string tianQiTankCLS = "tianqicls";
    public const string tianQiTankGoldAdd = "tianqigoldadd";
    public const string tianQiTankScoreAdd = "tianqiscoreadd";

    public const string huanYingTankHp = "huanyinghp";
    public const string huanYingTankAttack = "huanyingAttack";
    /// <summary>
    /// From this group on the fire suffix is "fire"; the two groups above use "Fire".
    /// </summary>
    public const string huanYingTankFire = "huanyingfire";
    public const string huanYingTankBulletSpeed = "huanyingbulletSpeed";
    public const string huanYingTankMoveSpeed = "huanyingmoveSpeed";
    public const string huanYingTankTimeStop = "huanyingtimestop";
    public const string huanYingTankBaoHu = "huanyingbaohu";
    public const string huanYingTankTieQiao = "huanyingtieqiao";
    public const string huanYingTankXunZhang = "huanyingxunzhang";
    public const string huanYingTankShengmingHuifu = "huanyingshengminghuifu";
    public const string huanYingTankCLS = "huanyingcls";
    public const string huanYingTankGoldAdd = "huanyinggoldadd";
    public const string huanYingTankScoreAdd = "huanyingscoreadd";

    /// <summary>
    /// Same 13 suffixes as the huanying group, after the base "hejin".
    /// </summary>
    public const string heJinTankHp = "hejinhp";
    public const string heJinTankAttack = "hejinAttack";
    public const string heJinTankFire = "hejinfire";
    public const string heJinTankBulletSpeed = "hejinbulletSpeed";
    public const string heJinTankMoveSpeed = "hejinmoveSpeed";
    public const string heJinTankTimeStop = "hejintimestop";
    public const string heJinTankBaoHu = "hejinbaohu";
    public const string heJinTankTieQiao = "hejintieqiao";
    public const string heJinTankXunZhang = "hejinxunzhang";
    public const string heJinTankShengmingHuifu = "hejinshengminghuifu";
    public const string heJinTankCLS = "hejincls";
    public const string heJinTankGoldAdd = "hejingoldadd";
    public const string heJinTankScoreAdd = "hejinscoreadd";

    /// <summary>
    /// Every key here starts with "feiJi" with a capital J, as in "feiJihp".
    /// </summary>
    public const string feiJiTankHp = "feiJihp";
    public const string feiJiTankAttack = "feiJiAttack";
    public const string feiJiTankFire = "feiJifire";
    public const string feiJiTankBulletSpeed = "feiJibulletSpeed";
    public const string feiJiTankMoveSpeed = "feiJimoveSpeed";
    public const string feiJiTankTimeStop = "feiJitimestop";
    public const string feiJiTankBaoHu = "feiJibaohu";
    public const string feiJiTankTieQiao = "feiJitieqiao";
    public const string feiJiTankXunZhang = "feiJixunzhang";
    public const string feiJiTankShengmingHuifu = "feiJishengminghuifu";
    public const string feiJiTankCLS = "feiJicls";
    public const string feiJiTankGoldAdd = "feiJigoldadd";
    public const string feiJiTankScoreAdd = "feiJiscoreadd";

    /// <summary>
    /// Keys start with "xiongMao" and use the same lower-case "fire" and mixed-case "moveSpeed"
    /// suffixes as the hejin group.
    /// </summary>
    public const string xiongMaoTankHp = "xiongMaohp";
    public const string xiongMaoTankAttack = "xiongMaoAttack";
    public const string xiongMaoTankFire = "xiongMaofire";
    public const string xiongMaoTankBulletSpeed = "xiongMaobulletSpeed";
    public const string xiongMaoTankMoveSpeed = "xiongMaomoveSpeed";
    public const string xiongMaoTankTimeStop = "xiongMaotimestop";
    public const string xiongMaoTankBaoHu = "xiongMaobaohu";
    public const string xiongMaoTankTieQiao = "xiongMaotieqiao";
    public const string xiongMaoTankXunZhang = "xiongMaoxunzhang";
    public const string xiongMaoTankShengmingHuifu = "xiongMaoshengminghuifu";
    public const string xiongMaoTankCLS = "xiongMaocls";
    public const string xiongMaoTankGoldAdd = "xiongMaogoldadd";
    public const string xiongMaoTankScoreAdd = "xiongMaoscoreadd";
}
