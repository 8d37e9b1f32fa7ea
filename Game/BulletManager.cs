/*
 * Fires volleys of straight bullets from a spawn transform and keeps them in two pools, one for
 * skill bullets and one for the rest. The Transform overload of Launch plays an effect and a
 * firing sound, then a coroutine fires p_info.row waves 0.1 s apart; each wave is laid out by
 * column, either as parallel offsets or as a yaw fan. Each bullet then goes through the Vector3
 * overload, which reuses the first inactive pooled Bullet or builds a new one; Bullet.Hide
 * deactivating the object returns it to its pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StraightBulletManager : MonoBehaviour {
	
	List<Bullet> _bulletLib = new List<Bullet>();
	List<Bullet> _bulletLibSkill = new List<Bullet>();
	
	BulletInfo _info;
	
	Object _fireAudio;
	Object _bullet;
	Object _bulletModel;
	
	private static Dictionary<string,int> hz;
	
	private void InitPos(GameObject p_obj,Vector3 p_pos,Quaternion p_rot)
	{
		//设置位置
		p_obj.transform.rotation = p_rot;
		p_obj.transform.position = new Vector3(p_pos.x,p_pos.y,p_pos.z);
	}
	
	public void Launch(Transform p_pos,BulletInfo p_info)
	{
		// The firing sound is loaded once and then cached.
		if(!_fireAudio)
		_fireAudio=Resources.Load("Audio/hero_zd2");
		
		// The model prefab is reloaded on every call, and the skill branch of the Vector3 overload
		// builds new bullets from whatever was cached here last.
		_bulletModel = Resources.Load("Models_bulletPrefab/" + p_info.modelId);
		
		string fxName = "kptx001";
		// The spawn effect is picked by the first four characters of modelId, so modelId needs at
		// least four characters or Substring throws. Prefixes zd01 through zd08 map to qk01
		// through qk08, and any other prefix keeps kptx001.
		switch(p_info.modelId.Substring(0,4))
		{
			case "zd01":
				fxName = "qk01";
				break;
			case "zd02":
				fxName = "qk02";
				break;
			case "zd03":
				fxName = "qk03";
				break;
			case "zd04":
				fxName = "qk04";
				break;
			case "zd05":
				fxName = "qk05";
				break;
			case "zd06":
				fxName = "qk06";
				break;
			case "zd07":
				fxName = "qk07";
				break;
			case "zd08":
				fxName = "qk08";
				break;
		}

		//抛射燃烧气体特效
		GameObject effBomb = Instantiate(Resources.Load("SkillEffect/" + fxName),p_pos.position,p_pos.rotation) as GameObject;
		
		AudioManager.Instance.Play(_fireAudio as AudioClip, God.Instance.transform, 0.3f, false).Play();
		StartCoroutine(_Launch(p_pos,p_info));
	}
	
	
	IEnumerator _Launch(Transform p_pos,BulletInfo p_info)
	{
		// One wave is fired per row, 0.1 s apart: with row 3, waves fire at 0, 0.1 and 0.2 s.
		// Normal, Mjolnir and Missile waves use parallel offsets and Shot waves use a fan. Any
		// other kind fires nothing for that wave but still waits.
		for(int t_row = 0;t_row < p_info.row;t_row++)
		{
			switch(p_info.kind)
			{
				case BulletKind.Normal:
					LaunchPos(p_pos,p_info);
					break;
				case BulletKind.Shot:
					LaunchRot(p_pos,p_info);
					break;
				case BulletKind.Mjolnir:
					LaunchPos(p_pos,p_info);
					break;
				case BulletKind.Missile:
					LaunchPos(p_pos,p_info);
					break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	private void LaunchPos(Transform p_pos,BulletInfo p_info)
	{
		// Subtracting right times a negative factor moves a bullet to the spawn point's right, so
		// each pair is mirrored with 0.5 units between neighbours. Column 3 fires at -0.5, 0 and
		// +0.5, and column 4 at ±0.25 and ±0.75. Column 1 and any value outside 2 to 6 fire one
		// bullet from the spawn point.
		switch(p_info.column)
		{
			default:
				Launch(p_pos.position,p_pos.rotation,p_info);
				break;
			case 2:
				Launch(p_pos.position - p_pos.right * -0.25f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 0.25f, p_pos.rotation, p_info);
				break;
			case 3:
				Launch(p_pos.position, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * -0.5f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right *  0.5f, p_pos.rotation, p_info);
				break;
			case 4:
				Launch(p_pos.position - p_pos.right * -0.25f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 0.25f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * -0.75f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 0.75f, p_pos.rotation, p_info);
				break;
			case 5:
				Launch(p_pos.position, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * -0.5f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 0.5f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * -1f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 1f, p_pos.rotation, p_info);
				break;
			case 6:
				Launch(p_pos.position - p_pos.right * -0.25f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 0.25f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * -0.75f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 0.75f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * -1.25f, p_pos.rotation, p_info);
				Launch(p_pos.position - p_pos.right * 1.25f, p_pos.rotation, p_info);
				break;
		}
	}
	
	private void LaunchRot(Transform p_pos,BulletInfo p_info)
	{
		// Only yaw changes; pitch and roll come from the spawn transform. Neighbouring bullets are
		// 10 degrees apart, centred on its heading: column 2 fires at ±5, and column 3 at 0 and
		// ±10. Any column outside 1 to 7, zero included, falls to the default fan of eight bullets
		// at ±5, ±15, ±25 and ±35.
		Vector3 t_rotNow = p_pos.rotation.eulerAngles;
		switch(p_info.column)
		{
			case 1:
				Launch(p_pos.position, p_pos.rotation,p_info);
				break;
			case 2:
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 5,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 5,t_rotNow.z)),p_info);
				break;
			case 3:
				Launch(p_pos.position, p_pos.rotation,p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 10,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 10,t_rotNow.z)),p_info);
				break;
			case 4:
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 5,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 5,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 15,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 15,t_rotNow.z)),p_info);
				break;
			case 5:
				Launch(p_pos.position, p_pos.rotation,p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 10,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 10,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 20,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 20,t_rotNow.z)),p_info);
				break;
			case 6:
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 5,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 5,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 15,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 15,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 25,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 25,t_rotNow.z)),p_info);
				break;
			case 7:
				Launch(p_pos.position, p_pos.rotation,p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 10,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 10,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 20,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 20,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 30,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 30,t_rotNow.z)),p_info);
				break;
			default:
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 5,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 5,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 15,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 15,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 25,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 25,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y - 35,t_rotNow.z)),p_info);
				Launch(p_pos.position, Quaternion.Euler(new Vector3(t_rotNow.x,t_rotNow.y + 35,t_rotNow.z)),p_info);
				break;
		}
	}
	
	/// <summary>
	/// Fires one bullet. The first inactive Bullet in the matching pool is moved to p_pos and
	/// re-initialised. Only when every pooled bullet is active is a new Straight_Bullet prefab
	/// built, with the model prefab as a child, and added to that pool.
	/// </summary>
	public void Launch(Vector3 p_pos,Quaternion p_rot,BulletInfo p_info)
	{
		if(!_bullet)
		{
			_bullet=Resources.Load("Models_bulletPrefab/Straight_Bullet");
		}
		_info = p_info;
		if(p_info.kind == BulletKind.Missile)
			p_pos += Vector3.up * 1;
		if(p_info.isSkillBullet)
		{
			for(int i=0;i<_bulletLibSkill.Count;i++)
			{
				// A reused bullet keeps the model child it was built with, so for pooled objects
				// p_info.modelId does not change what is shown.
				if(!_bulletLibSkill[i].gameObject.activeSelf)
				{
					InitPos(_bulletLibSkill[i].gameObject,p_pos,p_rot);
					_bulletLibSkill[i].Init(p_info);
					return;
				}
			}
			
			
			GameObject go=(GameObject)Object.Instantiate(_bullet);
			Bullet _bullettemp=go.GetComponent<Bullet>();
			// The skill pool takes the model cached by the Transform overload of Launch, loading
			// it from modelId only if nothing has been cached yet.
			if(_bulletModel==null)
			{
				_bulletModel = Resources.Load("Models_bulletPrefab/" + p_info.modelId);
			}
			GameObject go1 = Object.Instantiate(_bulletModel) as GameObject;
			go1.transform.parent=_bullettemp.transform;
			go1.transform.localPosition=Vector3.zero;
			go1.transform.localRotation=Quaternion.identity;
			InitPos(_bullettemp.gameObject,p_pos,p_rot);
			
			_bullettemp.Init(p_info);
			_bulletLibSkill.Add(_bullettemp);
		}else
		{
			for(int i=0;i<_bulletLib.Count;i++)
			{
				if(!_bulletLib[i].gameObject.activeSelf)
				{
					InitPos(_bulletLib[i].gameObject,p_pos,p_rot);
		
					_bulletLib[i].Init(p_info);
					return;
				}
			}
			// The normal pool loads the shell and model prefabs by path on every build rather than
			// using the cached ones.
			GameObject go = (GameObject)Object.Instantiate(Resources.Load("Models_bulletPrefab/Straight_Bullet"));
			Bullet _bullettemp = go.GetComponent<Bullet>();
			GameObject go1 = Object.Instantiate(Resources.Load("Models_bulletPrefab/" + p_info.modelId)) as GameObject;
			go1.transform.parent = _bullettemp.transform;
			go1.transform.localPosition = Vector3.zero;
			go1.transform.localRotation = Quaternion.identity;	
			InitPos(_bullettemp.gameObject,p_pos,p_rot);
			
			_bullettemp.Init(p_info);
			_bulletLib.Add(_bullettemp);
		}
	}
	

}


public class Straight_Bullet : Bullet 
{
	Transform myTransform;
	bool inSight;
	Object _bulletAudio;
	
	/// <summary>
	/// inSight follows whether a renderer on this object is visible to any camera, since Unity
	/// sends these messages for renderers.
	/// </summary>
	private void OnBecameVisible ()
	{
		inSight = true;
	}
	
	private void OnBecameInvisible ()
	{
		inSight = false;
	}
	private void OnEnable()
	{
		if (myTransform==null)
		{
			myTransform = transform;
			
		}
		if(_bulletAudio==null)
		{
			_bulletAudio=Resources.Load("Audio/hero_zd2");
		}
	}
	void OnTriggerEnter(Collider _other)
    {
    	// These triggers never end the flight: untagged, Water and CiBaoTa colliders, Map
    	// colliders for bullets without a target, and Steel colliders for bullets with one.
    	if(_other.CompareTag("Untagged")||
    	   _other.CompareTag("Water")||
    	   _other.CompareTag("CiBaoTa")||
    	   (_other.CompareTag("Map")&&atkTarget==null)||
    	   (atkTarget!=null&&_other.CompareTag("Steel")))
    	{
        	return;
        }
        
        // A bullet also ignores colliders of its own side and other straight bullets: Hero for
        // friendly, Npc for enemy and thirdParty for third-party bullets.
        if (_other.CompareTag("Hero")&&soure==EnumData.BulletSource.friendly) 
        	return;
        if (_other.CompareTag("Npc")&&soure==EnumData.BulletSource.enemy) 
        	return;  
        if (_other.CompareTag("thirdParty")&&soure==EnumData.BulletSource.thirdParty) 
        	return; 
       	if(_other.CompareTag("BulletStraight"))	
        	return;
        // While the side that fired has the gcxGuo skill active, its bullets pass through
        // everything and end only at MapBorder. Otherwise any remaining trigger ends the flight,
        // with an impact sound for non-friendly bullets.
        if(SkillSystem.Instance.CurSkillState_Hero==SkillSystem.SkillType.gcxGuo&&soure==EnumData.BulletSource.friendly
        ||SkillSystem.Instance.CurSkillState_Npc==SkillSystem.SkillType.gcxGuo&&soure==EnumData.BulletSource.enemy)
        {
        	if(_other.CompareTag("MapBorder"))
	        {
	            Hide();
	       	}
        }
        else
        {
        	if(soure!=EnumData.BulletSource.friendly)
        		AudioManager.Instance.Play(_bulletAudio as AudioClip, God.Instance.transform, 1f, false).Play();
        	Hide();
        }
	  }
	// Update is called once per frame
	void Update () 
	{
		// When the game state is Overing, every active bullet deactivates itself, which also
		// returns it to its pool.
		if( GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Overing )
		{
			if( gameObject.activeSelf )
				gameObject.SetActive( false );
		}
		else
		{
			if(atkTarget == null)
			{
				myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
			}
			else//追踪导弹
			{
				// A homing bullet first faces the aim point, then pitches up by 45 degrees times
				// the remaining fraction of its starting distance, with that fraction capped at 1.
				// Halfway there it flies 22.5 degrees above the line to the target, and the climb
				// flattens to zero on arrival, giving an arc.
				transform.LookAt(targetPointOfHuoJian);
				//根据距离目标的比值，逐渐修正仰角
				float offset = Mathf.Min(1,Vector3.Distance(transform.position,targetPointOfHuoJian) / distanceToTarget) * 45f;
				transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-offset,-45,45),0,0);
				
				float distance = Vector3.Distance(transform.position,atkTarget.position);
				// The step is capped at the distance to the target itself, so a fast bullet cannot
				// overshoot it in one frame.
				myTransform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime,distance));
			}
		}
		
	}
}
