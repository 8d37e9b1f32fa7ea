/*
 * A re-login prompt: Awake binds the two buttons set in the inspector. Quit exits the application,
 * and login hides the prompt and starts the SDK login.
 */
using UnityEngine;

/// <summary>
/// UI重登录
/// </summary>
public class UIResetLogin : MonoBehaviour 
{
	//退出游戏按钮
	public GameObject btQuitGame;

	//登录按钮
	public GameObject btLogin;

	private void Awake()
	{
		UIEventListener.Get(btQuitGame).onClick = BtQuitCallback;
		UIEventListener.Get(btLogin).onClick = BtLoginCallback;
	}

	//退出按钮回调
	private void BtQuitCallback(GameObject p_bt)
	{
		Application.Quit();
	}

	//登录按钮回调
	private void BtLoginCallback(GameObject p_bt)
	{
		this.gameObject.SetActive(false);
		SDKMananger.Instance.Login();
	}
}
