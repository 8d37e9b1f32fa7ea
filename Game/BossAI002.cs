/*
 * Chases the hero on its nav mesh and fires single offset shots every second once within 6 units.
 * Every 3 s it switches to a spin skill instead. The skill starts AIOfFire, which fires every 0.2
 * s with no end of its own. It also starts an iTween spin whose completion calls SkilOver, which
 * stops that routine and returns the boss to chasing.
 */
using UnityEngine;
using System.Collections;

public class BossAI002 : MonoBehaviour {
    Transform _transform;  
    NpcAI _ai;    

    float fireTimer;  
    bool _openFrie = false;  

    /*技能的持续时间*/  
    float skillTimer;  
    bool _skill = false;  

    float fireCd = 1.0f;  
    float skillCd = 3.0f;   

    /// <summary>
    /// Holds the exact enumerator passed to StartCoroutine, because StopCoroutine with an
    /// IEnumerator only stops that same instance.
    /// </summary>
    IEnumerator _fireRoutine;
	
	// Use this for initialization
	void Start () {
        _ai = transform.GetComponent<NpcAI>();  
	}
	
	// Update is called once per frame
	void Update () {
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) {
            return ;
        }

        // Chasing and regular fire both sit in this block, so they pause while the skill runs.
        if (!_skill) {
            skillTimer += Time.deltaTime;  
            if (skillTimer >= skillCd) {  
                skillTimer = 0;  
                _skill = true;  

                _fireRoutine = AIOfFire();
                StartCoroutine(_fireRoutine);

                // 技能开火。 
                iTween.RotateBy(gameObject, iTween.Hash("y", 1.5f, "easeType", iTween.EaseType.linear, "time", 2, "oncomplete", "SkilOver"));  
            }

            if (HeroManager.Instance.mainHero == null) {
                return;
            }
            _ai.nma.SetDestination(HeroManager.Instance.mainHero.transform.position);  
            // Below 6 units the fire timer runs. Moving away stops it without resetting it, so the
            // count resumes where it left off.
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
                    OpenFireOfPianYi();  
                }  
            }
        }

	}

    IEnumerator AIOfFire () {
        if (_ai.Hp >= 0) { 
            while (true) {
                yield return new WaitForSeconds(0.2f);
                OpenFireOfPianYi();
            }
        }
    }

    /// <summary>
    /// iTween calls this by name through its oncomplete message, so the method name must match that
    /// string.
    /// </summary>
    void SkilOver () {
        _skill = false;

        if (_fireRoutine != null) {
            StopCoroutine(_fireRoutine);
            _fireRoutine = null;
        }

    }

    /*偏移攻击*/  
    void OpenFireOfPianYi() {  
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += Random.Range(-15, 15), euler.z));  
        _ai.OpenFire();  
    }
}
