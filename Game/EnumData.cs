/*
 * Groups the game's enums as nested types inside EnumData, so code refers to them as
 * EnumData.MiliRank and so on. Members without explicit values count up from the previous member,
 * so inserting or reordering one renumbers every implicit member after it. Types whose members all
 * have explicit values, such as Menu, NpcTank, NpcAI and EquipKind, keep their numbers.
 */
using UnityEngine;




public class EnumData
{
    /// <summary>
    /// Forty-one values, from XinBing = 0 to YuanShuai = 40; after XinBing each tier has three
    /// grades, so ShaoWei01 to ShaoWei03 are 13 to 15.
    /// </summary>
    public enum MiliRank
    {
        XinBing = 0,
        LieBing01,
        LieBing02,
        LieBing03,
        XiaShi01,//下士        
        XiaShi02,
        XiaShi03,
        ZhongShi01,//中士
        ZhongShi02,
        ZhongShi03,
        ShangShi01,//上士
        ShangShi02,
        ShangShi03,
        ShaoWei01,//少尉
        ShaoWei02,
        ShaoWei03,
        ZhongWei01,//中尉
        ZhongWei02,
        ZhongWei03,
        ShangWei01,//上尉
        ShangWei02,
        ShangWei03,
        ShaoXiao01,//少校
        ShaoXiao02,
        ShaoXiao03,
        ZhongXiao01,//中校
        ZhongXiao02,
        ZhongXiao03,
        ShangXiao01,//上校
        ShangXiao02,
        ShangXiao03,
        ShaoJiang01,//少将
        ShaoJiang02,
        ShaoJiang03,
        ZhongJiang01,//中将
        ZhongJiang02,
        ZhongJiang03,
        ShangJiang01,//上将
        ShangJiang02,
        ShangJiang03,
        YuanShuai,//元帅
    };
    public enum Menu
    {
        LevelSelectMenu = 0,
        MainMenu = 1,
        ListMenu = 2,
        Warehouse_Normal = 3,
        Warehouse_Tank_cannon = 4,	//炮塔背包界面	
        Warehouse_Tank_hujia = 5,	//护甲背包界面
        Warehouse_Tank_lvdai = 6,	//旅带背包界面
        Warehouse_Tank_paoguan = 7,	//炮管背包界面		
    };
    public enum BulletSource
    {
        friendly,
        enemy,
        thirdParty
    };
    public enum GoodsKind
    {
        Null = 0,
        Gold = 1,
        Diamond = 2,
        TongQiangTieBi = 3,
        ChaoJiDaoDan = 4,
        HongZhaJiQun = 5,
        XiongBaoMoShi = 6
    };
    /// <summary>
    /// Null = 0 and ATK5 = 1; the rest count up to TankXiongMao = 11.
    /// </summary>
    public enum Wish
    {
        Null = 0,
        ATK5 = 1,//下一关才开启
        ATK10,
        ATK20,
        Gold5,
        Gold10,
        Gold20,
        GoldDouble,
        DiamondDouble,
        TankHuanYing,//下一关才开启
        TankHeJin,	//下一关才开启
        TankFeiJi,	//下一关才开启
        TankXiongMao,//下一关才开启
    };

    /// <summary>
    /// Null is the last member (5), so it is not the default value; a zero-initialized ControlKeys
    /// field reads OpenFire.
    /// </summary>
    public enum ControlKeys
    {
        OpenFire = 0,
        Forward,
        Back,
        Left,
        Right,
        Null
    };

    public enum OverKind
    {
        Fail = 0,
        Win = 1
    };

    public enum NpcTank
    {
        ShanMao = 0,
        LieQuan = 1,
        XiNiu = 2,
        ZiBao = 3,
        HuoJianChe = 4,
        KaQiuSha = 5,
        YunShuChe = 6,
        HeiLong = 7,
        ChiLong = 8,
        DuLong = 9,
        DiaoBao = 10,
        BuJiTa = 11
    };
    public enum NpcAI
    {
        AI_walk = 0,
        AI_hit_point = 1,
        AI_hit_die = 2,
        AI_hit_boom = 3,
        AI_HuoJian_Point = 4,
        AI_HuoJian_HitHero = 5,
        AI_HuoJian_HitHome = 6,
        AI_KaQiuSha_HitHero = 7,
        AI_KaQiuSha_HitHome = 8,
        AI_YunShuChe = 9,
        AI_ZiBao_hit_die = 10,
        AI_ZiBao_HitHome = 11,
        AI_HeiLong = 12,
        AI_HeiLong02 = 13,
        AI_HeiLong03 = 14,
        AI_DuLong01 = 15,
        AI_DuLong02 = 16,
        AI_DuLong03 = 17
    };
    /// <summary>
    /// Null is 5, the last member; a default field reads GangTie, which is 0.
    /// </summary>
    public enum EquipType
    {
        GangTie = 0,  //钢铁
        LieYan,		  // 烈焰
        YinXue,      // 银削
        Gold,       // 金色	
        BaiJin,     //白金
        Null
    };
    public enum CoinKind
    {
        GoldCoin = 0,
        SilverCoin,
        copperCoin
    }
    /// <summary>
    /// Null = 0, so a default field reads Null; White = 1 and the rest count up to JingTi = 12.
    /// </summary>
    public enum ColorValue
    {
        Null = 0,
        White = 1,
        Green,
        Blue,
        Purple,
        PurpleA1,
        EliteWhite,
        EliteGreen,
        EliteBlue,
        DiYuWhite,
        DiYuGreen,
        DiYuBlue,
        JingTi
    };

    /// <summary>
    /// Shares XueBao, TimeStop and TieQiao at values 0 to 2 with PropKind, but the members from 3
    /// on differ, so a numeric cast between the two types keeps the same name only for those three.
    /// </summary>
    public enum GamePromptKind
    {
        XueBao = 0,
        TimeStop,
        TieQiao,
        XunZhang,
        BaoHuZhao,
        BoundsOver
    }

    public enum PropKind
    {
        XueBao = 0,
        TimeStop,
        TieQiao,
        KuangBao,
        WuDi,
        Star
    }

    /// <summary>
    /// Explicit values 0 to 6 with Null = 6, so a default field reads Cannon, not Null.
    /// </summary>
    public enum EquipKind
    {
        Cannon = 0,      //炮台
        HuJia = 1,       //护甲
        LvDai = 2,       //履带
        PaoTong = 3,     //炮筒
        CaiLiao = 4,     //材料
        CaiLiaoAndEquip = 5,
        Null = 6
    };

    public enum Account
    {
        Gold = 0,
        Diamond = 1
    }

    public enum ActiveTaskKind
    {
        intensifyEquip = 0,
        usedTheProp,
        wipeOutTheBoss,
        passPuTongLevel,
        passEliteLevel,
        passInfiniteLevel,
    };

    /// <summary>
    /// Runs from bengdou = 0 to iceBall = 9; the trailing comma after iceBall is allowed and adds
    /// no member.
    /// </summary>
    public enum bulletDisplay
    {
        bengdou = 0,
        dadaodan,
        xiaodaodan,
        xiaolizi,
        xinBullet,
        superDaoDan,
        shayuDaoDan,
        lanQiu,
        zhuiZong,
        iceBall,
    };
};
