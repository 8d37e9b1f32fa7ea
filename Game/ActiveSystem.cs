using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ActiveSystem : MonoBehaviour
{
	/// <summary>
	/// Backing field for the singleton. Awake assigns it, and the nested constructors read it, so
	/// ActiveItemInfo and BannerUpdateInfo can only be built after this component has woken.
	/// </summary>
	private static ActiveSystem instance;
	public static ActiveSystem Instance
	{
		get{return instance;}
	}
	
	/// <summary>
	/// The first ActiveSystem to wake becomes the singleton. Any later one calls Destroy(this),
	/// which removes only that component and leaves its GameObject alive.
	/// </summary>
	private void Awake()
	{
		if(instance != null && instance !=this)
		{
			Destroy(this);
		}
		else
		{
			instance = this;
		}
	}
	
	/// <summary>
	/// 更新Banner图片
	/// </summary>
	public class BannerUpdateInfo
	{
		public bool isUpdate = false;//是否更新
		public string index = string.Empty;
		public int version = -1;
		/// <summary>
		/// Reads id and ver from one banner entry. isUpdate comes from UpdateBanner(string,int),
		/// which compares ver with the version stored in Global. For example, ver 3 against a
		/// stored 2 gives true, and an equal version gives false.
		/// </summary>
		public BannerUpdateInfo(JsonData p_jd)
		{
			index = p_jd["id"].ToString();
			version = (int)p_jd["ver"];
			// Routes through the singleton, so Global.Instance must also exist when this
			// constructor runs.
			isUpdate = ActiveSystem.Instance.UpdateBanner(index,version);
			Debuger.Log("index<<"+index+"version<<"+version);
		}
	}
	/// <summary>
	/// Filled by InitBannerVersion and searched by IsUpdateBanner and GetBannerInfo. Keys are
	/// matched against "activity" plus an ActiveItemInfo.index, so only entries whose id has that
	/// exact form take part in downloads.
	/// </summary>
	public List<BannerUpdateInfo> mBannerVersionInfo = new List<BannerUpdateInfo>();
	
	public bool isGoldLevel = false;//true为本关出现点金关
	
	/// <summary>
	/// 竞技所需信息
	/// 进入模式
	/// </summary>
	public enum JingJiMode
	{
		Free = 0,//免费模式
		Gold,//金币模式
		Diamond,//钻石模式
	}
	public JingJiMode mJinJiMode = JingJiMode.Free;
	
	/// <summary>
	/// 系统活动类型
	/// </summary>
	public enum ActiveType
	{
		XinShouSongTank = 0,//领坦克
		TanSuoDeZiZhuang,//探索得紫装
		MingYunChouJiang,//命运抽奖
		TankBiXuSi,//坦克必洗
		ShouChongSongLi,//首充送礼
		ShanDianTianTianSong,//闪电天天送
		JinBiShuangBei,//金币双倍
		LeiJiChongZhi,//累计充值
		ShareGift,//分享送礼
		GoldLevel,//点金关
		GoldKey,//金钥匙
		CardMonth,//月卡
		FightFund,//基金
		ShouChongFanZuan,//首充翻钻
		AddFriends,//成功添加好友
		ChongZhiYouJiang,//充值有奖
		MeiRiChongZhi,//每日充值
		HuoDongLevelAdd1,//活动关
		LevelDropDouble,//关卡掉落翻倍
		GetGoldChip,//领取金币碎片
		SevenDayLogin,
		Null,//空
	}
	
	public string activeDesc;//活动描述
	public void setActiveDesc(string desc)
	{
		activeDesc = desc;
	}
	/// <summary>
	/// 竞技场相关的活动,每种模式的限时奖励时长（分）
	/// </summary>
	public int JingJi_001;//限时时间1
	/// <summary>
	/// JingJi_001 to JingJi_003 are filled from remark.light_1..3 by SetActiveInfo_JingJi_Conf.
	/// JingJi_TimeUsed is filled by SetActiveInfo_JingJi_Fin, and HasGift_TankBiXuSI reports a
	/// reward whenever it is above zero.
	/// </summary>
	public int JingJi_002;//限时时间2
	public int JingJi_003;//限时时间3
	public int JingJi_TimeUsed;//本日已战斗的次数
	/// <summary>
	/// 预留
	/// </summary>
	public int GoldLevel_001;
	/// <summary>
	/// Filled from remark.light_1..3 by SetActiveInfo_GoldLevel_Conf when a GoldLevel activity is
	/// loaded.
	/// </summary>
	public int GoldLevel_002;
	public int GoldLevel_003;
	public int GoldLevel_TimeUsed;
	
	/// <summary>
	/// frameType values that IsGiftActive treats as gift activities. hasGiftOfGift checks only
	/// these, while hasGiftOfActive and hasGiftOfBoundLevel skip them.
	/// </summary>
	private string[] GiftActive = {"001"};
	//~竞技场
	
	
	public class ActiveInfo
	{
		public string title = string.Empty;
		public string abount = string.Empty;
		public JsonData award;
		public string id = string.Empty;
		public int targetCount;
		public string index = string.Empty;
		public bool isLevelTask = false;
		/// <summary>
		/// Builds one child task row. parentId is kept in index and later matched against
		/// ActiveItemInfo.index in HTTP_GetActiveCallback to attach the row. isLevelTask is true
		/// only for the six missionType codes listed; any other code leaves it false.
		/// </summary>
		public ActiveInfo(JsonData p_json)
		{
			title = p_json["name"].ToString();
			abount = p_json["desc"].ToString();
			award = p_json["remark"];
			id = p_json["aId"].ToString();
			targetCount = (int)p_json["achieveCount"];
			index = p_json["parentId"].ToString();
			string m_type = p_json["missionType"].ToString();
			if(m_type == "001"||m_type == "002"||m_type == "003"||m_type == "011"||m_type == "029"||m_type == "015")
			{
				isLevelTask = true;
			}
		}
	}
	public class ActiveItemInfo
	{
		public ActiveType activeType;
		public string typeID;
		public string title;
		public string abount;
		public JsonData award;
		public JsonData dayTime;
		public long startTime;
		public long endTime;
		
		public bool newPlayerActive;
		public bool isHot;
		public bool isNew;
		public string index;
		
		/// <summary>
		/// Starts empty. HTTP_GetActiveCallback fills it in a second pass, after every top-level
		/// activity has been built.
		/// </summary>
		public List<ActiveInfo> Info = new List<ActiveInfo>();
		public string id = string.Empty;
		public string icoUrl = string.Empty;
		public string bannerUrl = string.Empty;
		
		public string path_Ico = string.Empty;
		public string path_Banner = string.Empty;
		/// <summary>
		/// Builds one top-level activity. The activeType code is mapped through GetActiveType on
		/// the singleton. newPlayerActive is set only when seriesDay is the string "-1", and isHot
		/// and isNew only when hot.hot and hot.new are "1". Any other value leaves these flags
		/// false.
		/// </summary>
		public ActiveItemInfo(JsonData p_jd)
		{
			activeType = ActiveSystem.instance.GetActiveType(p_jd["activeType"].ToString());
			typeID = p_jd["frameType"].ToString();
			title = p_jd["name"].ToString();
			abount = p_jd["desc"].ToString();
			award = p_jd["remark"];
			dayTime = p_jd["dayTime"];
			startTime = (long)p_jd["startTime"];
			endTime = (long)p_jd["endTime"];
			
			if(p_jd["seriesDay"].ToString() == "-1")
				newPlayerActive = true;
			if(p_jd["hot"]["hot"].ToString() == "1")
				isHot = true;
			if(p_jd["hot"]["new"].ToString() == "1")
				isNew = true;
			index = p_jd["index"].ToString();
			
			id = p_jd["_id"].ToString();
			icoUrl = p_jd["iconUrl"].ToString();
			bannerUrl= p_jd["bannerUrl"].ToString();		
			// Local image paths are derived from index. On iPhone and Android they go under
			// persistentDataPath, and on other platforms under dataPath. For example, index "3"
			// gives .../picturenotic3.jpg for the icon and .../picturenotbar3.jpg for the banner.
			if(Application.platform == RuntimePlatform.IPhonePlayer
				||Application.platform == RuntimePlatform.Android)
			{
				path_Ico = Application.persistentDataPath+"/picturenotic"+index+".jpg";
				path_Banner = Application.persistentDataPath+"/picturenotbar"+index+".jpg";
			}
			else
			{
				path_Ico = Application.dataPath+"/picturenotic"+index+".jpg";
				path_Banner = Application.dataPath+"/picturenotbar"+index+".jpg";
			}
		}
	}
	public List<ActiveItemInfo> mActives = new List<ActiveItemInfo>();
	/// <summary>
	/// Linear scan in list order that returns the first activity of that type, or null when none is
	/// loaded. Any later entries of the same type are never returned.
	/// </summary>
	public ActiveItemInfo GetActiveItemInfo(ActiveType p_type)
	{
		for(int i = 0;i<mActives.Count;i++)
		{
			if(p_type == mActives[i].activeType)
			{
				return mActives[i];
			}
		}
		return null;
	}
	public class ActiveComplete
	{
		public string id;//唯一编号
		public int curTimes;
		public int targetTime;
		public bool isGet;
		public long getDate;
		public int index;
		/// <summary>
		/// One server progress record. isGet becomes true for any activityFinish value other than
		/// the string "0". The HasGift_* checks treat curTimes &gt;= targetTime with !isGet as a
		/// reward that can still be claimed.
		/// </summary>
		public ActiveComplete(JsonData p_jd)
		{
			id = p_jd["activityId"].ToString();
			curTimes = (int)p_jd["activityTimes"];
			targetTime = (int)p_jd["activityCount"];
			if(p_jd["activityFinish"].ToString() != "0")
				isGet = true;
			getDate = (long)p_jd["getDate"];
			index =(int) p_jd["index"];
		}
	}
	/// <summary>
	/// 活动或的活动列表
	/// </summary>
	public List<ActiveComplete> mCompletes = new List<ActiveComplete>();
	/// <summary>
	/// A nonzero index marks a top-level activity. Rows with index 0 are child tasks attached to a
	/// parent through parentId.
	/// </summary>
	private bool IsTitle(JsonData p_jd)
	{
		if((int)p_jd["index"] != 0)
			return true;
		return false;
	}
	/// <summary>
	/// Returns the sprite name for an activity icon. Types without a case return the literal string
	/// "null". ShouChongFanZuan and AddFriends reuse the LeiJiChongZhi icon.
	/// </summary>
	public string GetActiveIco(ActiveType p_type)
	{
		string str = "null";
		switch(p_type)
		{
		case ActiveType.JinBiShuangBei:
			str = "shuangbeijinbitubiao";
			break;
			
		case ActiveType.LeiJiChongZhi:
			str = "leijichongzhitubiao";
			break;
			
		case ActiveType.MingYunChouJiang:
			str = "keytubiao";
			break;
			
		case ActiveType.ShanDianTianTianSong:
			str = "lighttubiao";
			break;
			
		case ActiveType.ShouChongSongLi:
			str = "hundunzhizhutubiao";
			break;
			
		case ActiveType.TankBiXuSi:
			str = "sucaitubiao";
			break;
			
		case ActiveType.TanSuoDeZiZhuang:
			str = "active_hjpTan";
			break;
			
		case ActiveType.XinShouSongTank:
			str = "shenghuozhizhutubiao";
			break;
			
		case ActiveType.GoldKey:
			str = "icon_key";
			break;
			
		case ActiveType.GoldLevel:
			str = "icon_Gold";
			break;
			
		case ActiveType.ShareGift:
			str = "icon_share";
			break;
			
		case ActiveType.CardMonth:
			str = "CardMonth_Icon";
			break;
			
		case ActiveType.FightFund:
			str = "JiJin_Icon";
			break;

		case ActiveType.ShouChongFanZuan:
			str = "leijichongzhitubiao";
			break;
		case ActiveType.AddFriends:
			str = "leijichongzhitubiao";
			break;
		}
		return str;
	}
	/// <summary>
	/// Maps the server's three-digit activeType code to the enum. An unknown code falls through to
	/// XinShouSongTank rather than Null, so "021" would be treated as XinShouSongTank.
	/// SevenDayLogin and Null are never produced here.
	/// </summary>
	private ActiveType GetActiveType(string p_index)
	{
		ActiveType m_type = ActiveType.XinShouSongTank;
		switch(p_index)
		{
		case "001":
			m_type = ActiveType.XinShouSongTank;
			break;
			
		case "002":
			m_type = ActiveType.TanSuoDeZiZhuang;
			break;
			
		case "003":
			m_type = ActiveType.MingYunChouJiang;
			break;
			
		case "004":
			m_type = ActiveType.TankBiXuSi;
			break;
			
		case "005":
			m_type = ActiveType.ShouChongSongLi;
			break;
			
		case "006":
			m_type = ActiveType.ShanDianTianTianSong;//闪电天天送
			break;
			
		case "007":
			m_type = ActiveType.JinBiShuangBei;
			break;
			
		case "008":
			m_type = ActiveType.LeiJiChongZhi;
			break;
			
		case "009":
			m_type = ActiveType.GoldLevel;
			break;
			
		case "010":
			m_type = ActiveType.ShareGift;
			break;
			
		case "011":
			m_type = ActiveType.GoldKey;
			break;
			
		case "012":
			m_type = ActiveType.CardMonth;
			break;
			
		case "013":
			m_type = ActiveType.FightFund;
			break;

		case "014":
			m_type = ActiveType.ShouChongFanZuan;
			break;
		case "015":
			m_type = ActiveType.AddFriends;
			break;
		case "016":
			m_type = ActiveType.ChongZhiYouJiang;
			break;
		case "017":
			m_type = ActiveType.MeiRiChongZhi;
			break;
		case "018":
			m_type = ActiveType.HuoDongLevelAdd1;
			break;
		case "019":
			m_type = ActiveType.LevelDropDouble;
			break;
		case "020":
			m_type = ActiveType.GetGoldChip;
			break;
		}
		return m_type;
	}
	/// <summary>
	/// 所有活动是否有奖励未领取 
	/// </summary>
	/// <returns></returns>
	public bool HasGiftOfBoundLevel(ActiveType p_type)
	{
		bool _isGift = false;
		switch(p_type)
		{
		case ActiveType.TankBiXuSi:
			_isGift = HasGift_TankBiXuSI();
			break;
		case ActiveType.GoldLevel:
			_isGift = HasGift_GoldLevel();
			break;
		}
		return _isGift;
	}
	
	/// <summary>
	/// 所有活动是否有奖励未领取 
	/// </summary>
	/// <returns></returns>
	public bool HasGift(ActiveType p_type)
	{
		bool _isGift = false;
		switch(p_type)
		{
		case ActiveType.XinShouSongTank:
			_isGift = HasGift_SongTank();
			break;
		case ActiveType.TanSuoDeZiZhuang:
			_isGift = HasGift_GetPurpleEquip();
			break;
		case ActiveType.TankBiXuSi:
			_isGift = HasGift_TankBiXuSI();
			break;
		case ActiveType.ShouChongSongLi:
			_isGift = HasGift_ShouChong();
			break;
		case ActiveType.MingYunChouJiang:
			_isGift = HasGift_MingYunChouJiang();
			break;
		case ActiveType.LeiJiChongZhi:
			_isGift = HasGift_LeiJIChongZhi();
			break;
		case ActiveType.ShouChongFanZuan:
			_isGift = HasGift_ShouChongFanDiamond();
			break;
		case ActiveType.GoldLevel:
			_isGift = HasGift_GoldLevel();
			break;
		case ActiveType.MeiRiChongZhi:
			_isGift = HasGift_ChongZhiHuanLeSong();
			break;
		case ActiveType.ShanDianTianTianSong:
			_isGift = HasGift_SongShanDian();
			break;
		}
		return _isGift;
	}
	/// <summary>
	/// 所有活动是否有奖励未领取 
	/// </summary>
	/// <returns></returns>
	public bool HasGift()
	{
		bool _isGift = false;
		if(HasGift_GetPurpleEquip()
			||HasGift_LeiJIChongZhi()
			||HasGift_MingYunChouJiang()
			||HasGift_ShouChong()
			||HasGift_SongShanDian()
			||HasGift_SongTank()
		  )
			_isGift = true;
		return _isGift;
	}
	/// <summary>
	/// Aggregate of the two level-bound checks, arena usage and gold-level times.
	/// </summary>
	public bool HasGiftOfBoundLevel()
	{
		bool _isGift = false;
		if(HasGift_TankBiXuSI()
			||HasGift_GoldLevel()
		  )
			_isGift = true;
		return _isGift;
	}
	/// <summary>
	/// Applies only once the first-charge count is positive. It reports a reward when the HunDunZZ
	/// tank is still at level 0 or below. It also reports one when the last claim was on another
	/// server calendar day and the claimed day count is within ShouChongActive_Day(). Comparing
	/// .Date ignores time of day, so for count 60 (limit 3) and day 3, a claim made yesterday still
	/// yields true.
	/// </summary>
	public bool HasGift_ShouChong()
	{
		bool _isGift = false;
		if(UserData.Instance.mShouChouData.count > 0)
		{
			if(God.Instance.tankM.GetTankInfo(TankKind.HunDunZZ).curLv<= 0)//坦克有没有被解锁
			{
				_isGift = true;
			}
			System.DateTime nowDate = ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime);
			System.DateTime getDate = ServerManager.GetServerDate(UserData.Instance.mShouChouData.getDate);
			if(nowDate.Date != getDate.Date && UserData.Instance.mShouChouData.day <= ShouChongActive_Day())
			{
				_isGift = true;
			}
		}
		return _isGift;
	}
	/// <summary>
	/// Same daily first-charge rule as HasGift_ShouChong, without the tank-unlock condition.
	/// </summary>
	public bool HasGift_ShouChongFanDiamond()
	{
		bool _isGift = false;
		if(UserData.Instance.mShouChouData.count > 0)
		{
			System.DateTime nowDate = ServerManager.GetServerDate(ServerData.Instance.database.nowServerTime);
			System.DateTime getDate = ServerManager.GetServerDate(UserData.Instance.mShouChouData.getDate);
			if(nowDate.Date != getDate.Date && UserData.Instance.mShouChouData.day <= ShouChongActive_Day())
			{
				_isGift = true;
			}
		}
		return _isGift;
	}
	/// <summary>
	/// Pairs each XinShouSongTank child task with the completion record that has the same id. For
	/// example, curTimes 5, targetTime 5 and isGet false yield true. The break leaves only the
	/// inner loop, and the result stays true once set.
	/// </summary>
	public bool HasGift_SongTank()
	{
		bool _isGift = false;
		ActiveItemInfo _actItem = instance.GetActiveItemInfo(ActiveType.XinShouSongTank);
		if(_actItem == null) return _isGift;
		
		for(int i = 0;i<_actItem.Info.Count;i++)
		{
			for(int j = 0;j<Instance.mCompletes.Count;j++)
			{
				if(_actItem.Info[i].id == Instance.mCompletes[j].id)
				{
					if(Instance.mCompletes[j].curTimes >= Instance.mCompletes[j].targetTime && !Instance.mCompletes[j].isGet)
					{
						_isGift = true;
						break;
					}
				}
			}
		}
		return _isGift;
	}
	/// <summary>
	/// Same id-matching rule as HasGift_SongTank, applied to MingYunChouJiang child tasks. Returns
	/// false when that activity is not loaded.
	/// </summary>
	public bool HasGift_MingYunChouJiang()
	{
		bool _isGift = false;
		
		ActiveItemInfo _actItem = instance.GetActiveItemInfo(ActiveType.MingYunChouJiang);
		if(_actItem == null)
			return _isGift;
		
		for(int i = 0;i<_actItem.Info.Count;i++)
		{
			for(int j = 0;j<Instance.mCompletes.Count;j++)
			{
				if(_actItem.Info[i].id == Instance.mCompletes[j].id)
				{
					if(Instance.mCompletes[j].curTimes >= Instance.mCompletes[j].targetTime && !Instance.mCompletes[j].isGet)
					{
						_isGift = true;
						break;
					}
				}
			}
		}
		return _isGift;
	}
	/// <summary>
	/// Same claimable rule for LeiJiChongZhi. With no break, every task and record pair is visited
	/// even after a match.
	/// </summary>
	public bool HasGift_LeiJIChongZhi()
	{
		bool _isGift = false;
		
		ActiveItemInfo _actItem = instance.GetActiveItemInfo(ActiveType.LeiJiChongZhi);
		if(_actItem == null)
			return _isGift;
		
		for(int i = 0;i<_actItem.Info.Count;i++)
		{
			for(int j = 0;j<Instance.mCompletes.Count;j++)
			{
				if(_actItem.Info[i].id == Instance.mCompletes[j].id)
				{
					if(Instance.mCompletes[j].curTimes >= Instance.mCompletes[j].targetTime && !Instance.mCompletes[j].isGet)
					{
						_isGift = true;
					}
				}
			}
		}
		return _isGift;
	}
	/// <summary>
	/// Same claimable rule for TanSuoDeZiZhuang child tasks.
	/// </summary>
	public bool HasGift_GetPurpleEquip()
	{
		bool _isGift = false;
		
		ActiveItemInfo _actItem = instance.GetActiveItemInfo(ActiveType.TanSuoDeZiZhuang);
		if(_actItem == null)
			return _isGift;
		
		for(int i = 0;i<_actItem.Info.Count;i++)
		{
			for(int j = 0;j<Instance.mCompletes.Count;j++)
			{
				if(_actItem.Info[i].id == Instance.mCompletes[j].id)
				{
					if(Instance.mCompletes[j].curTimes >= Instance.mCompletes[j].targetTime && !Instance.mCompletes[j].isGet)
					{
						_isGift = true;
					}
				}
			}
		}
		return _isGift;
	}
	/// <summary>
	/// Same claimable rule, but it looks up MeiRiChongZhi; HasGift maps that type here.
	/// </summary>
	public bool HasGift_ChongZhiHuanLeSong()
	{
		bool _isGift = false;
		
		ActiveItemInfo _actItem = instance.GetActiveItemInfo(ActiveType.MeiRiChongZhi);
		if(_actItem == null)
			return _isGift;
		
		for(int i = 0;i<_actItem.Info.Count;i++)
		{
			for(int j = 0;j<Instance.mCompletes.Count;j++)
			{
				if(_actItem.Info[i].id == Instance.mCompletes[j].id)
				{
					if(Instance.mCompletes[j].curTimes >= Instance.mCompletes[j].targetTime && !Instance.mCompletes[j].isGet)
					{
						_isGift = true;
					}
				}
			}
		}
		return _isGift;
	}
	
	public bool HasGift_TankBiXuSI()
	{
		bool _isGift = false;
		if(Instance.JingJi_TimeUsed > 0)
			_isGift = true;
		return _isGift;
	}
	
	/// <summary>
	/// Reports a reward while the server database shows remaining goldLevelTimes above zero.
	/// </summary>
	public bool HasGift_GoldLevel()
	{
		bool _isGift = false;
		if(ServerData.Instance.database.goldLevelTimes > 0)
			_isGift = true;
		return _isGift;
	}
	/// <summary>
	/// Checks every loaded ShanDianTianTianSong entry. It is true when the current time falls
	/// inside one of its dayTime windows and IsLightingWeiLingQu finds that window's light flag
	/// still at 0.
	/// </summary>
	public bool HasGift_SongShanDian()
	{
		bool _isGift = false;
		for(int i = 0;i<Instance.mActives.Count;i++)
		{
			if(Instance.mActives[i].activeType == ActiveType.ShanDianTianTianSong)
			{
				if(Instance.IsActiveTime(Instance.mActives[i].dayTime) && Instance.IsLightingWeiLingQu(Instance.mActives[i].dayTime))
				{
					_isGift = true;
				}
			}
		}
		return _isGift;
	}
	
	/// <summary>
	/// Maps exact first-charge count values to a day limit, for example 320 to 5 and 8000 to 15.
	/// Any other count, including -1 (see IsShouChongOver), gives 0, which blocks the day check in
	/// the first-charge methods.
	/// </summary>
	public int ShouChongActive_Day()
	{
		int day = 0;
		switch(UserData.Instance.mShouChouData.count)
		{
		case 60:
			day = 3;
			break;
		case 320:
			day = 5;
			break;
		case 750:
			day = 6;
			break;
		case 1800:
			day = 8;
			break;
		case 3800:
			day= 10;
			break;
		case 8000:
			day = 15;
			break;
		}
		return day;
	}
	/// <summary>
	/// Returns true at the first loaded activity whose frameType is not in GiftActive and for which
	/// HasGift reports a reward. All HasGift types are included, so GoldLevel and TankBiXuSi count
	/// here.
	/// </summary>
	public bool hasGiftOfBoundLevel()
	{
		for(int i = 0;i<mActives.Count;i++)
		{
			if(!Instance.IsGiftActive(Instance.mActives[i].typeID))//礼包除外
			{
				if(HasGift(Instance.mActives[i].activeType))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Same scan as hasGiftOfBoundLevel, but GoldLevel and TankBiXuSi entries are skipped as well
	/// as gift frames.
	/// </summary>
	public bool hasGiftOfActive()
	{
		for(int i = 0;i<mActives.Count;i++)
		{
			if(!Instance.IsGiftActive(Instance.mActives[i].typeID)//礼包除外
				&&Instance.mActives[i].activeType != ActiveType.GoldLevel
				&&Instance.mActives[i].activeType != ActiveType.TankBiXuSi)
			{
				if(HasGift(Instance.mActives[i].activeType))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Counterpart that checks only activities whose frameType is listed in GiftActive.
	/// </summary>
	public bool hasGiftOfGift()
	{
		for(int i = 0;i<Instance.mActives.Count;i++)
		{
			if(Instance.IsGiftActive(Instance.mActives[i].typeID))
			{
				if(HasGift(Instance.mActives[i].activeType))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Exact string match against GiftActive; null or unmatched ids return false.
	/// </summary>
	public bool IsGiftActive(string p_id)
	{
		for(int i = 0;i<GiftActive.Length;i++)
		{
			if(p_id == GiftActive[i])
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// gameStartTime and serverTime are captured together in HTTP_GetActiveCallback. IsActiveTime
	/// estimates the current server time as serverTime plus the real seconds elapsed since
	/// gameStartTime. gift_activeType remembers which activity's reward was last requested, and the
	/// reward callbacks branch on it.
	/// </summary>
	public float gameStartTime = 0f;
	public long serverTime = 0;
	public ActiveType gift_activeType = ActiveType.Null;
	/// <summary>
	/// 初始化活动Banner状态
	/// </summary>
	/// <param name="p_jd">P_jd.</param>
	public void InitBannerVersion(JsonData p_jd)
	{
		mBannerVersionInfo.Clear();
		JsonData _jd = p_jd["data"]["confData"]["activityBanner"]["update"];
		for(int i = 0;i<_jd.Count;i++)
		{
			BannerUpdateInfo _info = new BannerUpdateInfo(_jd[i]);
			mBannerVersionInfo.Add(_info);
		}
	}
	public void SetActiveInfo_JingJi_Conf(JsonData p_jd)
	{
		JingJi_001 = (int)p_jd["remark"]["light_1"];
		JingJi_002 = (int)p_jd["remark"]["light_2"];
		JingJi_003 = (int)p_jd["remark"]["light_3"];
	}
	/// <summary>
	/// Reads the number of arena battles used today from data.arenaMission.times in a full
	/// response.
	/// </summary>
	public void SetActiveInfo_JingJi_Fin(JsonData p_jd)
	{
		JingJi_TimeUsed = (int)p_jd["data"]["arenaMission"]["times"];
	}
	public void SetActiveInfo_GoldLevel_Conf(JsonData p_jd)
	{
		GoldLevel_001 = (int)p_jd["remark"]["light_1"];
		GoldLevel_002 = (int)p_jd["remark"]["light_2"];
		GoldLevel_003 = (int)p_jd["remark"]["light_3"];
	}
	public void SetActiveInfo_GoldLevel_Fin(JsonData p_jd)
	{
		
	}
	/// <summary>
	/// Asynchronous request; the result is applied in HTTP_CompleteCallback.
	/// </summary>
	public void GetActiveComplete()
	{
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetActiveComplete(),HTTP_CompleteCallback);
	}
	/// <summary>
	/// Only ret "1000" is processed, and any other response leaves mCompletes unchanged. On success
	/// it rebuilds the records, refreshes the open UIActive_GetPurple_TE panel, reopens the
	/// XinShouSongTank UI when that was the last claimed type, and then shows the teaching step.
	/// </summary>
	private void HTTP_CompleteCallback(string p_text)
	{
		Debuger.Log("HTTP_CompleteCallback>>"+p_text);
		JsonData _jd = JsonMapper.ToObject(p_text);
		if(_jd["ret"].ToString() == "1000")
		{
			mCompletes.Clear();
			for(int i = 0;i<_jd["data"]["achieveActivity"].Count;i++)
			{
				mCompletes.Add(new ActiveComplete(_jd["data"]["achieveActivity"][i]));
			}
			if(UIActive_GetPurple_TE.Instance)
			{
				UIActive_GetPurple_TE.Instance.RefreshDis();
			}
			// FHTTP_GetGift does not refresh for XinShouSongTank. Instead, the alert's confirm
			// button calls SaveAffirmCallback, which refreshes, and this branch then reopens that
			// activity's UI.
			if(gift_activeType == ActiveType.XinShouSongTank)
			{
				UIMananger.Instance.InstantiateUI(GameUI.ActiveXinShouSongTank);
			}
			SystemTeach.Instance.ShowTeach(TeachStep.GoldLevelAndMaterialLevel,2);
		}
	}
	/// <summary>
	/// Applies an already parsed completion response the same way as HTTP_CompleteCallback, but
	/// without reopening UI or showing the teaching step.
	/// </summary>
	public void SetComplete(JsonData p_jd)
	{
		JsonData _jd = p_jd;
		if(_jd["ret"].ToString() == "1000")
		{
			mCompletes.Clear();
			for(int i = 0;i<_jd["data"]["achieveActivity"].Count;i++)
			{
				mCompletes.Add(new ActiveComplete(_jd["data"]["achieveActivity"][i]));
			}
			if(UIActive_GetPurple_TE.Instance)
			{
				UIActive_GetPurple_TE.Instance.RefreshDis();
			}
		}
	}
	/// <summary>
	/// Requests the activity configuration; HTTP_GetActiveCallback builds mActives from it.
	/// </summary>
	public void GetActiveInfo()
	{
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetActiveConf(),HTTP_GetActiveCallback);
	}
	/// <summary>
	/// Starts image downloads for activities whose "activity"+index banner entry is flagged for
	/// update. Only non-empty URLs are requested. Each request adds 1 to updateCount, and
	/// LoadImageFinish subtracts 1, so the counter tracks outstanding downloads; an activity with
	/// both URLs adds 2. The index is passed as the tag so the callback can rebuild the banner key.
	/// </summary>
	public void UpdateBanner()
	{
		updateCount = 0;
		for(int i = 0;i<mActives.Count;i++)
		{
			if(IsUpdateBanner("activity"+mActives[i].index) == true)//是否存在活动banner内
			{
				//更新ico
				if(mActives[i].icoUrl != string.Empty)//不等于空图片才需要获取
				{
					updateCount++;
					ServerManager.Instance.HTTP_ConnectionServer(mActives[i].icoUrl,LoadImageFinish,mActives[i].path_Ico,string.Empty+mActives[i].index);
				}
				//更新Banner
				if(mActives[i].bannerUrl != string.Empty)//不等于空图片才需要获取
				{
					updateCount++;
					ServerManager.Instance.HTTP_ConnectionServer(mActives[i].bannerUrl,LoadImageFinish,mActives[i].path_Banner,string.Empty+mActives[i].index);
				}
			}
		}
	}
	/// <summary>
	/// Stores the new banner version in Global and clears isUpdate before the image is written. The
	/// texture is encoded as PNG bytes and written to the target path. An IOException from the
	/// write is only logged.
	/// </summary>
	private void LoadImageFinish(Texture _text,string p_path,string p_tag)
	{
		Debuger.Log("图片下载成功activity"+p_tag+"Version<<"+GetBannerInfo("activity"+p_tag).version);
		//修改系统版本号v
		FinishUpdateBanner("activity"+p_tag,GetBannerInfo("activity"+p_tag).version);
		GetBannerInfo("activity"+p_tag).isUpdate = false;
		Texture2D texture = (Texture2D)_text;
		byte[] bytes = texture.EncodeToPNG();
		try
		{
			System.IO.File.WriteAllBytes(p_path,bytes);//PC
		}
		catch (System.IO.IOException e)
		{
			Debuger.Log("SaveImage__"+e);
		}
		updateCount -= 1;
	}
	/// <summary>
	/// Returns the isUpdate flag of the first entry with this key; unknown keys give false.
	/// </summary>
	private bool IsUpdateBanner(string p_index)
	{
		for(int i = 0;i<mBannerVersionInfo.Count;i++)
		{
			if(p_index == mBannerVersionInfo[i].index)//是否更新
			{
				return mBannerVersionInfo[i].isUpdate;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the first entry with this key, or null when none matches.
	/// </summary>
	private BannerUpdateInfo GetBannerInfo(string p_index)
	{
		Debuger.Log("BannerIndex<<"+p_index);
		for(int i = 0;i<mBannerVersionInfo.Count;i++)
		{
			if(p_index == mBannerVersionInfo[i].index)//对比banner需要更新图片状态
			{
				return mBannerVersionInfo[i];
			}
		}
		return null;
	}
	//更新信息
	private void HTTP_GetActiveCallback(string p_text)
	{
		Debuger.Log("HTTP_GetActiveCallback>>"+p_text);
		JsonData _jd = JsonMapper.ToObject(p_text);
		if(_jd["ret"].ToString() == "1000")
		{
			// Establishes the time base used by IsActiveTime and IsLightingWeiLingQu.
			serverTime = (long)_jd["timestamp"];
			gameStartTime = Time.realtimeSinceStartup;
			//新增活动
			mActives.Clear();
			for(int k = 0;k<_jd["data"].Count;k++)
			{
				JsonData item = _jd["data"][k];
				if(IsTitle(item))
				{
					//开始时间
					System.TimeSpan _ts = ServerManager.GetServerDate(ActiveSystem.Instance.serverTime) - ServerManager.GetServerDate((long)item["startTime"]);
					if(_ts.TotalSeconds > 0)//已经开始了
					{
						//结束时间
						System.TimeSpan _ts2 = ServerManager.GetServerDate((long)item["endTime"]) - ServerManager.GetServerDate(ActiveSystem.Instance.serverTime);
						if(_ts2.TotalSeconds > 0)//没有结束
						{
							mActives.Add(new ActiveItemInfo(item));
							if(GetActiveType(item["activeType"].ToString()) == ActiveType.TankBiXuSi)
							{
								SetActiveInfo_JingJi_Conf(item);
							}	
							if(GetActiveType(item["activeType"].ToString()) == ActiveType.GoldLevel)
							{
								SetActiveInfo_GoldLevel_Conf(item);
							}	
						}
					}
				}
			}
			//插入活动列表
			for(int i = 0;i<_jd["data"].Count;i++)
			{
				if(!IsTitle(_jd["data"][i]))
				{
					for(int j = 0;j<mActives.Count;j++)
					{
						if(_jd["data"][i]["parentId"].ToString() == mActives[j].index)
						{
							mActives[j].Info.Add(new ActiveInfo(_jd["data"][i]));
						}
					}
				}
			}
			UpdateBanner();
		}
	}
	/// <summary>
	/// int.Parse on index throws for non-numeric text, before the request is sent. gift_activeType
	/// and curLinQuInfo must be set before the request, because FHTTP_GetGift and SaveGiftOver read
	/// them when the response arrives.
	/// </summary>
	public void GetActiveGift(ActiveInfo p_info,ActiveType p_type)
	{
		m_TalkingData.Instance.TD_getActivity(p_info.id,int.Parse(p_info.index));
		
		gift_activeType = p_type;
		curLinQuInfo = p_info.award;
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetActiveGift(p_info.index,p_info.id),FHTTP_GetGift);
	}
	
	/// <summary>
	/// Same flow for a top-level activity, using its own remark as the award list.
	/// </summary>
	public void GetActiveGift(ActiveItemInfo p_info,ActiveType p_type)
	{
		m_TalkingData.Instance.TD_getActivity(p_info.id,int.Parse(p_info.index));
		
		gift_activeType = p_type;
		curLinQuInfo = p_info.award;
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetActiveGift(p_info.index,p_info.id),FHTTP_GetGift);
	}
	
	/// <summary>
	/// On ret "1000" it first records diamond or gold income from award entry 0. It then refreshes
	/// completion records, except for XinShouSongTank, where the refresh waits for the alert
	/// confirm. ShouChongSongLi reloads first-charge data and closes its panel once count is -1,
	/// and ShanDianTianTianSong updates the daily light flags. Finally, when entry 0 is "TK004" and
	/// the ShengHuaZZ tank is already above level 0, 10000 of "ME001" are saved instead of the
	/// listed award.
	/// </summary>
	private void FHTTP_GetGift(string p_text)
	{
		//方式1活动发放奖励
		Debuger.Log(p_text);
		JsonData _jd = JsonMapper.ToObject(p_text);
		if(_jd["ret"].ToString() == "1000")
		{
			//Talking data 统计钻石 金币
			if(ServerData.Instance.IsDiamond(curLinQuInfo[0]["attachType"].ToString()))
			{
				m_TalkingData.Instance.TD_productDiamond("活动奖励钻石",(int)curLinQuInfo[0]["attachCount"]);
			}
			else if(ServerData.Instance.IsGold(curLinQuInfo[0]["attachType"].ToString()))
			{
				m_TalkingData.Instance.TD_productGoldCount("活动奖励金币",(int)curLinQuInfo[0]["attachCount"]);
			}
			
			if(gift_activeType != ActiveType.XinShouSongTank)
			{
				GetActiveComplete();
			}
			if(gift_activeType == ActiveType.ShouChongSongLi)
			{
				UserData.Instance.mShouChouData.Init(_jd);
				if(IsShouChongOver())
				{
					if(UIActive_ShouChong_TE.Instance)
					Destroy(UIActive_ShouChong_TE.Instance.gameObject);
				}
			}
			if(gift_activeType == ActiveType.ShanDianTianTianSong)
			{
				ServerData.Instance.SetDailyGetLight(_jd);
			}
			
			if((curLinQuInfo[0]["attachType"].ToString() == "TK004") && (God.Instance.tankM.GetTankInfo(TankKind.ShengHuaZZ).curLv >0))
			{
				//自动合成材料包10000个
				ServerData.Instance.SaveBoundsObjects("ME001",10000,SaveGiftOver_Auto);
			}
			else
			{
				ServerData.Instance.SaveBoundsObjects(curLinQuInfo,SaveGiftOver);
			}
		}
	}
	/// <summary>
	/// Shows one AlertItem per award entry, using the item icon name and attachCount. Only
	/// XinShouSongTank gets a confirm callback, which triggers the deferred completion refresh.
	/// </summary>
	private void SaveGiftOver(string p_text)
	{
		UIAlertView p_alert = PublicUIManager.Instance.CreateAlertView();
		p_alert.SetLabelText("完成系统活动");
		p_alert.SetAbount("恭喜您！您已完成系统活动！\n请收好您的奖品！");
		AlertItem[] _items = new AlertItem[curLinQuInfo.Count];
		for(int i = 0;i<_items.Length;i++)
		{
			string _name = ServerData.Instance.GetItemIconName(curLinQuInfo[i]["attachType"].ToString());
			int _count = (int)curLinQuInfo[i]["attachCount"];
			_items[i] = new AlertItem(_name,_count,"-1");
		}
		p_alert.SetItems(_items,UIAlertView.DisplayType.smallIco);
		
		if(gift_activeType == ActiveType.XinShouSongTank)
		{
			p_alert.SetEnterDelegate(SaveAffirmCallback);
		}
	}
	private void SaveAffirmCallback(string p_tag)
	{
		GetActiveComplete();
	}
	/// <summary>
	/// Callback for the substituted save; it shows the fixed "ME001" 10000 item instead of
	/// curLinQuInfo.
	/// </summary>
	private void SaveGiftOver_Auto(string p_text)
	{
		SaveGiftOver("ME001",10000);
	}
	/// <summary>
	/// Single-item variant of the reward alert, with no confirm callback.
	/// </summary>
	private void SaveGiftOver(string p_index,int p_count)
	{
		UIAlertView p_alert = PublicUIManager.Instance.CreateAlertView();
		p_alert.SetLabelText("完成系统活动");
		p_alert.SetAbount("恭喜您！您已完成系统活动！\n请收好您的奖品！");
		AlertItem[] _items = new AlertItem[1];
		string _name = ServerData.Instance.GetItemIconName(p_index);
		int _count = p_count;
		_items[0] = new AlertItem(_name,_count,"-1");
		p_alert.SetItems(_items,UIAlertView.DisplayType.smallIco);
	}
	
	/// <summary>
	/// Award array of the last requested gift. FHTTP_GetGift reads element 0, so an empty array
	/// would throw there.
	/// </summary>
	private JsonData curLinQuInfo;
	
	/// <summary>
	/// True as soon as any loaded activity has type TanSuoDeZiZhuang.
	/// </summary>
	public bool IsOpenGoldChip()
	{
		for(int i = 0;i<mActives.Count;i++)
		{
			if(mActives[i].activeType == ActiveType.TanSuoDeZiZhuang)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Builds the current time as an HHmm integer: 13:05 becomes "13"+"05", which is 1305. It
	/// returns true if any window has startTime &lt;= now &lt; endTime, so windows must use the
	/// same HHmm form. An empty array gives false.
	/// </summary>
	public bool IsActiveTime(JsonData p_jd)
	{
		System.DateTime _dt = ServerManager.GetServerDate(serverTime).AddSeconds(Time.realtimeSinceStartup - gameStartTime);
		int now_time = int.Parse(_dt.TimeOfDay.Hours.ToString("00")+_dt.TimeOfDay.Minutes.ToString("00"));
		print("hour<<"+now_time);
		for(int i = 0;i<p_jd.Count;i++)
		{
			if(now_time >= (int)p_jd[i]["startTime"]
				&& now_time < (int)p_jd[i]["endTime"])
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Checks only windows 0 and 1, mapped to dailyGetLight light1 and light2. For example, 12:30
	/// (1230) inside window 0 with light1 at 0 returns true. Being inside a window whose flag is
	/// nonzero, or outside both windows, returns false.
	/// </summary>
	public bool IsLightingWeiLingQu(JsonData p_jd)//第一个时间段判断
	{
		System.DateTime _dt = ServerManager.GetServerDate(serverTime).AddSeconds(Time.realtimeSinceStartup - gameStartTime);
		int now_time = int.Parse(_dt.TimeOfDay.Hours.ToString("00")+_dt.TimeOfDay.Minutes.ToString("00"));
		Debuger.Log("TIME<<"+now_time);
		Debuger.Log("SeverTime<<"+ServerManager.GetServerDate(serverTime));
		if(now_time >= (int)p_jd[0]["startTime"]
			&& now_time < (int)p_jd[0]["endTime"])
		{
			if((int)ServerData.Instance.database.dailyGetLight["light1"] == 0)
			{
				return true;
			}
			Debuger.Log("light1111111111111111111111");
		}
		else if(now_time >= (int)p_jd[1]["startTime"]
			&& now_time < (int)p_jd[1]["endTime"])
		{
			if((int)ServerData.Instance.database.dailyGetLight["light2"] == 0)
			{
				return true;
			}
			Debuger.Log("light2222222222222222222222");
		}
		return false;
	}
	/// <summary>
	/// Outstanding image download count maintained by UpdateBanner() and LoadImageFinish.
	/// </summary>
	private int updateCount = 0;//更新数量
	/// <summary>
	/// A count of -1 marks the first-charge rewards as fully claimed.
	/// </summary>
	public bool IsShouChongOver()
	{
		if(UserData.Instance.mShouChouData.count == -1)//-1为领取完毕
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Looks up the stored version for keys activity1 to activity20. An unknown key keeps -1, so
	/// any server version of 0 or more reports an update. The test is strictly greater, so version
	/// 4 against a stored 4 gives false.
	/// </summary>
	public bool UpdateBanner(string p_index,int p_var)
	{
		int _var = -1;
		switch(p_index)
		{
		case "activity1":
			_var = Global.Instance.activeBanner001;
			break;
		case "activity2":
			_var = Global.Instance.activeBanner002;
			break;
		case "activity3":
			_var = Global.Instance.activeBanner003;
			break;
		case "activity4":
			_var = Global.Instance.activeBanner004;
			break;
		case "activity5":
			_var = Global.Instance.activeBanner005;
			break;
		case "activity6":
			_var = Global.Instance.activeBanner006;
			break;
		case "activity7":
			_var = Global.Instance.activeBanner007;
			break;
		case "activity8":
			_var = Global.Instance.activeBanner008;
			break;
		case "activity9":
			_var = Global.Instance.activeBanner009;
			break;
		case "activity10":
			_var = Global.Instance.activeBanner010;
			break;
		case "activity11":
			_var = Global.Instance.activeBanner011;
			break;
		case "activity12":
			_var = Global.Instance.activeBanner012;
			break;
		case "activity13":
			_var = Global.Instance.activeBanner013;
			break;
		case "activity14":
			_var = Global.Instance.activeBanner014;
			break;
		case "activity15":
			_var = Global.Instance.activeBanner015;
			break;
		case "activity16":
			_var = Global.Instance.activeBanner016;
			break;
		case "activity17":
			_var = Global.Instance.activeBanner017;
			break;
		case "activity18":
			_var = Global.Instance.activeBanner018;
			break;
		case "activity19":
			_var = Global.Instance.activeBanner019;
			break;
		case "activity20":
			_var = Global.Instance.activeBanner020;
			break;
		}
		if(p_var > _var)
		{
			return true;
		}
		else 
		{
			return false;
		}
	}
	/// <summary>
	/// Writes the downloaded version back to the matching Global field. Keys outside activity1 to
	/// activity20 are ignored.
	/// </summary>
	public void FinishUpdateBanner(string p_index,int p_var)
	{
		switch(p_index)
		{
		case "activity1":
			Global.Instance.activeBanner001 = p_var;
			break;
		case "activity2":
			Global.Instance.activeBanner002 = p_var;
			break;
		case "activity3":
			Global.Instance.activeBanner003 = p_var;
			break;
		case "activity4":
			Global.Instance.activeBanner004 = p_var;
			break;
		case "activity5":
			Global.Instance.activeBanner005 = p_var;
			break;
		case "activity6":
			Global.Instance.activeBanner006 = p_var;
			break;
		case "activity7":
			Global.Instance.activeBanner007 = p_var;
			break;
		case "activity8":
			Global.Instance.activeBanner008 = p_var;
			break;
		case "activity9":
			Global.Instance.activeBanner009 = p_var;
			break;
		case "activity10":
			Global.Instance.activeBanner010 = p_var;
			break;
		case "activity11":
			Global.Instance.activeBanner011 = p_var;
			break;
		case "activity12":
			Global.Instance.activeBanner012 = p_var;
			break;
		case "activity13":
			Global.Instance.activeBanner013 = p_var;
			break;
		case "activity14":
			Global.Instance.activeBanner014 = p_var;
			break;
		case "activity15":
			Global.Instance.activeBanner015 = p_var;
			break;
		case "activity16":
			Global.Instance.activeBanner016 = p_var;
			break;
		case "activity17":
			Global.Instance.activeBanner017 = p_var;
			break;
		case "activity18":
			Global.Instance.activeBanner018 = p_var;
			break;
		case "activity19":
			Global.Instance.activeBanner019 = p_var;
			break;
		case "activity20":
			Global.Instance.activeBanner020 = p_var;
			break;
		}
	}
	/// <summary>
	/// Puts the button into an in-progress state: the collider is disabled so it cannot be clicked,
	/// and the background is green. Colors are 0–255 components divided by 255. The object must
	/// have "Background" and "Label" children with UISprite and UILabel components.
	/// </summary>
	public void SetBT_ActiveJinXingZhong(GameObject p_obj)
	{
		p_obj.GetComponent<BoxCollider>().enabled = false;
		UISprite _temp = p_obj.transform.FindChild("Background").GetComponent<UISprite>();
		_temp.spriteName = "bt_green";
		_temp.MakePixelPerfect();
		
		UILabel _str = p_obj.transform.FindChild("Label").GetComponent<UILabel>();
		_str.text = "进行中";
		_str.fontSize = 32;
		_str.effectStyle = UILabel.Effect.Outline;
		_str.color = new Color(1.0F/255,82.0F/255,33.0F/255,1.0F);
		_str.effectColor = new Color(196.0F/255,236.0F/255,163.0F/255,1.0F);
	}
	/// <summary>
	/// Claimable state: the collider is re-enabled and the claim text is shown with the orange
	/// outline style.
	/// </summary>
	public void SetBT_ActiveYiWanCheng(GameObject p_obj)
	{
		p_obj.GetComponent<BoxCollider>().enabled = true;
		UISprite _temp = p_obj.transform.FindChild("Background").GetComponent<UISprite>();
		_temp.spriteName = "bt_hDongUI_Bg";
		_temp.MakePixelPerfect();
		
		UILabel _str = p_obj.transform.FindChild("Label").GetComponent<UILabel>();
		_str.text = "领取";
		_str.fontSize = 32;
		_str.effectStyle = UILabel.Effect.Outline;
		_str.color = new Color(181.0f/255,44.0f/255,0.0f/255,1.0F);
		_str.effectColor = new Color(255.0f/255,193.0f/255,35.0f/255,1.0F);
	}
	/// <summary>
	/// Enter state: same clickable style as the claim state, with enter text.
	/// </summary>
	public void SetBT_ActiveJinRu(GameObject p_obj)
	{
		p_obj.GetComponent<BoxCollider>().enabled = true;
		UISprite _temp = p_obj.transform.FindChild("Background").GetComponent<UISprite>();
		_temp.spriteName = "bt_hDongUI_Bg";
		_temp.MakePixelPerfect();
		UILabel _str = p_obj.transform.FindChild("Label").GetComponent<UILabel>();
		_str.text = "进入";
		_str.fontSize = 32;
		_str.effectStyle = UILabel.Effect.Outline;
		_str.color = new Color(181.0f/255,44.0f/255,0.0f/255,1.0F);
		_str.effectColor = new Color(255.0f/255,193.0f/255,35.0f/255,1.0F);
	}
	/// <summary>
	/// Hides the background by clearing its sprite and shrinking it to 0.01 scale, and disables
	/// clicks, leaving only black come-back-tomorrow text.
	/// </summary>
	public void SetBT_ActiveMingRiJinXing(GameObject p_obj)
	{
		p_obj.GetComponent<BoxCollider>().enabled = false;
		UISprite _temp = p_obj.transform.FindChild("Background").GetComponent<UISprite>();
		_temp.spriteName = string.Empty;
		_temp.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		
		UILabel _str = p_obj.transform.FindChild("Label").GetComponent<UILabel>();
		_str.text = "请明日再挑战！";
		_str.fontSize = 28;
		_str.color = new Color(0,0,0,1.0F);
		_str.effectStyle = UILabel.Effect.None;
	}
	/// <summary>
	/// Claimed state: a checkmark sprite, empty label and disabled collider.
	/// </summary>
	public void SetBT_ActiveYiLingQu(GameObject p_obj)
	{
		p_obj.GetComponent<BoxCollider>().enabled = false;
		UISprite _temp = p_obj.transform.FindChild("Background").GetComponent<UISprite>();
		_temp.spriteName = "yilingquduihao";
		_temp.MakePixelPerfect();
		UILabel _str = p_obj.transform.FindChild("Label").GetComponent<UILabel>();
		_str.text = string.Empty;
	}
	/// <summary>
	/// Shows caller-supplied prompt text with the background hidden like SetBT_ActiveMingRiJinXing.
	/// Clicks are disabled, and gradient and outline are turned off.
	/// </summary>
	public void SetBT_ActivePrompt(GameObject p_obj,string p_prompt)
	{
		p_obj.GetComponent<BoxCollider>().enabled = false;
		UISprite _temp = p_obj.transform.FindChild("Background").GetComponent<UISprite>();
		_temp.spriteName = string.Empty;
		_temp.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		
		UILabel _str = p_obj.transform.FindChild("Label").GetComponent<UILabel>();
		_str.text = p_prompt;
		_str.fontSize = 24;
		_str.spacingY = 1;
		_str.applyGradient = false;
		_str.color = new Color(25.0F/255,26.0F/255,38.0F/255,1.0F);
		_str.effectStyle = UILabel.Effect.None;
	}
}
