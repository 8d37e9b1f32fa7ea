/*
 * Loads the game's static configuration and applies the player's server state. On Awake it sets
 * the singleton, then ReadLocalConfig parses a series of XML text assets from Resources into the
 * public manager fields: tanks, NPCs, levels, maps, goods, equipment, challenge levels and
 * drivers. XmlManager.LoadXML runs after that. Later, GetUserBasicInfo requests the player's basic
 * info, and FHttpUserBasicInfo spreads the JSON reply across many systems and writes per-level
 * results into the level lists built earlier. The config must therefore be loaded before that
 * reply arrives. After applying the reply it requests current tasks and raises userBasicInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using LitJson;

public class God : MonoBehaviour
{
	/// <summary>
	/// Assigned unconditionally in Awake, so Instance is null until a God has awoken, and if a
	/// second God awakes it replaces the first.
	/// </summary>
	private static God instance;
	
	public static God Instance {
		get {
			return instance;
		}
	}

	//经验球刷新
	public delegate void DataUpdate(int p_value);
	public DataUpdate expBallUpdate;


	public delegate void EventUserBasicInfo();
	/// <summary>
	/// Raised at the end of FHttpUserBasicInfo once the server data has been applied; the null
	/// check means having no subscribers is fine.
	/// </summary>
	public EventUserBasicInfo userBasicInfo;
	

	/// <summary>
	/// Prefix for every Resources.Load path, relative to a Resources folder and without an
	/// extension; "ConfigFiles/" + "TankStaticData" loads "ConfigFiles/TankStaticData".
	/// </summary>
	private string _dataPath = "ConfigFiles/";

	//pvp
	public PVPIInfo pvpInfo = new PVPIInfo();
	//用户
	public User user = new User();
	//坦克
	public TankM tankM = new TankM();
	//Npc
	public NpcM npcM = new NpcM();
   	//关卡
	public LevelDataM levelDataM = new LevelDataM();
	//挑战关卡
	public ChallengeLevelInfoM challengeLevelM = new ChallengeLevelInfoM();
	//装备
	public EquipM equipM = new EquipM();
	//道具
	public GoodsInfoM goodsInfoM = new GoodsInfoM();
	//车手
	public DriverM driverM = new DriverM();

	//购买金币信息
	public BuyGoldTimes buyGoldTimes = new BuyGoldTimes();
	//购买灯光信息
	public BuyLightTimes buyLightTimes = new BuyLightTimes();
	
	private void Awake ()
	{
		// Unity logging is switched on before anything else so the output from the config loading
		// below is shown.
		UnityEngine.Debug.logger.logEnabled = true;
		Debuger.Log(Application.persistentDataPath);
		// Set before ReadLocalConfig so any code reached during loading that reads God.Instance
		// finds this object rather than null.
		instance = this;
		ReadLocalConfig ();
		XmlManager.LoadXML ();
	}

	//遍历所有本地配置
	public void ReadLocalConfig ()
	{		
		//坦克基本信息
		string str_tankInfo = Resources.Load (_dataPath + "TankStaticData").ToString ();
		// Every block in this method follows the same pattern: load a TextAsset, use its text
		// through ToString, parse it, then take every metadata element anywhere in the document
		// via "//metadata". If an asset is missing, Resources.Load returns null and ToString
		// throws, which stops the rest of the loading.
		XmlDocument xml_tankInfo = new XmlDocument ();
		xml_tankInfo.LoadXml (str_tankInfo);
		XmlNodeList metadata_tankInfos = xml_tankInfo.SelectNodes ("//metadata");
		//遍历每一条Node
		foreach (XmlNode metadata_tankInfo in metadata_tankInfos) {
			// The descendant:: axis finds the first matching element at any depth inside the row.
			// Every row must contain every element queried here, because a missing one makes
			// SelectSingleNode return null and InnerText throw.
			string share_id = metadata_tankInfo.SelectSingleNode ("descendant::id").InnerText;
			string serverInfo = metadata_tankInfo.SelectSingleNode ("descendant::serverId").InnerText;
			string nickname = metadata_tankInfo.SelectSingleNode ("descendant::nickname").InnerText;


			string tankXing = metadata_tankInfo.SelectSingleNode("descendant::tankTeXing").InnerText;
			string intro = metadata_tankInfo.SelectSingleNode ("descendant::intro").InnerText;
			string skillName = metadata_tankInfo.SelectSingleNode ("descendant::skillName").InnerText;
			string skillintro = metadata_tankInfo.SelectSingleNode ("descendant::skillIntro").InnerText;
			string bishaName = 	metadata_tankInfo.SelectSingleNode ("descendant::biShaName").InnerText;
			string bishaIntro = metadata_tankInfo.SelectSingleNode ("descendant::biShaIntro").InnerText;
			
			string maxStarLv = metadata_tankInfo.SelectSingleNode ("descendant::maxStarLv").InnerText;
			string _moveSpeed = metadata_tankInfo.SelectSingleNode ("descendant::moveSpeed").InnerText;
			string bulletSpeed = metadata_tankInfo.SelectSingleNode ("descendant::bulletSpeed").InnerText;
			string yh_fireCd = metadata_tankInfo.SelectSingleNode ("descendant::fireCd").InnerText;
			string sneng_skillCd = metadata_tankInfo.SelectSingleNode ("descendant::skillCd").InnerText;
			string sneng_skillTime = metadata_tankInfo.SelectSingleNode ("descendant::skillTime").InnerText;
			string sneng_skillFireCd = metadata_tankInfo.SelectSingleNode ("descendant::skillfireCd").InnerText;
			string s_bulletRow = metadata_tankInfo.SelectSingleNode ("descendant::skillBulletRow").InnerText;
			string s_bulletColumn = metadata_tankInfo.SelectSingleNode ("descendant::skillBulletColumn").InnerText;
			string s_bulletRange = metadata_tankInfo.SelectSingleNode ("descendant::skillBulletRange").InnerText;
			
			string n_bulletRow = metadata_tankInfo.SelectSingleNode ("descendant::normaBulletRow").InnerText;
			string n_bulletColumn = metadata_tankInfo.SelectSingleNode ("descendant::normaBulletColumn").InnerText;
			string n_bulletRange = metadata_tankInfo.SelectSingleNode ("descendant::normaBulletRange").InnerText;
			string bishaTime = metadata_tankInfo.SelectSingleNode ("descendant::bishaTime").InnerText;
			string bishaPoint = metadata_tankInfo.SelectSingleNode ("descendant::bishaPoint").InnerText;
			string bishaKindStr = metadata_tankInfo.SelectSingleNode ("descendant::bishaKind").InnerText;
			string bulletKind = metadata_tankInfo.SelectSingleNode ("descendant::bulletKind").InnerText;
			string bulletFlag = metadata_tankInfo.SelectSingleNode ("descendant::weiYan").InnerText;
			string tanksIdOfTankboom = metadata_tankInfo.SelectSingleNode ("descendant::tankBomb").InnerText;


			string bulletBoom = metadata_tankInfo.SelectSingleNode ("descendant::bulletBZ").InnerText;
			string bulletskillBoom = metadata_tankInfo.SelectSingleNode ("descendant::bulletBZ_skill").InnerText;
			string bulletBoom_BiSha = metadata_tankInfo.SelectSingleNode ("descendant::bulletBZ_biSha").InnerText;

			string normalXiShu = metadata_tankInfo.SelectSingleNode ("descendant::atkNormalXiShu").InnerText;
			string skillXiShu = metadata_tankInfo.SelectSingleNode ("descendant::atkSkillXiShu").InnerText;

			
			Tank t_tank = new Tank ();

			t_tank.localIndex = share_id;//localIndex

			// Maps the row's id string to a TankKind; an id not listed here leaves kind as the
			// Tank constructor set it.
			switch (share_id)
			{
				case "tank_nami":
					t_tank.kind = TankKind.NaMiTK; 
					break;
				case "tank_shenghuazhizhu":
					t_tank.kind = TankKind.ShengHuaZZ; 
					break;
				case "tank_huanyingjiguang":
					t_tank.kind = TankKind.HuanYingJG; 
					break;
				case "tank_jidongzhanshi":
					t_tank.kind = TankKind.JiDongZS; 
					break;
				case "tank_hejindantou":
					t_tank.kind = TankKind.HeJinDT; 
					break;
				case "tank_hundunzhizhu":
					t_tank.kind = TankKind.HunDunZZ; 
					break;
				case "tank_hundunfeiyi":
					t_tank.kind = TankKind.HunDunFY; 
					break;
				case "tank_gangtieyingxiong":
					t_tank.kind = TankKind.GangTieYX; 
					break;			
			}

			// serverId is the numeric key that the TankDynamicData rows below use to find this
			// tank, through GetTank_OfID. int.Parse throws on text that is not an integer.
			t_tank.serverId = int.Parse (serverInfo);
			
			t_tank.nickName = nickname;
			print("t_tank.serverId<<"+t_tank.serverId);
			print("t_tank.nickName<<"+t_tank.nickName);
			print("t_tank.kind<<"+t_tank.kind);

			t_tank.intro = intro;
			t_tank.tankTeXing=tankXing;
			t_tank.skillName=skillName;
			t_tank.skillIntro=skillintro;
			
			t_tank.biShaName=bishaName;
			t_tank.biShaIntro=bishaIntro;
			
			t_tank.maxStarLv = int.Parse(maxStarLv);

			t_tank.moveSpeed = float.Parse (_moveSpeed);
			t_tank.fireCd = float.Parse (yh_fireCd);

			t_tank.bulletBZ_biSha=bulletBoom_BiSha;

			t_tank.tankBzEffectId=tanksIdOfTankboom;

			// The normal and skill bullets share bulletKind, the weiYan value, the explosion of
			// the first bullet aside, and bulletSpeed. They differ in explosion effect, row and
			// column counts, range and coefficient. The int-to-BulletKind cast does not check that
			// the number is a defined member.
			t_tank.bullet_normal = new BulletInfo ((BulletKind)int.Parse(bulletKind), bulletFlag, bulletBoom, float.Parse (bulletSpeed), int.Parse(n_bulletRow), int.Parse(n_bulletColumn), (int.Parse (n_bulletRange)), float.Parse (normalXiShu));
			t_tank.bullet_skill = new BulletInfo ((BulletKind)int.Parse(bulletKind), bulletFlag, bulletskillBoom, float.Parse (bulletSpeed), int.Parse(s_bulletRow), int.Parse(s_bulletColumn), (int.Parse (s_bulletRange)), float.Parse (skillXiShu));

			t_tank.skillInfo = new TankSkillInfo (float.Parse (sneng_skillCd), float.Parse (sneng_skillTime), float.Parse (sneng_skillFireCd));
			
			// Cast from int without validation, as with BulletKind; the point and time values are
			// parsed as integers.
			t_tank.bishaInfo = new TankBiShaInfo((bishaKind)int.Parse(bishaKindStr), int.Parse(bishaPoint), int.Parse(bishaTime));
			// Tanks are appended in file order; FHttpUserBasicInfo later walks this same list to
			// initialise level and star data.
			tankM.tankInfoList.Add (t_tank);

		}


		xml_tankInfo = null;
		//坦克属性信息
		str_tankInfo = Resources.Load (_dataPath + "TankDynamicData").ToString ();
		// This pass must follow the static one, because each row is attached to a tank that
		// already exists, found by serverId. Rows are appended to that tank's propertyList in file
		// order, so one tank collects one TankProperty per level/star row.
		xml_tankInfo = new XmlDocument ();
		xml_tankInfo.LoadXml (str_tankInfo);
		metadata_tankInfos = xml_tankInfo.SelectNodes ("//metadata");
		//遍历每一条Node
		foreach (XmlNode metadata_tankInfo in metadata_tankInfos) {
			string share_id = metadata_tankInfo.SelectSingleNode ("descendant::serverId").InnerText;	
			string starLv = metadata_tankInfo.SelectSingleNode ("descendant::starLv").InnerText;
			string level = metadata_tankInfo.SelectSingleNode ("descendant::level").InnerText;
			string hp = metadata_tankInfo.SelectSingleNode ("descendant::hp").InnerText;
			string atk = metadata_tankInfo.SelectSingleNode ("descendant::atk").InnerText;
			string price = metadata_tankInfo.SelectSingleNode ("descendant::price").InnerText;
			string material = metadata_tankInfo.SelectSingleNode ("descendant::material").InnerText;

			string tankModels = metadata_tankInfo.SelectSingleNode ("descendant::tankModelID").InnerText;
			string bulletModels = metadata_tankInfo.SelectSingleNode ("descendant::bulletModelID").InnerText;
			string skillbModels = metadata_tankInfo.SelectSingleNode ("descendant::bulletModelID_skill").InnerText;
			
			// The file lists starLv before level, but the constructor takes level first; all six
			// numeric fields must be integers.
			TankProperty tp = new TankProperty (int.Parse (level), int.Parse (starLv), int.Parse (hp), int.Parse (atk), int.Parse (price), int.Parse (material), tankModels, bulletModels, skillbModels);
			tankM.GetTankInfo (tankM.GetTank_OfID (int.Parse (share_id))).propertyList.Add (tp);
		}


		xml_tankInfo = null;
		//npc
		str_tankInfo = Resources.Load (_dataPath + "NpcStaticData").ToString ();
		// NPC rows build a bullet first and then the NpcInfo that carries it; each row's tankId is
		// cast straight to NpcKind.
		xml_tankInfo = new XmlDocument ();
		xml_tankInfo.LoadXml (str_tankInfo);
		metadata_tankInfos = xml_tankInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_tankInfo in metadata_tankInfos) {		
			string tankId = metadata_tankInfo.SelectSingleNode ("descendant::tankId").InnerText;
			string tankName = metadata_tankInfo.SelectSingleNode ("descendant::tankName").InnerText;

			string npc_tankModelID = metadata_tankInfo.SelectSingleNode ("descendant::tankModelID").InnerText;
			string npc_bulletModelID = metadata_tankInfo.SelectSingleNode ("descendant::bulletModelID").InnerText;
			string npc_weiYanID = metadata_tankInfo.SelectSingleNode ("descendant::weiYanID").InnerText;
			string npc_tankBzEffectID = metadata_tankInfo.SelectSingleNode ("descendant::tankBzEffectID").InnerText;
			string npc_bulletBzEffectID = metadata_tankInfo.SelectSingleNode ("descendant::bulletBzEffectID").InnerText;
			//float;
			string npc_hpRatio = metadata_tankInfo.SelectSingleNode ("descendant::hpRatio").InnerText;
			string npc_atkRatio = metadata_tankInfo.SelectSingleNode ("descendant::atkRatio").InnerText;
			string npc_moveSpeed = metadata_tankInfo.SelectSingleNode ("descendant::moveSpeed").InnerText;
			string npc_bulletSpeed = metadata_tankInfo.SelectSingleNode ("descendant::bulletSpeed").InnerText;
			string npc_fireCd = metadata_tankInfo.SelectSingleNode ("descendant::fireCd").InnerText;
			//int;
			string npc_bulletType = metadata_tankInfo.SelectSingleNode ("descendant::bulletType").InnerText;
			string npc_bulletRow = metadata_tankInfo.SelectSingleNode ("descendant::bulletRow").InnerText;
			string npc_bulletColumn = metadata_tankInfo.SelectSingleNode ("descendant::bulletColumn").InnerText;
			string npc_atkCoefficient = metadata_tankInfo.SelectSingleNode ("descendant::atkCoefficient").InnerText;
			string npc_bulletAtkRange = metadata_tankInfo.SelectSingleNode ("descendant::bulletAtkRange").InnerText;

			string npc_atkRange = metadata_tankInfo.SelectSingleNode ("descendant::atkRange").InnerText;

			// Uses the overload that takes the bullet model ID on its own. Here atkCoefficient is
			// parsed as an int, while the tank bullets above pass a float coefficient.
			BulletInfo npc_Bullet = new BulletInfo ((BulletKind)(int.Parse (npc_bulletType)), npc_bulletModelID, npc_weiYanID, npc_bulletBzEffectID, float.Parse (npc_bulletSpeed), int.Parse (npc_bulletRow), int.Parse (npc_bulletColumn), float.Parse (npc_bulletAtkRange), int.Parse (npc_atkCoefficient));
			// NpcInfo receives whatever SetSource returns, after the bullet has been tagged with
			// the enemy source.
			NpcInfo t_TankInfo = new NpcInfo ((NpcKind)(int.Parse (tankId)), tankName, npc_tankModelID, npc_tankBzEffectID, float.Parse (npc_hpRatio), float.Parse (npc_atkRatio), float.Parse (npc_moveSpeed), float.Parse (npc_fireCd), float.Parse (npc_atkRange), npc_Bullet.SetSource (EnumData.BulletSource.enemy));
			
			npcM.npcM.Add (t_TankInfo);
		}				
		
		
		xml_tankInfo = null;
		
		//关卡基本信息
		GetLevelData ("LevelData_putong", levelDataM.levelData_puTong);
		// The three story difficulty lists take full rows from GetLevelData. The order of list
		// entries matters, because InitLevelData_* later matches list positions against positions
		// in the server's JSON arrays.
		GetLevelData ("LevelData_jingying", levelDataM.levelData_jingYing);
		GetLevelData ("LevelData_diyu", levelDataM.levelData_diYu);
		//材料
		GetMaterialLevelData ("GoldLevelData", levelDataM.levelData_gold);
		// The gold and material lists use the shorter reader, which keeps only IDs, fighting,
		// gold, scores, attack and hp.
		GetMaterialLevelData ("MaterialLevelData", levelDataM.levelData_material_puTong);

		string str_levelInfo = Resources.Load (_dataPath + "MapData").ToString ();
		XmlDocument xml_levelInfo = new XmlDocument ();
		xml_levelInfo.LoadXml (str_levelInfo);
		XmlNodeList metadata_levelInfos = xml_levelInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_levelInfo in metadata_levelInfos) {
			string mapIdnex = metadata_levelInfo.SelectSingleNode ("descendant::mapIndex").InnerText;
			string targetType = metadata_levelInfo.SelectSingleNode ("descendant::targetType").InnerText;
			string targetTime = metadata_levelInfo.SelectSingleNode ("descendant::targetTime").InnerText;
			string timeResults = metadata_levelInfo.SelectSingleNode ("descendant::timeResults").InnerText;
			string taskIntro =  metadata_levelInfo.SelectSingleNode ("descendant::taskIntro").InnerText;
			// targetTime and timeResults must be integers; mapIndex stays a string and is the
			// value that level rows refer to through their own mapIndex field.
			MapInfo t_mapInfo = new MapInfo (mapIdnex, targetType, int.Parse (targetTime), int.Parse (timeResults), taskIntro);
			levelDataM.mapInfos.Add (t_mapInfo);
		}
		
		
		xml_levelInfo = null;
		
		//TankUpStarInfo
		string str_tankUpSatrInfo = Resources.Load (_dataPath + "TankUpStarInfo").ToString ();
		XmlDocument xml_tankUpStarInfo = new XmlDocument ();
		xml_tankUpStarInfo.LoadXml (str_tankUpSatrInfo);
		XmlNodeList metadata_tankUpStars = xml_tankUpStarInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_tankUpStar in metadata_tankUpStars) {
			// Keyed by the row's curStarLv; the constructor is also handed the whole node so that
			// it can read the remaining fields itself.
			int _curStarLv = int.Parse (metadata_tankUpStar.SelectSingleNode ("descendant::curStarLv").InnerText);
			TankUpStarInfo tankUpStarInfo = new TankUpStarInfo(metadata_tankUpStar);
			tankM.upStarInfos.Add (_curStarLv, tankUpStarInfo);
		}
		
		
		xml_tankUpStarInfo = null;
		
		
		//goodsInfo
		string str_goodsInfo = Resources.Load (_dataPath + "GoodsIDInfo").ToString ();
		XmlDocument xml_GoodsInfo = new XmlDocument ();
		xml_GoodsInfo.LoadXml (str_goodsInfo);
		XmlNodeList metadata_goodsInfos = xml_GoodsInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_goodsInfo in metadata_goodsInfos) {
			GoodsInfo _goodsInfo = new GoodsInfo(metadata_goodsInfo);
	

			// Keyed by the goodId that the GoodsInfo constructor reads out of the node.
			goodsInfoM.goodsInfoList.Add(_goodsInfo.goodId,_goodsInfo);
		}
		
		xml_GoodsInfo = null;

		//PropGift
		string str_PropGift = Resources.Load (_dataPath + "PropGift").ToString ();
		XmlDocument xml_PropGift = new XmlDocument ();
		xml_PropGift.LoadXml (str_PropGift);
		XmlNodeList metadata_PropGifts = xml_PropGift.SelectNodes ("//metadata");
		foreach (XmlNode metadata_propGift in metadata_PropGifts) {
			
			PropGift _propGift = new PropGift(metadata_propGift);
			
			// Keyed by the id that the PropGift constructor reads from the node.
			goodsInfoM.propGiftList.Add(_propGift.id,_propGift);
		}
		
		xml_PropGift=null;

		//EquipUpStarID
		string str_EquipUpStarID = Resources.Load (_dataPath + "EquipUpStarID").ToString ();
		XmlDocument xml_equipUpStarID = new XmlDocument ();
		xml_equipUpStarID.LoadXml (str_EquipUpStarID);
		XmlNodeList metadata_equipUpStarIDs = xml_equipUpStarID.SelectNodes ("//metadata");
		foreach (XmlNode metadata_equipUpStarID in metadata_equipUpStarIDs) {
			
			EquipUpStarID _equipUpStarID = new EquipUpStarID(metadata_equipUpStarID);
			
			// Keyed by curID, as read by the EquipUpStarID constructor.
			equipM.equipUpStarID.Add(_equipUpStarID.curID,_equipUpStarID);
		}
		xml_equipUpStarID = null;

		//EquipUpStarInfo
		string str_EquipUpStarInfo = Resources.Load (_dataPath + "EquipUpStarInfo").ToString ();
		XmlDocument xml_equipUpStarInfo = new XmlDocument ();
		xml_equipUpStarInfo.LoadXml (str_EquipUpStarInfo);
		XmlNodeList metadata_equipUpStarInfos = xml_equipUpStarInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_equipupStarInfo in metadata_equipUpStarInfos) {
			
			EquipUpStarInfo _equipupStarInfo = new EquipUpStarInfo(metadata_equipupStarInfo);
			equipM.equipUpStarInfoList.Add(_equipupStarInfo);

		}
		xml_equipUpStarInfo=null;

		//EquipData
		string str_equipData = Resources.Load (_dataPath + "EquipData").ToString ();
		XmlDocument xml_equipData = new XmlDocument ();
		xml_equipData.LoadXml (str_equipData);
		XmlNodeList metadata_equipDatas = xml_equipData.SelectNodes ("//metadata");
		foreach (XmlNode metadata_equipData in metadata_equipDatas) {
			string equipId = metadata_equipData.SelectSingleNode ("descendant::id").InnerText;
			int lv = int.Parse(metadata_equipData.SelectSingleNode ("descendant::level").InnerText);
			
			// Groups rows by equipment id: the first row for an id creates its EquipInfo, and
			// every row then adds its level entry. Rows (id "e1", level 1) and ("e1", level 2)
			// give one EquipInfo whose equipLvInfo holds keys 1 and 2.
			if(!equipM.equipInfos.ContainsKey(equipId))
			{
				equipM.equipInfos.Add(equipId,new EquipInfo());
			}

			 equipM.equipInfos[equipId].equipLvInfo.Add(lv, new EquipLevelInfo(metadata_equipData));
			
		}
		
		xml_equipData=null;

		//挑战关卡
		string str_challengeLevelInfo = Resources.Load (_dataPath + "ChallengeLevelData").ToString ();
		XmlDocument xml_challengeLevelInfo = new XmlDocument ();
		xml_challengeLevelInfo.LoadXml (str_challengeLevelInfo);
		XmlNodeList metadata_challengeLevelInfos = xml_challengeLevelInfo.SelectNodes ("//metadata");
		foreach(XmlNode metadata_challengeLevelInfo in metadata_challengeLevelInfos)
		{
			string levelID = metadata_challengeLevelInfo.SelectSingleNode ("descendant::levelID").InnerText;
			string fighting = metadata_challengeLevelInfo.SelectSingleNode ("descendant::fighting").InnerText;
			string hp = metadata_challengeLevelInfo.SelectSingleNode ("descendant::hp").InnerText;
			string atk = metadata_challengeLevelInfo.SelectSingleNode ("descendant::atk").InnerText;
			string name = metadata_challengeLevelInfo.SelectSingleNode ("descendant::name").InnerText;
			string scores = metadata_challengeLevelInfo.SelectSingleNode ("descendant::scores").InnerText;
			string gold = metadata_challengeLevelInfo.SelectSingleNode ("descendant::gold").InnerText;
			// The values are read as hp then atk, but the constructor receives atk before hp; all
			// of them except name must be integers.
			ChallengeLevelProperty clp = new ChallengeLevelProperty(int.Parse(levelID),int.Parse(fighting),int.Parse(atk),int.Parse(hp),name,int.Parse(scores),int.Parse(gold));
			challengeLevelM.propertyInfos.Add(clp);
		}
		
		xml_challengeLevelInfo=null;
		
		//挑战关卡mapData
		string str_challengeMapInfo = Resources.Load (_dataPath + "ChallengeMapData").ToString ();
		XmlDocument xml_challengeMapInfo = new XmlDocument ();
		xml_challengeMapInfo.LoadXml (str_challengeMapInfo);
		XmlNodeList metadata_challengeMapInfos = xml_challengeMapInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_challengeMapInfo in metadata_challengeMapInfos) {
			string mapIdnex = metadata_challengeMapInfo.SelectSingleNode ("descendant::mapIndex").InnerText;
			string environment =  metadata_challengeMapInfo.SelectSingleNode ("descendant::environment").InnerText;
			string levelType =  metadata_challengeMapInfo.SelectSingleNode ("descendant::levelType").InnerText;
			string targetType =  metadata_challengeMapInfo.SelectSingleNode ("descendant::targetType").InnerText;
			string targetTime =  metadata_challengeMapInfo.SelectSingleNode ("descendant::targetTime").InnerText;
			string timeResults =  metadata_challengeMapInfo.SelectSingleNode ("descendant::timeResults").InnerText;
			string taskIntro =  metadata_challengeMapInfo.SelectSingleNode ("descendant::taskIntro").InnerText;
			
			// environment and levelType are cast from int to their enums without a range check.
			ChallengeMapInfo t_mapInfo = new ChallengeMapInfo (mapIdnex, (Environment_Map)(int.Parse(environment)), (ChallengeLevelType)(int.Parse(levelType)), targetType, int.Parse (targetTime), int.Parse (timeResults), taskIntro);
			challengeLevelM.AddMapInfoList(t_mapInfo);
			
		}
		
		
		xml_challengeMapInfo = null;

		//driver
		
		string str_DriverInfo = Resources.Load (_dataPath + "DriverData").ToString ();
		XmlDocument xml_DriverInfo = new XmlDocument ();
		xml_DriverInfo.LoadXml (str_DriverInfo);
		XmlNodeList metadata_driverInfots = xml_DriverInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_driverInfot in metadata_driverInfots) {
			
			DriverLvInfo _driverLvInfo=new DriverLvInfo(metadata_driverInfot);
			
			// Groups driver rows by id, creating the DriverInfo for an id the first time it is
			// seen.
			if(!driverM.driverInfo.ContainsKey(_driverLvInfo.id)){
				
				DriverInfo _driverInfo=new DriverInfo();
				driverM.driverInfo.Add(_driverLvInfo.id,_driverInfo);
			}
			
			// The per-driver key joins the star level and the level as text, with no separator:
			// starLv 2 with level 15 gives the key "215".
			driverM.driverInfo[_driverLvInfo.id].lvInfo.Add((_driverLvInfo.starLv.ToString()+_driverLvInfo.level),_driverLvInfo);
		}
		
		xml_DriverInfo=null;

	
	}


	/// <summary>
	/// Appends to the list the caller passes in, so calling it twice for the same config adds every
	/// row twice. The constructor gets atk before hp, although the file order is hp then atk.
	/// </summary>
	public void GetMaterialLevelData(string p_configName, List<LevelInfo> p_infos){
		print ("levelData<<" + p_configName);
		string str_levelInfo = Resources.Load (_dataPath + p_configName).ToString ();
		XmlDocument xml_levelInfo = new XmlDocument ();
		xml_levelInfo.LoadXml (str_levelInfo);
		XmlNodeList metadata_levelInfos = xml_levelInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_levelInfo in metadata_levelInfos) {
			string id = metadata_levelInfo.SelectSingleNode ("descendant::levelID").InnerText;
			string _fighting = metadata_levelInfo.SelectSingleNode ("descendant::fighting").InnerText;
			string gold = metadata_levelInfo.SelectSingleNode ("descendant::golds").InnerText;
			string scores = metadata_levelInfo.SelectSingleNode ("descendant::scores").InnerText;
			string hp = metadata_levelInfo.SelectSingleNode ("descendant::hp").InnerText;
			string atk = metadata_levelInfo.SelectSingleNode ("descendant::atk").InnerText;
			
			LevelInfo t_levelInfo = new LevelInfo (int.Parse (id), int.Parse (_fighting), int.Parse(gold), int.Parse(scores), int.Parse(atk), int.Parse(hp));
			p_infos.Add (t_levelInfo);
		}
		
		xml_levelInfo = null;

	}
	/// <summary>
	/// Fills the caller's list with full story-level rows, including name, map index, light cost,
	/// perfect-clear thresholds and six drop strings kept as raw text.
	/// </summary>
	public void GetLevelData (string p_configName, List<LevelInfo> p_infos)
	{
		print ("levelData<<" + p_configName);
		string str_levelInfo = Resources.Load (_dataPath + p_configName).ToString ();
		XmlDocument xml_levelInfo = new XmlDocument ();
		xml_levelInfo.LoadXml (str_levelInfo);
		XmlNodeList metadata_levelInfos = xml_levelInfo.SelectNodes ("//metadata");
		foreach (XmlNode metadata_levelInfo in metadata_levelInfos) {
			string id = metadata_levelInfo.SelectSingleNode ("descendant::levelID").InnerText;
			string _fighting = metadata_levelInfo.SelectSingleNode ("descendant::fighting").InnerText;
			string gold = metadata_levelInfo.SelectSingleNode ("descendant::golds").InnerText;
			string scores = metadata_levelInfo.SelectSingleNode ("descendant::scores").InnerText;
			string hp = metadata_levelInfo.SelectSingleNode ("descendant::hp").InnerText;
			string atk = metadata_levelInfo.SelectSingleNode ("descendant::atk").InnerText;
			string _name = metadata_levelInfo.SelectSingleNode ("descendant::name").InnerText;
			string mapIdnex = metadata_levelInfo.SelectSingleNode ("descendant::mapIndex").InnerText;
			string expendLight = metadata_levelInfo.SelectSingleNode ("descendant::expendLight").InnerText;
			string perfectTime = metadata_levelInfo.SelectSingleNode ("descendant::perfectTime").InnerText;
			string perfectHp = metadata_levelInfo.SelectSingleNode ("descendant::perfectHp").InnerText;
			string drops_first = metadata_levelInfo.SelectSingleNode ("descendant::drops_first").InnerText;
			string drops01 = metadata_levelInfo.SelectSingleNode ("descendant::drops01").InnerText;
			string drops02 = metadata_levelInfo.SelectSingleNode ("descendant::drops02").InnerText;


			string drops03 = metadata_levelInfo.SelectSingleNode ("descendant::drops03").InnerText;
			string drops04 = metadata_levelInfo.SelectSingleNode ("descendant::drops04").InnerText;
			string drops05 = metadata_levelInfo.SelectSingleNode ("descendant::drops05").InnerText;
			// Only rows whose levelID passes CheckInt are added. Every field is still read before
			// the check, though, so a skipped row that lacks an element still throws.
			if (ToolBox.CheckFormation.CheckInt (id)) {
				LevelInfo t_levelInfo = new LevelInfo (int.Parse (id), int.Parse (_fighting), int.Parse(gold), int.Parse(scores), int.Parse(atk), int.Parse(hp),_name,mapIdnex,int.Parse(expendLight),
				                                       int.Parse(perfectTime),int.Parse(perfectHp),drops_first,drops01,drops02,drops03,drops04,drops05);
				p_infos.Add (t_levelInfo);
			}

		}
		
		xml_levelInfo = null;
	}



	public void GetUserBasicInfo ()
	{
		// Requires SystemServer.Instance.selectZong to be chosen already; the reply is handled by
		// FHttpUserBasicInfo.
		ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_GetBasicInfo(SystemServer.Instance.selectZong.index), FHttpUserBasicInfo);

	}


	/// <summary>
	/// Applies the whole basic-info reply. Nearly every value sits under "data", and the indexers
	/// and explicit casts need each key to be present with a matching type. The per-level loops
	/// further down write into lists built by ReadLocalConfig.
	/// </summary>
	void FHttpUserBasicInfo (string _text)
	{
		GiftManager.GetGiftConf ();
		// Resets the current level kind before any new data is applied.
		Instance.levelDataM.curKind=LevelKind.Null;
		Debuger.LogError ("FHttpUserBasicInfo>>" + _text);
		JsonData jd = JsonMapper.ToObject (_text);
		for (int i = 0; i < tankM.tankInfoList.Count; i++) {
			// Each tank reads its own level and star values from the reply; these are the tanks
			// loaded from TankStaticData.
			tankM.tankInfoList [i].InitLvAndStarLv (jd);
		}
		user.Init (jd);
		ServerData.Instance.database.maxScore = (int)jd ["data"] ["userMaxScore"];
		ServerManager.FirstLonginTime_Zone = (long)jd ["data"] ["registTime"];
		ServerData.Instance.database.nickName = jd ["data"]["name"].ToString ();
		ServerData.Instance.SetSelectedTank (jd);
		SystemVIP.Instance.InitVipGiftInfo (jd);
		UserData.Instance.SetLingQuKaiFuActive (jd);
		SystemXunBao.Instance.SetFreeDuoBaoTimes (jd);
		ModelActiveness.Instance.Init (jd);
		UserData.Instance.InitData (jd);
		SystemRole.Instance.InitData (jd);
		SystemCaiLiao.Instance.InitData (jd);
		Instance.pvpInfo.SetInfo (jd);
		Instance.user.InitGiftBuyTimes (jd);
		ActiveSystem.Instance.SetActiveInfo_JingJi_Fin (jd);
		ServerData.Instance.SetGoldLevelTimes (jd);
		ServerData.Instance.SetGoldChipOfToday (jd);
		ServerData.Instance.SetHistroyFighting (jd);
		ServerData.Instance.SetDailyGetLight (jd);
		ServerData.Instance.SetRegistLogin (jd);
		HelpSystem.Instance.SetHelpTimes (jd);
		ServerData.Instance.SetGiveLightTime (jd ["data"] ["sendFriendLight"]);
		ServerData.Instance.SetReviveTime (jd);
		ServerData.Instance.SetGold (jd);
		ServerData.Instance.SetDiamond (jd);
		ServerData.Instance.SetMedal (jd);
		ServerData.Instance.SetLighting (jd);
		LevelStarSystem.Instance.SetBuyLevelInfo (jd);
		ServerData.Instance.SetUnLockLevel (jd);
		ServerData.Instance.SetKeyOfChouJiang (jd);
		ServerData.Instance.SetEquipList (jd);
		// searchCount is an array: element 0 goes to search01First and element 1 to search10First.
		ServerData.Instance.database.search01First = (int)jd ["data"] ["searchCount"] [0];
		ServerData.Instance.database.search10First = (int)jd ["data"] ["searchCount"] [1];
		ServerData.Instance.SetActiveInfo (jd);
		ServerData.Instance.database.continueLoginTime = (long)jd ["data"] ["registLogin"] ["getDate"];
		ServerData.Instance.database.continueLoginCount = (int)jd ["data"] ["registLogin"] ["times"];
		SystemTeach.Instance.InitTeachFinishInfo (jd);

		//关卡信息

		//普通关卡
		InitLevelData_Normal (jd);
		//精英 activeLevel
		InitLevelData_Elite (jd);
		//炼狱
		InitLevelData_Hell (jd);

		//道具

		ServerData.Instance.database.propTeachOfTieQiao = (int)jd ["data"] ["teachItemStep"] [0];
		// teachItemStep holds one step per prop tutorial, with positions 0 to 3 mapped to the four
		// fields in this order.
		ServerData.Instance.database.propTeachOfTimeStop = (int)jd  ["data"] ["teachItemStep"] [1];
		ServerData.Instance.database.propTeachOfWuDi = (int)jd  ["data"] ["teachItemStep"] [2];
		ServerData.Instance.database.propTeachOfXueBao = (int)jd ["data"] ["teachItemStep"] [3];

		ServerData.Instance.SetLastRecoverLightTime (jd);

		// The timestamp is read from the top level of the reply rather than from "data", and is
		// parsed from its text form.
		ServerData.Instance.database.nowServerTime = long.Parse (jd ["timestamp"].ToString ());

		//关卡买金币
		buyGoldTimes.setInfo (jd);
		//活动关卡买电梯
		buyLightTimes.setInfo (jd);

		//挑战关卡 清空数据存储
		challengeLevelM.ClearLevelInfo ();

		// The task request is chained only after all basic info has been applied. userBasicInfo is
		// raised right after the request is issued, without waiting for FHttpCurrentTask.
		ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_GetCurrentTask (), FHttpCurrentTask);

		if(userBasicInfo!=null)
		{
			userBasicInfo();
		}
	}

	void FHttpCurrentTask (string _text)
	{
		JsonData jd = JsonMapper.ToObject (_text);
		// Task data is stored only when ret reads "1000"; any other code leaves the previous
		// taskData in place.
		if (jd ["ret"].ToString () == "1000") {
			ServerData.Instance.database.taskData = jd ["data"] ["userTask"];
		}
	}

	//普通关卡
	public void InitLevelData_Normal (JsonData p_jd)
	{
		// Matches passNumber element i to list entry i. Because the first loop starts at 1, entry
		// 0 gets no star or reset value. The second loop copies times and isFirstPass for every
		// JSON element into the database arrays at the same index, so those arrays must be at
		// least as long as the JSON array.
		JsonData jd_normalValue = p_jd ["data"] ["passNumber"];

		for (int i = 1; i < levelDataM.levelData_puTong.Count; i++) {
			levelDataM.levelData_puTong [i].passStarLv = (int)jd_normalValue [i] ["star"];
			levelDataM.levelData_puTong [i].resetMissionTimes = (int)jd_normalValue [i] ["reset"];
		}

		for (int i = 0; i < jd_normalValue.Count; i++) {
			ServerData.Instance.database.passNumber [i] = (int)jd_normalValue [i] ["times"];
			ServerData.Instance.database.passOfFirst [i] = (int)jd_normalValue [i] ["isFirstPass"];
		}
	}
	//精英 activeLevel
	public void InitLevelData_Elite (JsonData p_jd)
	{
		// Skips JSON element 0: list entry i reads element i + 1, so list[0] takes json[1], and
		// the JSON array needs at least one more element than the list.
		JsonData jd_eliteValue = p_jd ["data"] ["elitePassNumber"];
		
		for (int i = 0; i < levelDataM.levelData_jingYing.Count; i++) {
			levelDataM.levelData_jingYing [i].passStarLv = (int)jd_eliteValue [i + 1] ["star"];
			levelDataM.levelData_jingYing [i].resetMissionTimes = (int)jd_eliteValue [i + 1] ["reset"];
		}
		for (int i = 1; i < jd_eliteValue.Count; i++) {
			// In the second loop, times shifts down by one while isFirstPass keeps the JSON index:
			// json[1].times goes to elitePassNumber[0], and json[1].isFirstPass goes to
			// elitePassOfFirst[1].
			ServerData.Instance.database.elitePassNumber [i - 1] = (int)jd_eliteValue [i] ["times"];
			ServerData.Instance.database.elitePassOfFirst [i] = (int)jd_eliteValue [i] ["isFirstPass"];
		}
	}
	//炼狱
	public void InitLevelData_Hell (JsonData p_jd)
	{
		// Uses the same offsets as the elite levels: list entry i reads json[i + 1],
		// hellPassNumber takes index i - 1, and hellPassOfFirst keeps index i.
		JsonData jd_hellValue = p_jd ["data"] ["hellPassNumber"];
		
		for (int i = 0; i < levelDataM.levelData_diYu.Count; i++) {
			levelDataM.levelData_diYu [i].passStarLv = (int)jd_hellValue [i + 1] ["star"];
			levelDataM.levelData_diYu [i].resetMissionTimes = (int)jd_hellValue [i + 1] ["reset"];
		}
		for (int i = 1; i < jd_hellValue.Count; i++) {
			ServerData.Instance.database.hellPassNumber [i - 1] = (int)jd_hellValue [i] ["times"];
			ServerData.Instance.database.hellPassOfFirst [i] = (int)jd_hellValue [i] ["isFirstPass"];
		}
	}




	public void GetChallengeData()
	{
		
	
	}
}
