/*
 * Holds the per-shot state of a pooled bullet. Init copies a BulletInfo into it, activates the
 * object, schedules Hide after hpTime and, when there is a target, places a ground marker at the
 * aim point. Hide spawns the explosion, applies area damage through RangeATK when atkRange is
 * positive, and deactivates the bullet and its marker, which lets a pool reuse it. Straight_Bullet
 * calls Hide on impact.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
	
	public delegate void EventDestory(Transform p_tf);
	public EventDestory eventDes;
	public int atk;
	public float speed;
	public float atkRange;
	public string bombEffect;
	//子弹飞行的源头--霸主、第三方、NPC
	public EnumData.BulletSource soure;
	public BulletInfo bulletInfo;
	public GameObject targetEffect;//攻击目标的特效
	public Transform atkTarget;
	
	protected float distanceToTarget;
	protected Vector3 targetPointOfHuoJian;
	
	public void Init(BulletInfo p_info)
	{
		bulletInfo = p_info;
		soure = p_info.source;
		bombEffect = p_info.bombId;
		// Damage is truncated to an int: atk 15 with coefficient 1.5 gives 22.5, stored as 22.
		atk = (int)(p_info.atk*p_info.atkCoefficient);
		speed = p_info.moveSpeed;
		atkRange = p_info.atkRange;
		atkTarget = p_info.atkTarget;
		gameObject.SetActive(true);
		// A positive hpTime is the bullet's lifetime: Hide runs after that many seconds unless an
		// impact calls it first.
		if( p_info.hpTime > 0 )
			Invoke("Hide",p_info.hpTime);
		//初始化目标指示器
		if(targetEffect == null && atkTarget != null)
		{
			// This runs only while no marker exists, so the marker is built once per bullet object
			// and reused on later Init calls. A single-bullet volley (one row, one column) shows
			// it at scale 4, and any larger volley at scale 1.
			targetEffect = Instantiate(Resources.Load("Effect_Other/yuanhuan_paodan"),Vector3.zero,Quaternion.identity) as GameObject;
			if(p_info.column != 1 || p_info.row !=1)
				targetEffect.transform.localScale = Vector3.one;
			else
				targetEffect.transform.localScale = new Vector3(4f,4f,4f);
			targetEffect.SetActive(false);
		}
		if(atkTarget)
		{
			// In a multi-bullet volley each bullet aims at a point scattered up to 2 units on x
			// and z around the target, so the shots spread. distanceToTarget is the starting
			// distance that Straight_Bullet uses to scale its pitch.
			if(p_info.row!=1 || p_info.column!=1)
				targetPointOfHuoJian = atkTarget.transform.position + new Vector3(Random.Range(-2f,2f),0f,Random.Range(-2f,2f));
			else
				targetPointOfHuoJian = atkTarget.transform.position;
			distanceToTarget = Vector3.Distance(transform.position,atkTarget.transform.position);
			targetEffect.SetActive(true);
			targetEffect.transform.position = targetPointOfHuoJian;
		}
	}
	
	protected void Hide()
	{
		// Cancelling the pending timed Hide keeps an early impact from running Hide a second time
		// when hpTime runs out.
		if( IsInvoking("Hide") )
			CancelInvoke("Hide");
		Object.Instantiate(Resources.Load("bombEffect/" + bombEffect), transform.position, Quaternion.identity);
		if(atkRange>0)
		{
			//受伤震动
			iTween.ShakePosition(Camera.main.gameObject,new Vector3(0.3f,0.3f,0f),3);

			//范围伤害
	        Collider[] atkTargets = Physics.OverlapSphere(transform.position, atkRange);
	        // Colliders inside half the radius appear in both arrays and take the damage twice:
	        // with atk 10, a target within atkRange/2 loses 5 + 5, and one farther out loses 5.
	        Collider[] atkTargets2 = Physics.OverlapSphere(transform.position, atkRange / 2);
	        RangeATK(atkTargets);
	        RangeATK(atkTargets2);
		}
        gameObject.SetActive(false);
       	if(targetEffect)	
        targetEffect.SetActive(false);
	}
	
	/// <summary>
    /// 范围攻击
    /// </summary>
    /// <param name="p_colliders"></param>
    private void RangeATK(Collider[] p_colliders)
    {
        int length = p_colliders.Length;           
        for (int i = 0; i < length; i++)
        {
        	  // Non-friendly sources damage only the main hero, when a Hero-tagged collider is
        	  // hit. Friendly bullets damage the first of the listed component types found on an
        	  // Npc-tagged collider and open any PropWeiHaoXiang.
        	  if(soure!=EnumData.BulletSource.friendly)
        	  {
	        	if( p_colliders[i].gameObject.tag == "Hero")
	        	{
	        		HeroManager.Instance.mainHero.Hp -= atk/2;
	        	}
        	  }
        	  else if(soure!=EnumData.BulletSource.enemy)
	          {
	          	if(p_colliders[i].gameObject.tag == "Npc")
	            {
	             	if((p_colliders[i].gameObject.GetComponent<NpcAI>()))
	            	{
	            		NpcAI tmepnpc=p_colliders[i].gameObject.GetComponent<NpcAI>();
	            		tmepnpc.Hp -= atk/2;
	            	}
	            	else if((p_colliders[i].gameObject.GetComponent<DiaoBao>()))
	            	{
	            		DiaoBao tempDiaoBao=p_colliders[i].gameObject.GetComponent<DiaoBao>();
	            		tempDiaoBao.Hp -= atk/2;
	            	}
	            	else if((p_colliders[i].gameObject.GetComponent<GuangLingTa>()))
	            	{
	            		GuangLingTa tempGuangLingTa=p_colliders[i].gameObject.GetComponent<GuangLingTa>();
	            		tempGuangLingTa.Hp -= atk/2;
	            	}
	            	else if((p_colliders[i].gameObject.GetComponent<NpcHome>()))
	            	{
	            		NpcHome tempNpcHome=p_colliders[i].gameObject.GetComponent<NpcHome>();
	            		tempNpcHome.Hp -= atk/2;
	            	}
	            }
	            
	            if(p_colliders[i].gameObject.GetComponent<PropWeiHaoXiang>())
	            	p_colliders[i].gameObject.GetComponent<PropWeiHaoXiang>().Open();
	        }
	        else if(soure==EnumData.BulletSource.enemy)
	        {
	           	if(soure!=EnumData.BulletSource.thirdParty)
	           	{
	           		if(p_colliders[i].gameObject.tag == "thirdParty")
	           		{
		           		if((p_colliders[i].gameObject.GetComponent<NpcAI>()))
		            	{
		            		p_colliders[i].gameObject.GetComponent<NpcAI>().Hp -= atk/2;
		            	}
	           		}
	            }
	        }
	    }	      
	}
	
	void OnDisable () 
	{
	}
	
	
}
