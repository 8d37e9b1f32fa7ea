/*
 * Confirmation popup whose button only hides it; hiding re-shows the tanks object through
 * OnDisable.
 */
using UnityEngine;

public class UIShouChongLingQu : MonoBehaviour {

	public GameObject tanks;
	public GameObject buttonA;
	public UILabel about;
	// Use this for initialization
	void Awake () {
		UIEventListener.Get(buttonA).onClick=OnQueDing;
	}
	
	void OnDisable()
	{
		tanks.SetActive(true);
	}
	
	void OnQueDing(GameObject _button)
	{
		gameObject.SetActive(false);
	}
}
