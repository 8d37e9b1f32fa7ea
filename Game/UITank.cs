/*
 * Drives the tank screen: a carousel of tank models with paging dots, a side panel that switches
 * between buying, levelling, star advance and equipment slots, and a two-page stats card. It runs
 * in two modes set by SetShowUI and later told apart by whether the driver button is active. Mode
 * 1 shows the selected tank's combined stats and its equipment. Mode 2 is the factory, where tanks
 * are bought, upgraded and sent to battle. Every change of the shown tank goes through the
 * _curShowTank setter, which reloads tank data, picks the side panel through SetModule and ends in
 * RefreshDynamicInfo; callbacks and server replies assign the property to itself to force that
 * refresh. Awake must run before anything else, since it finds every child by name and wires all
 * click handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UITank : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake so other screens can reach this component; it holds whichever instance
	/// woke last.
	/// </summary>
	public static UITank Instance;

	private GameObject _btBack;
	private GameObject _btEquipUpgrade;
	private GameObject _btTankUpgrade;
	private GameObject _btDriver;
	private GameObject _btRule;
	private GameObject _btTankJinJie;
	/// <summary>
	/// Lock icon on the driver button; OnEnable hides it only when the driver feature reports
	/// unlocked.
	/// </summary>
	private GameObject _lockDriver;
	
	private Transform _module_tank;
	/// <summary>
	/// Carousel variant with driver portraits, used instead of _module_tank once the driver feature
	/// is unlocked.
	/// </summary>
	public Transform _module_tankAndRole;
	private Transform _module_equip;
	/// <summary>
	/// Placeholder shown in place of the equipment slots while the equipment system is still
	/// locked.
	/// </summary>
	private GameObject _modeule_unLock;
	private Transform _module_tankBuy;
	private Transform _module_tankUpgrade;
	private Transform _module_tankJinJie;
	private Transform _propertyInfo01;
	private Transform _propertyInfo02;
	private GameObject _propertyInfo;
	private GameObject _btCutData;
	/// <summary>
	/// Played forward when the stats card flips to page two and in reverse when it flips back to
	/// page one.
	/// </summary>
	private TweenRotation _rotaTween;

	/// <summary>
	/// 战车战甲 标签
	/// </summary>
	public UILabel _labAtkName;
	public UILabel _labHpName;

	#region 属性信息01
	private UILabel _labTotalFight;
	private UILabel _labTankName;
	private UILabel _labTankLv;
	private UIStarLevel _curStarLv;
	private UIStarLevel _maxStarLv;
	private UILabel _labTotalAtk;
	private UILabel _labTotalHp;
	private UILabel _labMoveSpeed;
	private UILabel _labBulletSpeed;
	private UILabel _labFireSpeed;
	private UILabel _labTankUnusual;
	private UISprite _sprSkillIco;
	private UISprite _sprBiShaIco;
	private UILabel _labSkillName;
	private UILabel _labSkillIntro;
	private UILabel _labBiShaName;
	private UILabel _labBiShaIntro;
	#endregion

	#region 属性信息02

	//属性信息02
	private UILabel _labPaoDanAdd;
	private UILabel _labHuJiaAdd;
	private UILabel _labLvDaiAdd;
	private UILabel _labPaoGuanAdd;
	private UILabel _labRanShaoShangHai;
	private UILabel _labRanShaoTime;
	private UILabel _labBingDongShangHai;
	private UILabel _labBingDongTime;
	private UILabel _labHpHui;
	private UILabel _labKuangBaoTime;
	private UILabel _labMoveSpeedAdd;
	private UILabel _labBulletSpeedAdd;
	private UILabel _labMianShangGaiLv;
	private UILabel _labGoldGaiLv;
	private UILabel _labBaoJiGaiLv;
	private UILabel _labRanShaoGaiLv;
	private UILabel _labXiXueGaiLv;
	private UILabel _labBingDongGaiLv;
	private UILabel _labTaoZhuang;

	#endregion

	#region tankAndRole person
	private UISprite _sprDriver01;
	private UISprite _sprDriver02;
	private UISprite _sprDriver03;
	private UISprite _sprDriver04;
	private UISprite _sprDriverUnlock;
	#endregion

	#region tankFactory
	/// <summary>
	/// Model objects from Tank2DModelManager, indexed by the same slot number as the paging dots
	/// (see PointForTank).
	/// </summary>
	private RaceTank[] _tanks;
	
	private GameObject _btLeftCut01;
	private GameObject _btLeftCut02;
	private GameObject _btRightCut01;
	private GameObject _btRightCut02;

	private GameObject _btBuy;
	private UISprite _sprPrice;
	private UILabel _labPrice;

	private UILabel _labState01;
	private UILabel _labState02;

	private GameObject _btShangZhen01;
	private GameObject _btShangZhen02;

	/// <summary>
	/// Dots under each carousel, filled in the hierarchy order of the Points children; that order
	/// must match the slots from PointForTank.
	/// </summary>
	private List<UISprite> _points01 = new List<UISprite>();
	private List<UISprite> _points02 = new List<UISprite>();

	private UILabel _labItro;
	private UILabel _labUnlockCondition;
	
	#endregion

	#region tankUpgrade
	private UILabel _labCurLv;
	private UILabel _labNextLv;
	private UILabel _labAtkAdd;
	private UILabel _labHpAdd;
	private UILabel _labExpendGod;
	private UILabel _labExpendEnergy;
	private UILabel _labTotalEnergy;
	private GameObject _btUpgrade;
	#endregion

	#region tankJinJie
	private GameObject _btJinJie;
	private UILabel _labJinJieItro;
	#endregion

	#region equipProperty
	private UISprite _sprCannonIco;
	private UISprite _sprHuJiaIco;
	private UISprite _sprLvDaiIco;
	private UISprite _sprPaoGuanIco;
	private GameObject _objCannonTanHao;
	private GameObject _objHuJiaTanHao;
	private GameObject _objLvDaiTanHao;
	private GameObject _objPaoGuanTanHao;
	private GameObject _btCannon;
	private GameObject _btHuJia;
	private GameObject _btLvDai;
	private GameObject _btPaoTong;
	#endregion

	/// <summary>
	/// Cached by the _curShowTank setter and read by the refresh methods and button callbacks, so
	/// they describe the tank from the last setter run.
	/// </summary>
	private Tank _tankInfo;
	private TankOpenCondition _openCondition;
	private TankUnLockCondition _unlockCondition;

	private Transform _transform;
	private UIPlayTween _mTween;
	/// <summary>
	/// Records the last value passed to SetModule. Carousel choices and side-panel choices share
	/// this one field, so it holds whichever kind was set last.
	/// </summary>
	public Model_UITank curModel;

	/// <summary>
	/// Lets one drag gesture turn the carousel at most once; OnPress clears it at the start of the
	/// next press.
	/// </summary>
	private bool _isTouch;
	private bool isDataTouch;

	/// <summary>
	/// Read by BtBackCallback in mode 1: 0 returns to the main menu, 1 opens the challenge level
	/// UI, 2 shows level select, and any other value only hides this screen.
	/// </summary>
	public int backTarget;

	/// <summary>
	/// Returns the dot list of whichever carousel is active, so callers get the right list only
	/// after SetModule has picked the carousel.
	/// </summary>
	private List<UISprite> _points {
		get {
			return _module_tank.gameObject.activeSelf ? _points01 : _points02;
		}
	}

	/// <summary>
	/// Backing field for _curShowTank. Assigning it directly skips the whole refresh;
	/// BtShangZhenCallback reads it directly.
	/// </summary>
	private TankKind __curShowTank = TankKind.NaMiTK;
	private GameObject _btRight {
		get { return _module_tank.gameObject.activeSelf ? _btRightCut01 : _btRightCut02; }
	}

	private UILabel _labState {
		get {
			return _module_tank.gameObject.activeSelf ? _labState01 : _labState02;
		}
	}

	private GameObject _btShangZhen {
		get {
			return _module_tank.gameObject.activeSelf ? _btShangZhen01 : _btShangZhen02;
		}
	}

	/// <summary>
	/// The mode is taken from the driver button's visibility, which SetShowUI(1) turns on and
	/// SetShowUI(2) turns off, so anything else that toggles that button also changes the mode.
	/// </summary>
	private bool _isTankKuUI {
		get {
			if (_btDriver.activeSelf) return true;
			return false;
		}
	}

	/// <summary>
	/// NGUI colour tags; RefreshProperty closes each one with "[-]" before the next part of the
	/// label starts.
	/// </summary>
	private const string tankColorValue = "[36fffd]";
	private const string equipColorValue = "[36ff3b]";
	private const string roleColorValue = "[f0f000]";
	/// <summary>
	/// Each set pushes the kind to the tank manager, reloads the tank info, price and unlock
	/// condition, updates the state label and send button, picks a side panel and refreshes the
	/// labels.
	/// </summary>
	private TankKind _curShowTank {
		get {
			return __curShowTank;
		}
		set {
			__curShowTank = value;
			God.Instance.tankM.curShowTank = value;
			_tankInfo = God.Instance.tankM.GetTankInfo (__curShowTank);
			_openCondition = ShopManager.Instance.PriceOfOpenTank (__curShowTank);
			_unlockCondition = ShopManager.Instance.UnLockTankBuy (__curShowTank);
			// A level above 0 means the tank is owned. An owned tank that is not the selected one
			// can be sent to battle; the selected one only shows its state.
			if (_tankInfo.curLv > 0) {
				if (God.Instance.tankM.curSelectTank != _curShowTank) {
					_btShangZhen.SetActive (true);
					_labState.text = "待命中";
				} else {
					_btShangZhen.SetActive (false);
					_labState.text = "已出战";
				}
			} else {
				_btShangZhen.SetActive (false);
				_labState.text = "未开启";
			}
			
			// In mode 1 an owned tank shows its equipment slots, and an unowned one shows the buy
			// panel.
			if (_isTankKuUI) {
				if (_tankInfo.curLv > 0) {
					SetModule (Model_UITank._module_equip);
				} else {
					SetModule (Model_UITank._module_tankBuy);
				}
			} else {
				// In mode 2 the bottom advance button is hidden first and turned back on below
				// only for an owned tank that has not reached its maximum star.
				_btTankJinJie.SetActive (false);
				if (_tankInfo.curLv > 0) {
					_btJinJie.SetActive(true);
					// isUpgradeStar chooses the star-advance panel over the level-upgrade panel
					// for an owned tank.
					if (_tankInfo.isUpgradeStar) {
						SetModule (Model_UITank._module_tankJinJie);
					} else {
						SetModule (Model_UITank._module_tankUpgrade);
					}
				} else {
					SetModule (Model_UITank._module_tankBuy);
				}
				// At the maximum star both advance buttons are hidden, whatever the tank's level.
				if (_tankInfo.curStar >= _tankInfo.maxStarLv) {
					_labJinJieItro.text = "您的装甲已经达到最强状态！";
					_btJinJie.SetActive(false);
					_btTankJinJie.SetActive(false);
				} else {
					// An unowned tank below the maximum star keeps the earlier intro text, and
					// neither advance button is shown again here.
					if(_tankInfo.curLv>0)
					{
						_labJinJieItro.text = "等级已到上限，请进阶您的装甲！";
						_btJinJie.SetActive(true);
						_btTankJinJie.SetActive(true);
					}
				}
			}
			// Runs after SetModule because RefreshDynamicInfo checks which panels are active to
			// decide what to fill.
			RefreshDynamicInfo ();
		}
	}

	/// <summary>
	/// Every lookup uses a fixed child name, so renaming a child in the prefab makes FindChild
	/// return null and the chained call throw.
	/// </summary>
	private void Awake () {
		Instance = this;
		// Taken from Tank2DModelManager during Awake, so that manager's Instance must already be
		// set.
		_tanks = Tank2DModelManager.Instance.tankList;
		
		_transform = transform;
		_mTween = _transform.GetComponent<UIPlayTween>();
		_modeule_unLock = _transform.FindChild("equip_unlock").gameObject;
		UIEventListener.Get(_modeule_unLock).onClick = BtEquipLockCallback;
		_module_tank = _transform.FindChild("TankFactory01");
		// This local hides the _points property for the rest of Awake; it is the dots' parent
		// transform.
		Transform _points = _module_tank.FindChild("Points");
		for (int i = 0; i < _points.childCount; i++) {
			_points01.Add(_points.GetChild(i).GetComponent<UISprite>());
		}
		_btLeftCut01 = _module_tank.FindChild("ButtonLeft").gameObject;
		_btRightCut01 = _module_tank.FindChild("ButtonRight").gameObject;
		_labState01 = _module_tank.FindChild("Label_state").GetComponent<UILabel>();
		_btShangZhen01 = _module_tank.FindChild ("ButtonShangZhen").gameObject;
		UIEventListener.Get(_btShangZhen01).onClick = BtShangZhenCallback;
		
		_module_tankBuy = _transform.FindChild("tankBuy");
		_btBuy = _module_tankBuy.FindChild("Buy").gameObject;
		_sprPrice = _btBuy.transform.FindChild("ico").GetComponent<UISprite>();
		_labPrice = _btBuy.transform.FindChild("price").GetComponent<UILabel>();
		_labItro = _module_tankBuy.FindChild ("Label_Itro").GetComponent<UILabel>();
		_labUnlockCondition = _module_tankBuy.FindChild ("Label_unLockcondition").GetComponent<UILabel>();
		UIEventListener.Get(_btBuy).onClick = BtOpenCallback;
		
		
		_module_tankAndRole = _transform.FindChild("TankFactory02");
		// This local shares its name with the field, so the loop writes through this._points02.
		Transform _points02 = _module_tankAndRole.FindChild("Points");
		for (int i = 0; i < _points02.childCount; i++) {
			this._points02.Add(_points02.GetChild(i).GetComponent<UISprite>());
		}
		_btLeftCut02 = _module_tankAndRole.FindChild("ButtonLeft").gameObject;
		_btRightCut02 = _module_tankAndRole.FindChild("ButtonRight").gameObject;
		_labState02 = _module_tankAndRole.FindChild("Label_state").GetComponent<UILabel>();
		_btShangZhen02 = _module_tankAndRole.FindChild ("ButtonShangZhen").gameObject;
		// The main driver portrait sits deeper in the hierarchy than the other three.
		_sprDriver01 = _module_tankAndRole.FindChild("Panel_Role01").FindChild("GameObject").FindChild("Sprite_role01").GetComponent<UISprite>();
		_sprDriver02 = _module_tankAndRole.FindChild("Sprite_role02").GetComponent<UISprite>();
		_sprDriver03 = _module_tankAndRole.FindChild("Sprite_role03").GetComponent<UISprite>();
		_sprDriver04 = _module_tankAndRole.FindChild("Sprite_role04").GetComponent<UISprite>();
		_sprDriverUnlock = _module_tankAndRole.FindChild("Sprite_role04Lock").GetComponent<UISprite>();
		// The send buttons on both carousels share one callback, which sends __curShowTank.
		UIEventListener.Get(_btShangZhen02).onClick = BtShangZhenCallback;

		_module_equip = _transform.FindChild("equip");
		_btCannon = _module_equip.FindChild("Image Button_01").gameObject;
		_btHuJia = _module_equip.FindChild("Image Button_02").gameObject;
		_btLvDai = _module_equip.FindChild("Image Button_03").gameObject;
		_btPaoTong = _module_equip.FindChild("Image Button_04").gameObject;
		_objCannonTanHao = _btCannon.transform.FindChild("tanHao").gameObject;
		_objHuJiaTanHao = _btHuJia.transform.FindChild("tanHao").gameObject;
		_objLvDaiTanHao = _btLvDai.transform.FindChild("tanHao").gameObject;
		_objPaoGuanTanHao = _btPaoTong.transform.FindChild("tanHao").gameObject;
		_sprCannonIco = _btCannon.transform.FindChild("equipIco").GetComponent<UISprite>();
		_sprHuJiaIco = _btHuJia.transform.FindChild("equipIco").GetComponent<UISprite>();
		_sprLvDaiIco = _btLvDai.transform.FindChild("equipIco").GetComponent<UISprite>();
		_sprPaoGuanIco = _btPaoTong.transform.FindChild("equipIco").GetComponent<UISprite>();
		UIEventListener.Get(_btCannon).onClick = BtCannonCallback;
		UIEventListener.Get(_btHuJia).onClick = BtHuJiaCallback;
		UIEventListener.Get(_btLvDai).onClick = BtLvDaiCallback;
		UIEventListener.Get(_btPaoTong).onClick = BtPaoTongCallback;
		
		_module_tankUpgrade = _transform.FindChild("tankUpgrade");
		_labCurLv = _module_tankUpgrade.FindChild("Label_curLv").GetComponent<UILabel>();
		_labNextLv = _module_tankUpgrade.FindChild("Label_nextLv").GetComponent<UILabel>();
		_labAtkAdd = _module_tankUpgrade.FindChild("Label_atk").FindChild("value").GetComponent<UILabel>();
		_labHpAdd = _module_tankUpgrade.FindChild("Label_hp").FindChild("value").GetComponent<UILabel>();
		_labExpendGod = _module_tankUpgrade.FindChild("Label_gold").FindChild("value").GetComponent<UILabel>();
		_labExpendEnergy = _module_tankUpgrade.FindChild("Label_energy").FindChild("value").GetComponent<UILabel>();
		_labTotalEnergy = _module_tankUpgrade.FindChild("Label_energyTotal").GetComponent<UILabel>();
		_btUpgrade = _module_tankUpgrade.FindChild("upgrade").gameObject;
		UIEventListener.Get (_btUpgrade).onClick = BtUpgradeCallback;
		
		_module_tankJinJie = _transform.FindChild("tankJinJie");
		_btJinJie = _module_tankJinJie.FindChild("jinJie").gameObject;
		_labJinJieItro = _module_tankJinJie.FindChild("Label_curLv").GetComponent<UILabel>();
		UIEventListener.Get(_btJinJie).onClick = BtJinJieCallback;

		_propertyInfo = _transform.FindChild("dataInfo").gameObject;
		_propertyInfo01 = _propertyInfo.transform.FindChild("Info01");
		_propertyInfo02 = _propertyInfo.transform.FindChild("Info02");
		_btCutData = _propertyInfo.transform.FindChild("cutData").gameObject;
		_rotaTween = _propertyInfo.GetComponent<TweenRotation>();
		// Dragging or pressing anywhere on the stats card flips its pages through the same gating
		// as the carousel drag.
		UIEventListener.Get(_propertyInfo).onDrag = BtDataInfoDragCallback;
		UIEventListener.Get(_propertyInfo).onPress = BtDataInfoPressCallback;
		UIEventListener.Get(_btCutData).onClick = BtCutDataCallback;

		_labTotalFight = _propertyInfo01.FindChild("Label_totalFighting").GetComponent<UILabel>();
		_labTankName = _propertyInfo01.FindChild("Label_tankName").GetComponent<UILabel>();
		_labTankLv = _propertyInfo01.FindChild("Label_tankLevel").GetComponent<UILabel>();
		_curStarLv = _propertyInfo01.FindChild("Stars").GetComponent<UIStarLevel>();
		_maxStarLv = _propertyInfo01.FindChild("Stars_bg").GetComponent<UIStarLevel>();
		_labTotalAtk = _propertyInfo01.FindChild("Label_totalAtk").GetComponent<UILabel>();
		_labTotalHp = _propertyInfo01.FindChild("Label_totalHp").GetComponent<UILabel>();
		_labMoveSpeed = _propertyInfo01.FindChild("Label_moveSpeed").GetComponent<UILabel>();
		_labBulletSpeed = _propertyInfo01.FindChild("Label_cannonSpeed").GetComponent<UILabel>();
		_labFireSpeed = _propertyInfo01.FindChild("Label_fireSpeed").GetComponent<UILabel>();
		_labTankUnusual = _propertyInfo01.FindChild("Label_tankTeXing").GetComponent<UILabel>();
		_sprSkillIco = _propertyInfo01.FindChild("Label_skillIco").GetComponent<UISprite>();
		_sprBiShaIco = _propertyInfo01.FindChild("Sprite_biShaIco").GetComponent<UISprite>();
		_labSkillName = _propertyInfo01.FindChild("Label_skillName").GetComponent<UILabel>();
		_labSkillIntro = _propertyInfo01.FindChild("Label_skillItro").GetComponent<UILabel>();
		_labBiShaName = _propertyInfo01.FindChild("Label_bishaName").GetComponent<UILabel>();
		_labBiShaIntro = _propertyInfo01.FindChild("Label_biShaItro").GetComponent<UILabel>();

		_labPaoDanAdd = _propertyInfo02.FindChild("Label_paoDan").GetComponent<UILabel>();
		_labHuJiaAdd = _propertyInfo02.FindChild("Label_huJia").GetComponent<UILabel>();
		_labLvDaiAdd = _propertyInfo02.FindChild("Label_lvDai").GetComponent<UILabel>();
		_labPaoGuanAdd = _propertyInfo02.FindChild("Label_paoTong").GetComponent<UILabel>();
		_labRanShaoShangHai = _propertyInfo02.FindChild("Label_ranShaoAtk").GetComponent<UILabel>();
		_labRanShaoTime = _propertyInfo02.FindChild("Label_ranShaoTime").GetComponent<UILabel>();
		_labBingDongShangHai = _propertyInfo02.FindChild("Label_ranShaoTime").GetComponent<UILabel>();
		_labBingDongTime = _propertyInfo02.FindChild("Label_FrozenTime").GetComponent<UILabel>();
		_labHpHui = _propertyInfo02.FindChild("Label_hpHui").GetComponent<UILabel>();
		_labKuangBaoTime = _propertyInfo02.FindChild("Label_kuangBaoTime").GetComponent<UILabel>();
		_labMoveSpeedAdd = _propertyInfo02.FindChild("Label_moveSpeed").GetComponent<UILabel>();
		_labBulletSpeedAdd = _propertyInfo02.FindChild("Label_bulletSpeed").GetComponent<UILabel>();
		_labMianShangGaiLv = _propertyInfo02.FindChild("Label_mianShang").GetComponent<UILabel>();
		_labGoldGaiLv = _propertyInfo02.FindChild("Label_gold").GetComponent<UILabel>();
		_labBaoJiGaiLv = _propertyInfo02.FindChild("Label_baoji").GetComponent<UILabel>();
		_labRanShaoGaiLv = _propertyInfo02.FindChild("Label_ranShao").GetComponent<UILabel>();
		_labXiXueGaiLv = _propertyInfo02.FindChild("Label_xiXue").GetComponent<UILabel>();
		_labBingDongGaiLv = _propertyInfo02.FindChild("Label_bingDong").GetComponent<UILabel>();
		_labTaoZhuang = _propertyInfo02.FindChild("Label_taoZhangShuXing").GetComponent<UILabel>();
		
		
		// Bottom bar buttons; their visibility is switched by SetShowUI and also defines the mode.
		_btBack = _transform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		_btTankUpgrade = _transform.FindChild("Container_down").FindChild("Image Button_TankQiangHua").gameObject;
		_btEquipUpgrade = _transform.FindChild("Container_down").FindChild("Image Button_EquipUpgrade").gameObject;
		_btDriver = _transform.FindChild("Container_down").FindChild("Image Button_driver").gameObject;
		_lockDriver = _btDriver.transform.FindChild ("lock").gameObject;
		_btRule = _transform.FindChild("Container_down").FindChild("Image Button_Rule").gameObject;
		_btTankJinJie = _transform.FindChild("Container_down").FindChild("Image Button_TankJinJie").gameObject;
		UIEventListener.Get(_btBack).onClick = BtBackCallback;
		UIEventListener.Get(_btTankUpgrade).onClick = BtTankUpgradeCallback;
		UIEventListener.Get(_btEquipUpgrade).onClick = BtEquipUpgradeCallback;
		UIEventListener.Get(_btDriver).onClick = BtDriverCallback;
		// The bottom advance button and the one inside the advance panel both open the star
		// screen.
		UIEventListener.Get (_btTankJinJie).onClick = BtJinJieCallback;
		
		// Both carousels' arrows use the same handlers, which act on whichever carousel is active.
		UIEventListener.Get (_btLeftCut01).onClick = BtLeftCallback;
		UIEventListener.Get (_btRightCut01).onClick = BtRightCallback;
		UIEventListener.Get (_btLeftCut02).onClick = BtLeftCallback;
		UIEventListener.Get (_btRightCut02).onClick = BtRightCallback;
	}
	
	/// <summary>
	/// Subscribed to diamondBuyFinish while the screen is enabled; assigning the field to itself
	/// reruns the setter, reloading price and unlock state after a purchase.
	/// </summary>
	private void RefreshBuy () {
		_curShowTank = __curShowTank;
	}
	
	/// <summary>
	/// Maps each tank kind to its carousel slot 0–7, the order shared by _tanks and both dot lists.
	/// Any other kind logs an error and returns 1000, which lies outside every list here.
	/// </summary>
	private int PointForTank (TankKind _tank) {
		switch (_tank) {
		case TankKind.NaMiTK:
			return 0;
		case TankKind.ShengHuaZZ:
			return 1;
		case TankKind.HunDunZZ:
			return 2;
		case TankKind.HeJinDT:
			return 3;
		case TankKind.JiDongZS:
			return 4;
		case TankKind.HuanYingJG:
			return 5;
		case TankKind.HunDunFY:
			return 6;
		case TankKind.GangTieYX:
			return 7;
		default:
			Debug.LogError("current tank is no");
			return 1000;
		}
	}
	
	/// <summary>
	/// Inverse of PointForTank; a slot outside 0–7 logs an error and returns TankKind.Null.
	/// </summary>
	private TankKind TankForPoint (int _point) {
		switch (_point) {
		case 0:
			return TankKind.NaMiTK;
		case 1:
			return TankKind.ShengHuaZZ;
		case 2:
			return TankKind.HunDunZZ;
		case 3:
			return TankKind.HeJinDT;
		case 4:
			return TankKind.JiDongZS;
		case 5:
			return TankKind.HuanYingJG;
		case 6:
			return TankKind.HunDunFY;
		case 7:
			return TankKind.GangTieYX;
		default:
			Debug.LogError("current point is no");
			return TankKind.Null;
		}
	}

	void OnEnable () {
		// Paired with the removal in OnDisable so the handler is registered once per enable.
		ShopManager.Instance.diamondBuyFinish += RefreshBuy;
		
		_lockDriver.SetActive (true);
		if(UserData.Instance.UnlockGongNeng(GongNengType.Driver,false)){
			_lockDriver.SetActive (false);
		}
		// The mode comes from the driver button's current state, so the screen reopens in the mode
		// it was left in.
		if (_isTankKuUI) {
			SetShowUI(1);
		} else {
			SetShowUI(2);
		}
		
		// SetShowUI has already run against the previously active carousel; this call then chooses
		// the carousel for this opening.
		if(UserData.Instance.UnlockGongNeng(GongNengType.Driver,false)){
			SetModule(Model_UITank._module_tankAndRole );
			// Uses the second BoxCollider on the driver button, which must carry at least two; it
			// is enabled only when the driver feature is unlocked.
			_btDriver.GetComponents<BoxCollider>()[1].enabled = true;
		}else{
			_btDriver.GetComponents<BoxCollider>()[1].enabled = false;
			SetModule(Model_UITank._module_tank);
		}

		SystemTeach.Instance.ShowTeach (enGameSceneID.k_scene_equip, 0);
	}
	
	void OnDisable () {
		ShopManager.Instance.diamondBuyFinish -= RefreshBuy;
		
		// Clears only the model of the tank being shown.
		_tanks[PointForTank(_curShowTank)].ClearTank();
	}

	/// <summary>
	/// NGUI press message on this object's own collider; it starts a new gesture for OnDrag.
	/// </summary>
	void OnPress (bool pressed) {
		_isTouch = false;
	}

	/// <summary>
	/// A drag to the right faster than 0.5 shows the previous tank, and one to the left shows the
	/// next. The first drag event of a press sets _isTouch even when its delta is within ±0.5, so
	/// that press turns nothing.
	/// </summary>
	void OnDrag(Vector2 _delta) {
		if (!_isTouch) {
			if (_delta.x > 0.5f) {
				LeftCut ();
			} else if (_delta.x < -0.5f) {
				RightCut ();
			}
			_isTouch = true;
		}
	}

	private void BtLeftCallback (GameObject p_bt) {
		LeftCut ();
	}

	private void BtRightCallback (GameObject p_bt) {
		RightCut ();
	}

	/// <summary>
	/// Slides the current model out to the right, dims its dot, then steps one slot down and wraps
	/// from 0 to the last slot. An unowned GangTieYX or HunDunFY whose event is inactive is skipped
	/// by briefly making it current, and each of those assignments runs the full setter.
	/// </summary>
	private void LeftCut () {
		_tanks[PointForTank(_curShowTank)].GetComponent<ToolsMoveTo>().SetTargetPoint(Vector3.right, 0, 2, true);
		_points[PointForTank(_curShowTank)].spriteName = "point_unselecte";
		_points[PointForTank(_curShowTank)].MakePixelPerfect();
		
		TankKind _nextTank = TankKind.Null;
		if (PointForTank (_curShowTank) == 0) {
			_nextTank = TankForPoint(_points.Count-1);
		} else {
			_nextTank = TankForPoint(PointForTank (_curShowTank) - 1);
		}
		
		// Checked before HunDunFY because moving left reaches slot 7 before slot 6. Example: from
		// slot 0 the previous slot is 7; if it is hidden the step continues from 7 to 6, and if 6
		// is hidden too it lands on slot 5, HuanYingJG.
		if (God.Instance.tankM.GetTankInfo (_nextTank).curLv < 1&&_nextTank == TankKind.GangTieYX  && !TankActiveSystem.Instance.IsActiveIng_GangTieXia) {
			_curShowTank = TankKind.GangTieYX;
			if (PointForTank (_curShowTank) == 0) {
				_nextTank = TankForPoint(_points.Count-1);
			} else {
				_nextTank = TankForPoint(PointForTank (_curShowTank) - 1);
			}
		}
		
		if (God.Instance.tankM.GetTankInfo (_nextTank).curLv < 1&&_nextTank == TankKind.HunDunFY && !TankActiveSystem.Instance.IsActiveIng_HunDunFeiYi) {
			_curShowTank = TankKind.HunDunFY;
			if (PointForTank (_curShowTank) == 0) {
				_nextTank = TankForPoint(_points.Count-1);
			} else {
				_nextTank = TankForPoint(PointForTank (_curShowTank) - 1);
			}
		}
		
		// The incoming model starts at -2 and moves to the centre. _points.Count - 1 also indexes
		// _tanks, so both lists need the same length.
		if (PointForTank(_curShowTank) == 0) {
			_tanks[_points.Count-1].GetComponent<ToolsMoveTo>().SetTargetPoint(Vector3.right, -2, 0, false);
			_tanks[_points.Count-1].gameObject.SetActive(true);
			_points[_points.Count-1].spriteName = "point_selecte";
			_points[_points.Count-1].MakePixelPerfect();
			_curShowTank = TankForPoint(_points.Count-1);
		} else {
			_tanks[PointForTank(_curShowTank)-1].GetComponent<ToolsMoveTo>().SetTargetPoint(Vector3.right, -2, 0, false);
			_tanks[PointForTank(_curShowTank)-1].gameObject.SetActive(true);
			_points[PointForTank(_curShowTank)-1].spriteName = "point_selecte";
			_points[PointForTank(_curShowTank)-1].MakePixelPerfect();
			_curShowTank = TankForPoint(PointForTank(_curShowTank)-1);
		}
		// Loads the model and bullet for the tank that is now current.
		_tanks[PointForTank(_curShowTank)].SetTankAndZiDan(_curShowTank);
	}
	
	/// <summary>
	/// Mirror of LeftCut: the current model slides out to the left, and the step goes one slot up,
	/// wrapping from the last slot to 0.
	/// </summary>
	private void RightCut () {
		_tanks[PointForTank(_curShowTank)].GetComponent<ToolsMoveTo>().SetTargetPoint(Vector3.left, -1, -3, true);
		_points[PointForTank(_curShowTank)].spriteName = "point_unselecte";
		_points[PointForTank(_curShowTank)].MakePixelPerfect();
		
		TankKind _nextTank = TankKind.Null;
		if (PointForTank (_curShowTank) == _points.Count - 1) {
			_nextTank = TankForPoint(0);
		} else {
			_nextTank = TankForPoint(PointForTank (_curShowTank) + 1);
		}
		
		// HunDunFY is checked before GangTieYX because moving right reaches slot 6 first. Example:
		// from slot 5 the next slot is 6; if it is hidden the step continues from 6 to 7, and if
		// that is hidden too it wraps to slot 0, NaMiTK.
		if (God.Instance.tankM.GetTankInfo (_nextTank).curLv < 1&&_nextTank == TankKind.HunDunFY && !TankActiveSystem.Instance.IsActiveIng_HunDunFeiYi) {
			_curShowTank = TankKind.HunDunFY;
			if (PointForTank (_curShowTank) == _points.Count - 1) {
				_nextTank = TankForPoint(0);
			} else {
				_nextTank = TankForPoint(PointForTank (_curShowTank) + 1);
			}
		}
		
		if (God.Instance.tankM.GetTankInfo (_nextTank).curLv < 1&&_nextTank == TankKind.GangTieYX  && !TankActiveSystem.Instance.IsActiveIng_GangTieXia) {
			_curShowTank = TankKind.GangTieYX;
			if (PointForTank (_curShowTank) == _points.Count - 1) {
				_nextTank = TankForPoint(0);
			} else {
				_nextTank = TankForPoint(PointForTank (_curShowTank) + 1);
			}
		}
		
		// The incoming model starts at 2 and moves to the centre.
		if (PointForTank(_curShowTank) == _points.Count - 1) {
			_tanks[0].GetComponent<ToolsMoveTo>().SetTargetPoint(Vector3.left, 2, 0, false);
			_tanks[0].gameObject.SetActive(true);
			_points[0].spriteName = "point_selecte";
			_points[0].MakePixelPerfect();
			_curShowTank = TankForPoint(0);
		} else {

			_tanks[PointForTank(_curShowTank)+1].GetComponent<ToolsMoveTo>().SetTargetPoint(Vector3.left, 2, 0, false);
			_tanks[PointForTank(_curShowTank)+1].gameObject.SetActive(true);
			_points[PointForTank(_curShowTank)+1].spriteName = "point_selecte";
			_points[PointForTank(_curShowTank)+1].MakePixelPerfect();
			_curShowTank = TankForPoint(PointForTank(_curShowTank)+1);
		}
		_tanks[PointForTank(_curShowTank)].SetTankAndZiDan(_curShowTank);
	}

	/// <summary>
	/// Shows stats page one and plays the card rotation backward.
	/// </summary>
	void DataInfoLeft () {
		_rotaTween.PlayReverse ();
		_propertyInfo01.gameObject.SetActive (true);
		_propertyInfo02.gameObject.SetActive (false);
	}

	/// <summary>
	/// Shows stats page two and plays the card rotation forward.
	/// </summary>
	void DataInfoRight () {
		_rotaTween.PlayForward ();
		_propertyInfo01.gameObject.SetActive (false);
		_propertyInfo02.gameObject.SetActive (true);
	}

	/// <summary>
	/// Same gating as OnDrag: only the first drag event after a press can flip the page.
	/// </summary>
	void BtDataInfoDragCallback (GameObject p_bt, Vector2 p_delta) {
		if (!isDataTouch) {
			if (p_delta.x > 0.5f) {
				DataInfoLeft ();
			} else if (p_delta.x < -0.5f) {
				DataInfoRight ();
			}
			isDataTouch = true;
		}
	}

	void BtDataInfoPressCallback (GameObject p_bt, bool p_pressed) {
		isDataTouch = false;
	}

	/// <summary>
	/// The switch button toggles to whichever page is not visible now.
	/// </summary>
	void BtCutDataCallback (GameObject p_bt) {
		if (_propertyInfo01.gameObject.activeSelf) {
			DataInfoRight ();
		} else {
			DataInfoLeft ();
		}
	}

	/// <summary>
	/// Resets every dot and clears every model, then centres and loads the current tank, hides the
	/// dots of unowned event tanks whose event is inactive, and spaces the visible dots evenly from
	/// x = -150.
	/// </summary>
	private void RefreshTankShow () {
		for (int i = 0; i < _points.Count; i++) {
			_points[i].spriteName = "point_unselecte";
			_points[i].MakePixelPerfect();
		}
		for (int i = 0; i < _tanks.Length; i++) {
			_tanks[i].ClearTank();
		}
		_tanks[PointForTank(_curShowTank)].GetComponent<ToolsMoveTo>().SetTargetPoint(Vector3.zero, 0, 0, false);
		_tanks[PointForTank(_curShowTank)].SetTankAndZiDan(_curShowTank);
		_points[PointForTank(_curShowTank)].spriteName = "point_selecte";
		_points[PointForTank(_curShowTank)].MakePixelPerfect();
		
		#region
		if (!TankActiveSystem.Instance.IsActiveIng_HunDunFeiYi && God.Instance.tankM.GetTankInfo (TankKind.HunDunFY).curLv < 1) {
			_points[PointForTank(TankKind.HunDunFY)].gameObject.SetActive(false);
		} else {
			_points[PointForTank(TankKind.HunDunFY)].gameObject.SetActive(true);
		}
		if (God.Instance.tankM.GetTankInfo (TankKind.GangTieYX).curLv < 1 && !TankActiveSystem.Instance.IsActiveIng_GangTieXia) {
			_points[PointForTank(TankKind.GangTieYX)].gameObject.SetActive(false);
		} else {
			_points[PointForTank(TankKind.GangTieYX)].gameObject.SetActive(true);
		}
		
		List<int> _actives = new List<int>();
		for (int i = 0; i < _points.Count; i++) {
			if (_points[i].gameObject.activeSelf) {
				_actives.Add(i);
			}
		}
		
		// 270 / (count - 1) is integer division. With 8 visible dots the spacing is 38, giving x =
		// -150 up to 116; with 7 it is 45, giving -150 up to 120.
		float _interval = 270 / (_actives.Count - 1);
		for (int i = 0; i < _actives.Count; i++) {
			_points[_actives[i]].transform.localPosition = new Vector3(-150f + i * _interval, 0, 0);
		}
		#endregion
	}

	/// <summary>
	/// Both other screens' back targets are reset to 0 each time the mode is set.
	/// </summary>
	public void SetShowUI (int p_value) {
		MenuSceneUIManager.Instance.qiangHuaGUI.GetComponent<UIZhuangBeiQiangHua> ().backUI = 0;
		MenuSceneUIManager.Instance.advanceGUI.GetComponent<UIZhuangBeiAdvance> ().backUI = 0;
		print ("p_value<<" + p_value);
		switch (p_value) {
		case 1:
			// Mode 1 always shows the selected tank. This assignment runs the setter while the
			// buttons are still in the previous mode's state.
			_curShowTank = God.Instance.tankM.curSelectTank;
			_btDriver.SetActive(true);
			_btTankUpgrade.SetActive(true);
			_btEquipUpgrade.SetActive(true);
			_btRule.SetActive(false);
			_btTankJinJie.SetActive(false);
			_btLeftCut01.SetActive(true);
			_btLeftCut02.SetActive(true);
			_btRightCut01.SetActive(true);
			_btRightCut02.SetActive(true);
			transform.GetComponent<BoxCollider>().enabled = true;
			_btShangZhen01.SetActive (false);
			_btShangZhen02.SetActive (false);
			// The dot row is hidden in mode 1 and shown in mode 2, through the parent of the first
			// dot in each list.
			_points01[0].transform.parent.gameObject.SetActive(false);
			_points02[0].transform.parent.gameObject.SetActive(false);
			_labAtkName.text = "总攻击力：";
			_labHpName.text = "总生命值：";
			break;
		case 2:
			//战车工厂
			_btRule.SetActive(true);
			// Reads _tankInfo from the previous setter run, because the setter for this mode only
			// runs again further down.
			if(_tankInfo.curLv>0){
			_btTankJinJie.SetActive(true);
			}
			_btDriver.SetActive(false);
			_btTankUpgrade.SetActive(false);
			_btEquipUpgrade.SetActive(false);
			_btLeftCut01.SetActive(true);
			_btLeftCut02.SetActive(true);
			_btRightCut01.SetActive(true);
			_btRightCut02.SetActive(true);
			transform.GetComponent<BoxCollider>().enabled = true;
			_btShangZhen01.SetActive(true);
			_btShangZhen02.SetActive(true);
			_points01[0].transform.parent.gameObject.SetActive(true);
			_points02[0].transform.parent.gameObject.SetActive(true);
			_labAtkName.text = "战车攻击：";
			_labHpName.text = "战车生命：";
			break;
		}
		// Runs the setter again now that _btDriver reflects the new mode, so panel selection and
		// labels follow it.
		_curShowTank = __curShowTank;
		RefreshTankShow ();
		// Plays the screen's open tween each time a mode is set.
		_mTween.Play(true);
	}
	
	/// <summary>
	/// Carousel cases swap only the two carousels, and panel cases swap only the side panels, so
	/// choosing both takes one call of each kind.
	/// </summary>
	private void SetModule (Model_UITank p_module) {
		curModel = p_module;
		switch (p_module) {
		case Model_UITank._module_tank:
			_module_tankAndRole.gameObject.SetActive(false);
			_module_tank.gameObject.SetActive(true);
			Tank2DModelManager.Instance.SetTankFactroy();
			break;
		case Model_UITank._module_tankAndRole:
			_module_tank.gameObject.SetActive(false);
			_module_tankAndRole.gameObject.SetActive(true);
			Tank2DModelManager.Instance.SetTankFactroy02();
			RefreshRoleInfo();
			break;
		case Model_UITank._module_tankBuy:
			_module_tankJinJie.gameObject.SetActive(false);
			_module_equip.gameObject.SetActive(false);
			_modeule_unLock.SetActive(false);
			_module_tankUpgrade.gameObject.SetActive(false);
			_module_tankBuy.gameObject.SetActive(true);
			break;
		case Model_UITank._module_tankUpgrade:
			_module_tankJinJie.gameObject.SetActive(false);
			_module_equip.gameObject.SetActive(false);
			_modeule_unLock.SetActive(false);
			_module_tankBuy.gameObject.SetActive(false);
			_module_tankUpgrade.gameObject.SetActive(true);
			break;
		case Model_UITank._module_tankJinJie:
			_module_equip.gameObject.SetActive(false);
			_modeule_unLock.SetActive(false);
			_module_tankBuy.gameObject.SetActive(false);
			_module_tankUpgrade.gameObject.SetActive(false);
			_module_tankJinJie.gameObject.SetActive(true);
			break;
		case Model_UITank._module_equip:
			_module_tankJinJie.gameObject.SetActive(false);
			_module_tankUpgrade.gameObject.SetActive(false);
			_module_tankBuy.gameObject.SetActive(false);
			// Equipment slots are shown and refreshed only when the equipment system is unlocked;
			// otherwise the lock placeholder is shown.
			if(UserData.Instance.UnlockGongNeng(GongNengType.EquipSystem,false)){
				_modeule_unLock.SetActive(false);
				_module_equip.gameObject.SetActive(true);
				RefreshEquipInfo();
			}else{
				_module_equip.gameObject.SetActive(false);
				_modeule_unLock.SetActive(true);
			}
			
			break;
		}
	}

	#region 刷新信息
	//动态信息返回
	private void RefreshDynamicInfo () {
		// Price fields are filled only while the buy panel is active. Gold and diamond prices show
		// the count; any other type shows the condition's text in place of a number.
		if (_module_tankBuy.gameObject.activeSelf) {
			_labItro.text = _tankInfo.intro;
			_sprPrice.gameObject.SetActive (true);
			switch (_openCondition.type) {
			case PriceType.Gold:
				_sprPrice.spriteName = "resources_Gold";
				_labPrice.text = _openCondition.count.ToString ();
				break;
			case PriceType.Diamond:
				_sprPrice.spriteName = "resources_diamond";
				_labPrice.text = _openCondition.count.ToString ();
				break;
			default:
				_sprPrice.spriteName = "resources_diamond";
				_labPrice.text = _openCondition.abount;
				break;
			}
			_sprPrice.MakePixelPerfect ();
		}
		// Cleared first so the empty-text test below reflects only this run.
		_labUnlockCondition.text = string.Empty;
		
		if (_unlockCondition != null) {
			// Starts as the "condition met" text and is replaced with the requirement description
			// when the player falls short.
			_labUnlockCondition.text = "已达成购买条件";
			switch (_unlockCondition.type) {
			case UnLockType.Fighting:
				print("ServerData.Instance.database.histroyFighting<<" + ServerData.Instance.database.histroyFighting);
				if (ServerData.Instance.database.histroyFighting < _unlockCondition.count) {
					_labUnlockCondition.text = _unlockCondition.abount;
				}
				break;
			case UnLockType.HellLevel:
				// For HellLevel and Elite the count is used as an index into the first-pass
				// arrays, where 0 means that stage is not passed.
				if (ServerData.Instance.database.hellPassOfFirst[_unlockCondition.count] == 0) {
					_labUnlockCondition.text = _unlockCondition.abount;
				}
				break;
			case UnLockType.Elite:
				if (ServerData.Instance.database.elitePassOfFirst[_unlockCondition.count] == 0) {
					_labUnlockCondition.text = _unlockCondition.abount;
				}
				break;
			case UnLockType.LevelStar:
				if (LevelStarSystem.Instance.GetTotalStarCount() < _unlockCondition.count) {
					_labUnlockCondition.text = _unlockCondition.abount;
				}
				break;
			// ShouChong and Null always show their description, whatever the player's progress.
			case UnLockType.ShouChong:
				_labUnlockCondition.text = _unlockCondition.abount;
				break;
			case UnLockType.Null:
				_labUnlockCondition.text = _unlockCondition.abount;
				break;
			}
		}
		
		// The buy button shows when the condition is met or absent, and also for ShouChong and
		// Null types, which BtOpenCallback handles through its Null price branch.
		if (_labUnlockCondition.text == "已达成购买条件" ||_labUnlockCondition.text == string.Empty ||  _unlockCondition.type == UnLockType.ShouChong  || _unlockCondition.type == UnLockType.Null) {
			_btBuy.SetActive(true);
		} else {
			_btBuy.SetActive(false);
		}
			// Filled only while the upgrade panel is active. The next level is the current level
			// plus 1, so Lv.5 shows Lv.6.
			if (_module_tankUpgrade.gameObject.activeSelf) {
				_labCurLv.text = "Lv." + _tankInfo.curLv;
				_labNextLv.text = "Lv." + (_tankInfo.curLv + 1);
				_labExpendGod.text = _tankInfo.getProperty().goldPrice.ToString();
				_labExpendEnergy.text = _tankInfo.getProperty().energyPrice.ToString();
				_labAtkAdd.text = "+" + _tankInfo.GetATKAdd();
				_labHpAdd.text = "+" + _tankInfo.GetHpAdd();
				_labTotalEnergy.text = string.Empty + God.Instance.user.expBallCount;
			}
			
			RefreshProperty();
	}
	
	/// <summary>
	/// Mode 1 shows totals built from user stats; mode 2 shows the tank's own values only.
	/// </summary>
	private void RefreshProperty() {
		if (_isTankKuUI) {
			_labTotalFight.text = God.Instance.user.fightValue.ToString();
			_labTankName.text = _tankInfo.nickName;
			// Level shows at least 1, so an unowned tank at level 0 reads as "1/max".
			_labTankLv.text = Mathf.Max(_tankInfo.curLv, 1) + "/" + _tankInfo.maxLv;
			_curStarLv.SetStarLevel(_tankInfo.curStar);
			_maxStarLv.SetStarLevel(_tankInfo.maxStarLv);
			// The tank's base value is shown in cyan, and equipment and driver bonuses are
			// appended only when positive. Example: tank 500, equipment 120 and driver 0 gives
			// "[36fffd]500[-]+[36ff3b]120".
			_labTotalHp.text = tankColorValue + _tankInfo.GetHp();

			if (God.Instance.user.hp_equip>0) {
				_labTotalHp.text += "[-]+" + equipColorValue + God.Instance.user.hp_equip;
			}
			if (SystemRole.Instance.GetTotalHp ()>0) {
				_labTotalHp.text +="[-]+" + roleColorValue + SystemRole.Instance.GetTotalHp ();
			}
			_labTotalAtk.text = tankColorValue + _tankInfo.GetATK();
			if (God.Instance.user.atk_equip>0) {
				_labTotalAtk.text += "[-]+" + equipColorValue + God.Instance.user.atk_equip;
			}
			if(SystemRole.Instance.GetTotalATK() > 0){
				_labTotalAtk.text += "[-]+" + roleColorValue + SystemRole.Instance.GetTotalATK();
			}
			_labMoveSpeed.text = God.Instance.user.moveSpeed.ToString();
			_labBulletSpeed.text = God.Instance.user.bulletSpeed.ToString();
			// Shots per second is 1 / fireCd with one decimal; a cooldown of 0.4 shows "2.5".
			_labFireSpeed.text = (1.0f/(God.Instance.user.fireCd)).ToString("0.0");
		} else {
			_labTotalFight.text = God.Instance.user.fightValue.ToString();
			_labTankName.text = _tankInfo.nickName;
			_labTankLv.text = Mathf.Max(_tankInfo.curLv, 1) + "/" + _tankInfo.maxLv;
			_curStarLv.SetStarLevel(_tankInfo.curStar);
			_maxStarLv.SetStarLevel(_tankInfo.maxStarLv);
			_labTotalHp.text = _tankInfo.GetHp().ToString();
			_labTotalAtk.text = _tankInfo.GetATK().ToString() ;
			_labMoveSpeed.text = _tankInfo.moveSpeed.ToString();
			_labBulletSpeed.text = _tankInfo.bullet_normal.moveSpeed.ToString();
			_labFireSpeed.text = (1.0f/_tankInfo.fireCd).ToString("0.0");
		}
		_labTankUnusual.text = _tankInfo.tankTeXing;
		_labSkillName.text = _tankInfo.skillName + "：";
		// The leading spaces indent the intro text after the name label.
		_labSkillIntro.text = "              " + _tankInfo.skillIntro;
		_labBiShaName.text = _tankInfo.biShaName + "：";
		_labBiShaIntro.text = "              " + _tankInfo.biShaIntro;
		// Icons come from the skill system, keyed by the tank kind.
		_sprSkillIco.spriteName = SkillSystem.Instance.SkillIcoName_front(SkillSystem.Instance.TankSkill(_tankInfo.kind));
		_sprBiShaIco.spriteName = SkillSystem.Instance.BiShaIcoName_front(_tankInfo.kind);
	}
	
	/// <summary>
	/// Clears all four tanHao markers first, then handles each slot in the same way.
	/// </summary>
	private void RefreshEquipInfo () {
		_objCannonTanHao.SetActive (false);
		_objHuJiaTanHao.SetActive (false);
		_objLvDaiTanHao.SetActive (false);
		_objPaoGuanTanHao.SetActive (false);
		
		//Cannon
		if (ModelEquip.Instance.CurrentCannon().colorValue != EnumData.ColorValue.Null) {
			_sprCannonIco.gameObject.SetActive(true);
			_sprCannonIco.transform.Find("Label_level").GetComponent<UILabel>().text = 
				string.Format("Lv.{0}/{1}", ModelEquip.Instance.CurrentCannon().level, God.Instance.equipM.equipUpStarID[ModelEquip.Instance.CurrentCannon().emailId].maxLv);
			_sprCannonIco.spriteName = God.Instance.goodsInfoM.goodsInfoList[ModelEquip.Instance.CurrentCannon().emailId].icoName;
			
		} else {
			_sprCannonIco.gameObject.SetActive(false);
			for (int i = 0; i < ServerData.Instance.database.warehouse.mCannonList.Count; i++) {
				if (ServerData.Instance.database.warehouse.mCannonList[i].colorValue != EnumData.ColorValue.Null) {
					_objCannonTanHao.SetActive(true);
					break;
				}
			}
		}
		//Armoured
		if (ModelEquip.Instance.CurrentArmoured().colorValue != EnumData.ColorValue.Null) {
			_sprHuJiaIco.gameObject.SetActive(true);
			_sprHuJiaIco.transform.Find("Label_level").GetComponent<UILabel>().text = 
				string.Format("Lv.{0}/{1}", ModelEquip.Instance.CurrentArmoured().level, God.Instance.equipM.equipUpStarID[ModelEquip.Instance.CurrentArmoured().emailId].maxLv);
			_sprHuJiaIco.spriteName = God.Instance.goodsInfoM.goodsInfoList[ModelEquip.Instance.CurrentArmoured().emailId].icoName;
			
		} else {
			_sprHuJiaIco.gameObject.SetActive(false);
			for (int i = 0; i < ServerData.Instance.database.warehouse.mArmouredList.Count; i++) {
				if (ServerData.Instance.database.warehouse.mArmouredList[i].colorValue != EnumData.ColorValue.Null) {
					_objHuJiaTanHao.SetActive(true);
					break;
				}
			}
		}
		//track
		if (ModelEquip.Instance.CurrentTrack().colorValue != EnumData.ColorValue.Null) {
			_sprLvDaiIco.gameObject.SetActive(true);
			_sprLvDaiIco.transform.Find("Label_level").GetComponent<UILabel>().text = 
				string.Format("Lv.{0}/{1}", ModelEquip.Instance.CurrentTrack().level, God.Instance.equipM.equipUpStarID[ModelEquip.Instance.CurrentTrack().emailId].maxLv);
			_sprLvDaiIco.spriteName = God.Instance.goodsInfoM.goodsInfoList[ModelEquip.Instance.CurrentTrack().emailId].icoName;
			
		} else {
			_sprLvDaiIco.gameObject.SetActive(false);
			for (int i = 0; i < ServerData.Instance.database.warehouse.mTrackList.Count; i++) {
				if (ServerData.Instance.database.warehouse.mTrackList[i].colorValue != EnumData.ColorValue.Null) {
					_objLvDaiTanHao.SetActive(true);
					break;
				}
			}
		}
		//Barrel
		if (ModelEquip.Instance.CurrentBarrel().colorValue != EnumData.ColorValue.Null) {
			_sprPaoGuanIco.gameObject.SetActive(true);
			_sprPaoGuanIco.transform.Find("Label_level").GetComponent<UILabel>().text = 
				string.Format("Lv.{0}/{1}", ModelEquip.Instance.CurrentBarrel().level, God.Instance.equipM.equipUpStarID[ModelEquip.Instance.CurrentBarrel().emailId].maxLv);
			_sprPaoGuanIco.spriteName = God.Instance.goodsInfoM.goodsInfoList[ModelEquip.Instance.CurrentBarrel().emailId].icoName;
			
		} else {
			_sprPaoGuanIco.gameObject.SetActive(false);
			for (int i = 0; i < ServerData.Instance.database.warehouse.mBarrelList.Count; i++) {
				if (ServerData.Instance.database.warehouse.mBarrelList[i].colorValue != EnumData.ColorValue.Null) {
					_objPaoGuanTanHao.SetActive(true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The main driver uses the full portrait, while the other three use head icons. The fourth
	/// slot's frame sprite depends on DriverPos04.
	/// </summary>
	private void RefreshRoleInfo () {
		_sprDriver01.spriteName = SystemRole.Instance.GetIco(SystemRole.Instance.MainDriver);
		_sprDriver01.MakePixelPerfect();
		_sprDriver02.spriteName = SystemRole.Instance.GetHeadIco(SystemRole.Instance.Driver02);
		_sprDriver03.spriteName = SystemRole.Instance.GetHeadIco(SystemRole.Instance.Driver03);
		_sprDriver04.spriteName = SystemRole.Instance.GetHeadIco(SystemRole.Instance.Driver04);
		if (SystemRole.Instance.DriverPos04) {
			_sprDriverUnlock.spriteName = "jiashiyuan_1";
		} else {
			_sprDriverUnlock.spriteName = "jiashiyuan_2";
		}
	}


	#endregion

	#region callback

	/// <summary>
	/// In mode 1 the shown tank is reset to the selected one, this screen hides and control goes to
	/// backTarget. In mode 2 it returns to mode 1 instead.
	/// </summary>
	private void BtBackCallback (GameObject p_bt) {
		if (_isTankKuUI) {
			God.Instance.tankM.curShowTank = God.Instance.tankM.curSelectTank;
			gameObject.SetActive(false);
			switch (backTarget) {
			case 0:
				MenuSceneUIManager.Instance.mainGUI.SetActive (true);
				break;
			case 1:
				UIMananger.Instance.InstantiateUI(GameUI.ChallengeLevel);
				break;
			case 2:
				MenuSceneUIManager.Instance.levelSelectGUI.SetActive (true);
				break;
			}
		} else {
			SetShowUI(1);
			if(UserData.Instance.UnlockGongNeng(GongNengType.Driver,false)){
				SetModule(Model_UITank._module_tankAndRole);
			}else{
				SetModule(Model_UITank._module_tank);
			}
			// Runs the setter after SetModule so the state label and send button of the carousel
			// just chosen are updated.
			_curShowTank = _curShowTank;
		}
	}

	/// <summary>
	/// The order matters: the mode is set first, then the plain carousel, then the setter, and then
	/// RefreshTankShow, so the dots of the newly active carousel get updated.
	/// </summary>
	private void BtTankUpgradeCallback (GameObject p_bt) {
		SetShowUI (2);
		SetModule (Model_UITank._module_tank);
		_curShowTank = _curShowTank;
		RefreshTankShow ();

		SystemTeach.Instance.ShowTeach (enGameSceneID.k_scene_eauip_lvup, 0);
	}
	
	private void BtEquipUpgradeCallback (GameObject p_bt) {
		// The unlock check is skipped when running in the editor.
		if(Application.isEditor || UserData.Instance.UnlockGongNeng(GongNengType.EquipSystem, true)){
			MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.Warehouse_Normal;
			MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true);
			gameObject.SetActive(false);
		}
	}

	private void BtDriverCallback (GameObject p_bt) {
		if(UserData.Instance.UnlockGongNeng(GongNengType.Driver,true)){
			UIMananger.Instance.InstantiateUI(GameUI.Driver);
			gameObject.SetActive(false);
		}
	}

	private void BtRuleCallback (GameObject p_bt) {
	}

	private void BtUpgradeCallback (GameObject p_bt) {
		// Energy (expBallCount) is checked before gold. The request is sent only when both are
		// enough, and TankLevelUpFinish handles the reply.
		if (God.Instance.user.expBallCount < _tankInfo.GetEnergyPrice ()) {
			UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide> ().SetPrompt (PromptInfo.LackOfExpBall);
		} else if (ServerData.Instance.database.goldCount < _tankInfo.GetGoldPrice ()) {
			PublicUIManager.Instance.LackOfGold.SetActive(true);
		} else {
			m_TalkingData.Instance.TD_costGoldCount("坦克升级消耗金币", _tankInfo.GetGoldPrice());
			ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_TankLevelUp(_curShowTank),TankLevelUpFinish);
		}
	}

	/// <summary>
	/// Hides this screen and opens the star screen.
	/// </summary>
	private void BtJinJieCallback (GameObject p_bt) {
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.tankStarGUI.SetActive (true);
	}

	private void BtOpenCallback (GameObject p_bt) {
		// Acts only on an unowned tank, and only after the matching currency check passes.
		if (God.Instance.tankM.GetTankInfo (_curShowTank).curLv < 1) {
			switch (_openCondition.type) {
			case PriceType.Gold:
				if (ServerData.Instance.database.goldCount >= _openCondition.count) {
					m_TalkingData.Instance.TD_costGoldCount("坦克开启消耗金币", _openCondition.count);
					ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_TankEnable (_curShowTank), TankEnableFinish);
				} else {
					PublicUIManager.Instance.LackOfGold.SetActive(true);
				}
				break;
			case PriceType.Diamond:
				if (ServerData.Instance.database.diamondCount >= _openCondition.count) {
					ServerManager.Instance.HTTP_ConnectionServer (ServerManager.Port_TankEnable (_curShowTank), TankEnableFinish);
				} else {
					PublicUIManager.Instance.LackOfDiamond.SetActive(true);
				}
				break;
			case PriceType.Null:
				// For Null price types the condition text is compared with two fixed labels to
				// choose the shop route; any other text does nothing.
				if (_openCondition.abount == "首充赠送") {
					UIShop.Instance.SetShow (UIShop.IAPType.diamond);
				} else if (_openCondition.abount == "点击领取") {
					gameObject.SetActive(false);
					UIMananger.Instance.InstantiateUI(GameUI.Shop);
					UIIAPGift.Create ("firstGift");
				}
				break;
			}
		}
	}
	
	private void BtEquipLockCallback (GameObject p_bt) {
		if(UserData.Instance.UnlockGongNeng(GongNengType.EquipSystem,true)){
		}
	}

	//Cannon
	private void BtCannonCallback (GameObject p_bt) {
			// lastMenu tells the warehouse which slot the player came from. After the unlock check
			// passes, this screen hides and the warehouse opens in install mode for that kind.
			MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.Warehouse_Tank_cannon;
		if (UserData.Instance.UnlockGongNeng (GongNengType.EquipSystem, true)) {
			gameObject.SetActive (false);
			UIWarehouse.Instance.SetDisplayOfInstall (EnumData.EquipKind.Cannon);
		}
	}
	
	private void BtHuJiaCallback (GameObject p_bt) {
		MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.Warehouse_Tank_hujia;
		if (UserData.Instance.UnlockGongNeng (GongNengType.EquipSystem, true)) {
			gameObject.SetActive (false);
			UIWarehouse.Instance.SetDisplayOfInstall (EnumData.EquipKind.HuJia);
		}
	}
	
	private void BtLvDaiCallback (GameObject p_bt) {
		MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.Warehouse_Tank_lvdai;
		if (UserData.Instance.UnlockGongNeng (GongNengType.EquipSystem, true)) {
			gameObject.SetActive (false);
			UIWarehouse.Instance.SetDisplayOfInstall (EnumData.EquipKind.LvDai);
		}
	}
	
	private void BtPaoTongCallback (GameObject p_bt) {
		if(UserData.Instance.UnlockGongNeng(GongNengType.EquipSystem,true)){	
			MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.Warehouse_Tank_paoguan;
			gameObject.SetActive (false);
			UIWarehouse.Instance.SetDisplayOfInstall (EnumData.EquipKind.PaoTong);
		}
	}
	

	/// <summary>
	/// The local selection changes before the server replies; the request carries the current fight
	/// value.
	/// </summary>
	private void BtShangZhenCallback (GameObject p_bt) {
		RankData _rankData = new RankData(0);
		God.Instance.tankM.curSelectTank = __curShowTank;
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_TankSelected(__curShowTank, God.Instance.user.fightValue),
		                                             ServerManager.Form_TankSelected(_rankData), 
		                                             TankSelectedFinish);
	}
	
	#region server
	/// <summary>
	/// Only ret "1000" is acted on. Currency is updated and the tank is set to level 1, an effect
	/// spawns at the position of the parent of the first model, and the setter refreshes the
	/// screen.
	/// </summary>
	private void TankEnableFinish (string _text) {
		Debuger.Log("TankEnableFinish>>" + _text);
		JsonData _jd = JsonMapper.ToObject(_text);
		if (_jd["ret"].ToString() == "1000") {
			ServerData.Instance.SetDiamond(_jd);
			ServerData.Instance.SetGold(_jd);
			ServerData.Instance.SetTankLevel(_curShowTank, 1);
			UIOpenTank.Instance.SetOpenTank(_curShowTank,null);

			Instantiate(Resources.Load("SkillEffect/LevelUp_Equip_UI"),_tanks[0].transform.parent.position,Quaternion.identity);
			AudioManager.Instance.Play(Resources.Load ("Audio/level_up") as AudioClip, transform).Play ();

			_curShowTank = _curShowTank;
		}
	}
	
	/// <summary>
	/// On success it stores the selected tank and history fighting from the reply, then reruns the
	/// setter so the state label reads as in battle.
	/// </summary>
	private void TankSelectedFinish (string _text) {
		Debuger.Log("TankSelectedFinish>>" + _text);
		
		JsonData _jd = JsonMapper.ToObject(_text);
		if (_jd["ret"].ToString() == "1000") {
			ServerData.Instance.SetSelectedTank(_jd);
			ServerData.Instance.SetHistroyFighting(_jd);
			_curShowTank = _curShowTank;
		}
	}
	
	/// <summary>
	/// On success it stores currencies and energy, takes the new level from data.tankLv, records
	/// and announces it, plays the effect and sound, and reruns the setter to show the new costs.
	/// </summary>
	private void TankLevelUpFinish (string _text) {
		Debuger.Log("TankLevelUpFinish>>" + _text);
		
		JsonData _jd = JsonMapper.ToObject(_text);
		if (_jd["ret"].ToString() == "1000") {
			ServerData.Instance.SetDiamond(_jd);
			ServerData.Instance.SetGold(_jd);
			God.Instance.user.SetExpBallCount(_jd);
			int _tankLv = (int)_jd["data"]["tankLv"];
			SystemTeach.Instance.ShowTeach (enGameSceneID.k_scene_eauip_lvup, _tankLv);
			ServerData.Instance.SetTankLevel(_curShowTank, _tankLv);
			m_TalkingData.Instance.TD_LevelOfTank(_curShowTank, _tankLv);
			Tank2DModelManager.Instance.PlayUpLevelEffect();
			AudioManager.Instance.Play(Resources.Load ("Audio/level_up") as AudioClip, transform).Play ();
			_curShowTank = _curShowTank;
		}
	}
	#endregion

	#endregion

}
