/*
 * Drives a boss that alternates between wandering and short aimed bursts. Update counts 3 s of
 * play, then sets _openFrie and starts AIOfFire. While that flag is set, the boss turns toward the
 * hero and AIOfMove skips its direction change. AIOfFire clears the flag after its third shot.
 */
using UnityEngine;
using System.Collections;

public class BossAI001 : MonoBehaviour {
    Transform _transform;  
    NpcAI _ai;  
	
    /*开火cd*/  
    float fireCd = 3.0f;  

    float fireTimer;  

    bool _openFrie = false;  
	
	// Use this for initialization
	void Start () {
        _transform = transform;  
        _ai = transform.GetComponent<NpcAI>();  

        StartCoroutine("AIOfMove");  
	}

    /*移动ai*/  
    IEnumerator AIOfMove() { 
        // While Hp is 0 or more, asks NpcAI for a new direction every 3 s, unless a burst is under
        // way.
        while (_ai.Hp >= 0) {  
            yield return new WaitForSeconds(3.0f);  
            if (!_openFrie) {  
                _ai.SetDirection();  
            }
        }  
    }  
	
	// Update is called once per frame
	void Update () {
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) {
            return ;
        }

        if (!_openFrie) {  
            // The timer only runs between bursts. One cycle is therefore 3 s of counting plus the
            // 1.2 s burst, about 4.2 s.
            fireTimer += Time.deltaTime;  
            if (fireTimer >= fireCd) {  
                fireTimer = 0;  
                _openFrie = true;  

                StartCoroutine("AIOfFire");  
            }  
        } else {  
            if (HeroManager.Instance.mainHero == null) {
                return;
            }
            // A Lerp factor of 0.1 covers a tenth of the remaining angle each frame, so the turn
            // eases in rather than snapping.
            _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);  
        }
	}

    IEnumerator AIOfFire () {
        if (_ai.Hp >= 0) {
            yield return new WaitForSeconds(1);  
            OpenFireOfPianYi();  
            yield return new WaitForSeconds(0.1f);  
            OpenFireOfPianYi();  
            yield return new WaitForSeconds(0.1f);  
            OpenFireOfPianYi();  

            _openFrie = false;  
        }
    }
     
    /*偏移攻击*/  
    void OpenFireOfPianYi() {  
        // Resetting to the parent's facing first keeps each random offset from adding onto the
        // last one.
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        // The int overload of Random.Range excludes its maximum, so the yaw offset is a whole
        // number from -15 to 14 degrees.
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += Random.Range(-15, 15), euler.z));  
        _ai.OpenFire();  
    }
}
