using UnityEngine;


/// <summary>
/// No member has a value from 6 to 10. TYPEn equals 10 plus n, so TYPE10 is 20.
/// </summary>
public    enum   AccountType
{
	ANONYMOUS = 0, // 匿名
	REGISTERED = 1, // 平台帐号
	SINA_WEIBO = 2, // 新浪微博
	QQ = 3, // QQ
	QQ_WEIBO = 4, // 腾讯微博
	ND91 = 5,
	TYPE1 = 11,
	TYPE2 = 12,
	TYPE3 = 13,
	TYPE4 = 14,
	TYPE5 = 15,
	TYPE6 = 16,
	TYPE7 = 17,
	TYPE8 = 18,
	TYPE9 = 19,
	TYPE10 = 20,
}

/// <summary>
/// Null is 0, so a map field that was never assigned reads as Null.
/// </summary>
public    enum   Environment_Map
{
	Null = 0,
	CaoDi =1,
	ChengShi =2,
	XueDi =3,
	ShaoMo =4,
	CaoDi2=5,

}



/// <summary>
/// Each member is a single bit, so platforms combine with |, and Weibo | Message is 24. No member
/// is 0, so an empty set has no name.
/// </summary>
[System.Flags]
public enum DiffusionPlatform
	{
		/// <summary>
		/// 自定义分享平台
		/// </summary>
		Custom = 1,
		/// <summary>
		/// Facebook
		/// </summary>
		Facebook = 2,
		/// <summary>
		/// Twitter
		/// </summary>
		Twitter = 4,
		/// <summary>
		/// 新浪微博
		/// </summary>
		Weibo = 8,
		/// <summary>
		/// 短信
		/// </summary>
		Message = 16,
		/// <summary>
		/// 邮件
		/// </summary>
		Mail = 32,
		/// <summary>
		/// 打印
		/// </summary>
		Print = 64,
		/// <summary>
		/// 复制
		/// </summary>
		Copy = 128,
		/// <summary>
		/// 分配给联系人
		/// </summary>
		AssignToContact = 256,
		/// <summary>
		/// 保存到相机胶卷
		/// </summary>
		SaveToCameraRoll = 512,
		/// <summary>
		/// 阅读列表
		/// </summary>
		ReadingList = 1024,
		/// <summary>
		/// Flickr
		/// </summary>
		Flickr = 2048,
		/// <summary>
		/// Vimeo
		/// </summary>
		Vimeo = 4096,
		/// <summary>
		/// 腾讯微博
		/// </summary>
		TencentWeibo = 8192,
		/// <summary>
		/// AirDrop
		/// </summary>
		AirDrop = 16384
	}
    /// <summary>
    /// Null is 2, not 0, so an unassigned Faction reads as XiongYing.
    /// </summary>
    public enum Faction 
    {
        XiongYing = 0,  //熊营
        DuLang = 1,   //獠（读廖）预言
        Null = 2,
    }
