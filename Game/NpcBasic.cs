/*
 * Shared status-effect logic for enemies. BulletTriggerEnter reads the skills equipped on the
 * bullet that hit, rolls each against its probability and applies lifesteal, burn, frost or kill
 * bonuses. Burn and frost run as coroutines that record their type in _buffs so the same type
 * never stacks, and unusualState is true while any is active. Subclasses override Hp and curState
 * so damage and pauses reach their own storage, and callers apply a hit's damage before calling
 * BulletTriggerEnter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcBasic : MonoBehaviour {

	public Dictionary<SkillType, SkillData> _equipSkills;

	/// <summary>
	/// The last bullet that hit. Burning computes its per-tick damage from it, so SetBurn relies on
	/// an earlier BulletTriggerEnter.
	/// </summary>
	private Straight_Bullet _bullet;

	private Object _burnEffect;
	private GameObject _objBurn;

	private GameObject _objFrozen;

	protected List<SkillType> _buffs = new List<SkillType>();
	/// <summary>
	/// State held while frozen, put back when the freeze ends.
	/// </summary>
	private AIState _stateRecord = AIState.Pause;

	public virtual float Hp {get;set;}
	public virtual AIState curState {get;set;}

	protected bool unusualState {
		get { return _buffs.Count > 0 ? true : false; }
	}

	public void SetBurn(SkillData p_data) {
		if(_burnEffect == null) {
			_burnEffect = Resources.Load("SkillEffect/effect_burn");
		}

		if(!gameObject.activeSelf) {
			return;
		}

		// A burn already running blocks a new one. Inactive objects are skipped because they
		// cannot start coroutines.
		if(_buffs.Contains(p_data.type)) {
			return;
		}
		StartCoroutine(Burning(p_data));
	}

	protected IEnumerator Burning(SkillData p_data) {
		if(!_buffs.Contains(p_data.type)) {
			_buffs.Add(p_data.type);
		}
		
		if(_objBurn == null) {
			_objBurn = Instantiate(_burnEffect, transform.position, Quaternion.identity) as GameObject;
			_objBurn.transform.parent = transform;
		}

		// The first tick hits at once, then one per second while the count is below time: time 3
		// gives 3 ticks, and time 2.5 also gives 3.
		int t_timeCount = 0;
		float t_burnvalue = _bullet.atk * p_data.addval;

		while(t_timeCount < p_data.time) {
			t_timeCount ++;
			Hp -= t_burnvalue;

			yield return new WaitForSeconds(1);
		}
		_buffs.Remove(p_data.type);
		Destroy(_objBurn);
	}

	public void SetFrost(SkillData p_data) {
		if(!gameObject.activeSelf) {
			return;
		}

		if(_buffs.Contains(p_data.type)) {
			return;
		}
		StartCoroutine(Frosting(p_data));
	}

	protected IEnumerator Frosting(SkillData p_data) {
		if(!_buffs.Contains(p_data.type)) {
			_buffs.Add(p_data.type);
		}
		// The state is paused for time seconds, then the saved state is written back.
		_stateRecord = curState;
		curState = AIState.Pause;
	
		if(_objFrozen == null) {
			_objFrozen = Instantiate(Resources.Load("SkillEffect/bingkuai"), transform.position, Quaternion.identity) as GameObject;
			_objFrozen.transform.parent = transform;
		}
		yield return new WaitForSeconds(p_data.time);

		curState = _stateRecord;
		_stateRecord = AIState.Pause;
		Destroy(_objFrozen);
		_buffs.Remove(p_data.type);
	}

	protected void BulletTriggerEnter(Straight_Bullet p_bullet) {
		_bullet = p_bullet;
		_equipSkills = p_bullet.bulletInfo.equipSkills;
		//判断主角是否装备了赤焰枪
		if(_equipSkills.ContainsKey(SkillType.yinXue)) {
			SkillData t_data = _equipSkills[SkillType.yinXue];
			// Range(0, 1f) against pr gives a chance of pr, so a pr of 0.2 fires on about one hit
			// in five.
			if(Random.Range(0, 1f) < t_data.pr) {
				Debug.Log("触发饮血。。。" + t_data.pr + "<<" + t_data.addval);
				HeroManager.Instance.mainHero.Hp += (int)(p_bullet.atk * t_data.addval);
			}
		}

		if(_equipSkills.ContainsKey(SkillType.burn)) {
			SkillData t_data = _equipSkills[SkillType.burn];
			if(Random.Range(0, 1f) < t_data.pr) {
				Debug.Log("触发灼烧。。。" + t_data.pr + "<<" + t_data.addval);
				if(_equipSkills.ContainsKey(SkillType.burnTimeAdd)) {
					Debug.Log("触发灼烧延时。。。");
					t_data.time += _equipSkills[SkillType.burnTimeAdd].addval;
				}
				SetBurn(t_data);
			}
		}

		// Kill bonuses need a burn or frost already active and Hp already at or below zero.
		if(_equipSkills.ContainsKey(SkillType.killAtkAdd) && unusualState && Hp <= 0) {
			SkillData t_data = _equipSkills[SkillType.killAtkAdd];
			if(Random.Range(0, 1f) < t_data.pr) {
				Debug.Log("触发击杀攻击加成。。。" + t_data.pr + "<<" + t_data.addval);
				HeroManager.Instance.mainHero.SetAtkAdd(t_data.addval, t_data.time);
			}
		}

		if(_equipSkills.ContainsKey(SkillType.killHpReturn) && unusualState && Hp <= 0) {
			SkillData t_data = _equipSkills[SkillType.killHpReturn];
			if(Random.Range(0, 1f) < t_data.pr) {
				Debug.Log("触发击杀血量回复。。。" + t_data.pr + "<<" + t_data.addval);
				HeroManager.Instance.mainHero.SetHpReturn(t_data.addval);
			}
		}

		if(_equipSkills.ContainsKey(SkillType.frost)) {
			SkillData t_data = _equipSkills[SkillType.frost];
			if(Random.Range(0, 1f) < t_data.pr) {
				Debug.Log("触发冰冻。。。" + t_data.pr + "<<" + t_data.addval);
				if(_equipSkills.ContainsKey(SkillType.frostTimeAdd)) {
					Debug.Log("触发冰冻延时。。。");
					t_data.time += _equipSkills[SkillType.frostTimeAdd].addval;
				}
				SetFrost(t_data);
			}
		}
	}
}
