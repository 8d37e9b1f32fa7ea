/*
 * Spawns a fixed pool of NPC tanks at this point. Start creates every tank listed in tanks, sets
 * its stats and AI, and keeps it inactive in npcLib. Spawning begins at once, or when the watched
 * activeIf objects are disabled. Without a manager, a coroutine releases one tank every initCD
 * while the global appearance count is below initTop. With a manager, the manager calls
 * MRefreshNpc instead. Released tanks move to npcTrash and are watched for disable. When the pool
 * is empty and none is active, the point disables itself and opens its doors and weiqiangs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/**
 * 数据和表现 分离
 * npc数据 加载  修正
 * npc表现
 * 
 * 
 **/

public class NpcInitPoint : MonoBehaviour {
	
	/// <summary>
	/// One inspector entry: a kind of tank, its AI setup and how many copies Start creates.
	/// </summary>
	[System.Serializable]
	public class TankInfo {
		
		public NpcKind		tankKind;//坦克种类
		public AIBossKind	aiBoss;
		public AIAKind		aia;
		public AIBKind		aib;
		public AIBKind                  	aib_boss = AIBKind.Null; //boss 攻击方式
		public AICKind		aic;
		public AIDKind		aid = AIDKind.aid001;
		public int count;//数量
		
		/// <summary>
		/// hpX and atkX reach NpcAI.InitData only when this flag is true; otherwise they are
		/// ignored.
		/// </summary>
		public bool trimming;//是否去修正生命值 和 攻击力
		public float hpX;
		public float atkX;
		
		/// <summary>
		/// fireCd reaches InitData only when this flag is true.
		/// </summary>
		public bool trimming_fireCd;//是否修正开火CD
		public float fireCd;
		public float xunLuoRange = 1;//追踪 射程 系数
		
		public PropKind[] props;//如果不为空则为宝箱怪，宝箱怪的数量应该是1
	}

	/// <summary>
	/// When false, the first disable of any single activeIf object starts spawning.
	/// </summary>
	public bool allIfDestroy = true;//Active ifObjs 只要一个 npcInit 都开启
	public NpcInitPointManager initM;
	public JiGuangMen[] doors;//敌军全灭 开门的门
	public PropWeiQiang[] weiqiangs;//敌军全灭 开启威枪
	/// <summary>
	/// When this array is empty, Start begins spawning immediately.
	/// </summary>
	public GameObject[] activeIf;//当ifObj 都被释放的时候 开启 npc 初始化功能
	public TankInfo[] tanks;
	/// <summary>
	/// Used only by the local coroutine; a manager applies its own initCD instead.
	/// </summary>
	public float initCD = 1f;//坦克出生时间间隔
	/// <summary>
	/// Compared against GameingDataSystem.mNpcAppearCount, which is a global count, not only this
	/// point's tanks.
	/// </summary>
	public int initTop = 3;//npc最大存在数量

	private Transform myTransform;
	/// <summary>
	/// npcLib holds inactive tanks not yet released, and npcTrash holds released ones. Each tank
	/// sits in exactly one of the two lists.
	/// </summary>
	private List<GameObject> npcLib = new List<GameObject>();//npc库
	private List<GameObject> npcTrash = new List<GameObject>();//npc垃圾
	private GameObject bornEffect;
	/// <summary>
	/// Set by the first StartRefreshNpc call. It blocks a second start and tells the manager this
	/// point may spawn.
	/// </summary>
	private bool _ing = false;