// fireUpState 状态
    public enum FireState
    {
        /// <summary>
        /// Null is 0, so a new state does nothing until it is set.
        /// </summary>
        Null =0 ,  // 什麽都不做
        Idle =1,  // 待机
        Launch = 2,   // 发射
        Scrap = 3,    // 报废
    }

    /// <summary>
    /// high is 0, so an unset quality defaults to high.
    /// </summary>
    public  enum GameQuality{
	high =0, // 高画质
	low = 1  // 低画质
}

    /// <summary>
    /// Values run from 0 to 50 with no gaps. Unity stores enum fields by number, so renumbering
    /// changes which screen saved data points to.
    /// </summary>
    public enum GameUI
    {
        ActiveCenter = 0,
        ActiveXinShouSongTank = 1,   //新手礼包界面
        ActiveTanSuoDePurple = 2,   //V7探索得紫界面
        ActiveMingYunLunPan = 3,     //命运轮盘界面
        ActiveShouChong = 4,         //首充界面
        ActiveShouChouFanZuan = 5,   //首充翻倍
        ActiveLeiJiChongZhi = 6,     //累计充值
        ActiveMeiRiChongZhi = 7,     //每日福利
        ActiveTankBiXuSi = 8,        //坦克必须死
        ActiveGoldLevel = 9,         //金币关卡活动
        ActiveShare = 10,            //分享活动
        ActiveGoldKey = 11,          //每用金币领钥匙
        ActiveCardMonth = 12,        //至尊月卡
        ActiveFightFund = 13,        //基金活动
        PvpMain = 14,                //PVP界面
        PvpMathing = 15,             //PVP匹配
        PvpStatistics = 16,          //PVP统计
        PvpGameing = 17,             //PVP打锣
        GoldLevelStatistics = 18,    //金币关卡统计
        MaterialLevelStatistics = 19,//材料关卡统计
        Driver = 20,                 //驾驶员
        DriverWarehouse = 21,        //我的驾驶员                  
        DriverUpStar = 22,           //驾驶员升级
        JoinFactionWin = 23,         //加入阵营选择界面
        TankUpStarwin = 24,          //坦克升级界面
        DriverUpStarWin = 25,        //驾驶员升级界面
        LackOfDriverPositionTerm = 26, //驾驶老族位置不足界面      
        Lottery = 27,                //抽卡
        ScoreShop = 28,              //积分商城界面
        VIP = 29,                    //VIP
        ServerSelect = 30,           //服务器选择
        ServerList = 31,             //服务器查看
        PromptInfo = 32,             //提示信息
        Panel_Prompt_AutoHide = 33,  //提示自动消失界面
        PromptAffirmOrCannel = 34,   //提示确认取消界面
        XunBao = 35,                 //寻宝界面
        ActiveAddFriends = 36,       //好友活动界面
        SkipButton = 37,             //跳过按钮
        ChengJiuUI = 38,             //成就界面
        BianQiangUI=39,              //编枪界面
        Panel_Prompt_GongNeng=40,    //功能提示窗口
        levelAbount=41,              //关卡详情
        ChallengeLevel=42,           //挑战关卡界面
        GameTask=43,                 //任务界面
        DianJin=44,                  //点金功能查看界面
        LightBuy=45,                 //闪电购买界面
        SaoDang=46,
        ResetLevelTimes=47,          //重置关卡界面
        Shop=48,                     //商店界面
        InfiniteSettle=49,                     //无限结算
        EveryDayActiveUI=50,                     //日常活动
    }
