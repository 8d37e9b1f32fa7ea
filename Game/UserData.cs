/*
 * Keeps the player's client-side state, built from server JSON replies and from the live tank,
 * equipment and role systems. User works out attack, hp and fight value afresh on each read. It
 * adds the current tank's base stats, the four equipped slots (once the equipment feature is open)
 * and the role totals, and reading fightValue can post the value to the server. RankData snapshots
 * those values for that upload. ChallengeLevelInfoM keeps the challenge-mode grid parsed by
 * InitLevelInfo, moves curLevelIndex through it as levels are passed, and picks a map and intro
 * text from grouped map lists. UserData is set as the singleton in Awake and hands login and
 * config replies to its sub-objects.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// A snapshot, taken when it is built, of the player's nickname, fight value, current tank (server
/// id, level, star), hp, attack and the four current equipment slots. Both constructors read the
/// same sources and differ only in score and fight value.
/// </summary>
public class RankData
{
	public string nickName;
	public int    fightValue;
	public int    score;
	public int    tankId;
	public int    tankLv;
	public int    tankStar;
	public int    hp;
	public int    atk;
	public Equip  cannon;
	public Equip  armoure;
	public Equip  track;
	public Equip  barrel;

	/// <summary>
	/// Stores the given score and takes the fight value from User.fightValue. That getter
	/// recomputes attack and hp and may start a fight-value upload of its own before this
	/// constructor returns.
	/// </summary>
	public RankData( int p_score )
	{
		this.score = p_score;
		Tank t_tank = God.Instance.tankM.GetTankInfo();
		
		this.nickName = ServerData.Instance.database.nickName;
		// Reading fightValue runs User's getter. That getter builds its RankData through the long
		// constructor below, so it never comes back into this one.
		this.fightValue = God.Instance.user.fightValue;
		
		this.tankId = t_tank.serverId;
		this.tankLv = t_tank.curLv;
		this.tankStar = t_tank.curStar;


		// hp and atk are derived properties, so each read walks the tank, the equipment tables and
		// the role totals again.
		this.hp = God.Instance.user.hp;
		this.atk = God.Instance.user.atk;
		this.cannon = ModelEquip.Instance.CurrentCannon();
		this.armoure = ModelEquip.Instance.CurrentArmoured();
		this.track = ModelEquip.Instance.CurrentTrack();
		this.barrel = ModelEquip.Instance.CurrentBarrel();
	}

	/// <summary>
	/// Used by User.fightValue: the score is zero and the fight value is passed in. This
	/// constructor never reads User.fightValue, which is why the getter can call it without
	/// recursing. The one shown caller passes a value that started as an int, so the narrowing cast
	/// keeps it unchanged.
	/// </summary>
	public RankData( long p_fight )
	{
		this.score = 0;
		Tank t_tank = God.Instance.tankM.GetTankInfo();		
		this.nickName = ServerData.Instance.database.nickName;		
		this.fightValue = (int)p_fight;
		this.tankId = t_tank.serverId;
		this.tankLv = t_tank.curLv;
		this.tankStar = t_tank.curStar;


		this.hp = God.Instance.user.hp;
		this.atk = God.Instance.user.atk;
		this.cannon = ModelEquip.Instance.CurrentCannon();
		this.armoure = ModelEquip.Instance.CurrentArmoured();
		this.track = ModelEquip.Instance.CurrentTrack();
		this.barrel = ModelEquip.Instance.CurrentBarrel();
	}
}

/// <summary>
/// The opponent shown for a PVP match. SetInfo writes only kind and level into the Tank made with
/// this object, so every other Tank field keeps the Tank defaults.
/// </summary>
public class PVPRival
{
	public int fight = 0;//战斗力
	public string userName = string.Empty;
	public Tank tank = new Tank();
	public PVPRival()
	{
		
	}
	public void SetInfo( TankKind p_tank , int p_lv , int p_fight , string p_name )
	{
		tank.kind = p_tank;
		tank.curLv = p_lv;
		fight = p_fight;
		userName = p_name;
		
	}
}

/// <summary>
/// PVP counters read from the server, plus prices kept as field initialisers that SetInfo never
/// touches.
/// </summary>
public class PVPIInfo
{
	public int totalTimes = 0;//当前总的战斗次数
	public int winTimes = 0;//胜利的次数
	public int freeTimes = 0;//免费的次数
	public int bounsPoint;
	public int pvpLevelIndex = 0;

	/// <summary>
	/// 免费重置次数代价
	/// </summary>
	public int gold01_SCount = 20;
	
	//钻石重置消费代价
	public int Diamond01_SCount = 200;
	public int Diamond02_SCount = 3000;

	public int gold01_EnterPrice = 1000;
	public int Diamond01_EnterPrice = 50;
	public int Diamond02_EnterPrice = 500;

	public PVPRival pvpRival = new PVPRival();
	
	public PVPIInfo()
	{
		
	}

	/// <summary>
	/// Reads data.pvpData{count, winTimes, free} and data.bounsPoint. count goes into totalTimes;
	/// every key must be present.
	/// </summary>
	public void SetInfo( LitJson.JsonData p_jd )
	{
		this.totalTimes = (int)p_jd["data"]["pvpData"]["count"];
		winTimes = (int)p_jd["data"]["pvpData"]["winTimes"];
		bounsPoint = (int)p_jd["data"]["bounsPoint"];
		freeTimes = (int)p_jd["data"]["pvpData"]["free"];
	}

	/// <summary>
	/// Updates only the points, for replies that carry nothing else of the PVP state.
	/// </summary>
	public void setBounsPoint( LitJson.JsonData p_jd )
	{
		bounsPoint = (int)p_jd["data"]["bounsPoint"];
	}
}

/// <summary>
/// Stores the server's current time and the last login time, so a login reward can be decided by
/// calendar day.
/// </summary>
public class LoginInfo
{
	private System.DateTime _curTime;
	private System.DateTime _lastTime;
	public int landDayCount;
	public LoginInfo()
	{ }
	/// <summary>
	/// timestamp sits at the top of the reply and lastLoginTime under data. Both are numeric values
	/// read through their text and turned into dates by ServerManager.GetServerDate.
	/// </summary>
	public void Init( LitJson.JsonData p_jd )
	{
		_curTime = ServerManager.GetServerDate( long.Parse( p_jd["timestamp"].ToString() ) );
		_lastTime = ServerManager.GetServerDate( long.Parse( p_jd["data"]["lastLoginTime"].ToString() ) );
		landDayCount = (int)p_jd["data"]["landDayCount"];
	}
	/// <summary>
	/// Compares only the date part. A last login at 23:59 and a current time of 00:01 the next day
	/// gives true, while two logins on the same date give false whatever the hours. A last time on
	/// a later date than the current one also gives true.
	/// </summary>
	public bool HasLoginBound()
	{
		if ( _curTime.Date != _lastTime.Date )
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// One entry of data.pkgShop: its id as text and its times count.
/// </summary>
public class PkgShopData
{
	public string id;
	public int times;

	public PkgShopData()
	{ }
}

/// <summary>
/// The player's stats. Attack, hp and the speeds are not stored; each read derives them from the
/// current tank, equipment and role systems.
/// </summary>
public class User
{
	public int expBallCount;
	public int sweep;//扫荡卷数量
	public int searchSweep;// 秘密扫荡的数量
	public int challengeCoin;//挑战币数量
	/// <summary>
	/// Stays -1 until Init copies data.changeNickFlag into it.
	/// </summary>
	public int hasNickName = -1;

	/// <summary>
	/// The lists are refilled by the Init methods, which clear them first, so a later reply
	/// replaces the contents rather than appending.
	/// </summary>
	public System.Collections.Generic.List<string> propBoxList = new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<PkgShopData> pkgShopList = new System.Collections.Generic.List<PkgShopData>();
	public LoginInfo loginInfo = new LoginInfo();
	public System.Collections.Generic.List<string> buyed_gifts = new System.Collections.Generic.List<string>();

	public User()
	{ }
	
	/// <summary>
	/// 战斗力
	/// </summary>
	public int fightValue
	{
		// Fight value = atk*2 + hp. For example atk 150 and hp 900 give 1200. The value is sent to
		// the server only when it beats the stored record histroyFighting, that record is not 0,
		// and the selected tank is the one on show. The record changes only when the reply reaches
		// FHttpUpdateFightCallback.
		get
		{
			int t_value = this.atk * 2 + this.hp;
			// A record of 0 sends nothing, however high t_value is; the upload only runs against a
			// known record.
			if ( t_value > ServerData.Instance.database.histroyFighting && ServerData.Instance.database.histroyFighting != 0 &&
			    God.Instance.tankM.curSelectTank == God.Instance.tankM.curShowTank)
			{
			// The long constructor is used because it does not read fightValue again, which would
			// re-enter this getter.
			RankData t_data = new RankData( (long)t_value );
			ServerManager.Instance.HTTP_ConnectionServer( 
				ServerManager.Port_TankSelected( God.Instance.tankM.curSelectTank , t_value ) , 
				ServerManager.Form_TankSelected( t_data ) ,
				FHttpUpdateFightCallback );
			}
			return t_value;
		}
	}

	/// <summary>
	/// Parses the upload reply and passes it to ServerData.SetHistroyFighting, which moves the
	/// record that the getter compares against.
	/// </summary>
	private void FHttpUpdateFightCallback( string _text )
	{
		Debuger.Log( "FHttpUpdateFightCallback>>" + _text );
		LitJson.JsonData t_jd = LitJson.JsonMapper.ToObject( _text );
		ServerData.Instance.SetHistroyFighting( t_jd );
	}

	/// <summary>
	/// 攻击力   需要加上装备攻击力最后要加上技能 皮肤加成
	/// </summary>
	/// <value>The atk.</value>
	public int atk
	{
		// Total = current tank ATK + each filled slot's table atk at the slot's level + the role
		// total. For example tank 100, a cannon whose level row gives 30, other slots empty and
		// role 20 gives 150 with equipment open, or 120 while it is locked.
		get
		{
	
			// All four slots are fetched before the unlock check, so ModelEquip is queried even
			// while equipment is locked.
			Equip t_cannon = ModelEquip.Instance.CurrentCannon();
			Equip t_track = ModelEquip.Instance.CurrentTrack();
			Equip t_armour = ModelEquip.Instance.CurrentArmoured();
			Equip t_barrel = ModelEquip.Instance.CurrentBarrel();

			int t_atk = 0;
			
			t_atk += God.Instance.tankM.GetTankInfo().GetATK();
			
			// Equipment counts only once the equipment system is unlocked. Empty slots, whose
			// quality is Null, are skipped, and so are their table lookups.
			if(UserData.Instance.UnlockGongNeng( GongNengType.EquipSystem, false ))
			{
				if (  t_cannon.colorValue != EnumData.ColorValue.Null )
				{
					// The stat comes from equipInfos keyed by the slot's emailId, then the row at
					// the slot's level. That level must exist in the table.
					t_atk += God.Instance.equipM.equipInfos[t_cannon.emailId].equipLvInfo[t_cannon.level].atk;
				}			
				if ( t_track.colorValue != EnumData.ColorValue.Null )
				{
					t_atk += God.Instance.equipM.equipInfos[t_track.emailId].equipLvInfo[t_track.level].atk;
				}
				if (  t_armour.colorValue != EnumData.ColorValue.Null )
				{
					t_atk += God.Instance.equipM.equipInfos[t_armour.emailId].equipLvInfo[t_armour.level].atk;
				}		
				if (  t_barrel.colorValue != EnumData.ColorValue.Null )
				{
					t_atk += God.Instance.equipM.equipInfos[t_barrel.emailId].equipLvInfo[t_barrel.level].atk;
				}
			}
			
			
			// The role total is added whether or not equipment is unlocked.
			t_atk += SystemRole.Instance.GetTotalATK();
			return t_atk;
		}
	}
	
	/// <summary>
	/// 生命值 的总和
	/// </summary>
	public int hp
	{
		// Same sum as atk, but with the tank's GetHp, the hp column of each slot's level row and
		// the role's GetTotalHp. Tank 500, armour row 200 and role 50 gives 750 with equipment
		// open.
		get
		{
	
			Equip t_cannon = ModelEquip.Instance.CurrentCannon();
			Equip t_track = ModelEquip.Instance.CurrentTrack();
			Equip t_armour = ModelEquip.Instance.CurrentArmoured();
			Equip t_barrel = ModelEquip.Instance.CurrentBarrel();
				
			int t_hp = 0;
	
			
			t_hp += God.Instance.tankM.GetTankInfo().GetHp();
			if(UserData.Instance.UnlockGongNeng( GongNengType.EquipSystem, false ))
			{
				if (  t_cannon.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_cannon.emailId].equipLvInfo[t_cannon.level].hp;
				}			
				if ( t_track.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_track.emailId].equipLvInfo[t_track.level].hp;
				}
				if (  t_armour.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_armour.emailId].equipLvInfo[t_armour.level].hp;
				}	
				if (  t_barrel.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_barrel.emailId].equipLvInfo[t_barrel.level].hp;
				}
			}
			
			

	
		
			t_hp += SystemRole.Instance.GetTotalHp();
			return t_hp;
		}
	}
	
	/// <summary>
	/// Only the equipment part of hp: no tank or role share, and 0 while equipment is locked. hp
	/// minus this value gives tank plus role.
	/// </summary>
	public int hp_equip
	{
		get
		{
	
			Equip t_cannon = ModelEquip.Instance.CurrentCannon();
			Equip t_track = ModelEquip.Instance.CurrentTrack();
			Equip t_armour = ModelEquip.Instance.CurrentArmoured();
			Equip t_barrel = ModelEquip.Instance.CurrentBarrel();
				
			int t_hp = 0;
			if(UserData.Instance.UnlockGongNeng( GongNengType.EquipSystem, false ))
			{
				if (  t_cannon.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_cannon.emailId].equipLvInfo[t_cannon.level].hp;
				}			
				if ( t_track.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_track.emailId].equipLvInfo[t_track.level].hp;
				}
				if (  t_armour.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_armour.emailId].equipLvInfo[t_armour.level].hp;
				}	
				if (  t_barrel.colorValue != EnumData.ColorValue.Null )
				{
					t_hp += God.Instance.equipM.equipInfos[t_barrel.emailId].equipLvInfo[t_barrel.level].hp;
				}
			}
			return t_hp;
		}
	}
	
	/// <summary>
	/// The equipment part of atk alone, following the same slot and unlock rules; 0 while locked.
	/// </summary>
	public int atk_equip
	{
		get
		{

			Equip t_cannon = ModelEquip.Instance.CurrentCannon();
			Equip t_track = ModelEquip.Instance.CurrentTrack();
			Equip t_armour = ModelEquip.Instance.CurrentArmoured();
			Equip t_barrel = ModelEquip.Instance.CurrentBarrel();
			
			int t_atk = 0;
			
			if(UserData.Instance.UnlockGongNeng( GongNengType.EquipSystem, false ))
			{
				if (  t_cannon.colorValue != EnumData.ColorValue.Null )
				{
					t_atk += God.Instance.equipM.equipInfos[t_cannon.emailId].equipLvInfo[t_cannon.level].atk;
				}			
				if ( t_track.colorValue != EnumData.ColorValue.Null )
				{
					t_atk += God.Instance.equipM.equipInfos[t_track.emailId].equipLvInfo[t_track.level].atk;
				}
				if (  t_armour.colorValue != EnumData.ColorValue.Null )
				{
					t_atk += God.Instance.equipM.equipInfos[t_armour.emailId].equipLvInfo[t_armour.level].atk;
				}
				if (  t_barrel.colorValue != EnumData.ColorValue.Null )
				{
					t_atk += God.Instance.equipM.equipInfos[t_barrel.emailId].equipLvInfo[t_barrel.level].atk;
				}
			}
			return t_atk;
		}
	}
	
	/// <summary>
	/// 移动速度
	/// </summary>
	/// <value>The move speed.</value>
	public float moveSpeed
	{
		// The current tank's moveSpeed added to 0, so it equals that value.
		get
		{
	   		float t_moveSpeed = 0.0f;
	
			
			t_moveSpeed += God.Instance.tankM.GetTankInfo().moveSpeed;
	
			return t_moveSpeed;
		}
		
	}

	/// <summary>
	/// 子弹速度
	/// </summary>
	/// <value>
	/// The bullet speed.
	/// </value>
	public float bulletSpeed
	{
		// The speed of the current tank's normal bullet.
		get
		{
	   		float t_bulletSpeed = 0.0f;
	
			
			t_bulletSpeed += God.Instance.tankM.GetTankInfo().bullet_normal.moveSpeed;
	
			return t_bulletSpeed;
		}
		
	}
	
	/// <summary>
	/// 开炮的CD
	/// </summary>
	/// <value>The fire cd.</value>  
	public float fireCd
	{
		// The current tank's fireCd, returned as it is.
		get
		{
	   		float t_fireCd = 0.0f;
			
			t_fireCd += God.Instance.tankM.GetTankInfo().fireCd;
	
			return t_fireCd;
		}
		
	}

	/// <summary>
	/// Init the specified p_jd. 登录的时候调用一次，
	/// </summary>
	/// <param name="p_jd">P. j.</param>
	public void Init( LitJson.JsonData p_jd )
	{
		this.hasNickName = (int)p_jd["data"]["changeNickFlag"];
		this.InitPropBoxList( p_jd );
		this.loginInfo.Init( p_jd );
		this.InitPkgShopList( p_jd );
		this.SetSweep( p_jd );
		this.SetSearchSweep( p_jd );
		this.SetExpBallCount( p_jd );
		this.SetChallengeCoin( p_jd );
	}
	/// <summary>
	/// Stores the count, then goes through the int overload so that listeners hear about it too.
	/// </summary>
	public void SetExpBallCount( LitJson.JsonData p_jd )
	{
		this.expBallCount = (int)p_jd["data"]["expBall"];
		this.SetExpBallCount( this.expBallCount );
	}
	public void SetExpBallCount( int p_count )
	{
		this.expBallCount = p_count;
		// With no listener on God.Instance.expBallUpdate the count is only stored.
		if ( God.Instance.expBallUpdate != null )
		{
			God.Instance.expBallUpdate( this.expBallCount );
		}
	}
	/// <summary>
	/// Keeps each data.propList entry's id as text, in reply order.
	/// </summary>
	public void InitPropBoxList( LitJson.JsonData p_jd )
	{
		this.propBoxList.Clear();
		for ( int i = 0; i < p_jd["data"]["propList"].Count; i++ )
		{
			this.propBoxList.Add( p_jd["data"]["propList"][i]["id"].ToString() );
		}
	}
	/// <summary>
	/// Init does not call this. It fills buyed_gifts from data.buyGiftPkg ids, clearing first.
	/// </summary>
	public void InitGiftBuyTimes( LitJson.JsonData p_jd )
	{
		this.buyed_gifts.Clear();
		for ( int i = 0; i < p_jd["data"]["buyGiftPkg"].Count; i++ )
		{
			this.buyed_gifts.Add( p_jd["data"]["buyGiftPkg"][i]["id"].ToString() );
		}
	}
	
	/// <summary>
	/// One PkgShopData per data.pkgShop entry, with id as text and times as an int.
	/// </summary>
	public void InitPkgShopList( LitJson.JsonData p_jd )
	{
		this.pkgShopList.Clear();
		for ( int i = 0; i < p_jd["data"]["pkgShop"].Count; i++ )
		{
			PkgShopData t_data = new PkgShopData();
			t_data.id = p_jd["data"]["pkgShop"][i]["id"].ToString();
			t_data.times = (int)p_jd["data"]["pkgShop"][i]["times"];
			this.pkgShopList.Add( t_data );
		}
	}

	/// <summary>
	/// Each of the three setters below copies one int field under data and can be called with any
	/// reply that has it.
	/// </summary>
	public void SetChallengeCoin( LitJson.JsonData p_jd )
	{
		this.challengeCoin = (int)p_jd["data"]["challengeCoin"];
	}
	
	public void SetSweep( LitJson.JsonData p_jd )
	{
		this.sweep = (int)p_jd["data"]["sweep"];
	}
	
	public void SetSearchSweep( LitJson.JsonData p_jd )
	{
		this.searchSweep = (int)p_jd["data"]["searchSweep"];
	}	
}

/// <summary>
/// One playable map: its index text, environment, level type, target and intro. AddMapInfoList
/// groups these by environment and level type.
/// </summary>
public class ChallengeMapInfo
{
	public string	mapIndex;
	public Environment_Map	environment;
	public ChallengeLevelType	levelType;	
	public string	targetType;
	public int		targetTime;
	public int		timeResults;
	public string	taskIntro;
	
	public ChallengeMapInfo(string p_mapIndex,Environment_Map p_environment,ChallengeLevelType p_levelType,string p_targetType,int p_targetTime, int p_timeResults,string p_taskIntro)
	{
		mapIndex = p_mapIndex;
		environment		=	p_environment;
		levelType		=	p_levelType;
		targetType		=	p_targetType;
		targetTime		=	p_targetTime;
		timeResults		=	p_timeResults;
		taskIntro		=	p_taskIntro;
	}
}


/// <summary>
/// Stats for one challenge row. GetProperty picks an entry by curLevelIndex.x, so list position n
/// must hold row n's values. Attack, hp, scores and golds can be read but not set.
/// </summary>
public class ChallengeLevelProperty
{
	public int levelId;
	public int fighting;
	private int atk;
	private int hp;
	private int scores;
	private int golds;
	public string name = "..";
	public ChallengeLevelProperty ( int p_id,int p_fight, int p_atk,int p_hp,string p_levelName,int p_scores,int p_golds )
	{
		levelId = p_id;
		fighting = p_fight;
		atk = p_atk;
		hp = p_hp;
		scores = p_scores;
		golds = p_golds;
		name = p_levelName;
	}
	
	public int HP
	{
		get{
			
			return hp;
		}
	}
	
	public int ATK
	{
		get{
			
			return atk;
		}
	}
	
	public int Scores
	{
		get{
			
			return scores;
		}
	}
	
	public int Golds
	{
		get{
			
			return golds;
		}
	}
	
}

/// <summary>
/// A link to a child node: its grid index, its position, and mNext, which RefreshCurLevelIndex sets
/// on the branch it takes.
/// </summary>
public class PosAndIndexInfo
{
	public Vector2 mPos;
	public Vector2 mIndex;
	public bool mNext;
}

/// <summary>
/// One grid node. mIndex is (row, position), cId its one or two children and pId a list of
/// positions. bId picks the level kind in GetType (2, 3, 4, otherwise normal), and typeId 2 marks a
/// box level. isPass and the mNext of the chosen child are set when it is passed; isFinishTask
/// chooses the branch.
/// </summary>
public class ChallengeLevelInfo
{
	public Vector2 mIndex;
	public Vector2 mPos;
	public System.Collections.Generic.List<PosAndIndexInfo> cId;
	public System.Collections.Generic.List<Vector2>	pId;
	public int bId;
	public int typeId;
	public bool isPass;
	public bool isFinishTask;
	
	public System.Collections.Generic.List<Transform> paths = new System.Collections.Generic.List<Transform>();	
}

/// <summary>
/// One row of grid nodes; the grid is indexed levelInfos[x].levelInfos[y].
/// </summary>
public class ChallengeLevelList
{
	public System.Collections.Generic.List<ChallengeLevelInfo> levelInfos = new System.Collections.Generic.List<ChallengeLevelInfo>();	
}

public class ChallengeMapInfoList
{
	public System.Collections.Generic.List<ChallengeMapInfo> mapInfos = new System.Collections.Generic.List<ChallengeMapInfo>();
}


/// <summary>
/// Challenge-mode state: the grid, per-row properties, map groups and the current node. Methods
/// that read the current node need InitLevelInfo to have filled the grid first.
/// </summary>
public class ChallengeLevelInfoM
{	
	public ChallengeMapInfo	curMapInfo;
	public System.Collections.Generic.List<ChallengeLevelList> levelInfos = new System.Collections.Generic.List<ChallengeLevelList>();
	public System.Collections.Generic.List<ChallengeLevelProperty> propertyInfos = new System.Collections.Generic.List<ChallengeLevelProperty>();
	public System.Collections.Generic.List<ChallengeMapInfoList>	mapInfos = new System.Collections.Generic.List<ChallengeMapInfoList>();
		
	/// <summary>
	/// x is the row and y the position in it. Both are floats cast to int wherever they index the
	/// lists.
	/// </summary>
	public Vector2 curLevelIndex = new Vector2(0,0);
	public int totalBoxCount;
	public int getBoxCount;
	public string levelIntro = string.Empty;
	public string levelIntro_color = string.Empty;
	public System.Collections.Generic.List<ChallengeLevelInfo> boxLevels = new System.Collections.Generic.List<ChallengeLevelInfo>();

	/// <summary>
	/// Searches the groups by the first entry's environment and level type, then appends to the
	/// match or starts a new group. Two CaoDi NormalLevel maps share a group, and a CaoDi BossLevel
	/// starts its own. A group is always created holding one entry, so mapInfos[0] exists.
	/// </summary>
	public void AddMapInfoList(ChallengeMapInfo p_info)
	{
		for(int i = 0;i < mapInfos.Count;i ++ )
		{
			if(mapInfos[i].mapInfos[0].environment == p_info.environment && mapInfos[i].mapInfos[0].levelType == p_info.levelType)
			{
				mapInfos[i].mapInfos.Add( p_info );
				return;
			}
		}
		
		ChallengeMapInfoList t_list = new ChallengeMapInfoList();
		t_list.mapInfos.Add(p_info);
		mapInfos.Add(t_list);
	}

	/// <summary>
	/// Row x of propertyInfos; y plays no part, so every node in a row shares the same golds and
	/// scores.
	/// </summary>
	public ChallengeLevelProperty GetProperty()
	{
		return propertyInfos[(int)curLevelIndex.x];
	}
	
	/// <summary>
	/// Call after the current level is cleared. It counts a box level, marks the node passed and
	/// moves to a child. With one child it takes that child. With two, if child 1's bId is not 1, a
	/// finished task leads to child 1 and an unfinished one to child 0. If child 1's bId is 1 the
	/// choice is reversed. The node needs at least one child.
	/// </summary>
	public void RefreshCurLevelIndex()
	{
		// Counts the node being left, before curLevelIndex moves on.
		if(IsBoxLevel())
			getBoxCount ++;
		
		ChallengeLevelInfo t_info = levelInfos[(int)curLevelIndex.x].levelInfos[(int)curLevelIndex.y];
		t_info.isPass = true;
		if(t_info.cId.Count == 1)
		{
			curLevelIndex = t_info.cId[0].mIndex;
			// mNext stays set on the link, marking the branch taken from this node.
			t_info.cId[0].mNext = true;
		}
		else
		{
			// Looks up child 1's node in the grid to read its bId, so that child's index must lie
			// inside the grid.
			if(levelInfos[(int)t_info.cId[1].mIndex.x].levelInfos[(int)t_info.cId[1].mIndex.y].bId != 1)
			{ 
				if(t_info.isFinishTask)
				{
					curLevelIndex = t_info.cId[1].mIndex;
					t_info.cId[1].mNext = true;
				}
				else
				{
					curLevelIndex = t_info.cId[0].mIndex;
					t_info.cId[0].mNext = true;
				}

			}
			else
			{
				if(!t_info.isFinishTask)
				{
					curLevelIndex = t_info.cId[1].mIndex;
					t_info.cId[1].mNext = true;
				}
				else
				{
					curLevelIndex = t_info.cId[0].mIndex;
					t_info.cId[0].mNext = true;
				}

			}
		}
	}	
	
	/// <summary>
	/// At row 0 it resets getBoxCount and reverses every map group in place, so each call at row 0
	/// flips their order again. It then picks the group for the current node and the map at x % 4,
	/// capped by the group's size. It also sets curMapInfo and, through GetType, the intro text.
	/// </summary>
	public string GetLevelName()
	{
		if(curLevelIndex.x == 0)
		{
			getBoxCount = 0;
			for(int i = 0;i < mapInfos.Count;i ++)
			{				
				mapInfos[i].mapInfos.Reverse();
			}			
		}
		
		ChallengeMapInfoList t_mapInfoList = GetMapInfo();

		// Four rows share one group. Row 6 gives index 2; with a group of two maps, Min(2, 1)
		// picks entry 1.
		int t_index = (int)curLevelIndex.x % 4;
		Debuger.Log("t_index<<"+t_index);
		curMapInfo = t_mapInfoList.mapInfos[Mathf.Min(t_index,t_mapInfoList.mapInfos.Count - 1)];		
		return curMapInfo.mapIndex;
	}
	
	public string GetLevelIntro()
	{
		return levelIntro;
	}
	
	/// <summary>
	/// The level type comes from the node's bId and the node's own row (mIndex.x), and the
	/// environment from that same row. GetType also rewrites levelIntro, so GetLevelIntro shows the
	/// last node passed through here.
	/// </summary>
	public ChallengeMapInfoList GetMapInfo()
	{	
		Debuger.Log("curLevelIndex<<" + curLevelIndex);
		ChallengeLevelInfo t_info = levelInfos[(int)curLevelIndex.x].levelInfos[(int)curLevelIndex.y];
		return GetChallengeMapInfoList( GetType(t_info.bId,(int)t_info.mIndex.x),GetEnvironment((int)t_info.mIndex.x));
	}

	/// <summary>
	/// A node with more than one child is a branching task node, which GetType turns into a random
	/// task type.
	/// </summary>
	public bool IsTaskLLevel()
	{
		ChallengeLevelInfo t_info = levelInfos[(int)curLevelIndex.x].levelInfos[(int)curLevelIndex.y];
		if(t_info.cId.Count > 1)
			return true;
		return false;
	}
	
	/// <summary>
	/// typeId 2 marks a box level, which RefreshCurLevelIndex counts into getBoxCount.
	/// </summary>
	public bool IsBoxLevel()
	{
		ChallengeLevelInfo t_info = levelInfos[(int)curLevelIndex.x].levelInfos[(int)curLevelIndex.y];
		if(t_info.typeId == 2)
			return true;		
		return false;
	}
	
	/// <summary>
	/// Every fourth row is a boss row: x = 3, 7, 11 and so on. This uses curLevelIndex.x, while
	/// GetType uses the node's mIndex.x.
	/// </summary>
	public bool IsBossLevel()
	{
		if( (curLevelIndex.x + 1) % 4 == 0 )
			return true;		
		return false;
	}
	
	/// <summary>
	/// Both rewards come from the current row's property entry.
	/// </summary>
	public int GetGolds()
	{	
		return GetProperty().Golds;
	}
	
	public int GetScores()
	{		
		return GetProperty().Scores;
	}

	/// <summary>
	/// bId 2, 3 and 4 give fixed types and intros. Any other bId is normal, with a one-based
	/// row-column label: index (2, 0) reads 3-1. A boss row (p_index + 1 divisible by 4, as with 3)
	/// overrides that. A branching node that isn't a boss then gets one of three task types at
	/// random and keeps the intro set above.
	/// </summary>
	private ChallengeLevelType GetType(int p_id,int p_index)
	{
		ChallengeLevelType t_type;
		switch(p_id)
		{		
		case 2:
			t_type = ChallengeLevelType.NormalLevel;
			levelIntro = "宝箱挑战";
			levelIntro_color = "[FFCA0B]宝箱挑战";
			break;
		case 3:
			t_type = ChallengeLevelType.GoldLevel;
			levelIntro = "双倍奖励";
			levelIntro_color = "[FFCA0B]双倍奖励";
			break;
		case 4:
			t_type = ChallengeLevelType.PropLevel;
			levelIntro = "疯狂道具";
			levelIntro_color = "[FFCA0B]疯狂道具";
			break;
		default:
			t_type = ChallengeLevelType.NormalLevel;
			levelIntro = "挑战关卡"+ (curLevelIndex.x + 1) +"-"+ (curLevelIndex.y + 1);
			levelIntro_color = "关卡[FFCA0B]"+ (curLevelIndex.x + 1) +"-"+ (curLevelIndex.y + 1);
			break;
		}
		
		// Boss rows win over every bId, and the random task types below skip boss rows.
		if( (p_index + 1) % 4 == 0)
		{
			t_type = ChallengeLevelType.BossLevel;
			levelIntro = "BOSS挑战";
			levelIntro_color = "[EB2A15]BOSS";
		}
		
		
		if(IsTaskLLevel() && t_type != ChallengeLevelType.BossLevel)
		{
			// Random.Range with int bounds excludes the upper one, so t_rand is 0, 1 or 2 and each
			// value has a case.
			int t_rand = Random.Range(0, 3);
			
			switch(t_rand) 
			{
			case 0:			
				t_type = ChallengeLevelType.ShouJieJingShi;
				break;
			case 1:
				t_type = ChallengeLevelType.ZhanLingDianChang;
				break;
			case 2:
				t_type = ChallengeLevelType.CuiHuiJiDi;
				break;
			}		
		}
		
		return t_type;
	}
	
	
	
	/// <summary>
	/// Four rows per environment: 0 to 3 CaoDi, 4 to 7 ChengShi, 8 to 11 XueDi, 12 to 15 ShaoMo,
	/// and 16 or more CaoDi2. Row 9 gives XueDi. A negative index falls in the first branch.
	/// </summary>
	private Environment_Map GetEnvironment(int p_index)
	{
		Environment_Map	t_environment = Environment_Map.CaoDi;
		if(p_index < 4)
			t_environment = Environment_Map.CaoDi;
		else if(p_index >= 4 && p_index < 8)
			t_environment = Environment_Map.ChengShi;
		else if(p_index >= 8 && p_index < 12)
			t_environment = Environment_Map.XueDi;
		else if(p_index >= 12 && p_index < 16)
			t_environment = Environment_Map.ShaoMo;
		else
			t_environment = Environment_Map.CaoDi2;	
		
		return 	t_environment;	
	}	

	
	/// <summary>
	/// Returns the first group whose first entry matches both type and environment, or null when
	/// none does.
	/// </summary>
	public ChallengeMapInfoList GetChallengeMapInfoList(ChallengeLevelType p_type,Environment_Map p_environment)
	{
		Debuger.Log("p_type<<"+p_type + "p_environment<<" + p_environment);
		ChallengeMapInfoList	t_list = null;	
		for(int i = 0;i < mapInfos.Count;i ++)
		{
			if(mapInfos[i].mapInfos[0].levelType == p_type && mapInfos[i].mapInfos[0].environment == p_environment)
			{
				t_list = mapInfos[i];
				break;
			}	
		}	
		Debuger.Log("t_list<<"+ t_list);
		return t_list;
	}
	
	public void ClearLevelInfo()
	{
		// Vector3.zero turns into a Vector2 (0, 0). The map groups, properties and box counts stay
		// as they are.
		curLevelIndex = Vector3.zero;
		
		levelInfos.Clear();
		Debuger.Log("levelInfos<<"+levelInfos.Count);
	}
	
	/// <summary>
	/// Appends rows without clearing, so ClearLevelInfo must come first or the grid doubles.
	/// missionMap is an array of rows, each an array of nodes. Numbers are read through their text,
	/// so numbers or numeric strings both parse. mId becomes typeId. isPass and isFinishTask start
	/// false.
	/// </summary>
	public void InitLevelInfo( LitJson.JsonData p_jd )
	{
		LitJson.JsonData t_jd = p_jd["missionMap"];
		totalBoxCount = (int)p_jd["infiteDropTimes"];
		for(int i = 0;i < t_jd.Count;i ++)
		{
			ChallengeLevelList t_list = new ChallengeLevelList();
			for(int j = 0;j < t_jd[i].Count;j ++)
			{
				ChallengeLevelInfo t_info = new ChallengeLevelInfo();
				t_info.mIndex = new Vector2 (int.Parse(t_jd[i][j]["id"]["x"].ToString()),int.Parse(t_jd[i][j]["id"]["y"].ToString()));
				t_info.mPos = new Vector2(int.Parse(t_jd[i][j]["pos"]["x"].ToString()),int.Parse(t_jd[i][j]["pos"]["y"].ToString()));
				t_info.cId = GetPosAndIndex(t_jd[i][j]["cId"]);
				t_info.pId = GetPosList(t_jd[i][j]["pId"]);
				t_info.bId = int.Parse(t_jd[i][j]["bId"].ToString());
				t_info.typeId = int.Parse(t_jd[i][j]["mId"].ToString());
				
				t_list.levelInfos.Add(t_info);
			}
			levelInfos.Add(t_list);			
		}		
	}

	/// <summary>
	/// One link per entry, each with a grid index and a position; mNext starts false.
	/// </summary>
	private System.Collections.Generic.List<PosAndIndexInfo> GetPosAndIndex(LitJson.JsonData p_jd )
	{
		System.Collections.Generic.List<PosAndIndexInfo> t_list = new System.Collections.Generic.List<PosAndIndexInfo>();
		for(int i = 0;i < p_jd.Count;i ++)
		{
			PosAndIndexInfo t_info = new PosAndIndexInfo();
			t_info.mIndex = new Vector2 (int.Parse(p_jd[i]["id"]["x"].ToString()),int.Parse(p_jd[i]["id"]["y"].ToString()));
			t_info.mPos = new Vector2(int.Parse(p_jd[i]["pos"]["x"].ToString()),int.Parse(p_jd[i]["pos"]["y"].ToString()));
			t_list.Add(t_info);
		}
		return t_list;
	}

	/// <summary>
	/// Each {x, y} entry becomes a Vector2, in reply order.
	/// </summary>
	private System.Collections.Generic.List<Vector2> GetPosList(LitJson.JsonData p_jd )
	{
		System.Collections.Generic.List<Vector2> t_list = new System.Collections.Generic.List<Vector2>();
		for(int i = 0;i < p_jd.Count;i ++)
		{
			Vector2 t_info = new Vector2(int.Parse(p_jd[i]["x"].ToString()),int.Parse(p_jd[i]["y"].ToString()));
			t_list.Add(t_info);
		}
		return t_list;
	}
}

/// <summary>
/// Gold-purchase state from data.buyGoldTimes{times, count, diamond}.
/// </summary>
public class BuyGoldTimes
{
	public int times;
	public int count;
	public int diamond;

	public BuyGoldTimes()
	{

	}
	
	public void setInfo( LitJson.JsonData jsonData )
	{
		this.times = (int)jsonData["data"]["buyGoldTimes"]["times"];
		this.count = (int)jsonData["data"]["buyGoldTimes"]["count"];
		this.diamond = (int)jsonData["data"]["buyGoldTimes"]["diamond"];
	}

}

/// <summary>
/// The same three fields, read from data.buyLightTimes.
/// </summary>
public class BuyLightTimes
{
	public int times;
	public int count;
	public int diamond;
	
	public BuyLightTimes()
	{
		
	}
	
	public void setInfo( LitJson.JsonData jsonData )
	{
		this.times = (int)jsonData["data"]["buyLightTimes"]["times"];
		this.count = (int)jsonData["data"]["buyLightTimes"]["count"];
		this.diamond = (int)jsonData["data"]["buyLightTimes"]["diamond"];
	}
	
}

/// <summary>
/// The player's settings, feature unlocks and shop state, kept on the persistent Global object
/// like the other systems. Each Init/Set method reads the reply its caller hands it (the whole
/// reply: "ret", "data", "timestamp" in server seconds); where no other code reads the same
/// reply, the names inside an object are the member names. What each one reads:
/// - SetAllConfig: ServiceConf/getSystemShowConf -> the whole reply is AllConfig (UIGongGao:
///   data.updateIndex, data.content[]{labelTag,showType,tankSystem_show_picUrl,tankSystem_show_text});
///   on ret 1000 it feeds data.confData: tankOpen.tank5/tank6{startTime,endTime} (TankActiveSystem),
///   weatherSwitch.code (WeatherSystem), activityCount.activity1..5{attachType,attachCount}
///   (ModelActiveness), driverSeatDesc.desc[0..3] (SystemRole), activityBanner.update[]{id,ver}
///   (ActiveSystem), danChouBoundSwitch{diamondSwitch,materailSwitch} (0/1).
/// - SetLingQuKaiFuActive: UserData/getUserGameData -> data.lingQuKaiFu (1: the opening-event login
///   rewards, seriesConfData entries not "normal", apply to this player).
/// - InitData: UserData/getUserGameData -> all that the methods below read (gameVip, firstIap,
///   monthCard, growthFund, lottery, lastBound, bounsShop, battleArray, tankFightValue, timestamp).
/// - mVIPInfo.Init: data.gameVip{vipLv,hadDiamond}; mVIPInfo.setVIPShop: data.gameVip.vipShopList[]{id}.
/// - mShouChouData.Init: data.firstIap{isBuy (0/1),count (first top-up, -1 when all claimed),day,
///   getDate,sendList[] (buyIds whose first-purchase bonus is used)}.
/// - InitMonthCard: data.monthCard{startTime (-1: not bought),endTime,months[] (1: day claimed)}, timestamp.
/// - InitFightFund / mFightFund.Init: data.growthFund{noBuy (0/1),boundsStat[] (1: tier claimed)}.
/// - InitLotteryInfo: data.lottery{times,freeTimes,lastTime,freeRefreshTime,boxRefreshTime,
///   lotteryItemList[12]{id,count},boxItemList[]{id,count (spins needed),num,getTime (0: not taken)}}, timestamp.
/// - InitLotterLastBound: data.lastBound (what the last spin won for the next: 0 none, 1 free, 2 double, 3 triple).
/// - InitScoreInfo: BounsPointShop replies as PropShopManager reads them: data.bounsShop{list[]{id,
///   gift[0]{id,count},price,buy (0/1)},handtimes,timestamp (last refresh)}, timestamp.
/// - InitFaction: UserData/updateBattleArray -> data.battleArray (0 XiongYing, 1 DuLang, 2 none).
/// - InitFightValue: UserData/getRefreshUIByUserId -> data.tankFightValue, as ServerData reads it.
/// Server times kept for count-downs (LotteryInfo.nowServerTime, ScoreShopInfo.nowtime) are the
/// server time at game start (reply timestamp less the seconds run), so callers add the seconds run.
/// </summary>
public class UserData : MonoBehaviour
{
	/// <summary>
	/// Stays null until a UserData wakes; a later Awake replaces it.
	/// </summary>
	static UserData instance;
	public static UserData Instance { get { return instance; } }

	/// <summary>
	/// Only entry 1 is tested by IsJoystickControl; any other stored value counts as touch.
	/// </summary>
	public string[] controlType = new string[] { "touch", "joystick" };
	private string _controlModel;
	public List<string> nickList = new List<string> { "雷霆", "猎鹰", "铁拳", "疾风", "烈焰", "寒冰", "暗影", "苍狼", "赤焰", "飞虎", "黑豹", "银狐", "天狼", "钢牙", "战神", "孤鹰" };
	/// <summary>
	/// Capacity of each warehouse bag (equipment, materials).
	/// </summary>
	public int PackageTopCount = 100;
	/// <summary>
	/// LoginBound picks one of these two lists by lingQuKaiFu.
	/// </summary>
	public List<BoundInfo> LoginBoundInfo = new List<BoundInfo>();
	public List<BoundInfo> LoginKaiFu = new List<BoundInfo>();
	public bool lingQuKaiFu;
	public JsonData AllConfig;
	public Faction mFaction = Faction.Null;
	public long fightValueOfServer;
	public VIPInfo mVIPInfo = new VIPInfo();
	public ShouChouData mShouChouData = new ShouChouData();
	public LotteryInfo mLotteryInfo = new LotteryInfo();
	public LastBound mLastBound = new LastBound();
	public ScoreShopInfo mScoreShopInfo = new ScoreShopInfo();
	public MonthCardInfo mMonthCard = new MonthCardInfo();
	public FightFundInfo mFightFund = new FightFundInfo();
	public DanChouBoundSwitch mDanChouBoundSwitch = new DanChouBoundSwitch();

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The control mode (a controlType entry), kept in the save through Global.controlModel.
	/// </summary>
	public string controlModel
	{
		get
		{
			// Loads from Global on the first read. The setter writes both, so the cached copy and
			// Global stay equal.
			if ( _controlModel == null )
				_controlModel = Global.Instance.controlModel;
			return _controlModel;
		}
		set
		{
			_controlModel = value;
			Global.Instance.controlModel = value;
		}
	}

	public bool IsJoystickControl()
	{
		return controlModel == controlType[1];
	}

	/// <summary>
	/// Fire button: in joystick mode; in touch mode a tap on an enemy picks the target instead.
	/// </summary>
	public bool IsButtonATK()
	{
		return IsJoystickControl();
	}

	/// <summary>
	/// Picks the list by lingQuKaiFu and returns null when it is empty, so callers test for null
	/// instead of Count.
	/// </summary>
	public List<BoundInfo> LoginBound()
	{
		List<BoundInfo> t_list = lingQuKaiFu ? LoginKaiFu : LoginBoundInfo;
		return t_list.Count > 0 ? t_list : null;
	}

	/// <summary>
	/// Same check with no prompt.
	/// </summary>
	public bool UnlockGongNeng( GongNengType p_type )
	{
		return UnlockGongNeng( p_type, false );
	}

	/// <summary>
	/// A feature opens once normal level N is passed (the thresholds of the unlock prompts), that
	/// is once level N+1 is open: normal levels 0 to unLockLevel-1 are open. The growth fund opens at
	/// a fight value of 1200. When it is shut and p_showPrompt is set, its prompt shows.
	/// </summary>
	public bool UnlockGongNeng( GongNengType p_type, bool p_showPrompt )
	{
		// t_level stays 0 for FightFund and for any type not listed. Unlisted types therefore
		// always count as open with prompt Null, so they never show a prompt.
		int t_level = 0;
		PromptInfo t_prompt = PromptInfo.Null;
		switch ( p_type )
		{
		case GongNengType.XingJiDuoBao: t_level = 5; t_prompt = PromptInfo.DuoBaoUnlock; break;
		case GongNengType.EquipSystem: t_level = 5; t_prompt = PromptInfo.EquipSystem; break;
		case GongNengType.EndlessLevel: t_level = 6; t_prompt = PromptInfo.EndessModeUnlock; break;
		case GongNengType.GoldLevel01: t_level = 7; t_prompt = PromptInfo.LackOfGoldLevel01; break;
		case GongNengType.EilteLevel: t_level = 10; t_prompt = PromptInfo.LockJingYingLevel; break;
		case GongNengType.MaterialLevel01: t_level = 10; t_prompt = PromptInfo.LackOfExpLevel01; break;
		case GongNengType.GoldLevel02: t_level = 15; t_prompt = PromptInfo.LackOfGoldLevel02; break;
		case GongNengType.HellLevel: t_level = 20; t_prompt = PromptInfo.LockDiYuLevel; break;
		case GongNengType.Driver: t_level = 20; t_prompt = PromptInfo.DriverUnlock; break;
		case GongNengType.MaterialLevel02: t_level = 20; t_prompt = PromptInfo.LackOfExpLevel02; break;
		case GongNengType.PKMode: t_level = 25; t_prompt = PromptInfo.PVPModelUnlock; break;
		case GongNengType.GoldLevel03: t_level = 25; t_prompt = PromptInfo.LackOfGoldLevel03; break;
		case GongNengType.MaterialLevel03: t_level = 30; t_prompt = PromptInfo.LackOfExpLevel03; break;
		case GongNengType.FightFund: t_prompt = PromptInfo.LackOfFight1200; break;
		}
		bool t_open;
		if ( p_type == GongNengType.FightFund )
			t_open = fightValueOfServer >= 1200;
		else
			t_open = t_level == 0 || ServerData.Instance.database.unLockLevel > t_level + 1;
		if ( !t_open && p_showPrompt )
			UIMananger.Instance.InstantiateUI( GameUI.Panel_Prompt_AutoHide ).GetComponent<UIPromptInfo_AutoHide>().SetPrompt( t_prompt );
		return t_open;
	}

	/// <summary>
	/// AllConfig keeps the latest reply whatever its ret, but the systems are fed only when ret
	/// reads 1000. Comparing the text accepts ret as a number or a string.
	/// </summary>
	public void SetAllConfig( string p_text )
	{
		Debuger.Log( "SetAllConfig>>" + p_text );
		AllConfig = JsonMapper.ToObject( p_text );
		if ( AllConfig["ret"].ToString() != "1000" )
			return;
		TankActiveSystem.Instance.InitData( AllConfig );
		WeatherSystem.Instance.InitData( AllConfig );
		ModelActiveness.Instance.InitBounds( AllConfig );
		SystemRole.Instance.SetDriverPosTerm( AllConfig );
		ActiveSystem.Instance.InitBannerVersion( AllConfig );
		mDanChouBoundSwitch.Init( AllConfig );
	}

	public void SetLingQuKaiFuActive( JsonData p_jd )
	{
		// Any value other than 1 leaves the normal login list in use.
		lingQuKaiFu = (int)p_jd["data"]["lingQuKaiFu"] == 1;
	}

	/// <summary>
	/// Login: the player's state from the basic info reply.
	/// </summary>
	public void InitData( JsonData p_jd )
	{
		mVIPInfo.Init( p_jd );
		mVIPInfo.setVIPShop( p_jd );
		mShouChouData.Init( p_jd );
		InitMonthCard( p_jd );
		InitFightFund( p_jd );
		InitLotteryInfo( p_jd );
		InitLotterLastBound( p_jd );
		InitScoreInfo( p_jd );
		InitFaction( p_jd );
		InitFightValue( p_jd );
	}

	public void InitLotteryInfo( JsonData p_jd ) { mLotteryInfo.Init( p_jd ); }
	public void InitLotterLastBound( JsonData p_jd ) { mLastBound.Init( p_jd ); }
	public void InitScoreInfo( JsonData p_jd ) { mScoreShopInfo.Init( p_jd ); }
	public void InitMonthCard( JsonData p_jd ) { mMonthCard.Init( p_jd ); }
	public void InitFightFund( JsonData p_jd ) { mFightFund.Init( p_jd ); }

	public void InitFaction( JsonData p_jd )
	{
		// The number is cast straight to Faction with no range check.
		mFaction = (Faction)(int)p_jd["data"]["battleArray"];
	}

	public void InitFightValue( JsonData p_jd )
	{
		// Parsed through the text as a long, so it also takes values too large for an int.
		fightValueOfServer = long.Parse( p_jd["data"]["tankFightValue"].ToString() );
	}

	/// <summary>
	/// A JSON array of numbers as an int array.
	/// </summary>
	public static int[] ToIntArray( JsonData p_jd )
	{
		// Each element is parsed from its text: [1, 0, 1] gives {1, 0, 1}, and an empty array
		// gives an empty result.
		int[] t_array = new int[p_jd.Count];
		for ( int i = 0; i < t_array.Length; i++ )
			t_array[i] = int.Parse( p_jd[i].ToString() );
		return t_array;
	}
}

/// <summary>
/// First top-up (首充) state: data.firstIap.
/// </summary>
public class ShouChouData
{
	/// <summary>
	/// isBuy is true only when firstIap.isBuy is 1. getDate is parsed as a long, and sendList holds
	/// each entry as text.
	/// </summary>
	public bool isBuy;
	public int count;
	public int day;
	public long getDate;
	public List<string> sendList = new List<string>();

	public void Init( JsonData p_jd )
	{
		JsonData t_jd = p_jd["data"]["firstIap"];
		isBuy = (int)t_jd["isBuy"] == 1;
		count = (int)t_jd["count"];
		day = (int)t_jd["day"];
		getDate = long.Parse( t_jd["getDate"].ToString() );
		// Cleared before refilling, so the list mirrors the latest reply.
		sendList.Clear();
		for ( int i = 0; i < t_jd["sendList"].Count; i++ )
			sendList.Add( t_jd["sendList"][i].ToString() );
	}
}

public class LotteryItem
{
	public string id;
	public int count;

	/// <summary>
	/// Takes a prize entry's id as text and its count as an int.
	/// </summary>
	public LotteryItem( JsonData p_jd )
	{
		id = p_jd["id"].ToString();
		count = (int)p_jd["count"];
	}
}

/// <summary>
/// A box of the lottery round: claimable after count spins, gives num of id; getTime is when it
/// was taken, 0 if not yet.
/// </summary>
public class LotteryBoxItem
{
	public string id;
	public int count;
	public int num;
	public long getTime;

	public LotteryBoxItem( JsonData p_jd )
	{
		id = p_jd["id"].ToString();
		count = (int)p_jd["count"];
		num = (int)p_jd["num"];
		getTime = long.Parse( p_jd["getTime"].ToString() );
	}
}

/// <summary>
/// Lottery wheel state: data.lottery. Free spins come one an hour (3601 s after lastTime) while
/// freeTimes last; the prizes refresh 6 h after freeRefreshTime, the box round ends at boxRefreshTime.
/// </summary>
public class LotteryInfo
{
	public int times;
	public int freeTimes;
	public long lastTime;
	public long freeRefreshTime;
	public long boxRefreshTime;
	/// <summary>
	/// Server time at game start: the reply's timestamp less the seconds run when it came.
	/// </summary>
	public long nowServerTime;
	public List<LotteryItem> lotteryItemList = new List<LotteryItem>();
	public List<LotteryBoxItem> boxItemList = new List<LotteryBoxItem>();

	public void Init( JsonData p_jd )
	{
		JsonData t_jd = p_jd["data"]["lottery"];
		times = (int)t_jd["times"];
		freeTimes = (int)t_jd["freeTimes"];
		lastTime = long.Parse( t_jd["lastTime"].ToString() );
		freeRefreshTime = long.Parse( t_jd["freeRefreshTime"].ToString() );
		boxRefreshTime = long.Parse( t_jd["boxRefreshTime"].ToString() );
		// If a timestamp of 100000 arrives 40.7 s after start, (long) 40.7 gives 40 and
		// nowServerTime is 99960. Adding getRunTime later gives the current server time.
		nowServerTime = long.Parse( p_jd["timestamp"].ToString() ) - (long)getRunTime();
		// Both lists are rebuilt from the reply, in its order.
		lotteryItemList.Clear();
		for ( int i = 0; i < t_jd["lotteryItemList"].Count; i++ )
			lotteryItemList.Add( new LotteryItem( t_jd["lotteryItemList"][i] ) );
		boxItemList.Clear();
		for ( int i = 0; i < t_jd["boxItemList"].Count; i++ )
			boxItemList.Add( new LotteryBoxItem( t_jd["boxItemList"][i] ) );
	}

	/// <summary>
	/// Seconds the game has run, to add to nowServerTime.
	/// </summary>
	public double getRunTime()
	{
		// Unity's float realtimeSinceStartup, widened to double.
		return Time.realtimeSinceStartup;
	}

	/// <summary>
	/// The hour between free spins is still running.
	/// </summary>
	public bool freeCD
	{
		// With lastTime 1000 this is true while the current server time is below 4601, and false
		// from 4601 on.
		get { return lastTime + 3601 > nowServerTime + getRunTime(); }
	}
}

/// <summary>
/// What the last lottery spin won for the next one (data.lastBound), and the one before, which
/// applied to the spin just made.
/// </summary>
public class LastBound
{
	public int bound;
	public int lastBound;

	public void Init( JsonData p_jd )
	{
		// The old bound moves down before the new one is read, so after the first call lastBound
		// is 0.
		lastBound = bound;
		bound = (int)p_jd["data"]["lastBound"];
	}

	public bool IsFree() { return bound == 1; }
	public bool IsDoubleBound() { return bound == 2; }
	public bool IsSanBeiBound() { return bound == 3; }
	public bool IsDoubleBound_Last() { return lastBound == 2; }
	public bool IsSanBeiBound_Last() { return lastBound == 3; }

	/// <summary>
	/// Text for the prize the next spin carries; any value other than 1, 2 or 3 gives the default.
	/// </summary>
	public string LastAbount()
	{
		switch ( bound )
		{
		case 1: return "下次抽奖免费";
		case 2: return "下次抽奖奖励双倍";
		case 3: return "下次抽奖奖励三倍";
		}
		return "命运抽奖";
	}
}

/// <summary>
/// The score (PVP points) shop: data.bounsShop. It refreshes 6 h after timeLastRefresh.
/// </summary>
public class ScoreShopInfo
{
	public int[] ids = new int[0];
	public string[] boundIds = new string[0];
	public int[] boundIdCount = new int[0];
	public string[] descs = new string[0];
	public int[] prices = new int[0];
	public int[] isBuys = new int[0];
	public int handtimes;
	public long timeLastRefresh;
	/// <summary>
	/// Server time at game start, as LotteryInfo.nowServerTime.
	/// </summary>
	public long nowtime;

	/// <summary>
	/// Rebuilds the parallel arrays, all sized to the list and sharing index i. Only the first gift
	/// of each entry is read, and its text comes from ServerData.BoundsObjectsToAbount.
	/// timeLastRefresh comes from bounsShop.timestamp and nowtime from the reply's timestamp.
	/// </summary>
	public void Init( JsonData p_jd )
	{
		JsonData t_jd = p_jd["data"]["bounsShop"];
		JsonData t_list = t_jd["list"];
		ids = new int[t_list.Count];
		boundIds = new string[t_list.Count];
		boundIdCount = new int[t_list.Count];
		descs = new string[t_list.Count];
		prices = new int[t_list.Count];
		isBuys = new int[t_list.Count];
		for ( int i = 0; i < t_list.Count; i++ )
		{
			ids[i] = int.Parse( t_list[i]["id"].ToString() );
			boundIds[i] = t_list[i]["gift"][0]["id"].ToString();
			boundIdCount[i] = (int)t_list[i]["gift"][0]["count"];
			descs[i] = ServerData.Instance.BoundsObjectsToAbount( boundIds[i], boundIdCount[i].ToString() );
			prices[i] = (int)t_list[i]["price"];
			isBuys[i] = int.Parse( t_list[i]["buy"].ToString() );
		}
		handtimes = (int)t_jd["handtimes"];
		timeLastRefresh = long.Parse( t_jd["timestamp"].ToString() );
		// Same base time as LotteryInfo, with the run time read from Time directly.
		nowtime = long.Parse( p_jd["timestamp"].ToString() ) - (long)Time.realtimeSinceStartup;
	}
}

/// <summary>
/// Month card: data.monthCard; todayTime is the reply's timestamp.
/// </summary>
public class MonthCardInfo
{
	/// <summary>
	/// -1 until Init reads startTime.
	/// </summary>
	public long startTime = -1;
	public long endTime;
	public long todayTime;
	public int[] months = new int[0];

	/// <summary>
	/// months becomes an int array, one entry per element of the reply.
	/// </summary>
	public void Init( JsonData p_jd )
	{
		JsonData t_jd = p_jd["data"]["monthCard"];
		startTime = long.Parse( t_jd["startTime"].ToString() );
		endTime = long.Parse( t_jd["endTime"].ToString() );
		months = UserData.ToIntArray( t_jd["months"] );
		todayTime = long.Parse( p_jd["timestamp"].ToString() );
	}
}

/// <summary>
/// Growth fund (战力基金): data.growthFund.
/// </summary>
public class FightFundInfo
{
	/// <summary>
	/// Counts as not bought until Init reads noBuy; boundsStat starts empty.
	/// </summary>
	public bool noBuy = true;
	public int[] boundsStat = new int[0];

	public void Init( JsonData p_jd )
	{
		JsonData t_jd = p_jd["data"]["growthFund"];
		// Only noBuy 1 keeps it true; boundsStat holds one int per tier in reply order.
		noBuy = (int)t_jd["noBuy"] == 1;
		boundsStat = UserData.ToIntArray( t_jd["boundsStat"] );
	}
}

/// <summary>
/// Which single-exploration bonuses are on: data.confData.danChouBoundSwitch of the system config.
/// </summary>
public class DanChouBoundSwitch
{
	public bool DiamondSwitch;
	public bool MaterailSwitch;

	/// <summary>
	/// Reads data.confData of the config reply, which is why SetAllConfig calls it with AllConfig
	/// rather than the user data reply. Only 1 turns a switch on.
	/// </summary>
	public void Init( JsonData p_jd )
	{
		JsonData t_jd = p_jd["data"]["confData"]["danChouBoundSwitch"];
		DiamondSwitch = (int)t_jd["diamondSwitch"] == 1;
		MaterailSwitch = (int)t_jd["materailSwitch"] == 1;
	}
}
