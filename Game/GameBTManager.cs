/*
 * Handles the fire button and two overheat gauges, one for firing and one for skills, as a scene
 * singleton. Button presses and the J key set openFire. Update moves each gauge through Idle,
 * Launch and Scrap and reports progress through FireScrapRecord and SkillScrapRecord. While
 * openFire is set, it calls the main hero's OpenFire no more often than realTimeFireCd. Changes to
 * Idle or Scrap are delayed through Invoke, and a pending Scrap blocks other state writes until it
 * lands.
 */
using System;
using UnityEngine;
public class GameBTManager : MonoBehaviour
{	
	private  static GameBTManager instance ;
	public static GameBTManager Instance
	{
		get {
			return instance;
		} 
	}
	//以下2个
	public GameObject buttonFire;
	public GameObject btJoytick;	
	//攻击状态.
	bool fireState;
	public bool openFire = false;
	float fireTimer;
	public bool firePress;	//开火按钮按住
    /// <summary>
    /// 开火按钮处理
    /// </summary>
	void OnFireCallback( GameObject p_button , bool _isPressed ) {
		// While the main hero's curBiSha is SanShe or MaBiSanShe, the special attack controls
		// openFire, so presses are ignored here.
		if(HeroManager.Instance.mainHero.curBiSha == bishaKind.SanShe || HeroManager.Instance.mainHero.curBiSha == bishaKind.MaBiSanShe )
			return ;
		firePress = _isPressed;
		if(UserData.Instance.IsButtonATK())
		{
			// Once overheated, presses change neither the gauge state nor openFire until it cools
			// back to Idle.
			if(FireStateRecord == FireState.Scrap)
				return;
			FireStateRecord = _isPressed ? FireState.Launch : FireState.Idle;
		
			if( _isPressed ) {
				HeroManager.Instance.mainHero.skillState = false;
				if( !openFire )
					openFire = true;
			
			} else {
				if(  openFire )
					openFire = false;
			
			}
		}	
	}
	
	public Action<FireState, float> FireScrapRecord;
    public Action<FireState, float> SkillScrapRecord;

    private float __fireRecord;
	private float __skillRecord;
	/// <summary>
	/// 0-1; 进度
	/// </summary>
	float _fireRecord{ 
		get{
			return __fireRecord;
		}
		set{
			__fireRecord = value;
			if(FireScrapRecord!=null)
				FireScrapRecord(FireStateRecord, value/_curFireDuration);
		}
	}
	float _skillRecord{ 
		get{
			return __skillRecord;
		}
		set{
			__skillRecord = value;
			if(SkillScrapRecord!=null)
				SkillScrapRecord(SkillStateRecord, value/_curSkillDuration);
		}
	}
	/// <summary>
	/// 攻击燃料
	/// </summary>
	float _fireDuration = 12;
	float _curFireDuration = 12;
	float _skillDuration = 6;
	float _curSkillDuration = 6;
	float _fireScrapCD = 5;	
	float _skillScrapCD = 5;
    /// <summary>
    /// 开火状态(默认、开火、报废)
    /// </summary>
    private FireState _fireStateRecord = FireState.Idle;

    /// <summary>
    /// 技能状态(默认、开火、报废)
    /// </summary>
    private FireState _skillStateRecord = FireState.Idle;
	/// <summary>
	/// Cancels any pending change to Idle first, and ignores every write while a Scrap change is
	/// pending. Idle lands after 0.5 seconds with Null in between, so Update matches no case and
	/// the gauge holds still. Scrap shows the UI warning and lands after 0.3 seconds. Other values
	/// apply at once.
	/// </summary>
	public  FireState FireStateRecord { 
		get{
			return _fireStateRecord;
		}set{
			 
			if(IsInvoking("SetFireIdleState"))
				CancelInvoke("SetFireIdleState");
			if(IsInvoking("SetFireScrapState"))
				return;
			if(value == FireState.Idle){
				_fireStateRecord = FireState.Null;
                Invoke("SetFireIdleState", 0.5f);
			}
			else if(value == FireState.Scrap)
			{
				UIGame.Instance.FireScrap(true);
				Invoke("SetFireScrapState", 0.3f);
			}else
			{
				_fireStateRecord = value;
			}
		}
	}
	/// <summary>
	/// Same rules as FireStateRecord, applied to the skill gauge and its UI warning.
	/// </summary>
	public   FireState SkillStateRecord {
		get{
			return _skillStateRecord;
		}set{
			
			if(IsInvoking("SetSkillIdleState"))
				CancelInvoke("SetSkillIdleState");
			if(IsInvoking("SetSkillScrapState"))
				return;
			if(value == FireState.Idle){
				_skillStateRecord = FireState.Null;
                Invoke("SetSkillIdleState", 0.5f);
			}
			else if(value == FireState.Scrap)
			{
				UIGame.Instance.SkillScrap(true);
				Invoke("SetSkillScrapState", 0.3f);
			}else
			{
				_skillStateRecord = value;
			}
		
		}
	}
	void SetFireIdleState(){
		_fireStateRecord = FireState.Idle;
	}
	void SetSkillIdleState(){
		_skillStateRecord = FireState.Idle;
	}
	/// <summary>
	/// Completes the overheat: turns openFire off, calls FireScrap(false) and adds an effect under
	/// the main hero.
	/// </summary>
	void SetFireScrapState(){
		_fireStateRecord = FireState.Scrap;
		openFire = false;
		UIGame.Instance.FireScrap( false );
        if( HeroManager.Instance.mainHero) {
            NGUITools.AddChild(HeroManager.Instance.mainHero.gameObject, Resources.Load("bombEffect/guore") as GameObject);
        }
	}
	void SetSkillScrapState(){
		_skillStateRecord = FireState.Scrap;
		openFire = false;
		UIGame.Instance.SkillScrap( false );
		if( HeroManager.Instance.mainHero) {
			NGUITools.AddChild(HeroManager.Instance.mainHero.gameObject, Resources.Load("bombEffect/guore") as GameObject);
		}
	}
	
