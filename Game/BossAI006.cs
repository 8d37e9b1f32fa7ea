/*
 * Runs a boss that keeps sliding sideways and fires on two fixed clocks, without reading the
 * hero's position. AIOfMove moves it each frame while the game is in play. OnTriggerEnter reverses
 * the direction whenever it touches a collider tagged Steel. Update fires a three-way spread every
 * 2 s and starts AIOfFire every 4 s, which fires three fans 0.1 s apart.
 */
using UnityEngine;
using System.Collections;

public class BossAI006 : MonoBehaviour {
    Transform _transform;  
    NpcAI _ai;  

    Vector3 _initPos;  
    Vector3 _direction = Vector3.left;  

    float fireTimer;  
    bool _openFrie = false;  

    float skillTimer;  
    bool _skill = false;    

    /// <summary>
    /// The two timers run independently. About every 4 s, a spread and a skill fan therefore start
    /// near the same frame.
    /// </summary>
    float fireCd = 2.0f; 
    float skillCd = 4.0f;  

    // Use this for initialization
    void Start () {
        _transform = transform;  
        _ai = transform.GetComponent<NpcAI>();  
        _initPos = _transform.position; 

        StartCoroutine("AIOfMove");  
    }

    void OnTriggerEnter (Collider p_other) {
        if ( p_other.CompareTag("Steel") ){
            // Each Steel contact swaps the direction, so two contacts in a row restore the
            // original heading.
            if (_direction == Vector3.left) {  
                _direction = Vector3.right;  
            } else {  
                _direction = Vector3.left;  
            }
        }
    }
  
    /*移动ai*/  
    IEnumerator AIOfMove() {  
        while (_ai.Hp >= 0) {  
            if ( GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing ){
                // Translate defaults to local space, so left and right follow the boss's own
                // facing.
                _transform.Translate(_direction * _ai.realTimeMoveSpeed * Time.deltaTime);  
            }

            yield return null;
        }  
    }  
	
	// Update is called once per frame
	void Update () {
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) {
            return ;
        }

        skillTimer += Time.deltaTime;  
        if (skillTimer >= skillCd) {  
            skillTimer = 0;  
            _skill = true;  

            StartCoroutine(AIOfFire());
        }

        fireTimer += Time.deltaTime; 
        if (fireTimer >= fireCd) {  
            fireTimer = 0;  
            _ai.bulletPoint.localRotation = Quaternion.identity;  
            Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
            _ai.OpenFire();  
            // The compound operators change euler.y itself. -= 15 aims 15 degrees left of the
            // base, then += 30 lands 15 degrees right of it.
            _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y -= 15, euler.z));  
            _ai.OpenFire();  
            _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += 30, euler.z));  
            _ai.OpenFire();  
        }
	}

    IEnumerator AIOfFire () {
        OpenFireOfShanXing(_ai.bulletPoint);

        yield return new WaitForSeconds(0.1f); 
        OpenFireOfShanXing(_ai.bulletPoint);

        yield return new WaitForSeconds(0.1f);  
        OpenFireOfShanXing(_ai.bulletPoint);

        _skill = false;

    }

    /*偏移攻击*/  
    void OpenFireOfPianYi() {  
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += Random.Range(-15, 15), euler.z));  
        _ai.OpenFire();  
    }

    void OpenFireOfShanXing (Transform _point) {  
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        _ai.OpenFire();  
        // The second shot of the fan goes 20 degrees to the right of the parent's facing.
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += 20, euler.z));  
        _ai.OpenFire();  
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y  -= 20, euler.z));
        _ai.OpenFire();    
    }    
}
