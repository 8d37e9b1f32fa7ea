/*
 * Singleton overlay that Open and Close show or hide. OpenAni also shows the child animation, and
 * OnDisable always hides that animation again, so a later plain Open shows no animation.
 */
using UnityEngine;

public class M_UIInputBan : MonoBehaviour {
	
	private static M_UIInputBan instance;
	public static M_UIInputBan Instance
	{
		get
		{
			return instance;
		}
	}
	// Use this for initialization
	void Awake () {
		instance=this;
	}
	
	public GameObject ani;
	
	public void Open(){
		gameObject.SetActive(true);
	}
	
	public void Close(){
		gameObject.SetActive(false);
	}
	
	public void OpenAni(){
		gameObject.SetActive(true);
		ani.SetActive(true);
	}
	
	void OnEnable(){
        Debuger.Log("Ban.........");
	}
	
	void OnDisable(){
		ani.SetActive(false);
	}
}
