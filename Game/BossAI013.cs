/*
 * Runs a boss that loops through three phases timed by Ftimer and chosen by suijishu: a 5-second
 * chase with spread shots, then on alternate cycles either a 5-second spin with rapid single shots
 * or a one-frame burst of eight falling projectiles. Update reads and resets the two timers that
 * the phases share, and starts coroutines that fire through NpcAI after a one-second delay. Each
 * firing helper resets bulletPoint before turning it, so shot angles are offsets from the boss's
 * facing.
 */
using UnityEngine;

public class BossAI013 : MonoBehaviour {
    private NpcAI _ai;

    private Transform _transform;

    /// <summary>
    /// Time since the last coroutine was started; it gates shots in both the chase and spin phases.
    /// </summary>
    private float timer;

    /// <summary>
    /// Time spent in the current phase; Update and aoe reset it to zero to start a new chase.
    /// </summary>
    private float Ftimer;

    private float Jtimer = 1f;

    private float FJtimer = 5f;

    private bool key = true;

    /// <summary>
    /// Selects the special phase after the next chase: 1 means spin, 2 means area attack.
    /// </summary>
    private int suijishu = 1;

    private void Start() {
        _transform = base.transform;
        _ai = base.transform.GetComponent<NpcAI>();
    }

    private void Update() {
        // Cycle: chase to 5 s, spin until Ftimer passes 10 s, chase again to 5 s, run aoe once and
        // reset, then repeat.
        if (Ftimer > FJtimer) {
            if (suijishu == 1) {
                key = false;
                print("hahahahah");
                // Spins a little every frame while the spin phase lasts.
                _transform.Rotate(base.transform.up);
                // Starts a single-shot coroutine about every 0.1 s, so shots keep landing for up
                // to 1 s after the spin ends.
                if (timer > 0.1f) {
                    StartCoroutine("AIOfFireDa");
                    timer = 0f;
                }
                if (Ftimer > 10f) {
                    Ftimer = 0f;
                    suijishu = 2;
                }
            } else {
                // aoe sets Ftimer to 0, so the next frame is back in the chase phase.
                aoe();
                suijishu = 1;
            }
        } else {
            _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(_ai.HeroPos - _transform.position), 0.1f);
            // The boss stops moving within 5 units of the hero but keeps turning and firing.
            if (Vector3.Distance(_ai.HeroPos, base.transform.position) > 5f) {
                _transform.Translate(_transform.forward * _ai.realTimeMoveSpeed * Time.deltaTime, Space.World);
            }
            if (timer > Jtimer) {
                StartCoroutine("AIOfFire");
                timer = 0f;
            }
        }
        timer += Time.deltaTime;
        Ftimer += Time.deltaTime;
    }

    private void aoe() {
        // Spreads eight drops at random points within 10 units of the boss, 5 units up; the
        // effect's -5 offset puts it back at the boss's height.
        for (int i = 0; i < 8; i++) {
            Vector2 vector = Random.insideUnitCircle * 10f;
            Vector3 vector2 = new Vector3(vector.x, 5f, vector.y);
            Object.Instantiate(Resources.Load("_prfab/zd05"), vector2 + base.transform.position, Quaternion.identity);
            Object.Instantiate(Resources.Load("SkillEffect/effect_Enemyborn"), vector2 + base.transform.position + new Vector3(0f, -5f, 0f), Quaternion.identity);
        }
        Ftimer = 0f;
    }

    private System.Collections.IEnumerator AIOfFire() {
        // This routine takes 1.2 s but starts every second, so consecutive volleys overlap.
        yield return new WaitForSeconds(1f);
        OpenFireOfPianYi();
        yield return new WaitForSeconds(0.1f);
        OpenFireOfPianYi1();
        OpenFireOfPianYi2();
        yield return new WaitForSeconds(0.1f);
        OpenFireOfPianYi();
        OpenFireOfPianYi1();
        OpenFireOfPianYi2();
    }

    private System.Collections.IEnumerator AIOfFireDa() {
        yield return new WaitForSeconds(1f);
        OpenFireOfPianYi();
    }

    private void OpenFireOfPianYi() {
        // Clearing the local rotation makes the world angle equal the parent's, so each offset is
        // taken from the boss's facing and does not add up over calls.
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 5f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi1() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += -5f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi2() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 15f, eulerAngles.z));
        _ai.OpenFire();
    }
}
