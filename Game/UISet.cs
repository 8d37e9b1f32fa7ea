/*
 * Settings panel that wires its buttons to the audio flags and to other menu panels held by
 * MenuSceneUIManager. Enabling it hides the tanks object and copies the Global music and sound
 * flags into the toggles; disabling it shows the tanks again. The user-center button's label and
 * handler depend on the channel.
 */
using UnityEngine;

public class UISet : MonoBehaviour {
	private Transform mTransform;
	public GameObject buttonBack;
	public GameObject buttonMusic;
	public GameObject buttonSound;
	public GameObject buttonAutoFire;
	public GameObject buttonLogout;
	public GameObject btGongGao;
	public GameObject btHelp;
	public GameObject btUserCenter;
	GameObject btCDKey = null;

	public GameObject tanks;
	
    void Awake()
	{
		mTransform = transform;

		btCDKey = mTransform.FindChild("Child").FindChild("Button_CDkey").gameObject;
		btCDKey.SetActive(false);
		// The CD-key button shows only when the server data enables it, but its click handler is
		// wired either way.
		if(ServerData.Instance.database.openCDKey){
			btCDKey.SetActive(true);
		}
		
		UIEventListener.Get(btCDKey).onClick = BtCDKeyCallback;

		UIEventListener.Get(buttonBack).onClick = OnBackCallback;
		UIEventListener.Get(buttonMusic).onClick = OnMusicCallback;
		UIEventListener.Get(buttonSound).onClick = OnSoundCallback;
		UIEventListener.Get(buttonLogout).onClick = OnLogoutCallback;
		UIEventListener.Get(btGongGao).onClick = BT_GongGaoCallback;
		UIEventListener.Get(btHelp).onClick = BT_HelpCallback;

		// The KuaiYong channel gets a user-center button that opens the iOS SDK toolbar; every
		// other channel gets a customer-service prompt instead.
		if(IDDataMananger.mChannel == ChannelType.KuaiYong)
		{
			btUserCenter.transform.FindChild("Label").GetComponent<UILabel>().text = "用户中心";
		    UIEventListener.Get(btUserCenter).onClick =BtUserCenter;
		}else{
			btUserCenter.transform.FindChild("Label").GetComponent<UILabel>().text = "客服信息";
			UIEventListener.Get(btUserCenter).onClick = BtCSIMCallback;
		}
	}

	void OnEnable()
	{
		// tanks is optional; Unity's null check skips it when unassigned.
		if(tanks)
		tanks.SetActive(false);
		RefreshMusic();
		RefreshSound();
	}
	void RefreshMusic()
	{
		if(Global.Instance.Music)
		{
		    buttonMusic.GetComponent<UIToggle>().startsActive = true;
		}
		else
		    buttonMusic.GetComponent<UIToggle>().startsActive = false;
	}
	void RefreshSound()
	{
		if(Global.Instance.Sound)
		{
			buttonSound.GetComponent<UIToggle>().startsActive = true;
		}
		else
			buttonSound.GetComponent<UIToggle>().startsActive = false;
	}

	void OnDisable()
	{
		if(tanks)
		tanks.SetActive(true);
	}

	void BtCDKeyCallback(GameObject p_bt)
	{
		MenuSceneUIManager.Instance.cdKeyGUI.SetActive(true);
	}
	void BT_GongGaoCallback(GameObject _bt)
	{
		MenuSceneUIManager.Instance.gongGaoGUI.SetActive(true);
	}
	void BT_HelpCallback(GameObject p_bt)
	{
		MenuSceneUIManager.Instance.helpGUI.SetActive(true);
	}

	void OnBackCallback(GameObject _button)
	{
		gameObject.SetActive(false);
	}

	void OnMusicCallback(GameObject _button)
	{
		if (Global.Instance.Music)
		{
			Global.Instance.Music = false;
			// Music stops or resumes the AudioManager's own AudioSource at once, while the sound
			// handler below only changes the stored flag.
			AudioManager.Instance.GetComponent<AudioSource>().Stop();
		}
		else
		{
			Global.Instance.Music = true;
			AudioManager.Instance.GetComponent<AudioSource>().Play();
		}
	}
	void OnSoundCallback(GameObject _button)
	{
		if (Global.Instance.Sound)
		{
			Global.Instance.Sound = false;
		}
		else
		{
			Global.Instance.Sound = true;
		}
	}
	//切换账号
	void OnLogoutCallback(GameObject _button)
	{
		MenuSceneUIManager.Instance.logoutGUI.SetActive(true);
	}

 	void BtUserCenter(GameObject p_bt)
	{
		IOSSDKManager.Instance.IOSShowToolBar();
	}

	void BtCSIMCallback(GameObject p_bt)
	{
		UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.CSIM);
	}
}
