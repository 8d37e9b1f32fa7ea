/*
 * Chaser that turns 10 percent toward the main hero each frame and, while farther than 3 units
 * away, moves 5 units per second along its facing in world space; every 0.5 s it calls gongji.
 * Start looks up its zidanW child.
 */
using UnityEngine;

public class ZhizhuAI : StraightBulletManager
{
    private Transform _transform;
    private float timer = 0.0f;
    private Transform zw;
    private Transform[] child;
    private float Jtimer = 0.5f;
    // Use this for initialization
    void Start () {
        _transform = transform;
        // The path lookup is built from this object's name, so it finds the first object matching
        // that name.
        zw = GameObject.Find(transform.name + "/zidanW").transform;

    }
	
	// Update is called once per frame
	void Update () {
        
         _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.LookRotation(HeroManager.Instance.mainHero.transform.position - _transform.position), 0.1f);
        if (Vector3.Distance(HeroManager.Instance.mainHero.transform.position, transform.position) > 3)
            _transform.Translate(_transform.forward * 5 * Time.deltaTime, Space.World);

        timer += Time.deltaTime;
        if(timer > Jtimer)
        {
            gongji();
            timer = 0.0f;
        }
    }

    void gongji()
    {
       
    }
}