	private void Start () {
		myTransform = transform;
		// For example, two entries with count 3 and 1 create four tanks, and each tank adds 1 to
		// the remaining-NPC total.
		for (int i = 0; i < tanks.Length; i++) {
			for (int j = 0; j < tanks[i].count; j++) {
				
				//生成坦克
				//生成坦克的动画 表现速度
				
				GameObject obj_testNpc = Instantiate(Resources.Load("Models_Tank/NpcNormal"),
 				                                 myTransform.position, myTransform.rotation) as GameObject;
				if(tanks[i].props.Length>0){
					PropCreater.Get(obj_testNpc).props = tanks[i].props;
				}

				Animator npcAnimator = obj_testNpc.GetComponent<Animator>();
				
				// The two trimming flags choose the InitData overload. With both flags off, only
				// the kind and xunLuoRange are passed.
				if( tanks[i].trimming == true && tanks[i].trimming_fireCd == true ){
					obj_testNpc.GetComponent<NpcAI>().InitData(tanks[i].tankKind, tanks[i].hpX, tanks[i].atkX, tanks[i].fireCd, tanks[i].xunLuoRange);
				}else if( tanks[i].trimming == true ){
					obj_testNpc.GetComponent<NpcAI>().InitData(tanks[i].tankKind, tanks[i].hpX, tanks[i].atkX, tanks[i].xunLuoRange);
				}else if( tanks[i].trimming_fireCd == true ){
					obj_testNpc.GetComponent<NpcAI>().InitData(tanks[i].tankKind, tanks[i].fireCd, tanks[i].xunLuoRange);
				}else{
					obj_testNpc.GetComponent<NpcAI>().InitData(tanks[i].tankKind, tanks[i].xunLuoRange);
				}
				// A Null aiBoss gives the tank NormalAI built from the aia to aid settings. A boss
				// kind adds that boss component instead, and the per-letter settings are not used.
				if(tanks[i].aiBoss==AIBossKind.Null){
					NormalAI mai = obj_testNpc.AddComponent<NormalAI>();
					mai.Init(tanks[i].aia, tanks[i].aib, tanks[i].aib_boss, tanks[i].aic, tanks[i].aid);
				}else{
					switch (tanks[i].aiBoss) {
					case AIBossKind.BossAI001:obj_testNpc.AddComponent<BossAI001>();break;
					case AIBossKind.BossAI002:obj_testNpc.AddComponent<BossAI002>();break;
					case AIBossKind.BossAI003:obj_testNpc.AddComponent<BossAI003>();break;
					case AIBossKind.BossAI004:obj_testNpc.AddComponent<BossAI004>();break;
					case AIBossKind.BossAI005:obj_testNpc.AddComponent<BossAI005>();break;
					case AIBossKind.BossAI006:obj_testNpc.AddComponent<BossAI006>();break;
					case AIBossKind.BossAI011:obj_testNpc.AddComponent<BossAI011>();break;
					case AIBossKind.BossAI012:obj_testNpc.AddComponent<BossAI012>();break;
					case AIBossKind.BossAI013:obj_testNpc.AddComponent<BossAI013>();break;
					case AIBossKind.BossAI014:obj_testNpc.AddComponent<BossAI014>();break;
					}
				}

				// The tank stays inactive until MRefreshNpc picks it.
				npcLib.Add(obj_testNpc);
				obj_testNpc.SetActive(false);
				//生成坦克病感应其callback
                GameingDataSystem.Instance.AddNpcSurplusCount(1);
			}
		}
		if (activeIf.Length > 0) {//初始化listenner 等待 开启
			for (int i = 0; i < activeIf.Length; i++) {
                // Each watched object calls OnActiveCallback when it is disabled.
                MEventListener.Get(activeIf[i]).mDisable += OnActiveCallback;
			}
		} else {//自启
			StartRefreshNpc();
		}
		// After registration the manager drives spawning, and StartRefreshNpc only marks this
		// point as started.
		if (initM) {
			initM.npcInitPoints.Add(this);
		}
		
		// A single birth effect, parented to the point, that is shown for one second on each
		// MRefreshNpc call.
		bornEffect = Instantiate(Resources.Load("SkillEffect/effect_Enemyborn"),transform.position,Quaternion.identity) as GameObject;
		bornEffect.SetActive(false);
		bornEffect.transform.parent = transform;
	}
	
