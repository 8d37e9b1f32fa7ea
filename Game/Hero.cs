/*
 * Player tank component: it sets up the turret and muzzle for the selected tank, aims the turret
 * and paces auto-fire, plays the tank's animations, and applies damage, healing and equipped-skill
 * rolls through the Hp property. ATKEnmery, Handle and OpenFire are called from outside, and the
 * bullet trigger, heals and pickups here all change health through the Hp setter. A temporary
 * shield effect works as invulnerability: while it exists, incoming damage is dropped. At zero
 * health the hero either ends its transformation through HeroManager or runs the Death coroutine,
 * which pauses the game and opens the revive UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[RequireComponent(typeof(StraightBulletManager))]
public class Hero : Biont
{
	/// <summary>
	/// Launches bullets from bulletPoint; the RequireComponent attribute makes sure it is present.
	/// </summary>
	StraightBulletManager bulletM;
	public HpBar hpBar;
    public MonoBehaviourBase.EventListeningA hpEvent;
	Animation _ani;
	public Transform myTransform;
    public CharacterController mCharacter;
    public Quaternion targetRotation;
	Transform pointM;
	public Transform pao;
    public Transform targetEnemy;
    /// <summary>
    /// Candidate target held in reserve; ATKEnmery promotes it once the current target is gone and
    /// the candidate is within aktRange.
    /// </summary>
    public Transform targetEnemyTemp;
	public MeshRenderer[] RedScript;
	/// <summary>
	/// fireState and fireTimer pace the spinning fire mode in ATKEnmery: a shot goes out whenever
	/// fireState is false, and the timer clears it every 0.1 seconds.
	/// </summary>
	bool fireState = false;
	float fireTimer = 0;
	HUDText mText;
    private GameObject child;
    private RaycastHit hit;
	private Ray ray; 
    public bool skillState = false;
	public Transform bulletPoint; 
	/// <summary>
	/// Invulnerability windows in seconds: after spawning (Start) and after taking a hit (Hp
	/// setter).
	/// </summary>
	float _initGodTime=1f;
	float _hurtGodTime=1f;
    public float rotaSpeed = 25f;

    /// <summary>
    /// 当前动画
    /// </summary>
    AnimationType _currentAnimation;

    public LayerMask layerObstacle;//障碍层
    public LayerMask layerNpc;

    GameObject _nickName;

    GameObject _kuangBaoEffect;

    GameObject _baoHuZhaoEffect;

    /// <summary>
    /// Base attack saved while an attack buff runs; zero means no buff is active.
    /// </summary>
    int _atk;
    GameObject _objAtkAdd;
    Coroutine _atkAddRoutine;
	
	void Awake(){
        aktRange = 14;//移动坦克环境值探测范围，最好与（视野范围）成比例关系
        myTransform = transform;
        bulletM = myTransform.GetComponent<StraightBulletManager>();
		mCharacter = myTransform.GetComponent<CharacterController>();
        RaceTank _raceTank = myTransform.GetComponent<RaceTank>();
		// Builds the model for the current tank selection before its transform is used as the
		// turret.
		_raceTank.SetTank(God.Instance.tankM.curSelectTank);
		pao = _raceTank._tank.transform;
		// Parenting the muzzle to the turret makes shots follow the turret's rotation.
		bulletPoint.parent = pao;
		float height = 1.0f;
		// Muzzle height per tank model; kinds not listed keep 1.0.
		switch(_raceTank.tankKind)
		{
		case TankKind.NaMiTK:
			height = 0.8f;
			break;
		case TankKind.ShengHuaZZ:
			height = 1.24f;
			break;
		case TankKind.HuanYingJG:
			height = 1.8f;
			break;
		case TankKind.HunDunZZ:
			height = 0.6f;
			break;
		case TankKind.HeJinDT:
			height = 1.3f;
			break;
		case TankKind.HunDunFY:
			height = 1.0f;
			break;
		case TankKind.JiDongZS:
			height = 1.3f;
			break;
		case TankKind.GangTieYX:
			height = 1.8f;
			break;
		}
		bulletPoint.localPosition = new Vector3(bulletPoint.localPosition.x,height,bulletPoint.localPosition.z);
        _ani = _raceTank._animation;
	}
	
	// Use this for initialization
	void Start () {
		TargetPointEffect.Instance.SetPosition(myTransform.position);
        hpBar.Init(Hp);
        // The hero starts shielded and the shield is removed after _initGodTime, so it is
        // invulnerable for its first second.
        BaoHuZhaoStart();
        InvokeTE(BaoHuZhaoEnd, _initGodTime);
        PlayAnimation(AnimationType.Await);
    }
    void OnDestroy()
    {
        if (_nickName != null)
        {
            Destroy(_nickName);
        }
    }
    #region 动画控制（PVP专用）
    /// <summary>
    /// 当前哪个动画
    /// </summary>
    public AnimationType AniType
    {
        get { return _currentAnimation; }
    }

    /// <summary>
    /// 播放动画。不可重复添加，比如特技可播6秒，那么正常射击就不可再播射击，只可播特技。射击完后自动播待机，特技完后自动播射击
    /// </summary>
    /// <param name="p_type"></param>
    public void PlayAnimation(AnimationType p_type)
    {
        if (_ani == null)
        {
            return;
        }
        //esit:如果在移动，射击转为移动射击
        if (_ani.IsPlaying("move") || _ani.IsPlaying("moveFire"))
        {
            if (p_type == AnimationType.Fire)
            {
                p_type = AnimationType.MoveFire;
            }
        }
        _currentAnimation = p_type;
        // Cancels a pending reset so one scheduled by an earlier shot cannot cut this animation
        // short.
        if (IsInvokingTE(ResetAnimation))
        {
            CancelInvokeTE(ResetAnimation);
        }
        _ani.Rewind();
        switch (p_type)
        {
            case AnimationType.Await:
                _ani.CrossFade("await");
                break;
            case AnimationType.Move:
                _ani.CrossFade("move");
                break;
            case AnimationType.Fire:
                _ani.CrossFade("fire");
                // Fire and MoveFire are one-shot: ResetAnimation runs after the clip's length to
                // fall back to await or move.
                InvokeTE(ResetAnimation, _ani["fire"].length);
                break;
            case AnimationType.MoveFire:
                _ani.CrossFade("moveFire");
                InvokeTE(ResetAnimation, _ani["moveFire"].length);
                break;
        }
    }

    /// <summary>
    /// 重置为常态动画。射击射完后，会重置为待机，移动会射击会重置为移动
    /// </summary>
    void ResetAnimation()
    {
        // Only the one-shot types change anything; Await and Move are left as they are.
        switch (_currentAnimation)
        {
            case AnimationType.Fire:
                _currentAnimation = AnimationType.Await;
                _ani.CrossFade("await");
                break;
            case AnimationType.MoveFire:
                _currentAnimation = AnimationType.Move;
                _ani.CrossFade("move");
                break;
        }
    }
    #endregion

    void OnTriggerEnter(Collider _other)
    {
		if (_other.CompareTag("BulletStraight"))
        {
			// Damage comes only from bullets whose source is not friendly; the hero's own bullets
			// are made friendly in HeroManager.InitHero.
			if(_other.GetComponent<Straight_Bullet>().soure!=EnumData.BulletSource.friendly)
			{
				Hp -= _other.GetComponent<Straight_Bullet>().atk;
			}
        }
		// Transformation pickups: the pickup is hidden and HeroManager swaps in the tank named by
		// the tag at max level, destroying this hero.
		switch (_other.tag)
		{
		    case "BianShen_ShengHuaZhiZhu":
			    _other.gameObject.SetActive(false);
			    HeroManager.Instance.BianShen(TankKind.ShengHuaZZ, true);
			    break;
		    case "BianShen_HuanYingJiKuang":
			    _other.gameObject.SetActive(false);
			    HeroManager.Instance.BianShen(TankKind.HuanYingJG, true);
			    break;
		    case "BianShen_JiDongZhanShi":
			    _other.gameObject.SetActive(false);
			    HeroManager.Instance.BianShen(TankKind.JiDongZS, true);
			    break;
		    case "BianShen_HeJinDanTou":
			    _other.gameObject.SetActive(false);
			    HeroManager.Instance.BianShen(TankKind.HeJinDT, true);
			    break;
		    case "BianShen_HunDunFeiYi":
			    _other.gameObject.SetActive(false);
			    HeroManager.Instance.BianShen(TankKind.HunDunFY, true);
			    break;
		    case "BianShen_GangTieYingXiong":
			    _other.gameObject.SetActive(false);
			    HeroManager.Instance.BianShen(TankKind.GangTieYX, true);
			    break;
		}
    }

	public void PaoBaseReset(){
        // Eases the turret back to the hull's facing; at 60 fps the factor is about 0.13 of the
        // remaining angle per call.
        pao.rotation = Quaternion.Lerp(pao.rotation, myTransform.rotation, 8f * Time.deltaTime);
	}
    public bool ATKEnmery()
    {
		// Spinning fire for these two special skills: the turret turns 360 degrees per second and
		// fires about every 0.1 seconds; this mode always returns false.
		if(curBiSha==bishaKind.SanShe||curBiSha==bishaKind.MaBiSanShe)
        {
			pao.Rotate(Vector3.up*360*Time.deltaTime);
			if (!fireState)
            {
                fireState = true;
                OpenFire();
            }
            fireTimer += Time.deltaTime;
            if (fireTimer >= 0.1f)
            {
                fireState = false;
                fireTimer = 0;
            }
            return false;
		}
            // Without a live target, a reserved candidate wins if it is in range; only with no
            // candidate are the enemies scanned.
            if (targetEnemy == null || !targetEnemy.gameObject.activeSelf)
            {
                if (targetEnemyTemp != null)
                {
					if(Vector3.Distance(myTransform.position,targetEnemyTemp.position) < aktRange)
					{ 
	                    targetEnemy = targetEnemyTemp;
	                    targetEnemyTemp = null;
	                    TargetPointEffect.Instance.SetPosition(myTransform.position);
					}
                }
                else
                {
                    // Seeded above any reachable distance so the nearest enemy inside aktRange
                    // wins, e.g. enemies at 9 and 5 with range 14 leave the one at 5.
                    float _distance_temp = 1000;
                    float distance_temp = 0;
                    for (int i = 0; i < GameManager.Instance.Enemys.Count; i++)
                    {
                        distance_temp = Vector3.Distance(myTransform.position, GameManager.Instance.Enemys[i].position);
                        if (distance_temp < aktRange && distance_temp < _distance_temp)
						{
							_distance_temp = distance_temp;
                            targetEnemyTemp=null;
                            targetEnemy = GameManager.Instance.Enemys[i];
						}
                    }
                }
            }
            else
            {
				// A target that moves beyond aktRange is dropped and replaced by the next call.
				if(Vector3.Distance(myTransform.position,targetEnemy.position) > aktRange)
				{ 
                        targetEnemy = null;
				}
            }
            if (targetEnemy != null && targetEnemy.gameObject.activeSelf)
            {
				// Lerp factor 60*deltaTime reaches 1 at 60 fps, so the turret practically snaps
				// onto the target.
				pao.rotation = Quaternion.Lerp (pao.rotation, Quaternion.LookRotation(targetEnemy.gameObject.transform.position - myTransform.position),60*Time.deltaTime);
            }
            else
            {
                PaoBaseReset();
            }
            if (targetEnemy != null)
            {
                return true;
            }
        return false;
    }

    public void Handle(float horizontal, float vertical)
    { 

		// Turns stick input into a yaw: the angle from forward to the input direction, negated
		// when the cross product points down. Example: (1,0) gives +90, (-1,0) gives -90, (0,-1)
		// gives 180.
		Vector3 a = Vector3.forward;
		Vector3 b = new Vector3(horizontal, 0, vertical);
		Vector2 v = new Vector2(horizontal, vertical);
		Vector3 c = Vector3.Cross(a,b);
		float f = Vector3.Angle(a, b) * ((c.y < 0) ? -1 : 1);
		targetRotation = Quaternion.Euler (new Vector3(0, f, 0));
    }	

    public void AddName(string p_name)
    {
        // The HUD label is created once; later calls only add another text entry.
        if (child == null)
        {
            if (HUDRoot.go == null)
            {
                // Without a HUD root this Hero component removes itself, not its game object.
                Destroy(this);
                return;
            }

            // Kept in _nickName so OnDestroy removes the label along with the hero.
            child = NGUITools.AddChild(HUDRoot.go, GameManager.Instance.prefabOfHum);

            _nickName = child;

            mText = child.GetComponentInChildren<HUDText>();
            mText.gradientTop = Color.green;
			mText.fontSize = 28;
            child.AddComponent<UIFollowTarget>().target = transform;
            if (Camera.main)
            {
                child.GetComponentInChildren<UIFollowTarget>().gameCamera = Camera.main.GetComponent<Camera>();
            }
        }
       
        mText.Add(p_name, mText.gradientTop, 10000);
    }

    public void OpenFire()
    { 
		AudioManager.Instance.Play(Resources.Load("Audio/openfire") as AudioClip, transform, 0.3f,false).Play();
        PlayAnimation(AnimationType.Fire);
        BulletInfo _info;

		// Critical roll: with chance pr the attack is multiplied by addval, e.g. 50 with addval
		// 1.5 becomes 75.
		int tempAtk = atk;
		if (_equipSkills.ContainsKey(SkillType.baoJi))
		{
			SkillData _skillData=_equipSkills[SkillType.baoJi];
			if(Random.Range(0f,1f)<_skillData.pr)
			{
				Debug.Log("触发暴击。。。"+_skillData.pr+"<<"+_skillData.addval);
				tempAtk =(int)(tempAtk * _skillData.addval);
			}
		}


        // Skill state selects the skill bullet and skill cooldown instead of the normal ones.
        if (!skillState)
        {
			_info = bulletInfo.SetAtk(tempAtk);
            _info.isBiSha=false;
            realTimeFireCd = fireCd;
        }
        else
        {
			_info = bulletInfo_skill.SetAtk(tempAtk);
            _info.isBiSha=false;
            realTimeFireCd = skillInfo.skillFireCd;
        }
		// isBiSha is cleared above and set again only for these two special skills.
		if (curBiSha == bishaKind.DingShiZhaDan || curBiSha == bishaKind.MaBiSanShe)
        {
           _info.isBiSha=true;
        }

		_info.equipSkills = _equipSkills;	
        bulletM.Launch(bulletPoint,_info);
    }
	public int Hp
	{
		get { return hp; }
		set
		{
            // Outside the Gameing state every change, heal or damage, is dropped.
            if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing)
            {
                return;
            }

			GameObject skillObj=null;

		    // Damage path: equipped skills may shrink or cancel the loss before the shield and
		    // special-skill checks.
		    if (value < hp)
		    {
				if(_equipSkills.ContainsKey(SkillType.jianShang))
				{
					SkillData _skillData=_equipSkills[SkillType.jianShang];
					if(Random.Range(0f,1f)<_skillData.pr)
					{
						Debug.Log("触发减伤。。。"+_skillData.pr+"<<"+value*_skillData.addval);
						// Damage reduction gives back addval of the loss: hp 100, value 60, addval
						// 0.5 gives 60 + 20 = 80.
						value = value + (int)((hp - value) * _skillData.addval);
						skillObj=(GameObject)Instantiate(Resources.Load("SkillEffect/gedang"),transform.position,Quaternion.identity);
						skillObj.transform.parent=myTransform;
					}
				}

				if(_equipSkills.ContainsKey(SkillType.baoZou))
				{
					SkillData _skillData=_equipSkills[SkillType.baoZou];
					if(Random.Range(0f,1f)<_skillData.pr)
					{
					    // While kuangBao is on, a successful roll returns here and the hit is not
					    // applied.
					    if(GameBTManager.Instance.kuangBao)
                        {
                            return;
                        }                        
                        Debug.Log("触发暴走。。。"+_skillData.pr+"<<"+value*_skillData.addval);					
						PropsManager.Instance.PropOpen(PropKind.dj002,this);
					}
				}

				if(_equipSkills.ContainsKey(SkillType.mianShang))
				{
					SkillData _skillData=_equipSkills[SkillType.mianShang];
					if(Random.Range(0f,1f)<_skillData.pr)
					{
						
						Debug.Log("触发免伤。。。"+_skillData.pr+"<<"+value*_skillData.addval);
						// Immunity: the new value equals current hp, so nothing is lost.
						value = hp;
						skillObj=(GameObject)Instantiate(Resources.Load("SkillEffect/gedang"),transform.position,Quaternion.identity);
						skillObj.transform.parent=myTransform;
					}
				}

                // An existing shield effect means the hero is invulnerable and the hit is dropped.
                if (_baoHuZhaoEffect)
                {
                    return;
                }
                // Each hit that gets through starts a fresh shield lasting _hurtGodTime seconds.
                BaoHuZhaoStart();
                InvokeTE(BaoHuZhaoEnd, _hurtGodTime);

				// With no special skill active the hit only counts toward biShaTimes_baoHuZhao and
				// hp stays unchanged.
				if(curBiSha==bishaKind.Null)
				{ 
					biShaTimes_baoHuZhao++;
					return;
				}
				else if (curBiSha == bishaKind.HuiXueHuZhao)
				{
					// Healing shield mirrors damage into healing: hp 100 and value 80 become 120.
					value = hp + (hp - value);
				}
            }
			// Any net gain plays the repair effect and sound.
			if (value > hp)
		    {
				skillObj=(GameObject)Instantiate(Resources.Load("SkillEffect/add_HP"),transform.position,Quaternion.identity);
				skillObj.transform.parent=myTransform;
				AudioManager.Instance.Play(Resources.Load("Audio/item_repair") as AudioClip, myTransform,false).Play();
		    }

		    hp = value;		
			if(hpBar)
			{
				hpBar.HpValue = value;
                hpBar.gameObject.SetActive(true);
			}
			// Red screen-edge warning below 30% of maxHp, e.g. under 60 of 200.
			if(hp < maxHp*0.3f)
			{
				if(!UIGame.Instance.hongkuang.activeSelf)UIGame.Instance.hongkuang.SetActive(true);
			}
			else 
			{
				if(UIGame.Instance.hongkuang.activeSelf)UIGame.Instance.hongkuang.SetActive(false);
			}
			if (hpEvent != null)
            {
                hpEvent(hp, maxHp);
            }
			// At zero, a transformed hero reverts to its previous tank instead of dying.
			if (hp <= 0)
			{         
                if (GameingDataSystem.Instance.bianShenTank != TankKind.Null)
				{
					HeroManager.Instance.BianShenEnd(GameingDataSystem.Instance.bianShenTank);
					return;
				}
                StartCoroutine("Death");
			}  
			// Clamping to maxHp happens last, after hpBar and hpEvent have received the value; the
			// task flag records whether health is full.
			LevelData.TaskRecord_HeroHP=0;
			if(hp>=maxHp){ hp=maxHp;LevelData.TaskRecord_HeroHP=1;}			
		}
	}

	IEnumerator Death() {
		// Saves the death position as the next spawn point, then spawns ten explosions 0.2 seconds
		// apart, each within 2 units on x and z.
		HeroManager.Instance.ResetInitPoint();
		int i = 0;
		while(i<10){
			Instantiate(GameManager.Instance.effectDeathBig, 
			new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y, transform.position.z + Random.Range(-2f, 2f)), Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			i++;
		}
		// Pauses the game before destroying the hero and showing the revive panel.
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
        PublicUIManager.Instance.ReviveGUI.SetActive(true);
	}

    public void KuangBaoStart()
    {
        _kuangBaoEffect = (GameObject)Instantiate(Resources.Load("SkillEffect/ShouLiJian"), Vector3.zero, Quaternion.identity);
        _kuangBaoEffect.transform.parent = myTransform;
        _kuangBaoEffect.transform.localPosition = Vector3.zero;
    }
    public void KuangBaoEnd()
    {
        Destroy(_kuangBaoEffect);
    }
    public void BaoHuZhaoStart()
    {
        _baoHuZhaoEffect = (GameObject)Instantiate(Resources.Load("SkillEffect/BaoHuZhao"), Vector3.zero, Quaternion.identity);
        _baoHuZhaoEffect.transform.parent = myTransform;
        _baoHuZhaoEffect.transform.localPosition = Vector3.zero;

        // Cancels a pending removal so the caller's new InvokeTE sets the shield's full duration.
        if (Hp > 0)
        {
            if (IsInvokingTE(BaoHuZhaoEnd))
            {
                CancelInvokeTE(BaoHuZhaoEnd);
            }
        }
    }
    public void BaoHuZhaoEnd()
    {
        Destroy(_baoHuZhaoEffect);
    }
    public void SetHpReturn(float p_multiple)
    {
        // Heals a fraction of maxHp through the Hp setter, e.g. maxHp 200 and 0.25 add 50, subject
        // to its state check and clamping.
        Hp += (int)(maxHp * p_multiple);
    }
    public void SetAtkAdd(float p_multiple, float p_time)
    {
        // Restores the base attack if a buff is still active, so a new buff replaces the old one
        // instead of stacking on it.
        if (_atk != 0)
        {
            atk = _atk;
            _atk = 0;
        }

        // The reset above undoes a buff that is still active, and its running coroutine is stopped
        // here.
        if (_atkAddRoutine != null)
        {
            StopCoroutine(_atkAddRoutine);
        }
        _atkAddRoutine = StartCoroutine(AtkAdd(p_multiple, p_time));

    }
    IEnumerator AtkAdd(float p_multiple, float p_time)
    {
        // The buff effect object is reused if it still exists.
        if (_objAtkAdd == null)
        {
            _objAtkAdd = (GameObject)Instantiate(Resources.Load("SkillEffect/buff"), this.transform.position, Quaternion.identity);
            _objAtkAdd.transform.parent = this.transform;
        }
        _atk = atk;
        // Example: atk 40 with multiple 1.5 becomes 60, then returns to 40 after p_time seconds.
        atk = (int)(atk * p_multiple);
        yield return new WaitForSeconds(p_time);
        atk = _atk;
        _atk = 0;
        Destroy(_objAtkAdd);
    }
}
