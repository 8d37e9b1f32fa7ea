/*
 * Chases the hero on its nav mesh and, within 6 units, fires a three-way spread every second.
 * Every 3 s it runs AIOfFire instead, a burst of five offset shots. Update's chase and regular
 * fire sit behind !_skill, so both stop during the burst. They resume once AIOfFire clears _skill
 * after its last shot.
 */
using UnityEngine;
using System.Collections;

public class BossAI003 : MonoBehaviour {
    Transform _transform;  
    NpcAI _ai;    

    float fireTimer;  
    bool _openFrie = false;  

    /*技能的持续时间*/  
    float skillTimer;  
    bool _skill = false;  

    float fireCd = 1.0f;  
    float skillCd = 3.0f;   
	
	// Use this for initialization
	void Start () {
        _ai = transform.GetComponent<NpcAI>();  
	}
	
	// Update is called once per frame
	void Update () {
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) {
            return ;
        }

        // The skill timer only runs between bursts. A burst takes 1 s plus 4 × 0.1 s, so bursts
        // start about 4.4 s apart.
        if (!_skill) {
            skillTimer += Time.deltaTime;  
            if (skillTimer >= skillCd) {  
                skillTimer = 0;  
                _skill = true;  

                StartCoroutine(AIOfFire());
            }

            if (HeroManager.Instance.mainHero == null) {
                return;
            }
            _ai.nma.SetDestination(HeroManager.Instance.mainHero.transform.position);  
            // Within 6 units the boss fires. The fire timer keeps its count when the hero moves
            // away, so firing resumes from that count.
            if (_ai.nma.remainingDistance < 6) {  
                if (!_openFrie) {  
                    _openFrie = true;  
                }  
            } else {  
                if (_openFrie) {  
                    _openFrie = false;  
                }  
            }  
            
            if (_openFrie) {  
                fireTimer += Time.deltaTime;  
                if (fireTimer >= fireCd) {  
                    fireTimer = 0;  
                    // The reset makes euler the parent's facing. The three shots are then aimed
                    // relative to it, not to wherever the last shot left bulletPoint.
                    _ai.bulletPoint.localRotation = Quaternion.identity;  
                    Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
                    // The first shot uses the reset facing; the next two aim 15° left and 15° right.
                    _ai.OpenFire();  
                    _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y - 15, euler.z));  
                    _ai.OpenFire();  
                    _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y + 15, euler.z));  
                    _ai.OpenFire();  
                }  
            }
        }

	}

    IEnumerator AIOfFire () {
        // These waits do not check the game state that gates Update, so a burst under way runs to
        // its end.
        yield return new WaitForSeconds(1);  
        OpenFireOfPianYi();  
        yield return new WaitForSeconds(0.1f);  
        OpenFireOfPianYi();  
        yield return new WaitForSeconds(0.1f);  
        OpenFireOfPianYi(); 
        yield return new WaitForSeconds(0.1f);  
        OpenFireOfPianYi(); 
        yield return new WaitForSeconds(0.1f);  
        OpenFireOfPianYi();  

        _skill = false;

    }

    /*偏移攻击*/  
    void OpenFireOfPianYi() {  
        // Reset first so each random offset starts from the parent's facing instead of piling onto
        // the previous one.
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        // Random.Range with ints excludes the maximum, so the offset is a whole number of degrees
        // from -15 to 14.
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += Random.Range(-15, 15), euler.z));  
        _ai.OpenFire();  
    }
}
