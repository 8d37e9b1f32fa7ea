/*
 * Self-destruct behaviour added to the copies made by NormalAI.HpChange: while alive and while the
 * hero has HP, it turns toward the hero and advances 5 units per second; within 3 units it starts
 * Baozha.
 */
using UnityEngine;
using System.Collections;

public class ZibaoAI : MonoBehaviour
{
    private NpcAI _ai;
    private Transform _transform;
    void Start()
    {
        _transform = transform;
        _ai = transform.GetComponent<NpcAI>();
    }
    void Update()
    {
        if (_ai.Hp <= 0)
            return;
        if(HeroManager.Instance.mainHero.Hp > 0)
              _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
        else
            return;
        _transform.Translate(_transform.forward * 5 * Time.deltaTime, Space.World);
        if (Vector3.Distance(_transform.position, _ai.HeroPos) < 3)
        {
            StartCoroutine("Baozha");
        }
    }

    private IEnumerator Baozha()
    {
        // HP is zeroed before the wait so Update stops and the explosion starts only once; the
        // hero is hit for atk only if still within 3 units a second later.
        _ai.Hp = 0;
        yield return new WaitForSeconds(1f);
        if (Vector3.Distance(_transform.position, _ai.HeroPos) < 3)
        {
            HeroManager.Instance.mainHero.Hp -= _ai.atk;
          
        }
        Instantiate(Resources.Load("bombEffect/bztx013"), _transform.position, Quaternion.identity);




    }

}
