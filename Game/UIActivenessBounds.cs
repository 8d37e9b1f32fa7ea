/*
 * Reward popup showing one icon and an "x"-prefixed count, reached through a static Instance that
 * is set only once Awake has run; YesCallback hides it and shows mainGUI.
 */
using UnityEngine;

public class UIActivenessBounds : MonoBehaviour
{
	public UILogin login;
	private static UIActivenessBounds instance;
	public static UIActivenessBounds Instance{get{return instance;}}
	
	public UISprite ico;
	public UILabel num;
	
	void Awake ()
	{
		instance = this;  
	}
	
	void Update ()
	{
	
	}
	
	public void SetShow(string _ico,string _num)
	{
		gameObject.SetActive(true);
		ico.spriteName=_ico;
		num.text="x"+_num;
		// Resizes the sprite to the new image's native size once its name is set.
		ico.MakePixelPerfect();
	}

	public void YesCallback() 
	{
		if(MenuSceneUIManager.Instance.loginGUI.activeSelf)
		{
		}
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}

}
