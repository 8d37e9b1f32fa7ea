/*
 * Server-select screen that shows the chosen zone with its status tag and a tap-to-change hint,
 * and leads into the game, to the server list, or back to login. Awake ends by queuing its own
 * destruction and calling the join handler at once, so entry proceeds without a click.
 */
using UnityEngine;

public class UIServerSelect : MonoBehaviour {

	private GameObject btJoinGame = null;
	private GameObject btBack = null;

	private UILabel textServer = null;


	void Awake()
	{
		btJoinGame = transform.FindChild("ani").FindChild("Button_JoinGame").gameObject;
		btBack = transform.FindChild("ani").FindChild("Button_Back").gameObject;
		textServer = transform.FindChild("ani").FindChild("abount").GetComponent<UILabel>();

		UIEventListener.Get(btJoinGame).onClick = BtJoinGameCallback;
		UIEventListener.Get(textServer.gameObject).onClick = BtServerListCallback;
		UIEventListener.Get(btBack).onClick = BtBackCallback;

		textServer.text = SystemServer.Instance.selectZong.names + SystemServer.Instance.GetZoneTag(SystemServer.Instance.selectZong.stattus)+"  [ffffff][u]点击换区[/u]";
		Destroy(gameObject);
		BtJoinGameCallback(gameObject);
	}

	void BtServerListCallback(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(gameObject);
		UIMananger.Instance.InstantiateUI(GameUI.ServerList);
	}

	void BtJoinGameCallback(GameObject p_bt)
	{
		// The status string must be numeric, since int.Parse throws otherwise; a value of 0 or
		// below stops here with the server-error prompt.
		int _status = int.Parse(SystemServer.Instance.selectZong.stattus);
		if (_status <= 0)
		{
			Debug.Log("server Status:"+_status);
			UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.ServerError);
			return;
		}
		UIMananger.Instance.DestroyUI(gameObject);
		// Only a zone with positive status reaches login set-up and hides the SDK toolbar.
		UILogin.Instance.InitBasicInfo();
		SDKMananger.Instance.HideToolBar();
	}

	void BtBackCallback(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(gameObject);
		MenuSceneUIManager.Instance.loginGUI.SetActive(true);
	}
}
