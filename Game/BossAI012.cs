/*
 * Turns toward the hero, walks forward while more than 5 units from it, and fires a four-way
 * volley on a half-second clock. When Hp first drops below 100000, HpChangeEvent calls Teshu.
 * Teshu spawns three prefab copies around the boss and destroys it. Update checks only that a hero
 * exists, not the game state.
 */
using UnityEngine;
using System.Collections;

public class BossAI012 : MonoBehaviour {
    NpcAI _ai;  
    Transform _transform;

    float timer;

    Vector3 zhizhu1;
    Vector3 zhizhu2;
    Vector3 zhizhu3;
    GameObject zhizhu;
    /// <summary>
    /// Seconds between volley starts.
    /// </summary>
    float Jtimer = 0.5f;
    /// <summary>
    /// Keeps Teshu to a single call even if hpEvent fires again before the destroy takes effect.
    /// </summary>
    bool first = true;
	void Start () {
	    _transform = transform; 
        _ai = transform.GetComponent<NpcAI>();  
        _ai.hpEvent += HpChangeEvent;  
	}
	
	// Update is called once per frame
	void Update () {
        if (HeroManager.Instance.mainHero == null) {
            return;
        }
        _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);  
        timer += Time.deltaTime;
	    // Each volley waits 1 s before shooting while a new one starts every 0.5 s. As a result,
	    // about two AIOfFire routines overlap at any time.
	    if(timer>Jtimer)
        {
            StartCoroutine("AIOfFire");  
            timer = 0;
        }
        if(Vector3.Distance(_ai.HeroPos,this.transform.position)>5)
            {
                // Moves along the boss's own forward vector in world space, the direction it is
                // turning to face.
                _transform.Translate(  _transform.forward* _ai.realTimeMoveSpeed* Time.deltaTime,Space.World ); 
            }
        
	}
    void HpChangeEvent () {  
        if( _ai.Hp<100000&&first)
        {
            Teshu();
            first = false;
        }
    }
    /// <summary>
    /// Shots go out at +5, -5, +15 and -15 degrees of yaw from the parent's facing.
    /// </summary>
    IEnumerator AIOfFire () {
        yield return new WaitForSeconds(1);  
        OpenFireOfPianYi();
        OpenFireOfPianYi1();
        OpenFireOfPianYi2();
        OpenFireOfPianYi3();
    }

    void OpenFireOfPianYi () {
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += 5, euler.z));  
        _ai.OpenFire();  
    }
    void OpenFireOfPianYi1()
    {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += -5, euler.z));
        _ai.OpenFire();
    }
    void OpenFireOfPianYi2()
    {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += 15, euler.z));
        _ai.OpenFire();
    }
    void OpenFireOfPianYi3()
    {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += -15, euler.z));
        _ai.OpenFire();
    }
    void Teshu()
    {
        print("lalallalalalallalaal");
        // For a boss at (0, 0, 0), the three copies appear at (5, 0, 0), (-5, 0, 0) and (0, 0,
        // -5), each with no rotation.
        zhizhu1 = new Vector3(transform.position.x+5, transform.position.y, transform.position.z);
        zhizhu2 = new Vector3(transform.position.x -5, transform.position.y, transform.position.z);
        zhizhu3 = new Vector3(transform.position.x, transform.position.y, transform.position.z-5);
       GameObject obj= Instantiate(Resources.Load("_prfab/zj0034"), zhizhu1, Quaternion.identity) as GameObject;
       obj.name = "zhizhu1";
       GameObject obj1= Instantiate(Resources.Load("_prfab/zj0034"), zhizhu2, Quaternion.identity) as GameObject;
       obj1.name = "zhizhu2";
       GameObject obj2= Instantiate(Resources.Load("_prfab/zj0034"), zhizhu3, Quaternion.identity) as GameObject;
       obj2.name = "zhizhu3";
       // Destroying the GameObject removes this component too, which ends any AIOfFire routines
       // still running on it.
       Destroy(this.gameObject);
    }
}
