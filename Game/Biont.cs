/*
 * Holds a combat unit's stats, bullet settings and equipped skills, and runs its special attack.
 * Init copies the passed tank, skill, special-attack and bullet records into public fields and
 * starts the real-time move speed and fire cooldown at the base values. OpenBiSha picks one
 * behaviour by the special-attack kind. CloseBiSha ends it, either at once or through a delayed
 * Invoke. curBiSha is the shared flag that stops a second special attack from starting while one
 * is active.
 */
using System.Collections.Generic;
using UnityEngine;
public class Biont : MonoBehaviourBase
{	
	public delegate void HpChange(int p_hp);
	
	/// <summary>
	/// Listeners are notified only through the hp setter; _hp is private, so every change made
	/// through the property reaches them.
	/// </summary>
	public HpChange mHpChange;
	
	public delegate void HeroMove(Vector3 p_pos);
	
	//颜色
	public BulletKind bulletKind;
	//生命值
	private int _hp;
	public int hp
	{
		get {
			return _hp;
		}
		set {
			// Raises mHpChange on every assignment, even when the value is unchanged; nothing here
			// clamps to 0 or maxHp.
			_hp = value;
			
			if(mHpChange != null) {
				mHpChange(_hp);
			}
		}
	}
	/// <summary>
	/// Set to the starting hp in Init.
	/// </summary>
	public int maxHp;
	public int atk;
	//攻击范围
	public float aktRange;
	//行动速度
	public float moveSpeed;
	//子弹速度
	public float bulletSpeed;
	//攻击复位时间
	public float fireCd;
	
	//真实移速度
	public float realTimeMoveSd;
	//真实复位时间
	public float realTimeFireCd;
	
	public TankSkillInfo skillInfo;
	public BulletInfo bulletInfo;
	public BulletInfo bulletInfo_skill;
	public BulletInfo bulletInfo_bisha;
	
	public Tank tankInfo;
	
	public TankBiShaInfo bishaInfo;
	//当前携带的毕杀
	public bishaKind curBiSha = bishaKind.Null;
	/// <summary>
	/// Effect objects parented to this unit during a timed special attack; CloseBiSha destroys them
	/// and clears the list.
	/// </summary>
	public List<GameObject> bishaEffect = new List<GameObject>();
	
	public string weiYanPrefab; //尾焰有的信息.
	public string ziDanPrefab;
	public string bulletBombEffect; //爆炸效果.
	
	public HeroMove heroMove;	
	
	/// <summary>
	/// Replaced as a whole in Init by the result of EquipSkillSystem.GetEquipSkill().
	/// </summary>
	protected Dictionary<SkillType,SkillData> _equipSkills = new Dictionary<SkillType, SkillData>();



	/// <summary>
	/// Must run before the unit fires, since bullet kind, speed and prefab ids all come from
	/// p_bulletInfo. Example: p_hp 500 sets both hp and maxHp to 500 and raises mHpChange(500)
	/// once.
	/// </summary>
	public void Init(
		Tank p_tankInfo,
		int p_hp,
		int p_atk,
		float p_moveSd,
		float p_fireCd,									
		TankSkillInfo p_info,
		TankBiShaInfo p_bishaInfo,
		BulletInfo p_bulletInfo,
		BulletInfo p_bulletInfo_skill //技能中要释放的子弹信息. 元素效果　也用这个
		)
	{		
		_equipSkills = EquipSkillSystem.GetEquipSkill();
			
		tankInfo = p_tankInfo;
		
		hp = p_hp;
		maxHp = p_hp;
		
		atk = p_atk;
		
		moveSpeed = p_moveSd;
		bulletSpeed = p_bulletInfo.moveSpeed;
		
		fireCd = p_fireCd;
		skillInfo = p_info;		
		
		bulletKind = p_bulletInfo.kind;
		
		// The real-time values live in separate fields, so they can change while fireCd and
		// moveSpeed keep the values loaded here.
		realTimeFireCd = fireCd;
		realTimeMoveSd = moveSpeed;
		
		bishaInfo = p_bishaInfo;
		weiYanPrefab  = p_bulletInfo.flameId;
		ziDanPrefab = p_bulletInfo.modelId;		
		bulletBombEffect = p_bulletInfo.bombId;
		
		bulletInfo = p_bulletInfo;
		bulletInfo_skill = p_bulletInfo_skill;
	}
	
	


