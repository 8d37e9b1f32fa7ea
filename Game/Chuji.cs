/*
 * Triggers a UI effect: shandian finds the object named chuji_effct_from and hands it to shandain,
 * which starts that object's TweenPosition.
 */
using UnityEngine;

public class Chuji : MonoBehaviour {

	public static Chuji instance;
	
	public static Chuji Instance
	{
		get{ if(instance==null)
		    {
			       instance=new Chuji();
		     }
		return instance;
		}
	}
	public Transform from;
	private GameObject sd1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void shandian()
	{
		Debug.Log("sahndian");
		sd1 = GameObject.Find ("chuji_effct_from");
		shandain (sd1 );
		
	}
	public void shandain(GameObject from)
	{
		Debug.Log("sahndian(gameobjce SD)");
		
		from.GetComponent<TweenPosition>().enabled =true;
		// The star effect spawns only if the object sits exactly at (70, -530, 0) at that moment,
		// and it is placed at the object's origin as a child.
		if (from.transform.localPosition == new Vector3(70,-530,0))
		{
			GameObject yi =Instantiate(Resources.Load("Effect_UI/star"))as GameObject;
			yi.transform.parent =from.transform;
			yi.transform.localPosition = Vector3.zero ;
			yi.transform.localScale = Vector3.one;
			
		}
	}
}
