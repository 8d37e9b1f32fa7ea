/*
 * Yes/no dialog shown when an SDK login doesn't match the account already in the game. Create adds
 * the prefab under PublicUIManager's first child and picks the message with SetPrompt. Yes signs
 * out, clears the game's UI and restarts login through the "logout" scene. No only closes the
 * dialog and restarts login if there is no current login.
 */
using UnityEngine;

public class UISDKLoginPrompt : MonoBehaviour 
{
	private Transform _transform;
	private GameObject _btCannel;
	private GameObject _btAffirm;
	private UILabel _textPrompt;

	private LoginPromptType _type;
	private void Awake()
	{
		_transform = transform;
		_btCannel = _transform.Find("Ani").Find("ButtonCannel").gameObject;
		_btAffirm = _transform.Find("Ani").Find("ButtonYes").gameObject;
		_textPrompt = _transform.Find("Ani").Find("prompt").GetComponent<UILabel>();
		UIEventListener.Get(_btAffirm).onClick = BtAffirm;
		UIEventListener.Get(_btCannel).onClick = BtCannel;

	}
	
	/// <summary>
	/// Unity's Destroy only takes effect at the end of the frame, so the rest of this method still
	/// runs. Sign-out comes first, then all screens and overlays are removed before the scene
	/// change, and JoinGame starts the new login.
	/// </summary>
	private void BtAffirm(GameObject p_bt)
	{
		Destroy(gameObject);
		LeapSDKMananger.Instance.SignOut();
		//销毁所有的ui
		UIMananger.Instance.DestroyAll();
		//退出到登陆界面
		PublicUIManager.Instance.GameGUI.SetActive (false);
		PublicUIManager.Instance.PauseGUI.SetActive (false); 
		PublicUIManager.Instance.OverGUI.SetActive (false);
		PublicUIManager.Instance.TeachSayGUIingame.SetActive(false);
		PublicUIManager.Instance.teachGUI.SetActive(false);
		PublicUIManager.Instance.ReviveGUI.SetActive (false);
		Application.LoadLevel ("logout");
		
		LeapSDKMananger.Instance.JoinGame ();
	}
	
	/// <summary>
	/// Closes the dialog; a player who is still logged in keeps the current session.
	/// </summary>
	private void BtCannel(GameObject p_bt)
	{
		Destroy(gameObject);
		if(!LeapSDKMananger.Instance._isLogin)
		{
			LeapSDKMananger.Instance.JoinGame ();
		}
	}
	

	/// <summary>
	/// A type not listed in the switch leaves the label's text as it was.
	/// </summary>
	public void SetPrompt(LoginPromptType p_type)
	{
		_type = p_type;

		switch(p_type)
		{
		case LoginPromptType.QQdifferentAccount:
			_textPrompt.text = "此QQ帐号与当前游戏登录的QQ帐号不一致，是否切换帐号";
			break;
		case LoginPromptType.QQdifferentPlatforms:
			_textPrompt.text = "此QQ帐号与当前游戏登录的微信帐号不一致，是否切换帐号";
			break;
		case LoginPromptType.WXdifferentAccount:
			_textPrompt.text = "此微信帐号与当前游戏登录的微信帐号不一致，是否切换帐号";
			break;
		case LoginPromptType.WXdifferentPlatforms:
			_textPrompt.text = "此微信帐号与当前游戏登录的QQ帐号不一致，是否切换帐号";
			break;
		}
	}

	public static void Create(LoginPromptType p_type)
	{
		GameObject obj =  NGUITools.AddChild(PublicUIManager.Instance.transform.GetChild(0).gameObject, Resources.Load ("GUI/Panel_SDKLoginPrompt") as GameObject);
		obj.GetComponent<UISDKLoginPrompt> ().SetPrompt (p_type);
	}




}
