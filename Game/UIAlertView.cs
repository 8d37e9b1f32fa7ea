/*
 * Modal alert that shows a message, one or two action buttons with an optional close X, and
 * optionally a row of reward icons, then reports which button was pressed through one of three
 * tag-carrying delegates. A caller sets it up after instantiation with a button mode, texts, a tag
 * and delegates, calling SetItems last because SetItems reads showEffect. While alive it hides the
 * tank models and, when the effect is on, fades the menu panels to zero alpha. OnDisable and
 * OnDestroy undo this when a button destroys the object.
 */
using UnityEngine;

public class UIAlertView : MonoBehaviour {
	
	public GameObject buttonCancel;
	public GameObject buttonEnterLeft;
	public GameObject buttonEnterMid;
	public GameObject bt_Close_X;
	public GameObject Bg;
	public UILabel messageLabel;
	public UILabel abountLabel;
	
	public delegate void Enter(string tag);
	public delegate void Back(string tag);
	public delegate void Close(string tag);
	
	/// <summary>
	/// All three start bound to a logging stub in Awake, so a button pressed before its
	/// Set*Delegate call logs a message instead of throwing.
	/// </summary>
	private Enter onEnter;
	private Back onBack;
	private Close onClose;
	
	/// <summary>
	/// Passed unchanged to whichever delegate fires, so one handler can tell several alerts apart;
	/// it stays empty unless SetTag is called.
	/// </summary>
	string m_tag;
	
	int itemCount;
	
	/// <summary>
	/// Remembered by SetItems so OnDisable can reactivate the same object; it stays null if
	/// SetItems is never called.
	/// </summary>
	GameObject tanks;
	void Awake () {
		onEnter = null;
		onBack = null;
		onClose = null;
		
		buttonCancel.SetActive(false);
		buttonEnterLeft.SetActive(false);
		buttonEnterMid.SetActive(true);
		
		m_tag  = string.Empty;
		UIEventListener.Get(buttonCancel).onClick = OnCloseCallbakc;
		UIEventListener.Get(buttonEnterLeft).onClick = OnEnterCallbakc;
		UIEventListener.Get(buttonEnterMid).onClick = OnEnterCallbakc;
		UIEventListener.Get(bt_Close_X).onClick = BT_Close_XCallback;
		
		onEnter = OnenterDele;
		onBack = OnenterDele;
		onClose = OnenterDele;
		
		// Paired with the restores in OnDestroy; the UIShop branch runs only when a shop instance
		// exists.
		Tank2DModelManager.Instance.SetHideTank();
		if(UIShop.Instance)
			UIShop.Instance.tanks.SetActive(false);
	}
	
	void OnDestroy ()
	{
		Tank2DModelManager.Instance.EnableTank();
		if(UIShop.Instance)
			UIShop.Instance.tanks.SetActive(true);
	}

	public void SetEnterDelegate (Enter dele) {
		onEnter = dele;
	}
	
	public void SetBackDelegate (Back dele) {
		onBack = dele;
	}
	
	public void SetCloseDelegate (Close dele) {
		onClose = dele;
	}
	
	public void SetModeOneButton(string _label) {
		buttonCancel.SetActive(false);
		buttonEnterLeft.SetActive(false);
		buttonEnterMid.SetActive(true);
		bt_Close_X.SetActive(false);
		
		buttonEnterMid.transform.FindChild("Label").GetComponent<UILabel>().text = _label;
	}

	/// <summary>
	/// Same as SetModeOneButton except that the close X is visible, and pressing it fires onClose.
	/// </summary>
	public void SetModeTwoButton(string _label) {
		buttonCancel.SetActive(false);
		buttonEnterLeft.SetActive(false);
		buttonEnterMid.SetActive(true);
		bt_Close_X.SetActive(true);
		
		buttonEnterMid.transform.FindChild("Label").GetComponent<UILabel>().text = _label;
	}
	
	/// <summary>
	/// Read only inside SetItems, so SetEffectState must be called before SetItems to have any
	/// effect.
	/// </summary>
	bool showEffect = true;
	public void SetEffectState(bool p_state)
	{
		showEffect = p_state;
	}
	
	/// <summary>
	/// The left button fires onEnter and cancel fires onBack; the middle enter button is hidden.
	/// </summary>
	public void SetModeThreeButton(string _label1, string _label2) {
		buttonCancel.SetActive(true);
		bt_Close_X.SetActive(true);
		buttonEnterLeft.SetActive(true);
		buttonEnterMid.SetActive(false);
		
		buttonEnterLeft.transform.FindChild("Label").GetComponent<UILabel>().text = _label1;
		buttonCancel.transform.FindChild("Label").GetComponent<UILabel>().text = _label2;
	}
	
	public void SetTag (string s) {
		m_tag = s;
	}

	public void SetAbount(string _s){
		this.abountLabel.text = _s;
	}
	
	public void SetLabelText (string s) {
		messageLabel.text = s;
	}

	public enum DisplayType
	{
		bigIco, smallIco
	}

