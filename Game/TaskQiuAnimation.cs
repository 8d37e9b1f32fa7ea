/*
 * Moves its object toward the CoinPoint-tagged object at 13 units per second, under that object's
 * parent. When it is within one unit, it destroys itself and notifies UIGame.
 */
using UnityEngine;

public class TaskQiuAnimation : MonoBehaviour {

    private Transform _transform;
    private GameObject _destoryPoint;

    void Awake()
    {
        _transform = transform;
        _destoryPoint = GameObject.FindGameObjectWithTag("CoinPoint");
        _transform.parent = _destoryPoint.transform.parent;
    }

    void Update()
    {
            _transform.LookAt(_destoryPoint.transform.position);
            _transform.Translate(Vector3.forward * 13f * Time.deltaTime);

        if(Vector3.Distance(_transform.position, _destoryPoint.transform.position) < 1)
        {
            Destroy(gameObject);
            UIGame.Instance.TaskAnimation();
        }
        
    }
}
