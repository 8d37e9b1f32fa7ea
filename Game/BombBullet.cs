/*
 * Moves a projectile along its local down axis each frame until it enters a trigger tagged
 * MapBorder or Rampart. It then stops, spawns an effect at the main hero's position and
 * deactivates itself. Deactivation moves it back to the position recorded on its first enable, so
 * re-enabling it restarts the flight from there.
 */
using UnityEngine;
using System.Collections;

public class BombBullet : MonoBehaviour {
	
	/// <summary>
	/// 是否飞行
	/// </summary>
	bool move;
	/// <summary>
	/// 移动速度 默认为20m/s
	/// </summary>
	private float mySpeed = 20;
	/// <summary>
	/// 子弹飞行伤害 默认为2
	/// </summary>
	private int  atk = 2;
	/// <summary>
	/// 自身transform组件
	/// </summary>
	Transform myTransform;
	/// <summary>
	/// 静态的子弹位置
	/// </summary>
	Vector3 myPosition = Vector3.zero;
	
	public GameObject effect;
	
	int temp;
    void OnAwake()
    {
        myTransform = transform;
    }
	void OnEnable () 
	{
		// Only while myTransform is unset does this cache it and record the current position as
		// the return point; later enables keep that first point.
		if (myTransform==null)
		{
			myTransform = transform;
			myPosition = transform.position;
		}
	
		move = true;
		temp = 0;
	}
	

	void OnDisable () 
	{
		myTransform.position = myPosition ;
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	void OnTriggerEnter(Collider _other)
	  {
	  	if (!move) 
		{
			return;
		}
	  	if(_other.CompareTag("MapBorder"))
      	{
      		StartCoroutine("PlayEffect");
       	}
        if(_other.CompareTag("Rampart"))
        {
        	StartCoroutine("PlayEffect");
        }
	  }
	// Update is called once per frame
	void Update () 
	{
		if ( move ) 
		{
			myTransform.Translate(Vector3.down * Speed * Time.deltaTime);
		}
		
	}
	public float Speed
	{
		get
		{
			return mySpeed ;
		}
		set
		{
			mySpeed = value ;
		}
	}
	public int ATK
	{
		get
		{
			return atk ;
		}
		set
		{
			atk = value ;
		}
	}
	public void InitData(float _speed , int _atk )
	{
		Speed = _speed ;
		ATK = _atk ;
	}
	IEnumerator PlayEffect()
    {
    	// Clearing move first makes any further trigger hit return early, so the effect spawns
    	// once per flight.
    	if(move)
    	{
    		move = false;
    	}
    	
        Object.Instantiate(Resources.Load("SkillEffect/killall"), HeroManager.Instance.mainHero.transform.position, Quaternion.identity);
        gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
    }
}