	//打开毕杀	
	public void OpenBiSha()
	{					
		// A call while any special attack is active does nothing, so effects and timed closes do
		// not stack.
		if( curBiSha != bishaKind.Null ) {
			return;
		}
		NGUITools.AddChild( PublicUIManager.Instance.gameObject, Resources.Load("GUI/Panel_Skill") as GameObject);
		// curBiSha is read from bishaInfo, and the switch below uses the same bishaInfo.bishaKind.
		curBiSha = bishaInfo.bishaKind;
		print("curBiSha<<" + curBiSha + "::" + (int)curBiSha);
		switch( bishaInfo.bishaKind ) {
		case bishaKind.BaoHuZhao :
			// Timed case: the effect is parented to the unit so it follows it, and it is tracked
			// in bishaEffect so CloseBiSha can destroy it after biShaTime seconds.
			GameObject effect1 = Instantiate(Resources.Load("SkillEffect/hudun(1)"), this.transform.position, Quaternion.identity) as GameObject;
			effect1.transform.parent = this.transform;
			bishaEffect.Add(effect1);
			Invoke( "CloseBiSha" , bishaInfo.biShaTime);
			break;
		case bishaKind.FenLie :
			// Picks the nearest enemy within aktRange. d starts at 1000, so the first enemy in
			// range is always taken. Example: aktRange 15 with enemies at 8 and 12 selects the one
			// at 8.
			float d = 1000;
			float tempD = 0;
			Transform target = null;
			for( int i=0 ; i < GameManager.Instance.Enemys.Count; i ++ ) {
				tempD = Vector3.Distance(this.transform.position , GameManager.Instance.Enemys[i].position );
				if( tempD < aktRange && tempD < d ) {
					d = tempD;
					target = GameManager.Instance.Enemys[i].transform;
				}
			}
			// Spawned 10 units above the unit with this unit's rotation; if a target was found, it
			// turns toward the target on the horizontal plane only.
			GameObject bullet = Instantiate(Resources.Load("Models_Tank/dazhizhu") , new Vector3(this.transform.position.x,this.transform.position.y + 10,this.transform.position.z)  , this.transform.rotation ) as GameObject;;
			if(target != null)
				bullet.transform.LookAt(new Vector3(target.transform.position.x, bullet.transform.position.y, target.transform.position.z));
			// One-shot case: closes at once, which frees curBiSha for the next use.
			CloseBiSha();
			break;
		case bishaKind.DingShiZhaDan :
			Invoke( "CloseBiSha" , bishaInfo.biShaTime);
			break;
		case bishaKind.GenZong :
			// Eight objects ring the unit. Four sit at x ±2 with z ±0.5, and four sit at z ±2 with
			// x ±0.5.
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x-2, this.transform.position.y ,this.transform.position.z-0.5f)  , Quaternion.identity );
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x-2, this.transform.position.y ,this.transform.position.z+0.5f)  , Quaternion.identity );
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x+2, this.transform.position.y ,this.transform.position.z-0.5f)  , Quaternion.identity );
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x+2, this.transform.position.y ,this.transform.position.z+0.5f)  , Quaternion.identity );
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x+0.5f, this.transform.position.y ,this.transform.position.z+2)  , Quaternion.identity );
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x-0.5f, this.transform.position.y ,this.transform.position.z+2)  , Quaternion.identity );
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x+0.5f, this.transform.position.y ,this.transform.position.z-2)  , Quaternion.identity );
			Instantiate(Resources.Load("Models_Tank/xiaozhizhu") , new Vector3(this.transform.position.x-0.5f, this.transform.position.y ,this.transform.position.z-2)  , Quaternion.identity );
			CloseBiSha();
			break;
		case bishaKind.HuiXueHuZhao :
			GameObject effect2 = Instantiate(Resources.Load("SkillEffect/hudun(2)"), this.transform.position, Quaternion.identity) as GameObject;
			effect2.transform.parent = this.transform;
			bishaEffect.Add(effect2);
			Invoke( "CloseBiSha" , bishaInfo.biShaTime);
			break;
		case bishaKind.MaBiSanShe :
			// Spread-shot kinds keep GameBTManager.openFire on for their duration; CloseBiSha
			// turns it off again.
			GameBTManager.Instance.openFire = true;
			Invoke( "CloseBiSha" , bishaInfo.biShaTime);
			break;
		case bishaKind.QuanPingHongZha :
			// Hands off to the Bomber singleton and closes at once, while the bombing run
			// continues by itself.
			Bomber.Instance.OpenBomber();
			CloseBiSha();
			break;
		case bishaKind.SanShe :
			GameBTManager.Instance.openFire = true;
			Invoke( "CloseBiSha" , bishaInfo.biShaTime);
			break;
		}	
	}
	
	//关闭毕杀.
	public void CloseBiSha()
	{
		// Cancels the pending timed close, so an early close does not run a second time later.
		if( IsInvoking("CloseBiSha") ) {
			CancelInvoke("CloseBiSha");
		}
		// Reads the main hero's curBiSha, not this instance's, and has to run before curBiSha is
		// reset below.
		if( HeroManager.Instance.mainHero.curBiSha == bishaKind.SanShe || HeroManager.Instance.mainHero.curBiSha == bishaKind.MaBiSanShe ){
			GameBTManager.Instance.openFire = false;
		}
				
		curBiSha =bishaKind.Null;
		for( int i=0 ; i<bishaEffect.Count;i++ ) {
			Destroy(bishaEffect[i]);
		}
		bishaEffect.Clear();
	}
	
	private int _baohuZhaoTimes;
	/// <summary>
	/// Counter that calls CloseBiSha when it reaches 3 and resets itself to 0. Example: assigning 2
	/// and then 3 closes once and leaves 0.
	/// </summary>
	protected int biShaTimes_baoHuZhao
	{
		get{
			return _baohuZhaoTimes;
		}
		set{
			_baohuZhaoTimes = value;
			if(_baohuZhaoTimes >= 3)
			{
				_baohuZhaoTimes = 0;
				CloseBiSha();
			}
		}
	}
}
