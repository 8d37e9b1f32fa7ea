/*
 * Lets the player pick one of two factions: the left button sends faction 0 and the right button
 * faction 1 to the server. A reply with ret "1000" stores the faction, closes this panel and opens
 * the join-faction window. The account GUI stays hidden while the panel is enabled.
 */
using UnityEngine;
using LitJson;

public class UISelectFaction : MonoBehaviour {
	private Transform mTransform;

	private GameObject btXiongYing = null;

	private GameObject btDuLang = null;

	void Awake()
	{
		mTransform = transform;

		btXiongYing = mTransform.FindChild("Button_Left").gameObject;
		btDuLang = mTransform.FindChild("Button_Right").gameObject;

		UIEventListener.Get(btXiongYing).onClick = BtXiongYingCallback;
		UIEventListener.Get(btDuLang).onClick = BtDuLangCallback;
	}

	void OnEnable()
	{
		MenuSceneUIManager.Instance.AccountGUI.SetActive(false);
	}

	void OnDisable()
	{
		MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
	}

	void BtXiongYingCallback(GameObject p_bt)
	{
		SelectFaction(0);
	}

	void BtDuLangCallback(GameObject p_bt)
	{
		SelectFaction(1);
	}

	void SelectFaction(int p_faction)
	{
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_SelectFaction(p_faction), FHttpSelectFaction);
	}
	
	void FHttpSelectFaction(string p_text){
		Debuger.Log("FHttpSelectFaction <<" + p_text);
		JsonData p_json = JsonMapper.ToObject(p_text);
		// Any other ret code leaves the panel open and changes nothing.
		if(p_json["ret"].ToString() == "1000"){
			UserData.Instance.InitFaction(p_json);
			gameObject.SetActive(false);
			UIMananger.Instance.InstantiateUI(GameUI.JoinFactionWin);
		}
	}
}
