/*
 * Moves a spawned object that hurts NPCs it touches. Start picks a random enemy as _target,
 * destroys the object after 15 seconds and shakes the camera after 0.2 seconds. Update drops it at
 * 25 units per second while it is above the main hero's height, then moves it forward at 4 units
 * per second.
 */
using UnityEngine;
using System.Collections;

public class DaZhuZhu : MonoBehaviour {	
	bool _changeDir;	//朝向目标.
	int atkTimes = 0;
	bool _move;
	Transform _target;
	
	IEnumerator Start()
	{
		GetDir();
		atkTimes = 0;
		Destroy(this.gameObject , 15);
		
		yield return new WaitForSeconds(0.2f);
		iTween.ShakePosition( Camera.main.gameObject ,new Vector3(0.5f,0.5f,0) , 5 );
	}
	//回调
	void Update () {
		if( this.transform.position.y <= HeroManager.Instance.mainHero.transform.position.y ) {
			this.transform.Translate(Vector3.forward*4*Time.deltaTime);
		} else {
			this.transform.Translate(Vector3.down*25*Time.deltaTime);
		}
		
	}
	
	void GetDir() {
		if( GameManager.Instance.Enemys.Count >0 ) {
			// Runs only when the enemy list is not empty; otherwise _target stays null.
			_target = GameManager.Instance.Enemys[ Random.Range(0 , GameManager.Instance.Enemys.Count-1) ];
		} 
	}
	
	void ChangeDir() {
		if( IsInvoking("ChangeDir") ) {
			CancelInvoke("ChangeDir");
		}
		
		_changeDir = true;
	}
	
	void OnTriggerEnter(Collider p_collider) {
		if( p_collider.CompareTag("Npc") || p_collider.CompareTag("Npc") || p_collider.CompareTag("Npc") ) {
			if( p_collider.GetComponent<NpcAI>() ) {
				// Each entering collider takes the main hero's atk once for each matching
				// component.
				p_collider.GetComponent<NpcAI>().Hp -= HeroManager.Instance.mainHero.atk ;
			}
			if(p_collider.GetComponent<DiaoBao>()){
				p_collider.GetComponent<DiaoBao>().Hp -= HeroManager.Instance.mainHero.atk ;
			}
			// ChangeDir runs 0.5 seconds later, cancels any further pending call and sets
			// _changeDir.
			Invoke("ChangeDir" , 0.5f);
		}
	}
}
