/*
 * Runs a boss that paces along world x within 5 units of its start while also chasing the hero on
 * its nav mesh. Within 6 units it fires a three-way spread every second. Every 3 s a skill
 * replaces that fire: AIOfFire waits 1 s, then fires three rounds of two side bullets plus one
 * offset shot. It then clears _skill so Update's chase and fire resume. AIOfMove runs alongside
 * Update for as long as Hp is 0 or more.
 */
using UnityEngine;
using System.Collections;

public class BossAI005 : MonoBehaviour {
    Transform _transform;  
    NpcAI _ai;  

    Vector3 _initPos;  
    Vector3 _direction = Vector3.left;  

    float fireTimer;  
    bool _openFrie = false;  

    float skillTimer;  
    bool _skill = false;    

    float fireCd = 1.0f; 
    float skillCd = 3.0f;  

    // Use this for initialization
    void Start () {
        _transform = transform;  
        _ai = transform.GetComponent<NpcAI>();  
        // Fixes the centre of the pacing range that AIOfMove checks against.
        _initPos = _transform.position;  
        StartCoroutine("AIOfMove");  
    }
  
    /*移动ai*/  
    IEnumerator AIOfMove() {  
        while (_ai.Hp >= 0) {  
            // On frames whose count is a multiple of 300, the walk pauses for 1 s before its next
            // step.
            if (Time.frameCount % 300 == 0) {
                yield return new WaitForSeconds(1.0f);
            }

            if ( GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing ){
                // Translate works in local space by default, while the bounds below compare world
                // x.
                _transform.Translate(_direction * _ai.realTimeMoveSpeed * Time.deltaTime);  

                // With a start x of 10, the boss walks left until x drops below 5, then right
                // until it passes 15, then back again.
                if (_transform.position.x < _initPos.x - 5) {
                    _direction = Vector3.right;
                }

                if (_transform.position.x > _initPos.x + 5) {
                    _direction = Vector3.left;
                }
            }
            
            yield return null;
        }  
    }  
	
	// Update is called once per frame
	void Update () {
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) {
            return ;
        }

        // While the skill burst plays, chasing and regular fire are both skipped.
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
                    _ai.bulletPoint.localRotation = Quaternion.identity;  
                    Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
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
        yield return new WaitForSeconds(1.0f);  
        // These launches use bulletPoint's current rotation and right vector. In later rounds they
        // therefore follow the random yaw left by the previous OpenFireOfPianYi.
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        OpenFireOfPianYi();  

        yield return new WaitForSeconds(0.1f); 
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        OpenFireOfPianYi();  

        yield return new WaitForSeconds(0.1f); 
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        OpenFireOfPianYi();  

        _skill = false;

    }

    /*偏移攻击*/  
    void OpenFireOfPianYi() {  
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        // The int form of Random.Range excludes 15, giving a whole-degree yaw from -15 to 14.
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += Random.Range(-15, 15), euler.z));  
        _ai.OpenFire();  
    }
}
