/*
 * Add-friend dialog: while it is open it hides the model camera object (if one is active) and
 * AccountGUI. It sends the entered nickname to the server and maps the reply code to a friendly
 * prompt. Closing it restores AccountGUI, and OnDisable reactivates the camera object.
 */
using UnityEngine;
using LitJson;

public class UIAddFirend : MonoBehaviour
{

	public GameObject bt_Close;
	public GameObject bt_YaoQing;
	
	public UIInput nickName;
	public UILabel la_Prompt;
	
	private GameObject tanks;
	
	void Awake()
	{
		UIEventListener.Get(bt_Close).onClick=BT_CloseCallback;
		UIEventListener.Get(bt_YaoQing).onClick=BT_YaoQingCallback;
	}

	void OnEnable()
	{
		// The object is found by tag each time the panel opens; it stays null when no such object
		// exists, and both null checks handle that.
		tanks = GameObject.FindGameObjectWithTag("UIModelCamera");
		if(tanks&&tanks.activeSelf)
		{
			tanks.SetActive(false);
		}
		MenuSceneUIManager.Instance.AccountGUI.SetActive(false);
	}

	void OnDisable()
	{
		if(tanks&&!tanks.activeSelf)
		{
			tanks.SetActive(true);
		}
	}
	
	private void BT_CloseCallback(GameObject _bt)
	{
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
	}

	private void BT_YaoQingCallback(GameObject _bt)
	{
		// An empty nickname shows a prompt and skips the request.
		if(nickName.value == string.Empty)
		{
			UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.UserNull);
			return;
		}
		
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_AddFirend(), ServerManager.Form_AddFirend(nickName.value), OHTTP_AddFriend);
	}

	private void OHTTP_AddFriend(string p_text)
	{
		Debuger.Log("OHTTP_AddFriend>>"+p_text);
		JsonData jd=JsonMapper.ToObject(p_text);
		 
		// Reply codes not listed here show no prompt; "-1023" reuses the success prompt.
		switch (jd["ret"].ToString())
		{
			case "1000":
				//显示“已成功发出请求”
				UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.AddFirendRequestOver);
				break;
			case "-1019":
				//显示“没找到此用户”
				UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.UserNone);
				break;
			case "-1020":
				//是好友
				UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.IsFirend);
				break;
			case "-1022":
				//是自己
				UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.IsSelf);
				break;
			case "-1023":
				//重复请求加好友
				UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.AddFirendRequestOver);
				break;
		}
	}	
}