//性别
    public enum Gender
    {
        /// <summary>
        /// UNKNOW is 0, so an unset gender reads as unknown.
        /// </summary>
        UNKNOW = 0, // 未知 游戏不会使用
        MALE = 1,  //	男
        FEMALE = 2 // 女
    }

    /// <summary>
    /// Null is 14, so an unassigned GongNengType reads as XingJiDuoBao.
    /// </summary>
    public enum  GongNengType
    {
        XingJiDuoBao = 0, // 星机掠夺
        EilteLevel =1 , // 精英关卡
        HellLevel =2, // 地域关卡
        EndlessLevel = 3,
        PKMode =4, //推塔
        Driver = 5  , //  驾驶员
        EquipSystem =6,    //装备系统
        FightFund = 7,   //基金
        GoldLevel01 = 8,
        GoldLevel02 = 9,
        GoldLevel03 = 10,
        MaterialLevel01 = 11,
        MaterialLevel02 =12,
        MaterialLevel03 =13,
        Null =14,


    }

    public enum IAPType
    {
        gold =0,
        diamond =1,
        lighting=2,
    }

	//按坐地移动终端
	   public enum IAP_CLIENT
	   {
	       /// <summary>
	       /// Normal is implicitly 0 and is the default.
	       /// </summary>
	       Normal,
	       Yi_Dong_Ji_Di,
	   }
	/// <summary>
	/// Null is 8, so an unset LevelKind reads as puTongLevel. The material kinds are 4 to 6.
	/// </summary>
	public enum LevelKind
	{
		puTongLevel = 0,  // 普通关卡
		jingYingLevel =1 ,  // 精英
		diYuLevel =2 ,  // 地域关卡
        infiniteLevel=3,
        material_jinaDan =4 ,  //  材料关卡
		material_puTong =5 ,  //  材料得普通
		material_kunNan =6 ,  //  材料困难难度
		goldLevel =7 ,  //  金币
		Null =8,
	}
	
	public enum ListType
	{
		 ListOfWeek=0,//周排行

		ListOfFight=1,//战力排行

		ListOfStranger=2,//陌生人

		ListOfFriends=3,//好友
	}

	public enum LoginPromptType
	{
		 Null=0,//无效的状态(
		 
		 QQdifferentAccount=1,//QQ账号与当前账号不同
		
		 QQdifferentPlatforms=2,//QQ账号与当前平台账号不同
		 
		 WXdifferentAccount=3,//微信账号与当前账号不同
		 
		 WXdifferentPlatforms=4,//微信账号与当前平台账号不同
    }

	public enum MaterialKind
	{
		LocalHero = 0,     //  本地   
		NetworkHero  = 1,  //网络   
	}

	
	public  enum Model_UITank{
		
		
		_module_tank = 0 ,
		
		_module_tankAndRole  = 1 ,
		
		_module_equip  = 2 ,
		
		_module_tankBuy  = 3 ,
		
		
		_module_tankUpgrade  = 4 ,
		
		_module_tankJinJie  = 5 ,
		
		
		
		
	}



	//玩家引导枚举
	public enum NewPlayerTeachStep
	{
		/// <summary>
		/// Members from useshandian to upequip_back2 are implicit, 5 to 51. Inserting one there
		/// shifts every later member and makes upequip_back2 collide with the explicit 52.
		/// </summary>
		firstInMenu = 0, //首次进入游戏界面 0
		firstInMap=1, //首次进入到地图界面 1
		firstInShop=2 ,  //首次进入到商店界面 2
		
		
		StartGame=3,  //玩家开始进入游戏关卡界面  3
        inlv = 4, //4
        useshandian, //5
		zhanli , //6
		cailiao, //7
		
		
		jingyinglv , //8
		jinruzhanchang, //9
		lv1start, //10
		lvviewback, //11
		tankejidi, //12
		tankuplv,//13
		anzhuangpaodan, //14
		equippaodan, //15
		backtotankjidi, //16
		equipdes, //17
		gotoupequip, //18
		equipsel, //19
		equipselitem, //20
		equipselbox, //21
		equipselbylist, //22
		equipenter, //23
		equipqianghuabutton, //24
		equipqianghuabutton2,//25
		qianghuaBack, //26
		qianghuaBack2,//27
		mession_InButton , //28
		mession_GotoButton,//29
		mession_inLv2, //30
		mession_inGame, //31
		mession_go,//32
		defta , //33
		fustinstall , //34
		mession_Back, //35
		mission_gift_InButton, //36
		mission_gift_GetButton,//37
		mission_gift_CloseButton,//38
		iap_inbutton,//39
		iap_des,//40
		iap_backbutton,//41
		
		iap_firstGift,//42
		
		upequip_tankBaseB , //43
		upequip_upB , //44
		upequip_selEquip , //45
		upequip_selItemType , //46
		upequip_selItem , //47
		upequip_up , //48
		upequip_success , //49
		upequip_back , //50
		upequip_back2 , //51
		
		infinitylv_InButton=52 , //52
		infinitylv_say1=53 , //53
		infinitylv_say2=54 , //54
		infinitylv_userspace=55 , //55
		infinitylv_userspace_say1=56 , //56
		infinitylv_userspace_say2=57 , //57
		infinitylv_userspace_Back=58 , //58
		infinitylv_say3=59 , //59
		infinitylv_say4=60 , //60
		infinitylv_friendHelpB=61 , //61
		infinitylv_selFriend=62 , //62
		infinitylv_readyB=63 , //63
		infinitylv_Go=64 , //64
		skill_1=65 , //65
		skill_2=66 , //66


		worldLB_comeByGame=67 , //67
		worldLB_say1=68 , //68
		worldLB_Back=69 , //69
		
		
		mission2_email=70 , //70
		mission2_friend=71 , //71
		mission2_active=72 , //72
		mission2_tansuo=73 , //73
		mission2_huodong=74 , //74
		mission2_mission=75 , //75
		teachend=76 , //76
        /// <summary>
        /// From here the values are implicit again: equipjinjie is 77, one past teachend, up to
        /// clickgetbutton at 102.
        /// </summary>
        equipjinjie, //77
        jinjieselbox, // 78
        jinjiesel, //79
         backtojinjieview, //80
        backjinjieview, //81
        inlv2_1,//82
        inlv2_2,//83
        inlv2,//84
        inlv2_3,//85
        inlv2_4,//86
        lv2back,//87
        infinitygame,//88
        looklb,//89
        lbdes,//90
        lbdes2,//91
        inxunzhang,//92
        xunzhangdes,//93
        xunzhangdes2,//94
        backxunzhang,//95
        startinfinity,//96
        startinfinity1,//97
        startinfinity2,//98
        ininfinitylv,//99
        backlblayer,//100
        clickmissionbutton,//101
        clickgetbutton,//102
    }
	
	public enum  NpcKind{
		
		 /// <summary>
		 /// dr001 to dr015 take 0 to 14, one below their suffix. No member is named dr016.
		 /// </summary>
		 dr001 = 0,//通用坦克类型
		 
		 dr002 = 1,//通用坦克类型
		 
		 dr003 = 2,//通用坦克类型
		 
		 dr004 = 3,//通用坦克类型
		 
		 dr005 = 4,//通用坦克类型
		 
		 dr006 = 5,//通用坦克类型
		 
		 dr007 = 6,//通用坦克类型
		 
		 dr008 = 7,//通用坦克类型
		 
		 dr009 = 8,//通用坦克类型
		 
		 dr010 = 9,//通用坦克类型
		 
		 dr011 = 10,//通用坦克类型
		 
		 dr012 = 11,//通用坦克类型
		 
		 dr013 = 12,//通用坦克类型
		 
		 dr014 = 13,//通用坦克类型
		 
		 dr015 = 14,//通用坦克类型
		 
		 diaoBao = 15,//通用坦克类型
		
		 boss1 = 16,//NPC 类型  波哥兰姆
		 
		 boss2 = 17,//NPC 类型  沙之击
		 
		 boss3 = 18,//NPC 类型  疾腿人马
         
         boss4 = 19,//NPC 类型  百眼之凰
         
         boss5 = 20,//NPC 类型  远古钢骨
		 
		 naMiBoss = 21,//NPC 类型  纳米之魔（地域Boss） - 橘子
		 
		 hunDunBoss = 22,//NPC 类型  浑天鬼灵（地域Boss） - 樱桃
         
		 jiDongBoss = 23,//NPC 类型  机动圆齿龙（地域Boss） - 青苹果
		 
		 heJinBoss = 24,//NPC 类型  合金巨龙（地域Boss） - 葡萄
		 
		 touLingBoss = 25,//NPC 类型  骷髅魔灵（地域Boss） - 番茄
		
		 buJiTa = 26,//NPC 类型  部级塔
		 
		 diLei = 27,//NPC 类型  地雷
		 
		 youTong = 28,//NPC 类型  油桶
		 
		 daYouTong = 29,//NPC 类型  特大油桶
		 
		 ciBaoTa = 30,//NPC 类型  刺爆塔
		 
		 jiQiangTa = 31,//NPC 类型  机枪塔
         
         maBiTa = 32,//NPC 类型  打完爆炸的炮塔
        /// <summary>
        /// dr017 follows maBiTa, so it is 33, outside the pattern of the other dr members.
        /// </summary>
        dr017 = 33,
        drHome = 34,
        None = 35
		 
	}
	//价格类型
	public enum PriceType
	{
		/// <summary>
		/// Null is 0, so an unset price reads as invalid.
		/// </summary>
		Null = 0,  // 无效类型
		Gold = 1,  // 金币
		Diamond = 2, //钻石
		Medal = 3, // 勋章
	}
	/// <summary>
	/// Null is last (51), so an unset PromptInfo reads as LackOfExpBall, not Null.
	/// </summary>
	public enum PromptInfo
	{
		LackOfExpBall = 0,    // 经验球不足
		LackOfLevelTimes = 1, // 关卡次数不足
		LackOfExpLevel01 = 2, // 精英关卡01不解锁
		LackOfExpLevel02 = 3, // 精英关卡02不解锁
		LackOfExpLevel03 = 4, // 精英关卡03不解锁
		LackOfGoldLevel01 = 5, // 金币关卡01不解锁
		LackOfGoldLevel02 = 6, // 金币关卡02不解锁
		LackOfGoldLevel03 = 7, // 金币关卡03不解锁
		EndessModeUnlock = 8, // 无尽模式未解锁
		PVPModelUnlock = 9,   //  PVP未解锁
		DriverUnlock = 10,    // 驾驶员系统未解锁
		DuoBaoUnlock = 11,    // 夺宝模式未解锁
		LackOfBuyLightTimes = 12,  // 购买闪电次数不足
		LackOfInteral = 13,   //  闪电间隔时间不足
		LackOfTimes = 14,     // 次数不足
		LackOfUpDriverChip = 15, // 驾驶员碎片不足
		LackOfUpDriverTimes = 16,  // 升级驾驶员次数不足
		LackOfTankUpStar = 17,    // 坦克星级不满足条件
		LackOfJingJiTimes = 18,     // 竞技次数不足 (只有竞技才会提示这个，)
		LackOfMedel = 19,     // 勋章不足
		LackOfChengJiu = 20,  // 成就未完成 不能领
		LackOfChengJiuYiGet = 21, // 成就已经领取
		LackOfVipGift = 22, // vip礼包等级不满足条件
		LackOfEquipLv = 23, // 坦克等级不满足穿戴条件
		AccountNameError = 24, // 账号设置错误
		NickNameBuHeFa = 25 , // 昵称不合法/修改昵称  
		BuyFightFund = 26,  // 购买基金
		BuyMonthCard = 27,  // 购买月卡
		DataError = 28,     // 数据错误
		ServerError = 29,  // 服务器错误
		CSIM = 30 ,  //  过检查时的微信号
		EquipMaxLv = 31,  // 当前装备已经最高等级
		NetworkError = 32,   // 网络错误
		LockJingYingLevel = 33, //未解锁精英关卡
		LockDiYuLevel = 34, //未解锁地域关卡
        EquipSystem=35, //装备系统未解锁
		LackOfFight1200=36,//战力不足
		LackOfLightGet=37,//没有该类型闪电
        /// <summary>
        /// From here the values are implicit: upStarLv is 38, sdkLoginWin 48 and payCannel 50.
        /// Inserting a member renumbers every member after it.
        /// </summary>
        upStarLv,//提升星级
        maxStarLv,//已经达到最大等级
        lackOfJiFen,//积分不足
        lackOfTiaoZhanBi,//挑战币不足
        lackOfSaoDangStar,//扫当星级不足
        lackOfTiaoZhanTime,
        lackOfUpStarTankMaterial,
        lackOfJinJieEquipMaterial,
        lackOfVipLv,
		lackOfSaoDangTime,
		
        sdkLoginWin, //登陆成功
        sdkLoginFail, //登陆失败
		payCannel , //支付取消
        Null,
	}

	public enum PromptRolePosition
	{
		Left,
		Right,
	}
	public enum PromptTeachPosition
	{
		Up,
		Center,
		CenterDown,
		Down,
	}
	
	/// <summary>
	//道具 类型
	/// </summary>
	public enum PropKind
	{
		
		 /// <summary>
		 /// Each djNNN value is its suffix minus one, and task follows at 8.
		 /// </summary>
		 dj001 = 0,
		 dj002 = 1,
		 dj003 = 2,
		 dj004 = 3,
		 dj005 = 4,
		 dj006 = 5,
		 dj007 = 6,
		 dj008 = 7,
         task = 8
		
	}

	/// <summary>
	/// Numbering starts at 1 with Null at 0. RoleType numbers from 0, so a plain cast pairs MrA
	/// with Female1.
	/// </summary>
	public enum RoleIndex
	{
		Null = 0 , //无效索引
		MrA = 1 ,
		MrB = 2 ,
		MrC = 3 ,
		MrD = 4 ,
		MrMaKuSi = 5 , //马克斯人物
		MrShanDian = 6 //闪电人物
	}
	
	/// <summary>
	/// Null is 7, so an unset RoleType reads as Male1.
	/// </summary>
	public enum RoleType
	{
		Male1 = 0 ,
		Female1 = 1,
		Male2 = 2,
		Female2 = 3,
		MaKeSi = 4, //马克斯
		Angela = 5,//安吉拉
		ShanDian=6 , //闪电人物
		Null =7 ,
	}
	

	

	public enum ServerIP
	{
		XiaoMing=0,//小米
		
		Test = 1,//101正式服务器 包括测试外网
		
		XianYuTest=2,//101 1.5版本服务器
		
		XianYu=3,//101 1.8版本服务器
		
		IOSYueYue=4,//IOS越狱服务器
		
		LorvoTix=5,
		
		SolviVex=6,
		
		LorvoTixTest=7,
	}

	/// <summary>
	/// The order differs from ServerIP: Port_Test is 0 here but Test is 1 there, so a cast between
	/// the two pairs the wrong servers.
	/// </summary>
	public enum ServerPort
	{
		Port_Test=0,//101正式服务器 包括测试外网
		
		Port_XiaoMi=1,//小米
		
		Port_XianYuSanHu=2,//闲鱼sanhuo
		
		Port_IosYueYue=3,//IOS越狱服务器
		
		Port_LorvoTixSanHu=4,
	}
	/// <summary>
	/// The members after none are implicit, 1 to 11, ending with baoZou at 11.
	/// </summary>
	public enum SkillType
	{  
		none = 0,      // 无技能
		jianShang ,    // 减伤
		baoJi,         // 暴击(爆头)
		yinXue,        // 吸血
		burn,          // 燃烧(点燃)
		burnTimeAdd,   // 加点燃时间
		killAtkAdd,    // 击杀增加攻速
		frost,         // 冰冻;
		mianShang,     // 免伤
		frostTimeAdd,  // 加冰冻时间
		killHpReturn,  // 击杀回血
		baoZou         // 爆走

	}
	public enum SuitType
	{
		/// <summary>
		/// gangtie, lieyan and yinxue take 1, 2 and 3.
		/// </summary>
		none = 0,       // 无套装
		gangtie,        // 钢铁  	（减伤）
		lieyan,         // 烈焰（加热效果）
		yinxue
	}

	
	public enum TankKind{
		
		 /// <summary>
		 /// Null is 0, so an unset TankKind reads as invalid.
		 /// </summary>
		 Null = 0 , //无效炮台索引
		 
		 NaMiTK=1, //纳米
		 
		 ShengHuaZZ =2 , // 圣华
		 
		 HuanYingJG =3 , //幻影
		 
		 JiDongZS=4 , //机动
		 
		 HunDunZZ=5 , //浑天
		 
		 HunDunFY=6 , //浑天
		 
		 GangTieYX=7 , //钢铁
		 
		 HeJinDT=8 , // 和金
		
	}


    public enum TeachStep
    {
        /// <summary>
        /// The GongNeng entries run in a different order from GongNengType, so a TeachStep is not
        /// its GongNengType plus one: HellLevel is 2 there and 5 here.
        /// </summary>
        NUll = 0,       // 空
        GongNeng_XingJiDuoBao,    //功能引导（星机掠夺）
        GongNengType_EilteLevel,  // 功能引导（精英关卡）
        GongNengType_EndlessLevel, // 功能引导（无尽模式）
        GongNengType_PKMode,       // 功能引导（挑塔）
        GongNengType_HellLevel,    // 功能引导（地域关卡）
        GongNengType_Driver,       // 功能引导（驾驶员系统）
        GongNengType_EquipSystem,  //、功能引导（装备系统）
        GongNengType_FightFund,    // 功能引导（FightFun）
        ForceTeachStart,  // 强制引导开始
        BaseControl,      // 基础操作
        TankUpgrade,      // 坦克升级
        TankUpgradePrompt,  // 坦克升级提示
        LackOfFight,        // 战力提升
        CiBaoTa,            // 刺爆塔
        XingJiDuoBao,       // 星机掠夺
        EliteLevel,         // 精英关
        HellLevel,          // 地域关
        EquipQiangHua,      // 装备强化
        EquipJinJie,        // 装备进阶
        GoldLevelAndMaterialLevel,  // 金币关和材料关
        InfiniteLevel,      // 无尽模式(魔神塔)
        TankUpStar,         // 坦克升星
        Driver,             //驾驶员
        Email,              // 邮件
        /// <summary>
        /// Email lands on 24, so 25 is the next value. Adding a member anywhere above gives both
        /// Email and ControlCut the value 25.
        /// </summary>
        ControlCut=25,           // 底板翻转
    }

    //触屏方向
	public enum TouchDirection {

	    /// <summary>
	    /// Left is 0, so an unset direction reads as Left, not Null.
	    /// </summary>
	    Left , // 左边
	    Right , // 右边
	    Null

	}
	
	//功能wongUIGotoType
	public enum UIGotoType{
		
		/// <summary>
		/// Values run from 0 to 23 with no gaps.
		/// </summary>
		TankBase  = 0 ,
		ShopGold = 1  ,
		ShopDiamond = 2,
		ShopLight = 3,
		ActiveCenter = 4,
		GiftCenter = 5,
		EndlessMode = 6,//无尽
		ChengJiu = 7,
		ShouChongFanBei = 8,
		FightJiJin = 9,
		MothCard = 10,
		EliteLevel = 11,
		PuTongLevel = 12,
		DiYuLevel =13, 
		FriendList =14, 
		HuoYueDuJieMian =15,
		XingJiDuoBao =16,
		MingYunChouJiang =17,
		JiFenShangCheng =18,
		PkMode = 19,
		Driver =20,
		QiangHua = 21,
		JinJie = 22,
		EveryActive=23
	}
