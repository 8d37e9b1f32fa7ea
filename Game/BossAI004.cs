/*
 * Keeps steering its nav agent toward the hero and, every 3 s, runs AIOfFire, a volley of five
 * rounds 0.1 s apart. Each round calls _ai.OpenFire and launches two more bullets, one on each
 * side of bulletPoint, all facing the same way. Update returns early unless the game is in play
 * and a hero exists. Steering and the skill timer both halt in those cases.
 */
using UnityEngine;
using System.Collections;

public class BossAI004 : MonoBehaviour {
    Transform _transform;  
    NpcAI _ai;  

    /*技能的持续时间*/  
    float skillTimer;  
    bool _skill = false;    

    float fireTimer;  
    bool _openFrie = false;  
    float fireCd = 1.0f; 
    float skillCd = 3.0f;  

    // Use this for initialization
    void Start () {
        _ai = transform.GetComponent<NpcAI>();
        // Makes the agent halt 4 units short of the hero's position.
        _ai.nma.stoppingDistance = 4;
    }

    // Update is called once per frame
    void Update () {
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) {
            return ;
        }

        if (HeroManager.Instance.mainHero == null) {
            return ; 
        }

        Debug.Log(HeroManager.Instance.mainHero.transform.position);

        _ai.nma.SetDestination(HeroManager.Instance.mainHero.transform.position);  
        // This timer counts whether or not a volley is playing. A volley lasts 0.4 s, well inside
        // the 3 s gap, so volleys do not overlap.
        skillTimer += Time.deltaTime; 
        if (skillTimer >= skillCd) {  
            skillTimer = 0;  
            _skill = true;  

            StartCoroutine("AIOfFire");  
        }
    }

    IEnumerator AIOfFire () {
        _ai.OpenFire();  
        // Subtracting right times -0.7 adds it, so this bullet starts 0.7 units to bulletPoint's
        // right and the next one 0.7 units to its left. Over five rounds that is ten launched
        // bullets.
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo); 

        yield return new WaitForSeconds(0.1f);  

        _ai.OpenFire();  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo); 

        yield return new WaitForSeconds(0.1f);  

        _ai.OpenFire();  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo); 

        yield return new WaitForSeconds(0.1f);  

        _ai.OpenFire();  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo); 

        yield return new WaitForSeconds(0.1f);  

        _ai.OpenFire();  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * -0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
        _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.7f, _ai.bulletPoint.rotation, _ai.bulletInfo); 

        _skill = false;
    }

    /*偏移攻击*/  
    void OpenFireOfPianYi() {  
        // Resets to the parent's facing, then adds a random whole-degree yaw from -15 to 14 before
        // firing.
        _ai.bulletPoint.localRotation = Quaternion.identity;  
        Vector3 euler = _ai.bulletPoint.rotation.eulerAngles;  
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(euler.x, euler.y += Random.Range(-15, 15), euler.z));  
        _ai.OpenFire();  
    }
}