	//旋转方向.
	Vector3 targetDir;
	Vector3 forward;
	float	angle;
	
	//狂暴期
	public bool kuangBao = false;
	/// <summary>
	/// Registers the press handler on buttonFire; each Awake overwrites instance.
	/// </summary>
	void Awake() {
		instance = this;
		
		UIEventListener.Get(buttonFire).onPress = ( p_button , isPress ) => {
			OnFireCallback( p_button , isPress );
		};
	}
	
	/// <summary>
	/// Each enable resets input and both gauges. The buttons stay hidden until ButtonPosReset runs
	/// 0.1 seconds later and shows the ones the user settings allow.
	/// </summary>
	public void OnEnable()
	{
		firePress = false;
		btJoytick.SetActive(false);
		buttonFire.SetActive(false);
		openFire = false;
		Invoke( "ButtonPosReset" , 0.1f );
		FireStateRecord = FireState.Idle;
		SkillStateRecord = FireState.Idle;
	}
	
	void ButtonPosReset() {
		if(  UserData.Instance.IsJoystickControl() ) {
			btJoytick.SetActive(true);
		}
		if( UserData.Instance.IsButtonATK())
		{
			buttonFire.SetActive(true);
		}
		// Setting the records through their setters also reports 0 progress to listeners.
		_fireRecord =0;
		_skillRecord =0;
	}
	
