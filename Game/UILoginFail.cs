/*
 * Confirmation panel that hides the tanks object while shown and restores it when hidden; Yes
 * closes the panel and opens the login screen, and No does nothing.
 */
using UnityEngine;
using LitJson;

public class UILoginFail : MonoBehaviour {

	public GameObject tanks;
	public GameObject buttonYes;
	public GameObject buttonNo;

	void Awake()
	{
		UIEventListener.Get(buttonYes).onClick = OnYes;
		UIEventListener.Get(buttonNo).onClick = OnNo;
	}

	void OnEnable(){
		tanks.SetActive(false);
	}

	void OnDisable(){
		tanks.SetActive(true);
	}

	void OnYes(GameObject _button)
	{
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.loginGUI.SetActive(true);
	}

	void OnNo(GameObject _button)
	{
	}
}
