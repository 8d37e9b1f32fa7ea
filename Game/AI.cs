/*
 * Level props and turrets run from Unity trigger callbacks and per-frame Update calls. The
 * friendly towers (CiBaoTa, JiQiangTa, KongZhiTa) gather objects tagged "Npc" into a list as they
 * enter a trigger and act on them on a cooldown. GuangLingTa works the same way but heals them,
 * and it takes damage from non-enemy bullets like DiaoBao. The mine, laser cannon and destroyable
 * DianChang target act on the hero, and KaiGuan opens JiGuangMen doors, which trigger cubes close
 * again. All of them share game state only through the HeroManager, GameManager, GameingDataSystem
 * and God singletons.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The required StraightBulletManager lets Start fetch it with GetComponent and get a component
/// back.
/// </summary>
[RequireComponent(typeof(StraightBulletManager))]
public class CiBaoTa : MonoBehaviour
{
	public Transform bulletPoint;
	#region		==Properties
	public int CiBaoTaBulletSpeed
	{
		get { return 15; }
	}
	public int CiBaoTaATK
	{
		// The cast binds before the multiply, so a fractional atk is cut first and then doubled
		// (7.9 gives 7, then 14). The value is read at fire time, so it follows the hero's current
		// attack.
		get { return (int)HeroManager.Instance.mainHero.atk * 2; }
	}
	public float CiBaoTaFireCd
	{
		get { return 1f; }
	}
	
	#endregion
	
	#region		==Variables
	private StraightBulletManager bulletM;
	private float timer;
	
	private NpcInfo _info;
	private BulletInfo _bulletInfo;
	private AudioClip _audio_read;
	private AudioClip _audio_zd;
	/// <summary>
	/// Holds the Npc objects inside this trigger. Add allows duplicates, and Remove drops only the
	/// first match.
	/// </summary>
	private System.Collections.Generic.List<GameObject> atkLib = new System.Collections.Generic.List<GameObject>();
	#endregion

	#region	   ==Function
	// Use this for initialization
	void Start ()
	{
		_info = God.Instance.npcM.GetInfo(NpcKind.ciBaoTa);
		_bulletInfo = _info.bulletInfo;
		_bulletInfo.source = EnumData.BulletSource.friendly;
		bulletM = gameObject.GetComponent<StraightBulletManager> ();
		atkLib.Clear();
		_audio_read = Resources.Load("Audio/cbt_ready") as AudioClip;
		_audio_zd = Resources.Load("Audio/cbt_zd") as AudioClip;
	}

	void OnTriggerEnter (Collider _other)
	{
		if (_other.CompareTag("Npc"))
		{
			atkLib.Add (_other.gameObject);
		}
	}

	void OnTriggerExit (Collider _other)
	{

		if (_other.CompareTag("Npc"))
		{
			atkLib.Remove (_other.gameObject);
		}

	}
	
	// Update is called once per frame
	void Update ()
	{

		if (GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing)
		{
			if (atkLib.Count > 0)
			{
				// The timer grows only while something is listed and the game is running. With a
				// 1s cooldown, the first shot comes one second after a target arrives, and a
				// partial count stays when the list empties.
				timer += Time.deltaTime;
				if (timer >= CiBaoTaFireCd)
				{
					timer = 0;
					// The ready sound plays on every cooldown, even if no active target is then
					// found.
					AudioManager.Instance.Play(_audio_read ,transform ,false).Play();
					// Because of the break, at most one inactive entry is removed per cooldown.
					// Further stale entries wait for later cycles.
					for (int i = 0; i < atkLib.Count; i++)
					{
						if (atkLib[i].activeSelf == false)
						{
							atkLib.RemoveAt(i);
							break;
						}
					}
					// Only the first active entry is aimed at, so each cooldown fires one bullet.
					for (int i = 0; i < atkLib.Count; i++)
					{
						if (atkLib[i].activeSelf)
						{
							bulletPoint.LookAt(atkLib[i].transform.position);
							bulletM.Launch(bulletPoint, _bulletInfo.SetAtk(CiBaoTaATK));
							AudioManager.Instance.Play(_audio_zd ,transform ,false).Play();
							break;
						}
					}
				}
			}
		}
	}
	#endregion	

}

/// <summary>
/// 	地雷脚本
/// </summary>
public class DiLei : MonoBehaviour
{
    /// <summary>
    /// When false, each trigger resets atkX to 0.1, which overrides any inspector value.
    /// </summary>
    public bool trimming = false;
	public float atkX;
	public GameObject prefabEffect;
    public RotationAnimation rotaAni;
    bool initOK = false;
	
	/// <summary>
	/// Picks a random spin direction, then waits two seconds before arming. Random.Range(0,2) on
	/// ints returns only 0 or 1.
	/// </summary>
	IEnumerator Start ()
    {	
        switch(Random.Range(0,2))
        {
            case 0:
                rotaAni.axis = new Vector3(0, 1, 0);
                break;
            case 1:
                rotaAni.axis = new Vector3(0, -1, 0);
                break;
        }
        yield return new WaitForSeconds(2);
        initOK = true;
    }
	
	void OnTriggerEnter (Collider _other)
	{
        // Contacts during the two-second arming delay are ignored entirely.
        if (!initOK) return;
        if (!trimming)
            atkX = 0.1f;

		if (_other.CompareTag("Hero"))
		{
			// Damage is a share of max HP, truncated: maxHp 500 with atkX 0.1 takes 50, and maxHp
			// 55 takes 5.
			HeroManager.Instance.mainHero.Hp -= (int)(HeroManager.Instance.mainHero.maxHp * atkX);
			Death();
		}
		
		// Objects tagged thirdParty set off the mine without hurting the hero.
		if (_other.CompareTag("thirdParty"))
		{
			Death();
		}
	}
	
	/// <summary>
	/// Deactivating first stops any further trigger calls. Then an effect spawns and the main
	/// camera shakes for 3 seconds.
	/// </summary>
	void Death()
	{
		gameObject.SetActive(false);
		Instantiate(prefabEffect ,transform.position ,Quaternion.identity);
		
		iTween.ShakePosition(Camera.main.gameObject ,new Vector3(0.1f ,0.1f ,0) ,3f);
	}
}

public class DianChang : MonoBehaviour
{
	public Type type;
	
	#region		==Properties
	/// <summary>
	/// Seconds of standing in range needed to fill the bar. With 5, each frame adds deltaTime/5, so
	/// at 60 fps about 0.0033 per frame.
	/// </summary>
	public float time = 5f;
	#endregion

	#region		==Variables
	public UISprite bar;
	public GameObject bomb;
	public GameObject PoSui;
	public GameObject wanHao;
	public GameObject effectOfDes;
	public GameObject rangeShow;
	public GameObject rangeObject;
	private Transform mTransform;
	#endregion

	#region	   ==Function
	// Use this for initialization
	void Start ()
	{
		//1初始化进度条        
		bar.fillAmount = 0;
		bar.gameObject.SetActive(false);
		
		mTransform = transform;
		
		// Range events come from the separate rangeObject. Assigning with = replaces any handler
		// set there before.
		MEventListener.Get(rangeObject).mTriggerEnter = OnRangeEnter;
		MEventListener.Get(rangeObject).mTriggerExit = OnRangeExit;

		// Type A shows the bomb only when Win runs. Type B shows it from the start and Win hides
		// it.
		if (type == Type.A)
		{	bomb.SetActive(false);	}
		else
		{	bomb.SetActive(true);}
		
		
		//1记录数据
		if (GameManager.Instance)
		{
			GameManager.Instance.SetObjTotalCount("target100");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//1如果英雄死亡,则进度条始终是关的
		if(HeroManager.Instance.mainHero && HeroManager.Instance.mainHero.Hp <= 0)
		{
			// While the hero is dead, the bar is forced hidden every frame and progress stops.
			bar.gameObject.SetActive(false);
			return;
		}
		
		
		//1英雄在区域内时逐步增加损毁进度条
		if (bar.gameObject.activeSelf && bar.fillAmount < 1 && GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing)
		{
			// Turns the bar to match the camera so it always faces the viewer.
			if (bar.transform.rotation != Camera.main.transform.rotation)
			{
				bar.transform.rotation = Camera.main.transform.rotation;
			}

			bar.fillAmount += 1f / time * Time.deltaTime;
			// Win starts only once: it hides the bar, and a hidden bar or a fill of at least 1
			// stops this branch on later frames.
			if (bar.fillAmount >= 1f)
			{
				//1记录数据
				if (GameManager.Instance)
				{	GameManager.Instance.SetObjStatistics("target100" ,transform.position);	}
				
				StartCoroutine(Win());
			}
		}
	}
	
	void OnRangeEnter(Collider _other)
	{
		if (_other.CompareTag("Hero"))
		{//1已经毁灭
			// A repeat enter while the bar is already showing, or after destruction, changes
			// nothing.
			if (bar.gameObject.activeSelf || bar.fillAmount >= 1)
			return;

			bar.gameObject.SetActive(true);
		}
	}
	
	void OnRangeExit(Collider _other)
	{
		if (_other.CompareTag("Hero"))
		{//1已经毁灭
			// Leaving before completion hides the bar but keeps fillAmount, so progress resumes
			// from there when the hero returns.
			if (bar.fillAmount >= 1)
			return;

			bar.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// For type A: after 0.5s the bomb scales from 0.1 to 1 over 0.2s. After another 0.5s, five
	/// effects spawn 0.1s apart within ±4 on x and z and 2–4 units up. Then the intact model is
	/// swapped for the broken one.
	/// </summary>
	IEnumerator Win()
	{
		//1隐藏踩踏进度条
		bar.gameObject.SetActive(false);
		rangeShow.SetActive(false);

		switch(type)
		{
			case Type.A:		
			//1动画
			yield return new WaitForSeconds(0.5f);
			bomb.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			bomb.SetActive(true);
			iTween.ScaleTo(bomb, Vector3.one, 0.2f);

			yield return new WaitForSeconds(0.5f);
			for(int i = 0 ; i < 5 ; i++)
			{
			    Instantiate(effectOfDes ,new Vector3(transform.position.x + Random.Range(-4f, 4f), transform.position.y  + Random.Range(2f, 4f), transform.position.z + Random.Range(-4f, 4f)) ,Quaternion.identity);
				yield return new WaitForSeconds(0.1f);
			}
			
			PoSui.SetActive(true);
			wanHao.SetActive(false);
			break;
			
			case Type.B:		
			yield return new WaitForSeconds(0.5f);
			bomb.SetActive(false);
			break;
		}
	}
	
	public enum Type
	{
		A,	B
	}
	#endregion	

}

[RequireComponent (typeof (StraightBulletManager))]
public class DiaoBao : NpcBasic
{
    /// <summary>
    /// Unless trimming is set, Start overwrites hpX with 6 and atkX with 0.1.
    /// </summary>
    public bool trimming = false;
    public float hpX;
    public float atkX;
	public GameObject Tou;	
	public GameObject prefabEffectOfDeath;
	
	private Transform myTransform;
	private StraightBulletManager bulletM;
	
	public int level = 1;
	private float timer;

	private string bulletDisplayID = "1001";

	public GameObject bullet;
	public Transform bulletPoint;
	
	private float hp;
	
	private NpcInfo info;
	private BulletInfo _bulletInfo;
	private Transform target;
	private HUDText mText;
	private GameObject child;
	
	//生命条
	public HpBar hpBar;
    public bool isInScreen = true;
	
	private Property _levelInfo;
	private GameObject t_timeStop;
	#region	   ==Function
	// Use this for initialization
	void Start ()
	{
        if (!trimming)
        {
            hpX = 6.0f;
            atkX = 0.1f;
        }
		myTransform = transform;
		
		

		info = God.Instance.npcM.GetInfo(NpcKind.diaoBao);
		_bulletInfo = info.bulletInfo.SetSource(EnumData.BulletSource.enemy);
		_levelInfo = God.Instance.npcM.GetProperty();
		
		//1动态设置血量
		hp = _levelInfo.hp * info.hpRatio;
		hpBar.Init(hp);
		
		//1init others
		bulletM = gameObject.GetComponent<StraightBulletManager> ();
		
		target = transform;
		
		// Registered as an enemy here and removed from the list when HP drops to zero.
		GameManager.Instance.Enemys.Add(transform);

		//1记录数据
		if (GameManager.Instance)
		{
			GameManager.Instance.SetObjTotalCount("target015");
		}
	}

    //离开屏幕
    void OnBecameInvisible()
    {
        isInScreen = false;
    }
    //进入屏幕
    void OnBecameVisible()
    {
        isInScreen = true;
    }
	void OnTriggerEnter (Collider _other)
	{
		// Hits after death are ignored, which keeps the death steps in the Hp setter from running
		// twice through this path.
		if (Hp <= 0) return;
		
		if (_other.CompareTag("BulletStraight"))
		{
			// Only bullets not marked enemy hurt this turret.
			if(_other.GetComponent<Straight_Bullet>().soure != EnumData.BulletSource.enemy)
			{
				Hp -= _other.transform.GetComponent<Straight_Bullet>().atk;
				BulletTriggerEnter(_other.GetComponent<Straight_Bullet>());
			}
		}
	}
	/// <summary>
	/// On damage, the floating-text HUD is created once under HUDRoot.go. If that root is missing,
	/// this component destroys itself and the new value is never stored. The shown number is the
	/// change plus up to ±5% of the new value: going from 100 to 80 shows -20 plus a random amount
	/// between -4 and 4.
	/// </summary>
	public override float Hp
	{
		get
		{
			return hp;
		}
		set
		{

			if (value < hp)
			{
				if (child == null)
				{
					if (HUDRoot.go == null)
					{
						Destroy(this);
						return;
					}
					
					//1由于最大血量可以变化，所以改用当前的方式
					child = NGUITools.AddChild (HUDRoot.go, GameManager.Instance.prefabOfHum);
					
					mText = child.GetComponentInChildren<HUDText>();
					
					child.AddComponent<UIFollowTarget>().target = target;
					
					if (Camera.main)
					{
						child.GetComponentInChildren<UIFollowTarget>().gameCamera = Camera.main.GetComponent<Camera>();
					}
				}
				
				mText.Add ((value - hp) + Random.Range(-value * 0.05f ,value * 0.05f), mText.gradientTop, 0);
			}

			hp = value;
			//1根新生命条
			if (hpBar)
			{
				hpBar.HpValue = value;	
				hpBar.gameObject.SetActive(true);
			}
			
			// At zero or below, the turret leaves the enemy list, adds to the combo count and the
			// turret task counter, and starts its death sequence.
			if (hp <= 0)
			{
				GameManager.Instance.Enemys.Remove(transform);
				
				GameingDataSystem.Instance.AddLianJICount();
			
				StartCoroutine(Death());
				LevelData.TaskRecord_TurretCount++;
			}

		}
	}
	
	/// <summary>
	/// Spawns five effects 0.1s apart within ±2 on x and z and records the kill statistic. It then
	/// drops one of each fragment prefab 2 units above and deactivates the object.
	/// </summary>
	IEnumerator Death()
	{
		for(int i = 0 ; i < 5 ; i++)
		{
			Instantiate(prefabEffectOfDeath ,new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y, transform.position.z + Random.Range(-2f, 2f)) ,Quaternion.identity);
			yield return new WaitForSeconds(0.1f);
		}
		
		//1记录数据
		if (GameManager.Instance)
		{	GameManager.Instance.SetObjStatistics("target015" ,transform.position);	}
		
		for(int i = 0 ; i < GameManager.Instance.suiPians.Length; i++)
		{
		    Instantiate(GameManager.Instance.suiPians[i] ,new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z) ,Quaternion.identity);
		}

		gameObject.SetActive(false);
		if(t_timeStop != null){Destroy(t_timeStop);}
	}
	
	void Update ()
	{
		// Nothing happens outside the Gameing state or while the hero is dead.
		if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) return;
		
		if (HeroManager.Instance.mainHero.Hp <= 0) return;
		
		// The head turns halfway toward the hero each frame, and the fire timer runs only while
		// the hero is within atkRange.
		if(HeroManager.Instance.mainHero&&(Vector3.Distance(myTransform.position, HeroManager.Instance.mainHero.transform.position) < info.atkRange))
		{
			Tou.transform.rotation = Quaternion.Lerp(Tou.transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - myTransform.position), 0.5f);
			timer += Time.deltaTime;
			if(timer >= info.fireCd)
			{
				timer = 0;
				// Bullet damage comes straight from the level's atk value, not scaled by hpX or
				// atkX.
				bulletM.Launch(bulletPoint ,_bulletInfo.SetAtk(_levelInfo.atk));
			}
		}
	}
	#endregion	

}

[RequireComponent (typeof (StraightBulletManager))]
public class GuangLingTa : NpcBasic
{
	public bool trimming = false;
    public float hpX;
	public GameObject bullet;
	public GameObject ATKRange;
	public Transform bulletPoint;	
	public GameObject effectDie;
	
	#region		==Properties
	public int lv = 1;
	private float hp;
	private int score;
	private int gold;
	private bool openFire = false;
	private float timer;
	
	private string bulletDisplayID = "1005";
	
	private NpcInfo _info;
	private Property _levelInfo;
	#endregion
	
	private Transform target;
	private HUDText mText;
	private GameObject child;
    
	#region		==Variables
	//生命条
	public HpBar hpBar;
	public GameObject objName;
	public ParticleSystem atker;
	
	private System.Collections.Generic.List<GameObject> atkLib = new System.Collections.Generic.List<GameObject>();
	#endregion

	#region	   ==Function
	// Use this for initialization
	void Start ()
	{
        // Random.Range(0,2) gives 0 or 1, so the name label is hidden half the time.
        if (Random.Range(0, 2) < 1) { objName.SetActive(false); }

		_info = God.Instance.npcM.GetInfo(NpcKind.buJiTa);
		_levelInfo = God.Instance.npcM.GetProperty();
		
		MEventListener.Get(ATKRange).mTriggerEnter = OnATKRange;
		MEventListener.Get(ATKRange).mTriggerExit = OnAtkRangeExit;
		
		hp = _info.hpRatio * _levelInfo.hp;
		
		//1生命条初始化
		hpBar.Init(hp);
		
		// Starting at fireCd makes the first heal happen on the first frame a target is in range.
		timer = _info.fireCd;
		
		target = transform;
		
		GameManager.Instance.Enemys.Add(transform);

		//1记录数据
		if (GameManager.Instance)
		{
			GameManager.Instance.SetObjTotalCount("target103");
		}
	}

	void OnTriggerEnter (Collider _other)
	{
		if (Hp <= 0) return;
		if (_other.CompareTag("BulletStraight"))
		{
			Straight_Bullet _bullet = _other.transform.GetComponent<Straight_Bullet>();
			if (_bullet.soure != EnumData.BulletSource.enemy)
			{
				BulletTriggerEnter(_bullet);
				Hp -= _bullet.atk;
			}
		}
	}
	
	/// <summary>
	/// Tracks Npc objects inside the separate ATKRange trigger. These are the allies this tower
	/// heals.
	/// </summary>
	void OnATKRange (Collider _other)
	{
		if (_other.CompareTag("Npc"))
		{
			atkLib.Add (_other.gameObject);
		}
	}
	
	void OnAtkRangeExit (Collider _other)
	{
		if (_other.CompareTag("Npc"))
		{
			atkLib.Remove (_other.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Skips only when the state equals the enum's zero value. Other states still run the heal
		// loop.
		if (GameingDataSystem.Instance.mGameingState == default(GameingDataSystem.GameingState)) return;

		if (atkLib.Count > 0)
		{
			timer += Time.deltaTime;
			if (timer >= _info.fireCd)
			{
				timer = 0;
				for (int i = 0; i < atkLib.Count; i++)
				{
					if (atkLib[i].activeSelf == false)
					{
						atkLib.Remove(atkLib[i]);
					}
				}
				for (int i = 0; i < atkLib.Count; i++)
				{
					// Each cooldown heals the first active NpcAI that is not at max HP by 200,
					// aiming the particle emitter at it first.
					NpcAI _n = atkLib[i].GetComponent<NpcAI>();
					if (_n != null && atkLib[i].activeSelf && !_n.IsMaxHp)
					{
						atker.transform.LookAt(atkLib[i].transform.position);
						atker.Play();
						_n.AddHP(200);
						break;
					}
				}
			}
		}
	}
	
	public override float Hp
	{
		get
		{
			return hp;
		}
		set
		{
			
			if (value < hp)
			{
				// Once hp is below zero, further damage is ignored. At exactly zero the damage
				// still passes through.
				if (hp < 0){return;}
				if (child == null)
				{
					if (HUDRoot.go == null)
					{
						Destroy(this);
						return;
					}
					
					//1由于最大血量可以变化，所以改用当前的方式
					child = NGUITools.AddChild (HUDRoot.go, GameManager.Instance.prefabOfHum);
					
					mText = child.GetComponentInChildren<HUDText>();
					
					child.layer = 0;
					child.AddComponent<UIFollowTarget>().target = target;
					
					if (Camera.main)
					{
						child.GetComponentInChildren<UIFollowTarget>().gameCamera = Camera.main.GetComponent<Camera>();
					}
				}
				
				mText.Add ((value - hp) + Random.Range(-value * 0.05f ,value * 0.05f), mText.gradientTop, 0);
			}

			hp = value;
			//1根新生命条
			if (hpBar)
			{
				hpBar.HpValue = value;	
				NGUITools.SetActive(hpBar.gameObject, true);
			}
			
			if (hp <= 0)
			{
				GameManager.Instance.Enemys.Remove(transform);
				
				GameingDataSystem.Instance.AddLianJICount();
				

				// Started by name, so it can be stopped with StopCoroutine("Death").
				StartCoroutine("Death");   
			
				//1得到奖励
				GameingDataSystem.Instance.AddGoldCount(gold);
				GameingDataSystem.Instance.AddScore(score);
				LevelData.TaskRecord_GuangLingTa++;
			}
		}
	}
	

	
	IEnumerator Death()
	{
	    // Five debris effects spawn 0.1s apart, then the fragments. The object is deactivated
	    // before the kill statistic is recorded.
	    for(int i = 0 ; i < 5 ; i++)
		{
		    Instantiate(effectDie ,new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y, transform.position.z + Random.Range(-2f, 2f)) ,Quaternion.identity);
			yield return new WaitForSeconds(0.1f);
		}
		
		for(int i = 0 ; i < GameManager.Instance.suiPians.Length; i++)
		{
		    Instantiate(GameManager.Instance.suiPians[i] ,new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z) ,Quaternion.identity);
		}
		
		gameObject.SetActive(false);
		
		//1记录数据
		if (GameManager.Instance)
		{	GameManager.Instance.SetObjStatistics("target103" ,transform.position);	}
	}
	#endregion	
}

/// <summary>
/// 	激光门
/// </summary>
public class JiGuangMen : MonoBehaviour
{
	public enum State
	{
		Open ,Close
	}

	#region	   ==Variables
	public State initState;
	
	public Animation mAnimation;
	public BoxCollider boxCol;
	public GameObject[] cubeOfClose;
	public GameObject obs;
	
	public AudioClip audioOfOpen;
	public AudioClip audioOfClose;
	//1有些只作动画，不需要音效
	public bool musicNo = false;
	#endregion

	#region		==Functions
	/// <summary>
	/// Applies the inspector's starting state and adds the close handler to every close cube. It
	/// also schedules MusicOpen two seconds later, so open and close sounds play only once musicNo
	/// becomes true.
	/// </summary>
	void Awake ()
	{
		if (initState == State.Open)
		{
			OpenDoor();
		}
		else
		{
			CloseDoor();
		}
		
		for (int i = 0;i < cubeOfClose.Length; i++){
			MEventListener.Get(cubeOfClose[i]).mTriggerEnter += OnCloseCallback;
		}
		
		base.Invoke("MusicOpen" ,2);
	}
	
	void MusicOpen(){musicNo = true;}
	
	public void OpenDoor()
	{   
        // With no Animation assigned, OpenDoor returns before touching the collider or obstacle.
        if (mAnimation == null) return;

		mAnimation.Stop();
		
		// The collider and obstacle turn off 0.2s after the double-speed open animation starts.
		base.Invoke("Open" ,0.2f);
		mAnimation["Open"].speed = 2;
		mAnimation.Play("Open");
		
		if (musicNo)
		{	AudioManager.Instance.Play(audioOfOpen ,transform ,false).Play();	}
	}
	private void Open()
	{
		boxCol.enabled = false;
		obs.SetActive(false);
	}
	
	public void CloseDoor()
	{
		mAnimation.Stop();
		
		// Closing blocks at once, before the close animation finishes.
		boxCol.enabled = true;
		obs.SetActive(true);
		
		mAnimation["Close"].speed = 2;
		mAnimation.Play("Close");
		if (musicNo)
		{	AudioManager.Instance.Play(audioOfClose ,transform ,false).Play();	}
	}
	
	/// <summary>
	/// A hero touching any registered close cube shuts the door, whatever state it is in.
	/// </summary>
	void OnCloseCallback (Collider _other)
	{
		if (_other.CompareTag("Hero"))
		{
			CloseDoor();
		}
	}
	#endregion
	
}

/// <summary>
/// 	激光炮
/// </summary>
public class JiGuangPao : MonoBehaviour
{
	public Type type;
	
	#region		==Variables
	public LineRenderer lineR;
	public GameObject JiGuangBox;
	
	private Transform myTransform;
	#endregion
	
	#region		==Variables
	private float timer;
	#endregion

	#region	   ==Function
	// Use this for initialization
	void Start ()
	{	
		myTransform = transform;
		
		// Type A fires at once, and type B starts two seconds later so neighbouring cannons can
		// alternate.
		if (type == Type.A)
		{
			StartAI();
		}
		else
		{
			Invoke("StartAI" ,2);
		}
		
		MEventListener.Get(JiGuangBox).mTriggerEnter = OnATKRange;
	}
	
	void StartAI()
	{
		StartCoroutine("AIOfFire");
	}
	
	void OnATKRange (Collider _other)
	{
		if (_other.CompareTag("Hero"))
		{
			// Each entry into the beam takes 30% of max HP, truncated: maxHp 500 loses 150.
			HeroManager.Instance.mainHero.Hp -= (int)(HeroManager.Instance.mainHero.maxHp * 0.3f);
		}
	}
	
	/// <summary>
	/// Every 4 seconds the beam and its damage box are enabled, and Fire turns them off after 2
	/// seconds. That gives a 2s on, 2s off cycle.
	/// </summary>
	IEnumerator AIOfFire ()
	{
		while (true)
		{
			lineR.enabled = true;
			
			JiGuangBox.SetActive(true);

			StartCoroutine("Fire");
			
			yield return new WaitForSeconds(4);
		}
        
    }
    
    IEnumerator Fire ()
    {
	    float stopTime = Time.time + 2;
        while (Time.time < stopTime)
        {
            // A random horizontal texture offset each frame makes the beam flicker. Because it is
            // sharedMaterial, every renderer using that material changes too.
            lineR.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2 (Random.value, 0));
            yield return null;
        }		
		
		JiGuangBox.SetActive(false);
		
		lineR.enabled = false;
	}
	
	public enum Type
	{
		A,	B
	}
	#endregion
}

[RequireComponent (typeof (StraightBulletManager))]
public class JiQiangTa : MonoBehaviour
{
	public Transform bulletPointLeft;
	public Transform bulletPointRight;
	#region		==Variables
	private StraightBulletManager bulletM;
	private float timer;
	private float _bulletSpeed;
	private float _fireCd;
	
	private NpcInfo _info;
	private BulletInfo _bulletInfo;
	private System.Collections.Generic.List<GameObject> atkLib = new System.Collections.Generic.List<GameObject>();
	#endregion

	#region	   ==Function
	// Use this for initialization
	void Start ()
	{
		_info = God.Instance.npcM.GetInfo(NpcKind.jiQiangTa);
		_bulletInfo = _info.bulletInfo.SetSource(EnumData.BulletSource.friendly);
		_fireCd     = _info.fireCd;
		bulletM = gameObject.GetComponent<StraightBulletManager> ();
		atkLib.Clear();
	}

	void OnTriggerEnter(Collider _other)
	{
		if (_other.CompareTag("Npc"))
		{
			atkLib.Add (_other.gameObject);
		}
	}
	
	void OnTriggerExit(Collider _other)
	{
		if (_other.CompareTag("Npc"))
		{
			atkLib.Remove (_other.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing)
		{
			if (atkLib.Count > 0)
			{
				// Each frame the tower turns halfway toward the first active target.
				for (int i = 0; i < atkLib.Count; i++)
				{
					if(atkLib[i].activeSelf)
					{
						transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(atkLib[i].transform.position - transform.position), 0.5f);
						break;
					}
				}
				timer += Time.deltaTime;
				if (timer >= _fireCd)
				{
					timer = 0;
					// Inactive entries are pruned before firing. Both barrels then fire with the
					// hero's current attack, even if the pruning just emptied the list.
					for (int i = 0; i < atkLib.Count; i++)
					{
						if (atkLib[i].activeSelf == false)
						{
							atkLib.RemoveAt(i);
						}
					}
					
					bulletM.Launch(bulletPointLeft, _bulletInfo.SetAtk(HeroManager.Instance.mainHero.atk));
					bulletM.Launch(bulletPointRight, _bulletInfo.SetAtk(HeroManager.Instance.mainHero.atk));
				}
			}
		}
	}
	#endregion	

}

public class KaiGuan : MonoBehaviour
{
	public JiGuangMen[] mens;
	public Animation mAnimation;
    public AudioClip clip;
	Collider coll;
	#region	   ==Function
	void Awake ()
	{
		coll = transform.GetComponent<Collider>();
	}
	
	/// <summary>
	/// The switch plays its sound and opens every linked door. Its animation and collider disable
	/// run inside the loop, so with an empty door array only the sound happens and the switch stays
	/// armed.
	/// </summary>
	void OnTriggerEnter (Collider _collider)
	{
		if (_collider.CompareTag("Hero"))
		{
		    AudioManager.Instance.Play(clip, transform, false).Play();
			for (int i = 0; i < mens.Length; i++)
			{
				mens[i].OpenDoor();
				mAnimation.Play();
				coll.enabled = false;
			}
		}
	}
	#endregion
	
	
}

[RequireComponent (typeof (StraightBulletManager))]
public class KongZhiTa : MonoBehaviour
{
	public ParticleSystem atker;
	public Transform atkerParent;

	#region		==Variables
	private StraightBulletManager bulletM;
	private float timer;
	private float _bulletSpeed;
	private float _fireCd;
	private NpcInfo _info;
	private BulletInfo _bulletInfo;
	private System.Collections.Generic.List<GameObject> atkLib = new System.Collections.Generic.List<GameObject>();
	#endregion

	#region	   ==Function
	// Use this for initialization
	void Start ()
	{
		// Speed and cooldown are fixed, so this tower fires once per second whatever the NpcInfo
		// says.
		_bulletSpeed = 15;
		_fireCd = 1;
		_info = God.Instance.npcM.GetInfo(NpcKind.maBiTa);
		_bulletInfo = _info.bulletInfo;
		bulletM = gameObject.GetComponent<StraightBulletManager>();
		atkLib.Clear();
	}

	void OnTriggerEnter (Collider _other)
	{
		// Only Npc objects that carry NpcAI are tracked, which ensures the later GetComponent
		// calls return a component.
		if (_other.CompareTag("Npc") && _other.GetComponent<NpcAI>())
		{
			atkLib.Add (_other.gameObject);
		}
	}
	
	void OnTriggerExit (Collider _other)
	{
		if (_other.CompareTag("Npc") && _other.GetComponent<NpcAI>())
		{
			atkLib.Remove (_other.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing)
		{
			if (atkLib.Count > 0)
			{
				timer += Time.deltaTime;
				if (timer >= _fireCd)
				{
					timer = 0;
					AudioManager.Instance.Play(Resources.Load("Audio/cbt_ready") as AudioClip,transform, false).Play();
					// Walks backward so RemoveAt does not skip entries. It drops destroyed (null)
					// and inactive targets.
					for (int i = atkLib.Count - 1; i >= 0; i--)
					{
						if (atkLib[i] == null || !atkLib[i].activeSelf)
						{
							atkLib.RemoveAt(i);
						}
					}
					// Slows the first active target that is not already slowed, one per cooldown.
					// Targets that are already slowed are passed over.
					for (int i = 0; i < atkLib.Count; i++)
					{
						if (atkLib[i].activeSelf && atkLib[i].GetComponent<NpcAI>().IsSpeedCuting() == false)
						{
							atkerParent.LookAt(atkLib[i].transform.position);
							atker.Play();
							AudioManager.Instance.Play(Resources.Load("Audio/cbt_zd") as AudioClip, transform,false).Play();
							atkLib[i].GetComponent<NpcAI>().SpeedCut();
							break;
						}
					}
				}
			}
		}
	}
	#endregion	
}