//是否解锁
	public   enum  UnLockType
	{
		Null = 0 ,//无效
		Fighting=1,//战力解锁
		Medal=2,//勋章解锁
		Elite =3,//精英关卡
		HellLevel = 4, //地域关卡
		LevelStar=5,//星级解锁
		ShouChong=6,//首冲解锁
        
	}

	public   enum   WeatherType {

	   /// <summary>
	   /// Null is implicitly 0, so an unset weather has no effect type.
	   /// </summary>
	   Null , //无效类型
	   FallingLeaves ,  //飘落的树叶
	   rain , //雨
	   snow ,  //雪
	   sandstorm  //沙尘暴
	}
    public enum bishaKind
    {
        /// <summary>
        /// Null is 8, so an unset bishaKind reads as BaoHuZhao.
        /// </summary>
        BaoHuZhao = 0,  //保护罩
        FenLie,  // 分裂
        GenZong,  //跟踪
        SanShe, // 散射
        HuiXueHuZhao,//回血护罩
        DingShiZhaDan, // 定时炸弹
        MaBiSanShe,   // 马币散射
        QuanPingHongZha,  // 全屏红弹
        Null
    }
    public enum enGameSceneID
    {
        k_scene_main = 0,
        k_scene_selectlv = 1,
        k_scene_equip = 2,
        k_scene_eauip_lvup = 3,
        k_scene_eauip_advanced = 4,
        k_scene_eauip_strengthen = 5,
        k_scene_duobao = 6,
        k_scene_challenge = 7,
        k_scene_drive = 8,
        k_scene_email = 9,
        k_scene_game_story = 10,
        k_scene_game_challenge = 11,
        k_scene_warehouse = 12,
    }
    public enum enTeachOpenType
    {
        /// <summary>
        /// force is 0, the default for an unset open type.
        /// </summary>
        k_opentype_force,
        k_opentype_tanklv, //坦克32级的时候开启
        k_opentype_passlv, //通过关卡时附加
        k_opentype_firstinscene,//第一次进入场景
    }

    /// <summary>
    /// default(giveTime) has null id and time strings and a gameTime_giveLight of zero.
    /// </summary>
    public struct giveTime
    {
        public string id;
        public string time;
        public float gameTime_giveLight;
    }