	void Update () {
		// Gauges and firing only advance in Gameing, so pauses such as the bombing run freeze
		// them.
		if( GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing ) {
			return;
		}
		switch(FireStateRecord)
		{
		case FireState.Idle:
			if(_fireRecord>0)
			{
				_fireRecord-=Time.deltaTime;
			}
			break;
		case FireState.Launch:
			// During kuangBao the gauge does not heat, but the overheat check still runs.
			if(!kuangBao)
			{
				_fireRecord +=Time.deltaTime;}
			//检测到燃料耗尽时。转为报废状态
			if(_fireRecord>=_fireDuration)
			{
				// The setter still divides by 12 here, but the divisor then becomes 5. From the
				// next frame the progress reads about 1 and falls to 0 over 5 seconds.
				_fireRecord= _fireScrapCD;
				FireStateRecord = FireState.Scrap;
				_curFireDuration=_fireScrapCD;
			}
			break;
		case FireState.Scrap:
			_fireRecord-=Time.deltaTime;
			//燃料减至0时，转为空闲状态
			if(_fireRecord<=0)
			{
				// Restores the 12-second divisor once cooled; Idle itself lands 0.5 seconds later.
				FireStateRecord = FireState.Idle;
				_curFireDuration=_fireDuration;
				_fireRecord=0;
			}
			break;
		}
		switch(SkillStateRecord)
		{
		case FireState.Idle:
			if(_skillRecord>0)
			{
				_skillRecord-=Time.deltaTime;
			}
			break;
		case FireState.Launch:
			if(!kuangBao)
			{
				_skillRecord +=Time.deltaTime;}
			//检测到燃料耗尽时。转为报废状态
			if(_skillRecord>=_skillDuration)
			{
				_skillRecord=_skillScrapCD;
				_curSkillDuration=_skillScrapCD;
				SkillStateRecord = FireState.Scrap;
				openFire =false;
			}
			break;
		case FireState.Scrap:
			_skillRecord-=Time.deltaTime;
			//燃料减至0时，转为空闲状态
			if(_skillRecord<=0)
			{
				SkillStateRecord = FireState.Idle;
				_curSkillDuration=_skillDuration;
				_skillRecord=0;
			}
			break;
		}
		
		
		
		if( UserData.Instance.IsButtonATK() && HeroManager.Instance.mainHero ) {
			if( HeroManager.Instance.mainHero.Hp <= 0 ) {
				return;
			}
			// Off iPhone and Android, holding J works like the fire button.
			if( Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
				if( Input.GetKey(KeyCode.J) ) {
					if( !openFire ) {
						openFire = true;
					}
				}else if(Input.GetKeyUp(KeyCode.J)){
					if( openFire ) {
						openFire = false;
					}
				}
			}
			
			if( openFire ) {
				// When ATKEnmery returns false, a shot waits until FindEnemy reports the turret
				// aimed; otherwise the shot fires as soon as the cooldown allows.
				if( !HeroManager.Instance.mainHero.ATKEnmery() ) {
					if( !fireState  && FindEnemy()) {
						fireState = true;
						HeroManager.Instance.mainHero.OpenFire();
					}
				}else {
					if( !fireState ) {
						fireState = true;
						HeroManager.Instance.mainHero.OpenFire();
					}
				}
			}else {
				// With firing off, the target is dropped and PaoBaseReset is called every frame.
				if( HeroManager.Instance.mainHero.targetEnemy ) {
					HeroManager.Instance.mainHero.targetEnemy = null;
				}
				HeroManager.Instance.mainHero.PaoBaseReset();
			}
			
			// fireState is the cooldown: it blocks OpenFire until fireTimer reaches
			// realTimeFireCd. Example: 0.5 seconds at 60 frames per second gives a shot every 30
			// frames.
			if( fireState ) {
				fireTimer += Time.deltaTime;
				if( fireTimer >= HeroManager.Instance.mainHero.realTimeFireCd ) {
					fireState = false;
					fireTimer = 0;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Returns true with no aiming during spread-shot special attacks or when no active enemy is
	/// within 12 units. Otherwise it takes the enemy at the smallest angle from the hero's forward
	/// and turns the turret toward it. It returns true only once the turret is within 1 degree.
	/// </summary>
	bool FindEnemy() {
		if(HeroManager.Instance.mainHero.curBiSha == bishaKind.SanShe || HeroManager.Instance.mainHero.curBiSha == bishaKind.MaBiSanShe  ) {
			return true;
		}
		//最佳怪物位置.
		Transform target = null;
		float minAngle = 180;
		for( int i=0 ; i<GameManager.Instance.Enemys.Count ; i++ ) {
			if( GameManager.Instance.Enemys[i].gameObject.activeSelf && Vector3.Distance( GameManager.Instance.Enemys[i].transform.position  , HeroManager.Instance.mainHero.transform.position ) < 12 ) {
				targetDir = GameManager.Instance.Enemys[i].transform.position - HeroManager.Instance.mainHero.transform.position;
				forward = HeroManager.Instance.mainHero.transform.forward;
				angle = Vector3.Angle(targetDir , forward );
				
				if( angle < minAngle ) {
					minAngle = angle;
					target = GameManager.Instance.Enemys[i];
				}
			}
		}
		
		//有目标.
		if( target != null ) {
			// Uses the turret's forward as read before this frame's rotation step.
			forward = HeroManager.Instance.mainHero.pao.forward;
			this.SetTankBaseRota(target.gameObject);
			targetDir = target.position - HeroManager.Instance.mainHero.pao.position;
			angle = Vector3.Angle(targetDir , forward );	//这个角度是根据跑来计算的.
			
			if( angle < 1 ) {
				return true;
			}else {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Resets the skill gauge record to 0 and reports it, without changing the skill state.
	/// </summary>
	public void SkillMax(){
		this._skillRecord = 0;
	}
	public void SetTankBaseRota( GameObject p_enemy ) {
		// The lerp factor 40 × deltaTime reaches 1 at 40 frames per second or slower, so the
		// turret snaps straight to the enemy. At higher frame rates it turns only part of the way
		// each frame. The direction is measured from the hero's position, not the turret's.
		HeroManager.Instance.mainHero.pao.rotation = Quaternion.Lerp( HeroManager.Instance.mainHero.pao.rotation , Quaternion.LookRotation( p_enemy.transform.position - HeroManager.Instance.mainHero.transform.position ) , 40 * Time.deltaTime );
	}
}
