/*
 * Drives one enemy tank. InitData pulls its stats from the NPC manager by kind, spawns its model
 * and sizes its colliders, and the trigger listeners bound in Awake pass head and guard-range
 * contacts on to public delegates. Player bullets entering the body lower Hp, run the base-class
 * skill rolls, may apply a special stun and, for non-bosses, a short stagger that pauses the
 * state. Death is handled only in the Hp setter, which updates the bar and damage text, counts the
 * kill, plays the death effect and calls Settlement for score, gold and fragment drops. Time stop,
 * slowdown and stagger each save and restore curState or speed in their own fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcAI : NpcBasic {
	
	#region fields

	/// <summary>
	/// Objects currently touching the head trigger, leaving out untagged objects and bullets.
	/// Entries are added on enter and removed on exit, so an object that enters twice stays listed
	/// until it has exited twice.
	/// </summary>
	public List<GameObject> libOfCollider = new List<GameObject>();

	private AIState _curState;
	/// <summary>
	/// State saved by TimeStopStart and put back by TimeStopEnd.
	/// </summary>
	private AIState t_state = AIState.Pause;
	/// <summary>
	/// State saved when a hit stagger begins and put back by StopCD.
	/// </summary>
	private AIState stopState = AIState.Pause;
	public StraightBulletManager bulletM;
	public NpcKind kind;
	//血量
	private float hp;
	//最大血量
	public float maxHp;
	//攻击力
	public int atk;
	//攻击范围
	public float aktRange;
	//该NPC的基础移动速度
	private float _moveSpeed;
	//该NPC的实时移动速度
	public float realTimeMoveSpeed;
	//子弹速度
	public float bulletSpeed;
	//发射Cd
	public float fireCd;
	//巡逻范围
	public float xunLuoRange;
	//守护范围
	public GameObject guardRange;
	public GameObject head;
	//动画
	public Animator mAni;
	//血量条
	public HpBar hpBar;
	//自身的变换
	public Transform mTransform;
	//现实方向
	public Quaternion targetRotation;
	//自动导航
	private NavMeshAgent _nma;	
	//子弹发射点
	public Transform bulletPoint;
	//得分
	private int scorePrice;

	private NpcInfo _info;
	//伤害UI
	private HUDText mText;
	//伤害的UI
	private GameObject child;

	public delegate void HeadEnter();
	public delegate void HeadExit();
	public delegate void ATKRangeEnter(Collider _other);
	public delegate void ATKRangeExit(Collider _other);
	public delegate void HpEvent();

	public HeadEnter headEnter;
	public HeadExit headExit;
	public ATKRangeEnter atkRangeEnter;
	public ATKRangeExit atkRangeExit;
	//血量改变时的事件
	public HpEvent hpEvent;

	public BulletInfo bulletInfo;

	public int goldCount;
	public bool hasGold=true;

	private GameObject t_timeStopEfect;
	private GameObject t_SpeedCutEfect;

	/// <summary>
	/// Yaw rate in degrees per second used by StopPos, rolled again for each stagger in [-150,
	/// 149].
	/// </summary>
	private float rotaValue;
	/// <summary>
	/// Agent speed captured when a stagger begins; StopCD restores it and TimeStopStart reuses it.
	/// </summary>
	private float stopCdSpeed;

	#endregion

	#region properties

	public override AIState curState {
		get{ return _curState;}
		set{ _curState = value;}
	}

	/// <summary>
	/// Every read copies realTimeMoveSpeed into the agent, so a speed written through this property
	/// holds only until the next read of nma.
	/// </summary>
	public NavMeshAgent nma {
		get {
			if(_nma.speed != realTimeMoveSpeed){
				_nma.speed = realTimeMoveSpeed;
			}
			return _nma;
		}
	}

	//主角的位置。
	public Vector3 HeroPos {
		get {
			// Without a main hero this returns the NPC's own position; HomePos below does the same
			// when there is no Home.
			if(HeroManager.Instance.mainHero) {
				return HeroManager.Instance.mainHero.transform.position;
			}
			return mTransform.position;
		}
	}
	//家的位置。
	public Vector3 HomePos {
		get {
			if(Home.Instance) {
				return Home.Instance.transform.position;
			}
			return mTransform.position;
		}
	}

	#endregion

	#region init

	/// <summary>
	/// head and guardRange must be set before Awake, because their trigger callbacks are bound
	/// here. The bullet manager is added at runtime.
	/// </summary>
	private void Awake() {
		mTransform = transform;
		targetRotation = mTransform.rotation;
		_nma = mTransform.GetComponent<NavMeshAgent>();
		bulletM = gameObject.AddComponent<StraightBulletManager>();

		MEventListener.Get(head).mTriggerEnter = OnHeadEnter;
		MEventListener.Get(head).mTriggerExit = OnHeadExit;
		MEventListener.Get(guardRange).mTriggerEnter = EnterGuardRange;
		MEventListener.Get(guardRange).mTriggerExit = ExitGuardRange;
	}

	/// <summary>
	/// 初始化数据，无需自定义移动速度。
	/// </summary>
	/// <param name="p_kind">Kind.</param>
	/// <param name="p_xunLuoRange">P_xun luo range.</param>
	public void InitData(NpcKind p_kind, float p_xunLuoRange) {
		// -1 is the fireCd value that means "use the NpcInfo's fireCd", and the multipliers of 1
		// leave hp and atk unscaled.
		InitData(p_kind, 1, 1, -1, p_xunLuoRange);
	}

	public void InitData(NpcKind p_kind, float p_fireCd, float p_xunLuoRange) {
		InitData(p_kind, 1, 1, p_fireCd, p_xunLuoRange);
	}
	/// <summary>
	/// 初始化数据，无需自定义移动速度。
	/// </summary>
	/// <param name="p_kind">Kind.</param>
	/// <param name="p_xunLuoRange">P_xun luo range.</param>
	public void InitData(NpcKind p_kind, float p_hpx, float p_atkx, float p_xunLuoRange) {
		InitData(p_kind, p_hpx, p_atkx, -1, p_xunLuoRange);
	}

	public void InitData(NpcKind p_kind, float p_hpx, float p_atkx, float p_fireCd, float p_xunLuoRange) {
		kind = p_kind;
		_info = God.Instance.npcM.GetInfo(p_kind);
		Property t_property = God.Instance.npcM.GetProperty();
		
		xunLuoRange = p_xunLuoRange;
		
		_moveSpeed = _info.moveSpeed;
		realTimeMoveSpeed = _moveSpeed;
		bulletSpeed = _info.bulletInfo.moveSpeed;
		// Only the exact value -1 falls back to the kind's configured fire cooldown.
		if(p_fireCd != -1) {
			fireCd = p_fireCd;
		}
		else {
			fireCd = _info.fireCd;	
		}
		aktRange = _info.bulletInfo.atkRange;
		// Base hp times the kind ratio times the multiplier, truncated: for example 300 × 1.5 × 1
		// gives 450. atk below follows the same pattern.
		hp = (int)(t_property.hp * _info.hpRatio * p_hpx);
		maxHp = hp;
		hpBar.Init(maxHp);
		atk = (int)(t_property.atk * _info.atkRatio * p_atkx);
		// The guard sphere uses the kind's atkRange, while aktRange above comes from the bullet's
		// atkRange; the two can differ.
		guardRange.GetComponent<SphereCollider>().radius = _info.atkRange;
		
		bulletInfo = _info.bulletInfo;
		
		
		// The model prefab is loaded from Resources by model id and placed at the root's origin,
		// and its Animator drives animation.
		GameObject t_modle = Instantiate(Resources.Load("Models_Tank/" + _info.npcModelId)) as GameObject;
		t_modle.transform.parent = mTransform;
		t_modle.transform.localPosition = Vector3.zero;
		t_modle.transform.localRotation = Quaternion.identity;
		mAni = t_modle.GetComponent<Animator>();

		BoxCollider t_box = mTransform.GetComponent<BoxCollider>();

		string modelName = _info.npcModelId;
		// Only these three model ids get a larger body collider and agent radius; every other
		// model keeps the prefab's values.
		switch (modelName)
		{
		case "boss001":
			t_box.center = new Vector3(0, 2, 0);
			t_box.size = new Vector3(4, 4, 4);
			_nma.radius = 3;
			break;
		case "boss004":
			t_box.center = new Vector3(0, 2, 0);
			t_box.size = new Vector3(4, 4, 4);
			_nma.radius = 3;
			hpBar.transform.localPosition = new Vector3(0, 5, 0);
			break;
		case "boss003":
			t_box.center = new Vector3(0, 2, 0);
			t_box.size = new Vector3(9,4,4);
			_nma.radius = 3;
			break;
		default: break;
		}

		// These six kinds also pass IsBoss, so they also take the else-if branch below and get the
		// bullet point pushed 2 units forward. boss3 gets its own bar offset and no push.
		if(kind == NpcKind.heJinBoss || kind == NpcKind.hunDunBoss || kind == NpcKind.jiDongBoss || kind == NpcKind.naMiBoss || kind == NpcKind.boss1 || kind == NpcKind.boss2) {
			hpBar.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
			hpBar.transform.localPosition = new Vector3(0, 5, 0);
			t_modle.transform.localScale = new Vector3(2, 2, 2);
		}
		if(kind == NpcKind.boss3) {
			hpBar.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
			hpBar.transform.localPosition = new Vector3(0, 4, 4.5f);
			t_modle.transform.localScale = new Vector3(2, 2, 2);
		}
		else if(IsBoss(kind)) {
			hpBar.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
			hpBar.transform.localPosition = new Vector3(0, 5, 0);
			bulletPoint.localPosition = new Vector3(bulletPoint.localPosition.x, bulletPoint.localPosition.y, bulletPoint.localPosition.z + 2);
		}

		if(GameManager.Instance) {
			// A kind whose int value is 7 registers "target007". Every NPC also adds to the shared
			// "target105" total, which Settlement matches with SetObjStatistics.
			GameManager.Instance.SetObjTotalCount("target0" + ((int)kind).ToString("00"));
			GameManager.Instance.SetObjTotalCount("target105");
		}
	}
	
	#endregion

	#region common method

	void OnEnable() {
		GameManager.Instance.Enemys.Add(transform);

		// In rage mode, a maxHp of 200 becomes 2000 and the Hp write of 1000000 is clamped to
		// 2000, so the NPC starts at full raised health. This runs on every enable, and the Hp
		// write is ignored if hp is already at or below zero.
		if(GameingDataSystem.Instance.isNpcRage) {
			maxHp *= 10;
			Hp = 1000000;
			hpBar.Init(maxHp);
			atk *= 10;
		}
	}

	void OnDisable() {		
		GameManager.Instance.Enemys.Remove(transform);
	}
	/// <summary>
	/// 打开警告
	/// </summary>
	public void OpenWarning() {
		PublicUIManager.Instance.Warning.SetActive(true);
	}
	/// <summary>
	/// 血量是否满了
	/// </summary>
	public bool IsMaxHp {
		// Always false.
		get { return false; }
	}
	/// <summary>
	/// 添加增益效果
	/// </summary>
	public void AddBuff(BuffKind p_kind) {
		switch(p_kind) {
		//如果是加血状态
		case BuffKind.addHP:
			Instantiate(Resources.Load("SkillEffect/add_HP"),transform.position,Quaternion.identity);
			AudioManager.Instance.Play(Resources.Load("Audio/item_repair") as AudioClip, mTransform, false).Play();
			break;
		//着火状态
		case BuffKind.burn:
			break;
		//定屎炸弹
		case BuffKind.timeStop:
			break;
		default:break;
		}
	}
	/// <summary>
	/// 加血
	/// </summary>
	/// <param name="p_hp">P_hp.</param>
	public void AddHP(int p_hp) {
		Hp += p_hp;
		AddBuff(BuffKind.addHP);
	}
	/// <summary>
	/// 定屎炸弹
	/// </summary>
	public void MaBi() {
		// While a time stop is pending, later calls are ignored rather than extending it; each
		// stop lasts 2 seconds.
		if(IsInvoking("TimeStopEnd")) {
			return;
		}
		TimeStopStart();

		Invoke("TimeStopEnd", 2);		
	}

	public void TimeStopStart() {
		// A pending stagger is finished first so curState is restored before it is saved to
		// t_state. Otherwise Pause would be saved and TimeStopEnd would leave the NPC paused.
		if(IsInvoking("StopCD")) {
			CancelInvoke("StopCD");
			StopCD();
		}
		t_state = curState;
		curState = AIState.Pause;
		nma.speed = stopCdSpeed;

		// Created once per stop and destroyed by TimeStopEnd.
		if(t_timeStopEfect == null) {
			t_timeStopEfect = Instantiate(Resources.Load("SkillEffect/shandian"),transform.position,Quaternion.identity) as GameObject;
			t_timeStopEfect.transform.parent = mTransform;
		}
	}

	public void TimeStopEnd() {
		curState = t_state;
		
		Destroy(t_timeStopEfect);
	}

	public void SpeedCut() {
		// The effect stays attached until SpeedUp brings the speed back to full.
		t_SpeedCutEfect = Instantiate(Resources.Load("SkillEffect/dianliu"),transform.position,Quaternion.identity) as GameObject;
		t_SpeedCutEfect.transform.parent = mTransform;
		StartCoroutine(SpeedUp());
	}

	private IEnumerator SpeedUp() {
		realTimeMoveSpeed = 0;
		// Speed drops to 0 and regains a fifth of base speed each second: a base of 5 goes 1, 2,
		// 3, 4, 5 and is clamped to exactly base on the last step.
		while (realTimeMoveSpeed < _moveSpeed)
		{
			yield return new WaitForSeconds(1);
			realTimeMoveSpeed += _moveSpeed / 5;
			if(realTimeMoveSpeed >= _moveSpeed){
				Destroy(t_SpeedCutEfect);
				realTimeMoveSpeed = _moveSpeed;
			}
		}	
	}

	public bool IsSpeedCuting() {
		// Unity's overloaded null check makes this false once the effect has been destroyed.
		if(t_SpeedCutEfect) {
			return true;
		}
		return false;
	}
	#endregion

	#region fire

	/// <summary>
	/// 开火
	/// </summary>
	public void OpenFire(Transform _point) {
		// Missiles are given the hero's transform as their target, so mainHero must exist when a
		// missile NPC fires.
		if(bulletInfo.kind == BulletKind.Missile) {
			bulletM.Launch(_point, bulletInfo.SetAtkAndTarget(atk, HeroManager.Instance.mainHero.transform));
		}
		else {
			bulletM.Launch(_point, bulletInfo.SetAtk(atk));		
		}
	}
	public void OpenFire() {
		OpenFire(bulletPoint);
	}
	
	#endregion
	
	#region listener


	private void OnHeadEnter(Collider _other) {
		
		// Untagged colliders and the three bullet tags are ignored, both here and on exit.
		if(!_other.CompareTag("Untagged") && !_other.CompareTag("BulletStraight") && !_other.CompareTag("BulletBaoLie") && !_other.CompareTag("BulletZhuiZong")) {
			libOfCollider.Add(_other.gameObject);
			//自定义事件
			if(headEnter != null) {
				headEnter();
			}
		}
	}
	private void OnHeadExit(Collider _other) {
		
		if(!_other.CompareTag("Untagged") && !_other.CompareTag("BulletStraight") && !_other.CompareTag("BulletBaoLie") && !_other.CompareTag("BulletZhuiZong")) {
			libOfCollider.Remove(_other.gameObject);
			//自定义事件
			if(headExit != null) {
				headExit();
			}
			
		}
	}

	private void EnterGuardRange(Collider _other) {
		// Only Hero-tagged colliders count, within the sphere whose radius InitData sets.
		if(_other.CompareTag("Hero")) {
			//自定义事件
			if(atkRangeEnter != null) {
				atkRangeEnter(_other);
			}
		}
	}

	private void ExitGuardRange(Collider _other) {
		if(_other.CompareTag("Hero")) {
			//自定义事件
			if(atkRangeExit != null) {
				atkRangeExit(_other);
			}
		}
	}

	/// <summary>
	/// Thirteen kinds count as bosses. Bosses skip hit staggers, play the long Death sequence and
	/// get the boss hp bar layout.
	/// </summary>
	private bool IsBoss(NpcKind p_kind) {
		if(p_kind == NpcKind.boss1 || p_kind == NpcKind.boss2 || p_kind == NpcKind.boss3 || p_kind == NpcKind.boss4 || p_kind == NpcKind.boss5
		   || p_kind == NpcKind.heJinBoss || p_kind == NpcKind.hunDunBoss || p_kind == NpcKind.jiDongBoss || p_kind == NpcKind.naMiBoss
		   || p_kind == NpcKind.dr005 || p_kind == NpcKind.dr006 || p_kind == NpcKind.dr008 || p_kind == NpcKind.dr009) {
			return true;
		}
		return false;
	}


	private void OnTriggerEnter(Collider _other) {
		if(_other.CompareTag("BulletStraight")) {
			// Bullets fired by enemies pass through without effect.
			if(_other.GetComponent<Straight_Bullet>().soure == EnumData.BulletSource.enemy) {
				return;
			}
			var bullet = _other.gameObject.GetComponent<Straight_Bullet>();
			// Damage is applied before BulletTriggerEnter so the base class's kill-triggered
			// skills see Hp at or below zero.
			Hp -= bullet.atk;

			BulletTriggerEnter(bullet);

			// The special stun applies only to survivors: DingShiZhaDan freezes for 2 s through
			// SetFrost, and MaBiSanShe uses MaBi.
			if(Hp > 0 && bullet.bulletInfo.isBiSha) {
				if(HeroManager.Instance.mainHero.curBiSha == bishaKind.DingShiZhaDan) {
					SkillData t_skill = new SkillData();
					t_skill.type = SkillType.frost;
					t_skill.time = 2f;

					SetFrost(t_skill);
				} 
				else if(HeroManager.Instance.mainHero.curBiSha == bishaKind.MaBiSanShe) {
					MaBi();
				}
			}
			
			// Random.Range(0, 2) on ints returns 0 or 1, so a living, non-boss, unpaused NPC
			// staggers on about half of its hits.
			if (!IsBoss(kind) && UnityEngine.Random.Range(0, 2) > 0 && Hp > 0 && curState != AIState.Pause) {
				rotaValue = UnityEngine.Random.Range(-150, 150);
				// It is started by name so that StopCoroutine("StopPos") in StopCD can stop it.
				StartCoroutine("StopPos");
				stopState = curState;
				stopCdSpeed = nma.speed;
				nma.speed = 0;
				curState = AIState.Pause;

				// At most one StopCD is pending; any earlier one is cancelled before the 0.2 s end
				// is scheduled.
				if(IsInvoking("StopCD")) {
					CancelInvoke("StopCD");
				}
				Invoke("StopCD", 0.2f);
			}
		}
	}
	
	/// <summary>
	/// Runs until StopCD stops it, turning at rotaValue and backing off 3 units per second, scaled
	/// by frame time.
	/// </summary>
	IEnumerator StopPos() {
		while (true)
		{
			transform.Rotate(Vector3.up * rotaValue * Time.deltaTime);
			transform.Translate(Vector3.back * 3 * Time.deltaTime);
			yield return null;
		}
	}
	
	/// <summary>
	/// Ends the stagger by stopping the knockback motion, then restoring the saved speed and state.
	/// </summary>
	void StopCD() {
		StopCoroutine("StopPos");
		nma.speed = stopCdSpeed;
		curState = stopState;
	}

	#endregion

	#region event

	private void Settlement() {
		//added data
		if(GameManager.Instance) {
			GameManager.Instance.SetObjStatistics("target0" + ((int)kind).ToString("00"), transform.position);
			GameManager.Instance.SetObjStatistics("target105", transform.position);
		}

		//add scores
		int t_extScore = God.Instance.challengeLevelM.GetScores() / Mathf.Max(1, GameingDataSystem.Instance.mNpcTotalCount);
		t_extScore += t_extScore / 10 * GameingDataSystem.Instance.mLianJIC;
		GameingDataSystem.Instance.AddScore(t_extScore);

		//生成金币
		if(Hp != -10000) {
			if(God.Instance.levelDataM.IsLevelMode) {
				goldCount = (int)God.Instance.levelDataM.GetLevelInfo().golds / Mathf.Max(1, GameingDataSystem.Instance.mNpcTotalCount);
			}
			else if(God.Instance.levelDataM.curKind == LevelKind.infiniteLevel) {
				goldCount = (int)God.Instance.challengeLevelM.GetGolds() / Mathf.Max(1, GameingDataSystem.Instance.mNpcTotalCount);
			}
			else if(God.Instance.levelDataM.curKind == LevelKind.goldLevel) {
				goldCount = God.Instance.levelDataM.GetLevelInfo(LevelKind.goldLevel, LevelData.goldLevelIndex).golds / Mathf.Max(1, GameingDataSystem.Instance.mNpcTotalCount);
			}
			
			// Every normal kill drops at least one coin, unless the level is a material level or
			// hasGold is false.
			if(goldCount < 1) {
				goldCount = 1;
			}

			if(God.Instance.levelDataM.IsMaterialLevel || !hasGold) {
				goldCount = 0;
			}

			// Coins are split into hundreds, tens and units: 345 drops 3 A, 4 B and 5 C coins, all
			// 2 units above the NPC.
			for(int i = 0; i < goldCount / 100; i ++) {
				Instantiate(Resources.Load("Props/OR_money_A"),new Vector3(transform.position.x,transform.position.y + 2,transform.position.z),Quaternion.identity);
			}
			for(int i = 0; i < goldCount %100  / 10; i ++) {
				Instantiate(Resources.Load("Props/OR_money_B"),new Vector3(transform.position.x,transform.position.y + 2,transform.position.z),Quaternion.identity);
			}
			for(int i = 0; i < goldCount %100 % 10; i ++) {
				Instantiate(Resources.Load("Props/OR_money_C"),new Vector3(transform.position.x,transform.position.y + 2,transform.position.z),Quaternion.identity);
			}
		}

		//生成碎片
		for(int i = 0; i < GameManager.Instance.suiPians.Length; i++) { 
			Instantiate(GameManager.Instance.suiPians[i],new Vector3(transform.position.x,transform.position.y + 2,transform.position.z),Quaternion.identity);
		}
	}
	
	#endregion

	public override float Hp {
		get { return hp; }
		set {
			// Once hp is at or below zero every write is ignored, so death handling runs only
			// once. This includes the time before InitData, while hp is still 0.
			if(hp <= 0) {
				return;
			}
			//hp减少
			if (value < hp) {
				//伤害UI不存在
				if (child == null) {
					// With no HUD root, this component removes itself and the change is dropped.
					if(HUDRoot.go == null) {
						Destroy(this);
						return;
					}

					child = NGUITools.AddChild(HUDRoot.go, GameManager.Instance.prefabOfHum);//显示伤害的UI
					mText = child.GetComponentInChildren<HUDText>();
					child.AddComponent<UIFollowTarget>().target = mTransform;
					if (Camera.main) {
						child.GetComponentInChildren<UIFollowTarget>().gameCamera = Camera.main.GetComponent<Camera>();
					}
				}
				//hp发生改变时,显示伤害信息
				if (value < hp) {
					// value - hp is the negative damage, shifted by up to 5%: a drop from 100 to
					// 80 shows about -20 ± 1.
					mText.Add((value - hp + UnityEngine.Random.Range(-(hp - value) * 0.05f, (hp - value) * 0.05f)), mText.gradientTop, 0f);
				}
			}

			hp = value;
			// Healing through AddHP or rage cannot raise hp past maxHp.
			if(hp > maxHp) {
				hp = maxHp;
			}

			if(hpBar) {
				hpBar.HpValue = value;
				hpBar.gameObject.SetActive(true);
			}
			
			//Destroy
			if (hp <= 0) {
				Destroy(child);

				//连击系统增加
				GameingDataSystem.Instance.AddLianJICount();
				GameingDataSystem.Instance.AddNpcAppearCount(-1);
				//成就系统
				LevelData.TaskRecord_TankCount++;

				// Bosses run the 2 s Death sequence before deactivating, and others deactivate at
				// once; Settlement runs immediately in both cases.
				if(IsBoss(kind)) {
					StartCoroutine(Death());
				}
				else {
					Instantiate(GameManager.Instance.effectDeath, mTransform.position, Quaternion.identity);
					gameObject.SetActive(false);
				}
				
				Settlement();
			}

			// Fires on every accepted write, including the killing one.
			if(hpEvent != null) {
				hpEvent();
			}
		}
	}

	public void SetDirection(int _y) {
		targetRotation = Quaternion.Euler(new Vector3(0f, _y, 0f));
	}
	
	public void SetDirection() {
		// Integer Range gives a yaw from 0 to 359 degrees.
		SetDirection(Random.Range(0, 360));
	}

	private Collider[] _colliders_bomb;	
	/// <summary>
	/// After 1 s, every collider within radius 4 is hit: boxes are destroyed, Home loses 1 Hp per
	/// collider and the hero loses atk per Hero-tagged collider. The NPC then kills itself with the
	/// -10000 value that Settlement treats as no gold.
	/// </summary>
	public IEnumerator BOMB()
	{
		yield return new WaitForSeconds(1);
 
		#region hurt
		_colliders_bomb = Physics.OverlapSphere(mTransform.position, 4);
		if (_colliders_bomb != null)
		{
			for (int i = 0; i < _colliders_bomb.Length; i++)
			{
				if (_colliders_bomb[i].gameObject.tag == "BO_box")
				{					
					if (_colliders_bomb[i].gameObject.GetComponent<Box>())
					{
						_colliders_bomb[i].gameObject.GetComponent<Box>().Des();		
					}
				}
				else if (_colliders_bomb[i].gameObject.tag == "Home")
				{
					_colliders_bomb[i].gameObject.GetComponent<Home>().Hp -= 1;
				}
				else if (_colliders_bomb[i].gameObject.tag == "Hero")
				{
					HeroManager.Instance.mainHero.Hp -= atk;
				}
			}
		}
		#endregion
		
		Hp = -10000;
		Instantiate(Resources.Load("bombEffect/bztx001"), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);		
	}
	//死亡表演
	private IEnumerator Death() {		
		// Twenty bursts 0.1 s apart, about 2 s in all, each scattered within ±3 units and 2 units
		// up.
		for (int i = 0; i < 20; i ++) {
			yield return new WaitForSeconds(0.1f);
			//游戏对象死亡
			Instantiate(GameManager.Instance.effectDeathBig, new Vector3(transform.position.x + Random.Range(-3f, 3f), transform.position.y + 2, transform.position.z + Random.Range(-3f, 3f)), Quaternion.identity);
		}
		Instantiate(Resources.Load("tank07bomb02"),transform.position,Quaternion.identity);
		gameObject.SetActive(false);
	}
		
}
