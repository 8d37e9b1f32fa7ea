/*
 * Runs a boss as a small state machine over NpcAI's curState, driven by NpcAI's attack-range
 * events. Entering range switches to GongJi and firing; leaving it switches to DiRenTaoTuo and
 * chasing HeroPos. Every 10 s of non-skill time it spins for 2 s through iTween. During the spin
 * it fires on cooldown whatever the state, until SkillOver clears skillState.
 */
using UnityEngine;

public class BossAI011 : MonoBehaviour {
    NpcAI _ai;    

    float _fireTimer;  
    float _SpecialATKTimer;  


    float _skillAtKTimer;  
    bool skillState = false; 
	
	// Use this for initialization
	void Start () {
        _ai = transform.GetComponent<NpcAI>();  
        SetState(AIState.DiRenTaoTuo);  

        _ai.atkRangeEnter += AtkRangeEnter;  
        _ai.atkRangeExit += AtkRangeExit;  
        _ai.hpEvent += HpChangeEvent;   
	}

    /// <summary>
    /// Halts the agent if it has a path and resumes it only for DiRenTaoTuo, so the other states
    /// leave it stopped here.
    /// </summary>
    void SetState(AIState p_state) {  
        if (_ai.nma.hasPath) {  
            _ai.nma.Stop();  
        }  
        _ai.curState = p_state;  
        if (p_state == AIState.DiRenTaoTuo) {
            _ai.nma.Resume();
        }
    }  

    void AtkRangeEnter(Collider p_other) {  
        SetState(AIState.GongJi);  
    }  

    void AtkRangeExit(Collider p_other) {  
        SetState(AIState.DiRenTaoTuo);  
    }  

    void HpChangeEvent () {

    }

    void SkillOver () {
        skillState = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Gameing) {
            return ;
        }

        _fireTimer += Time.deltaTime;
        // Both timers also run during the skill, so OpenFireAI can fire as soon as _ai.fireCd has
        // passed in either mode.
        _SpecialATKTimer += Time.deltaTime;  

        if (!skillState) {
            _skillAtKTimer += Time.deltaTime;
            if ( _skillAtKTimer > 10.0f ) {
                _skillAtKTimer = 0.0f;
                skillState = true;
                // 技能开火。 
                iTween.RotateBy(gameObject, iTween.Hash("y", 1.5f, "easeType", iTween.EaseType.linear, "time", 2, "oncomplete", "SkillOver"));  
            }

            switch (_ai.curState) {  
                case AIState.XunLuo:  
                    break;  
                case AIState.GongJi:  
                    OpenFireAI();  
                    break;  
                case AIState.DiRenTaoTuo:  
                    _ai.nma.SetDestination(_ai.HeroPos);  
                    break;  
                case AIState.QiTa:  
                    break;    
            }
        } else {
            OpenFireAI();  
        }  
	}

    void OpenFireAI() {  
        if (_fireTimer >= _ai.fireCd) {  
            _fireTimer = 0;   

            // Random.Range(0, 2) returns 0 or 1. Once 5 s have passed, this branch is taken about
            // half the time and restarts _SpecialATKTimer.
            if (_SpecialATKTimer > 5 && Random.Range(0, 2) > 0) {  
                _SpecialATKTimer = 0;  
                // Minus right times -0.5 puts this bullet 0.5 units to bulletPoint's right; the
                // next one starts 0.5 units to its left.
                _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * - 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
                _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);   
            } else {  
                _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * - 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);  
                _ai.bulletM.Launch(_ai.bulletPoint.position - _ai.bulletPoint.right * 0.5f, _ai.bulletPoint.rotation, _ai.bulletInfo);   
            }  
        }  
    }   
}
