/*
 * Singleton that survives scene loads and holds UI panels and audio clips shared across scenes.
 * Awake keeps the first instance and marks its object to persist. Start plays menu music, briefly
 * switches each shared panel on and off so its scripts initialize, caches the UIOver component and
 * hides the game panel. CreateAlertView adds a new alert panel under this object on demand.
 */
using UnityEngine;

public class PublicUIManager : MonoBehaviour
{
    private static PublicUIManager instance;
    
    public AudioClip _buttonAudio;
	public AudioClip _loadingAudio;
	public AudioClip _upLevel;
	
	
    #region 驾驶员


	public GameObject DriverRule;



    #endregion


    #region LoadingGUI

    public GameObject GUIGameLoad;

    #endregion

    #region PromptGUI

    public GameObject GUIPrompt;

    #endregion

    #region Input

    public GameObject GUIInputBan;

    #endregion

    #region NetWorking

    public GameObject GUINetworking;

    #endregion

    #region 钻石不足

    public GameObject LackOfDiamond;

    #endregion

    #region 金币不足

    public GameObject LackOfGold;

    #endregion

    #region 连击

    public GameObject lianJIUI;

    #endregion

    #region 战斗界面

    public GameObject GameGUI;
    public GameObject PauseGUI;
    public GameObject ReviveGUI;
    public GameObject OverGUI;
	[HideInInspector]
	public UIOver uiOver;

    public GameObject BackgroundGUI;
    public GameObject DialogGUI;
    public GameObject TeachSayGUIingame;

    public GameObject Warning;

    #endregion
    
    public GameObject teachGUI;
    
    public static PublicUIManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if ((instance != null) && (instance != this))
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }

        // This also runs on a duplicate that was just scheduled for destruction; the duplicate is
        // still removed at the end of the frame.
        DontDestroyOnLoad(gameObject);
    }

    public void HideAll()
    {
        GameGUI.SetActive(false);
        PauseGUI.SetActive(false);
        ReviveGUI.SetActive(false);
        OverGUI.SetActive(false);
    }

    void Start()
    {
        AudioManager.Instance.PlayBG(AudioManager.Instance.clipBgMenu);
        // Each on-then-off pair lets the panel's scripts run their first-activation setup while
        // the panel stays hidden.
        GUIPrompt.SetActive(true);
        GUIPrompt.SetActive(false);
        GUIInputBan.SetActive(true);
        GUIInputBan.SetActive(false);
        GUINetworking.SetActive(true);
        GUINetworking.SetActive(false);
        GUIGameLoad.SetActive(true);
        GUIGameLoad.SetActive(false);
        DialogGUI.SetActive(true);
        DialogGUI.SetActive(false);
        TeachSayGUIingame.SetActive(true);
        TeachSayGUIingame.SetActive(false);

		// Cached once here, so uiOver is null until Start has run.
		uiOver = OverGUI.GetComponent<UIOver>();
        GameGUI.SetActive(false);
    }
    
    public UIAlertView CreateAlertView()
    {
        // Loads the "Panel_Alert" prefab from Resources on every call and parents a new copy under
        // this object, so each call returns a separate alert.
        GameObject uiAlerview = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("Panel_Alert"));
         
        return uiAlerview.transform.GetComponent<UIAlertView>();
    }
}