	public void SetItems (AlertItem[] items, DisplayType _type) {	

		tanks = GameObject.FindGameObjectWithTag("UIModelCamera");
		if(tanks && tanks.activeSelf)
			tanks.SetActive(false);

		itemCount = items.Length;
		// Centres big icons that step by 110: 3 items give a span of 320 and x positions -160, -50
		// and 60.
		float _moveDirectX = itemCount * 110 - 10;
		float _moveDirectX_2 = itemCount * 80 - 10;
		// Small icons step by 80, and odd counts shift right by 40: 3 items give -75, 5 and 85,
		// while 2 items give -75 and 5.
		int _overrunX = (itemCount % 2) * 40;

		for(int i=0; i<itemCount; i++){
			GameObject m_icoObj;
			if(_type == DisplayType.bigIco)
			{
				m_icoObj = NGUITools.AddChild(Bg, Resources.Load("AlertIcon") as GameObject);
			}
			else
			{
				m_icoObj = NGUITools.AddChild(Bg, Resources.Load("AlertIconOfSmall") as GameObject);
			}
			UISprite m_icoSp = m_icoObj.transform.GetComponent<UISprite>();
			m_icoSp.spriteName = items[i].Imagename;
			// An ID of "-1" skips the warehouse lookup; any other ID gets a tap prompt only if the
			// warehouse recognises it.
			if(items[i].ID != "-1" && ServerData.Instance.IsWareHouseId(items[i].ID))
				UISpritePromptInfo.Get(m_icoSp.gameObject).SetInfo(items[i].ID, 0);
			if(_type == DisplayType.bigIco)
			{
				m_icoObj.transform.localPosition = new Vector3( - _moveDirectX/2 + 110 * i, m_icoObj.transform.localPosition.y, m_icoObj.transform.localPosition.z);
			}
			else
			{
				m_icoObj.transform.localPosition = new Vector3( - _moveDirectX_2/2 + _overrunX + 80 * i,  m_icoObj.transform.localPosition.y - 110, m_icoObj.transform.localPosition.z);
			}
			
			// The count label is hidden by default and shown only for counts above 1: a count of 5
			// reads "x5" and 12 reads "12".
			m_icoObj.transform.GetChild(0).gameObject.SetActive(false);

			if(items[i].Count>1){
				m_icoObj.transform.GetChild(0).gameObject.SetActive(true);
				UILabel m_countText = m_icoObj.transform.GetChild(0).transform.GetComponent<UILabel>();
				if(items[i].Count<10)
					m_countText.text = "x"+items[i].Count.ToString();
				else
					m_countText.text = items[i].Count.ToString();
			}

		}

		transform.localPosition = new Vector3(0,0,-500);
		
		// Plays the level-up sound and sets the alpha to zero on every UIPanel directly under each
		// manager's first child.
		if(showEffect)
		{
			AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/level_up"), transform, false).Play();
			if(MenuSceneUIManager.Instance)
			{
				Transform _trans = MenuSceneUIManager.Instance.transform.GetChild(0);
				for(int i=0; i<_trans.childCount; i++)
				{
					if(_trans.GetChild(i).GetComponent<UIPanel>())
						_trans.GetChild(i).GetComponent<UIPanel>().alpha = 0;
				}
			}
			if(PublicUIManager.Instance)
			{
				Transform _trans = PublicUIManager.Instance.transform.GetChild(0);
				for(int i=0; i<_trans.childCount; i++)
				{
					if(_trans.GetChild(i).GetComponent<UIPanel>())
						_trans.GetChild(i).GetComponent<UIPanel>().alpha = 0;
				}
			}
		}
	}
		
	
	/// <summary>
	/// Runs on Destroy before OnDestroy. It restores alpha 1 whether or not SetItems faded
	/// anything, and it also covers the menu manager's direct children, not only those under its
	/// first child.
	/// </summary>
	void OnDisable ()
	{
		if(tanks && !tanks.activeSelf)
			tanks.SetActive(true);

		if(PublicUIManager.Instance)
		{
			Transform _trans = PublicUIManager.Instance.transform.GetChild(0);
			for(int i=0; i<_trans.childCount; i++)
			{
				if(_trans.GetChild(i).GetComponent<UIPanel>())
					_trans.GetChild(i).GetComponent<UIPanel>().alpha = 1;
			}
		}

		if(MenuSceneUIManager.Instance)
		{
			Transform _trans = MenuSceneUIManager.Instance.transform;
			for(int i=0; i<_trans.childCount; i++)
			{
				if(_trans.GetChild(i).GetComponent<UIPanel>())
					_trans.GetChild(i).GetComponent<UIPanel>().alpha = 1;
			}
			_trans = MenuSceneUIManager.Instance.transform.GetChild(0);
			for(int i=0; i<_trans.childCount; i++)
			{
				if(_trans.GetChild(i).GetComponent<UIPanel>())
					_trans.GetChild(i).GetComponent<UIPanel>().alpha = 1;
			}
		}
	}


	
	void OnenterDele (string s) {
		Debug.Log("==TANK== UIAlertView : Don't set the Button Call back");
	}
	
	/// <summary>
	/// Each button handler follows the same order: set the game state to Gameing, call its delegate
	/// with m_tag, then destroy the alert, which triggers OnDisable and OnDestroy to restore what
	/// Awake and SetItems hid.
	/// </summary>
	void OnEnterCallbakc(GameObject _button) {
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
		onEnter(m_tag);
		Destroy(gameObject);
	}
	
	void OnCloseCallbakc(GameObject _button) {
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
		onBack(m_tag);
		Destroy(gameObject);
	}
	
	void BT_Close_XCallback(GameObject _bt)
	{
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
		onClose(m_tag);
		Destroy(gameObject);
	}
}
