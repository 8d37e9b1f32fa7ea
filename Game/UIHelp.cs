/*
 * Help panel whose back button hides it and reactivates the menu's account and main GUIs.
 */
using UnityEngine;

public class UIHelp : MonoBehaviour {

	public GameObject buttonBack;

	void Awake() {
		UIEventListener.Get(buttonBack).onClick = OnBackCallback;
	}

	void OnBackCallback(GameObject _button) {
		gameObject.SetActive (false);
		MenuSceneUIManager.Instance.AccountGUI.SetActive (true);
		MenuSceneUIManager.Instance.mainGUI.SetActive (true);
	}
}
