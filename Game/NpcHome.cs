/*
 * Stationary enemy base. Start builds its Hp from the drHome info and the level property, spawns
 * an Hp bar and registers as an enemy. Straight bullets lower its Hp and run the shared skill
 * rolls, and Hp at or below zero starts a seven-burst death effect that unregisters and destroys
 * it.
 */
using UnityEngine;
using System.Collections;

public class NpcHome : NpcBasic {
	public GameObject effect;
	public GameObject hpBar;

	private HpBar hpValue;
	private float hp;
	private NpcInfo _npcInfo;
	private Property _levelInfo;
	private int temp;

	private void Start(){
		_npcInfo = God.Instance.npcM.GetInfo(NpcKind.drHome);
		_levelInfo = God.Instance.npcM.GetProperty();
		// Level hp times the home's ratio, truncated.
		hp =(int)(_levelInfo.hp * _npcInfo.hpRatio);

		GameObject t_bar = (GameObject)Instantiate(hpBar);
		hpValue = t_bar.GetComponent<HpBar>();
		hpValue.Init(Hp);
		t_bar.transform.parent = transform;
		t_bar.transform.localPosition = new Vector3(0,2.4f,0);	

		if(GameManager.Instance) {
			GameManager.Instance.SetObjTotalCount("target104");
		}

		GameManager.Instance.Enemys.Add(transform);
	}

	private void OnTriggerEnter(Collider _other){
		if(_other.CompareTag("BulletStraight")){ 
			Hp -= _other.GetComponent<Straight_Bullet>().atk;

			BulletTriggerEnter(_other.GetComponent<Straight_Bullet>());
		}
	}
	/// <summary>
	/// Overrides NpcBasic.Hp, so burn damage and the kill checks in the base class use the home's Hp.
	/// </summary>
	public override float Hp {
		get{ return hp;}
		set{
			hp = value;
			if(hpValue){
				hpValue.HpValue = value;
			}
			if(Hp <= 0){
				StartCoroutine("DieEffect");
			}
		}
	}

	IEnumerator DieEffect(){
		GameManager.Instance.Enemys.Remove(transform);
		while (true) {
			// temp counts bursts: seven effects 0.3 s apart. On the seventh, Destroy is queued,
			// and since Unity destroys at the end of the frame, the position is still readable for
			// the statistics and the last effect.
			if(temp >= 7)
				break;
			temp ++;
			//游戏对象死亡
			if(temp >= 7){
				Destroy(gameObject);
				
				if(GameManager.Instance) {
					GameManager.Instance.SetObjStatistics("target104", transform.position);
				}
			}
			Instantiate(effect,new Vector3(transform.position.x + Random.Range(-2f,2f),transform.position.y, transform.position.z +  Random.Range(-2f,2f)),Quaternion.identity);
			yield return new WaitForSeconds(0.3f);
		}
	}
}
