/*
 * Runs a bombing run as a scene singleton. OpenBomber hides objects tagged BulletStraight, pauses
 * the game state and moves the bomber group onto the main hero. Update then flies the planes
 * forward, shakes the camera and drops pooled bullets until the planes pass local z 10. BombOver
 * then deals area damage and sets the state back to Gameing. The bomb flag ties these steps
 * together and stops a second run from starting while one is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Bomber : MonoBehaviour
{
	private  static Bomber instance ;
	public static Bomber Instance
	{
		get {
			return instance;
		} 
	}
	
	public GameObject bullet;
	public GameObject bombers;
	bool bomb = false;
	List<GameObject> bulletLib = new List<GameObject>();
	int maxk = 7;
	int minK = -7;
	public GameObject FeiJiLeft;
	public GameObject FeiJiRight;
	
	void Awake() {
		if( instance != this && instance) {
			Destroy(this);
		} else {
			instance = this;
		}
		
		 // Pre-creates 15 inactive bullets that Update reuses instead of instantiating each drop.
		 for( int i=0 ; i<15 ; i++) {
			GameObject go = Instantiate(bullet, Vector3.zero, Quaternion.identity) as GameObject;
			go.SetActive(false);
			bulletLib.Add(go);
		}
	}
	
	//打开轰炸.
	public void OpenBomber() {
		// The sound plays on every call, even when a run is already active and the rest is
		// skipped.
		AudioManager.Instance.Play( Resources.Load("Audio/allBomb_plane")as AudioClip ,this.transform, false ).Play();	
		if( !bomb ) {
			GameObject[] enemys = GameObject.FindGameObjectsWithTag("BulletStraight");
			for( int i=0 ; i< enemys.Length ; i++) {
				enemys[i].gameObject.SetActive(false);
			}
			
			bomb = true;
			// GameBTManager and CameraManager read this state, so firing input stops for the whole
			// run.
			GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
			
			this.gameObject.transform.position = HeroManager.Instance.mainHero.transform.position;
			// The planes start at local z -10 and fly until local z reaches 10.
			bombers.transform.localPosition = new Vector3(0,5,-10);
		}
	}
	
	void Update() {
		if( bomb ) {
			//主摄像机抖动.
			iTween.ShakePosition( Camera.main.gameObject ,new Vector3(0.3f,0.3f,0) , 3 );
			
			// Stops BombOver from being scheduled again each frame while it is pending.
			if( bombers.transform.localPosition.z >= 10) {
				//炸弹释放完毕.
				if(!IsInvoking("BombOver"))
				{
					Invoke("BombOver", 0.2f);
				}
				
			} else {
				//飞机行走.
				bombers.transform.Translate(Vector3.forward*15*Time.deltaTime);
			
				// Up to four bullets are dropped once every 20 frames, each at a random x offset
				// from -7 to 6 relative to the planes.
				if( Time.frameCount%20 == 0 ) {
					int l=0;
					for( int i=0 ; i<bulletLib.Count ; i ++ ) {
						// Only inactive pooled bullets are reused; when all 15 are active, nothing
						// drops this time.
						if( !bulletLib[i].activeSelf){
							bulletLib[i].transform.localPosition = new Vector3(bombers.transform.position.x + UnityEngine.Random.Range(minK,maxk) , 9.5f , bombers.transform.position.z);
							bulletLib[i].SetActive(true);
							l++;
							if(l >= 4) {
								break;
							}
						}
					}
				}
			}
		}
	}
	
	void BombOver() {
		bomb = false;
		bombers.transform.localPosition = new Vector3(0,5,-10);
		this.gameObject.transform.position = new Vector3(1000 , 0, 0);
		GameObject[] enemys = GameObject.FindGameObjectsWithTag("Npc");
		// Damage is five times the main hero's atk. When MrA is the main driver, star levels 1 to
		// 5 add 8, 12, 16, 20 or 25 percent. Example: atk 40 gives 200, and star level 3 raises it
		// to 232.
		float atk = HeroManager.Instance.mainHero.atk *5; 
		if(SystemRole.Instance.MainDriver==RoleIndex.MrA)
		{
			int starLv = SystemRole.Instance.GetStarLv(RoleIndex.MrA);
			 if(starLv==1)
			{
				atk += atk*0.08f;
			 }
			 if(starLv==2)
			{
				atk += atk*0.12f;
			 }
			 if(starLv==3)
			{
				atk += atk*0.16f;
			 }
			 if(starLv==4)
			{
				atk += atk*0.2f;
			 }
			 if(starLv==5)
			{
				atk += atk*0.25f;
			 }
		}
		// Only Npc-tagged objects within 20 units of the main hero are hit, and each matching
		// component on an object takes the damage.
		for( int i=0 ; i< enemys.Length ; i++) {
			if( enemys[i].GetComponent<NpcAI>() && Vector3.Distance( enemys[i].transform.position , HeroManager.Instance.mainHero.transform.position) < 20   ) {
				// Cast to int here, so fractions are dropped; for example, 232.8 becomes 232.
				enemys[i].GetComponent<NpcAI>().Hp -= (int)atk;
			}
			if( enemys[i].GetComponent<DiaoBao>() && Vector3.Distance( enemys[i].transform.position, HeroManager.Instance.mainHero.transform.position) < 20 ) {
				enemys[i].GetComponent<DiaoBao>().Hp -= atk;
			}
			if( enemys[i].GetComponent<GuangLingTa>() && Vector3.Distance( enemys[i].transform.position, HeroManager.Instance.mainHero.transform.position) < 20 ) {
				enemys[i].GetComponent<GuangLingTa>().Hp -= atk;
			}
		}
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
	}
}
