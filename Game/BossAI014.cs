/*
 * Runs a boss that turns toward the main hero, closes to within 5 units and fires an eight-shot
 * ring every second, and that also listens to NpcAI's HP event. That event handler grows the boss
 * over play time, and on the first hit that leaves HP below 99% it removes the boss and spawns an
 * effect plus five copies of another boss prefab. Update waits until a main hero exists, and each
 * ring is fired by a coroutine one second after it is started. Each shot helper resets bulletPoint
 * first, so the ring's angles are measured from the boss's own facing.
 */
using UnityEngine;

public class BossAI014 : MonoBehaviour {
    private NpcAI _ai;

    private Transform _transform;

    private float timer;

    private float Jtimer = 1f;

    /// <summary>
    /// Lets the split happen only once.
    /// </summary>
    private bool first = true;

    private void Start() {
        _transform = base.transform;
        _ai = base.transform.GetComponent<NpcAI>();
        _ai.hpEvent += HpChangeEvent;
    }

    /// <summary>
    /// Runs each time NpcAI raises hpEvent, not every frame.
    /// </summary>
    private void HpChangeEvent() {
        // Scale depends on total game time, not HP: Time.time 25 gives t = 0.5 and scale 2; from
        // 50 seconds on Lerp clamps t, so scale stays at 3.
        base.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(3f, 3f, 3f), Time.time / 50f);
        print(_ai.maxHp);
        // With maxHp 1000, the split happens once Hp drops below 990.
        if (_ai.Hp < _ai.maxHp * 0.99f && first) {
            // Destroy waits until the end of the frame, so _transform can still be read for the
            // spawns below, and first blocks a second split if the event fires again in the same
            // frame.
            Object.Destroy(base.gameObject);
            Object.Instantiate(Resources.Load("bombEffect/bztx013"), _transform.position, Quaternion.identity);
            for (int i = 0; i < 5; i++) {
                // The five copies sit 0 to 4 units along world X from the boss.
                Object.Instantiate(Resources.Load("_prfab/boss001"), _transform.position + new Vector3(i, 0f, 0f), Quaternion.identity);
            }
            first = false;
        }
    }

    private void Update() {
        // Until a main hero exists, the boss does not turn, move or fire.
        if (HeroManager.Instance.mainHero == null) {
            return;
        }
        // Turning uses the main hero's transform, while the 5-unit distance check uses NpcAI's
        // HeroPos.
        _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
        if (Vector3.Distance(_ai.HeroPos, base.transform.position) > 5f) {
            _transform.Translate(_transform.forward * _ai.realTimeMoveSpeed * Time.deltaTime, Space.World);
        }
        timer += Time.deltaTime;
        if (timer > Jtimer) {
            StartCoroutine("AIOfFire");
            timer = 0f;
        }
    }

    /// <summary>
    /// Eight shots 45 degrees apart, from 0 to 315, make a full ring around the boss's facing.
    /// </summary>
    private System.Collections.IEnumerator AIOfFire() {
        yield return new WaitForSeconds(1f);
        OpenFireOfPianYi();
        OpenFireOfPianYi1();
        OpenFireOfPianYi2();
        OpenFireOfPianYi3();
        OpenFireOfPianYi4();
        OpenFireOfPianYi5();
        OpenFireOfPianYi6();
        OpenFireOfPianYi7();
    }

    private void OpenFireOfPianYi() {
        // Clearing the local rotation first ties each angle to the boss's current facing rather
        // than to the previous shot.
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi1() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 45f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi2() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 90f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi3() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 135f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi4() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 180f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi5() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 225f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi6() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 270f, eulerAngles.z));
        _ai.OpenFire();
    }

    private void OpenFireOfPianYi7() {
        _ai.bulletPoint.localRotation = Quaternion.identity;
        Vector3 eulerAngles = _ai.bulletPoint.rotation.eulerAngles;
        _ai.bulletPoint.rotation = Quaternion.Euler(new Vector3(eulerAngles.x, eulerAngles.y += 315f, eulerAngles.z));
        _ai.OpenFire();
    }
}
