/*
 * Drives the start screen and hands off to the main scene. Start calls M_Start, which runs the
 * Load coroutine to play music when it is enabled and to show the story animation. StartTankCome
 * is called from elsewhere and runs TankCome, which reveals the game logo, the tank, the title and
 * the start button in timed steps. Clicking the start button shows the loading UI and requests the
 * full configuration from the server. HTTPF_Version then fills the VIP, shop, achievement and
 * login-bonus data from the reply and loads the Main scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class LogoUI : MonoBehaviour {
	
	public GameObject companyLogo;
	public GameObject gameLogo;
	public AudioSource audi;
	public GameObject buttonStart;
	public GameObject startText;
	public UILogoTank logoTank;
	public GameObject logoTite;
	public GameObject prompt;			// 连接服务器中。。。
	public GameObject initPointOfStartBg;
	public GameObject endPointOfStartBg;
	public GameObject startBg;
	public GameObject LoadUI;
	public GameObject storyAnimation;
	/// <summary>
	/// Awake sets this without checking for a duplicate, so a LogoUI that wakes later replaces the
	/// earlier one.
	/// </summary>
	private static LogoUI instance;
	
	public static LogoUI Instance
	{
		get
		{
			return instance;
		}
	}

	#region 系统方法

	void Awake () 
	{
		instance = this;
		companyLogo.SetActive(false);
		gameLogo.SetActive(false);
		// The click handler is registered before the button is hidden, so it is ready when
		// TankCome turns the button back on.
		UIEventListener.Get(buttonStart).onClick=OnStartCallback;
		buttonStart.SetActive(false);
		startText.SetActive(false);
		logoTite.SetActive(false);
		startBg.SetActive(false);
		// Puts the start background at its initial point so that TankCome's tween slides it from
		// there to endPointOfStartBg.
		startBg.transform.position = initPointOfStartBg.transform.position;
	}
	
	// Use this for initialization
	void Start () 
	{
		M_Start();
	}
	
	#endregion
	
	#region 启动动画及流程
	/// <summary>
	/// 开场启动方法
	/// </summary>
	public void M_Start(){
		// The coroutine is started by name, so StopCoroutine("Load") can stop it.
		StartCoroutine("Load");
		HideLogo();
	}
	
	/// <summary>
	/// 隐藏Logo的方法
	/// </summary>
	private void HideLogo(){
		// Requires companyLogo's parent to carry a Camera component.
		companyLogo.transform.parent.GetComponent<Camera>().backgroundColor=Color.black;
		companyLogo.SetActive(false);
	}
	
	private IEnumerator Load()
	{
		// A zero-second wait still puts the rest of the coroutine off to a later frame.
		yield return new WaitForSeconds(0f);
		if(Global.Instance.Music){
			audi.Play();
		}
		companyLogo.SetActive(false);
		storyAnimation.SetActive(true);
	}
	
	// 坦克进场
	public void StartTankCome()
	{
		// StartCoroutine cannot run on an inactive object, so the call is skipped while this
		// object is inactive.
		if(gameObject.activeSelf)
		StartCoroutine("TankCome");
	}
	
	private IEnumerator TankCome()
	{
		gameLogo.SetActive(true);
		logoTank.Come();
		// The one-second waits space out the reveal: the title appears one second after the tank
		// starts moving, and the button and text appear one second after that.
		yield return new WaitForSeconds(1f);
		logoTite.SetActive(true);
		yield return new WaitForSeconds(1f);
		buttonStart.SetActive(true);
		startText.SetActive(true);
		startBg.SetActive(true);
		// Slides the start background to its end point over 0.3 seconds.
		iTween.MoveTo(startBg,endPointOfStartBg.transform.position,0.3f);
	}
	#endregion
	
	void OnStartCallback(GameObject _button)
	{
		// Hiding the button at once keeps a second click from sending another request.
		buttonStart.SetActive(false);
		// 打开UI
		LoadUI.SetActive(true);
		// HTTPF_Version receives the response text.
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_AllConf(),HTTPF_Version);
	}

                private void HTTPF_Version(string p_text)
                {
                    Debuger.Log("HTTPF_Version>>" + p_text);
                    JsonData jd = JsonMapper.ToObject(p_text);
                    // Only a ret of "1000" is handled. Any other value leaves the button hidden
                    // and the loading UI showing, and no scene is loaded.
                    if (jd["ret"].ToString() == "1000")
                    {
                        SystemVIP.Instance.InitVIPBoundInfo(jd);
                        ShopManager.Instance.InitIAPConfig(jd);
                        SystemChengJiu.Instance.ConfigChengJiu(jd);
                        // Each series entry's gift becomes a BoundInfo, with its ratio read as an
                        // int from the same gift object. Entries typed "normal" go to
                        // LoginBoundInfo, and every other type goes to LoginKaiFu.
                        for (int i = 0; i < jd["data"]["seriesConfData"].Count; i++)
                        {
                            if (jd["data"]["seriesConfData"][i]["type"].ToString() == "normal")
                            {
                                BoundInfo boundInfo = new BoundInfo(jd["data"]["seriesConfData"][i]["gift"]);
                                boundInfo.ratio = (int)jd["data"]["seriesConfData"][i]["gift"]["ratio"];
                                UserData.Instance.LoginBoundInfo.Add(boundInfo);
                            }
                            else
                            {
                                BoundInfo boundInfo = new BoundInfo(jd["data"]["seriesConfData"][i]["gift"]);
                                boundInfo.ratio = (int)jd["data"]["seriesConfData"][i]["gift"]["ratio"];
                                UserData.Instance.LoginKaiFu.Add(boundInfo);
                            }
                        }
                        Application.LoadLevelAsync("Main");
                    }
                }
}