	/// <summary>
	/// With allIfDestroy true, any watched object that is still active ends the call early. Only
	/// when every one is disabled or destroyed are the handlers removed and spawning started.
	/// </summary>
	private void OnActiveCallback () {
		if (allIfDestroy) {
			for (int i = 0; i < activeIf.Length; i++) {
				if(activeIf[i]!=null && activeIf[i].activeSelf==true){
					return;
				}
			}
			for (int i = 0; i < activeIf.Length; i++) {
				if(activeIf[i]!=null)
                	MEventListener.Get(activeIf[i]).mDisable -= OnActiveCallback;
			}

		}
        StartRefreshNpc();
		
	}

	
	private void StartRefreshNpc()
    {
        if (_ing == false)
        {
			_ing = true;

            // The coroutine runs only when no manager owns this point; otherwise _ing alone is
            // set.
            if (initM == null && gameObject != null)  StartCoroutine("RefreshNpc");
        }
    }
	private IEnumerator RefreshNpc () {//npc刷新器
		// The loop runs until the pool is empty. A tick is skipped while the global count is at
		// initTop or the game is not in the Gameing state, so this can wait for a long time.
		while (npcLib.Count > 0) {
			yield return new WaitForSeconds (initCD);
			
			if (GameingDataSystem.Instance.mNpcAppearCount < initTop && GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing) {
				MRefreshNpc();
			}
		}
		yield return new WaitForSeconds(2f);
		
		if(God.Instance.levelDataM.IsLevelMode==true && God.Instance.levelDataM.curLevelIndex==0 && tanks[0].aiBoss==AIBossKind.BossAI001){
		}
 	}
	/// <summary>
	/// True once every tank has been released; the manager then drops this point.
	/// </summary>
	public bool IsNull () {
		return npcLib.Count > 0 ? false : true;
	}
	public bool IsIng()
	{
		return _ing;
	}
	/// <summary>
	/// Picks a random pooled tank, moves it to the point and activates it one second later. It
	/// returns false while a previous activation is still pending, so only one tank is in flight
	/// per point. The birth effect is shown before that check, so it plays on every call.
	/// </summary>
	public bool MRefreshNpc()
	{//刷新npc

        bornEffect.SetActive(true);
        Invoke("HideBornEffect",1f);
		
		tempId = Random.Range (0, npcLib.Count);
		if (IsInvoking ("UpdateNpc") == true) {//上一个坦克未出生，延迟下一个
				return false;
		}

		if (npcLib[tempId] != null) {
			npcLib[tempId].transform.position = myTransform.position;

			tempNpc = npcLib[tempId];
			Invoke("UpdateNpc", 1f);

            // The tank counts toward the global limit when it is scheduled, before it is active.
            GameingDataSystem.Instance.SetNpcAppearCount(1);
            if (initM != null) {
				initM.currentCount++;
			}

            // Subscribing here lets OnDisableCallback see the death of every released tank.
            MEventListener.Get(npcLib[tempId]).mDisable += OnDisableCallback;
            npcTrash.Add(npcLib[tempId]);
			npcLib.RemoveAt(tempId );

			return true;
		}
		return false;
	}

	/// <summary>
	/// tempNpc carries the chosen tank across the Invoke delay. Only one activation can be pending
	/// at a time, so it is not overwritten before UpdateNpc reads it.
	/// </summary>
	int tempId ;
	GameObject tempNpc;
	void UpdateNpc(){
		tempNpc.SetActive(true);
	}
    void HideBornEffect()
    {
        bornEffect.SetActive(false);
    }
	
	
	/// <summary>
	/// Runs whenever a released tank is disabled. The point finishes only when the pool is empty,
	/// no activation is pending, and every npcTrash entry is null or inactive.
	/// </summary>
	private void OnDisableCallback () {
		if (initM != null) {
			initM.currentCount--;
		}
		if (npcLib.Count <= 0 && IsInvoking ("UpdateNpc") == false) {
			for (int i = 0; i < npcTrash.Count; i++) {
				if(npcTrash[i]!=null && npcTrash[i].activeSelf==true){
					return;
				}
			}
			gameObject.SetActive(false);
			for (int i = 0; i < doors.Length; i++) {
                if (doors[i] != null) doors[i].OpenDoor();
			}
            for (int i = 0; i < weiqiangs.Length; i++)
            {
                if (weiqiangs[i] != null) weiqiangs[i].Open();
            }
		}
	}
	
	/// <summary>
	/// Removes every subscription this point made, so later disables of watched objects or tanks no
	/// longer reach it.
	/// </summary>
	private void OnDisable () {
		for (int i = 0; i < activeIf.Length; i++) {
            if (activeIf[i] != null) MEventListener.Get(activeIf[i]).mDisable -= OnActiveCallback;
        }
        for (int i = 0; i < npcTrash.Count; i++)
        {
            if (npcTrash[i] != null) MEventListener.Get(npcTrash[i]).mDisable -= OnDisableCallback;
        }
	}

}
