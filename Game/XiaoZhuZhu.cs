/*
 * Fires a projectile at a random entry of GameManager.Enemys. It waits 1.5 seconds, then flies
 * forward at 8 units per second, turning to face the target while that target is active. Each Npc
 * it touches takes damage and triggers a new random pick. It explodes when destroyed.
 */
using UnityEngine;
using System.Collections;

public class XiaoZhuZhu : MonoBehaviour {

    bool _changeDir = false;
    int atkTimes = 0;
    bool _move = false;
    Transform _target;

    IEnumerator Start()
    {
        GetDir();
        atkTimes = 0;
        // The 5-second lifetime counts from Start, so after the 1.5-second wait it flies about 3.5
        // seconds, roughly 28 units.
        Destroy(gameObject, 5f);
        yield return new WaitForSeconds(1.5f);
        _move = true;
    }

	void Update () {
        if (_move)
        {
            if (_target != null && _target.gameObject.activeSelf)
            {
                transform.LookAt(_target);
            }
            // With no live target it keeps its last heading.
            transform.Translate(Vector3.forward * 8 * Time.deltaTime);
        }      
	}

    void GetDir()
    {
        if (GameManager.Instance.Enemys.Count > 0)
        {
            Transform _tf = GameManager.Instance.Enemys[Random.Range(0, GameManager.Instance.Enemys.Count)];
            _target = _tf;
        }
    }

    void OnTriggerEnter(Collider p_collider)
    {
        if (p_collider.CompareTag("Npc") || p_collider.CompareTag("Npc") || p_collider.CompareTag("Npc"))
        {
            if (p_collider.GetComponent<NpcAI>())
            {
                // Double the hero's atk: atk 25 deals 50.
                p_collider.GetComponent<NpcAI>().Hp -= HeroManager.Instance.mainHero.atk * 2;
            }

            Invoke("GetDir", 0.2f);
        }
    }

    void OnDestroy()
    {
        Instantiate(Resources.Load("bombEffect/bz03"), transform.position, Quaternion.identity);
    }
}
