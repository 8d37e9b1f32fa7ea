/*
 * Hides its own object when the confirm button is clicked, so it can be shown again later.
 */
using UnityEngine;

public class UILightingShangXian : MonoBehaviour {
	public GameObject buttonAff;

	// Use this for initialization
	void Awake(){
		UIEventListener.Get (buttonAff).onClick = OnAffirmCallback;
	}

	void OnAffirmCallback(GameObject _button){
		gameObject.SetActive (false);
	}

}
