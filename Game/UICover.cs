/*
 * Plays the cover screen's intro: logo, music, help and sound appear one after another through
 * chained Invoke calls. Then the start button appears, and Update makes its background blink.
 * Disabling hides them all and stops the blink, so each enable replays the sequence.
 */
using UnityEngine;

public class UICover : MonoBehaviour
{
	public GameObject logo;
	public GameObject music;
	public GameObject help;
	public GameObject sound;
	public GameObject startButton;
	public GameObject startButtonBg;
    public bool startAnimation;
	private float temp;
    private void Awake()
    {
    }

    private void OnEnable()
    {		
		// With no Global instance the first step waits 0.5 s instead of 0.1 s. The start button
		// then appears 0.8 s after enabling rather than 0.4 s.
		if (Global.Instance == null)
		{
			Invoke("DisplayLogo",0.5f);
			return;
		}
		
		NGUITools.SetActive(MenuSceneUIManager.Instance.AccountGUI ,false);
		Invoke("DisplayLogo",0.1f);
    }
		
    private void OnDisable()
    {
		logo.SetActive(false);
		music.SetActive(false);
		help.SetActive(false);
		sound.SetActive(false);
		startButton.SetActive(false);
		startButtonBg.SetActive(false);
		startAnimation = false;
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (startAnimation)
        {
            temp += Time.deltaTime;
            // temp adds up frame time, and each time it passes 0.5 s the background flips, about
            // once every half second.
            if (temp > 0.5f)
            {
                temp = 0;
                if (startButtonBg.activeSelf)
                {
                    startButtonBg.SetActive(false);
                }
                else
                {
                    startButtonBg.SetActive(true);
                }
            }
        }
    }
	
	private void DisplayLogo()
	{
		logo.SetActive(true);
		Invoke("DisplayMusic",0.1f);
	}
	
	private void DisplayMusic()
	{
		music.SetActive(true);
		Invoke("DisplayHelp",0.1f);
	}
	
	private void DisplayHelp()
	{
		help.SetActive(true);
		Invoke("DisplaySound",0.1f);
		
		// 如果该标记为true，则表示登录失败，再次显示登录界面，是false则跳过
		if(NetworkConnections.ShowLogin)
		{
			// The flag is cleared before the login GUI is shown, so the GUI appears once per
			// failed login.
			NetworkConnections.ShowLogin = false;
			MenuSceneUIManager.Instance.loginGUI.SetActive(true);
		}
	}
	
	private void DisplaySound()
	{
		sound.SetActive(true);
		startButton.SetActive(true);
        startAnimation = true;
    }

    private void OnCoverClickGameCallback()
    {
        NGUITools.SetActive(MenuSceneUIManager.Instance.uiBgGUI, true);
        NGUITools.SetActive(MenuSceneUIManager.Instance.levelSelectGUI, true);
    }
	
	private void HideSelf()
	{
	}
}
