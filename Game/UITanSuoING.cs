/*
 * Plays the draw animation. SetXingQiu starts the opening music, spawns an effect 30 units further
 * along z, plays the blue tween for index 0 or the red one for index 1, and creates a skip button.
 * OnEnable hides the account GUI and schedules OnHide after 6 seconds. OnHide cleans up and opens
 * the result panel. Awake registers the instance and deactivates the object.
 */
using UnityEngine;

public class UITanSuoINg : MonoBehaviour {

    private static UITanSuoINg instance;

    public static UITanSuoINg Instance {
        get {
            return UITanSuoINg.instance;
        }
    }

    public UIPlayTween red;
    public UIPlayTween blue;
    private GameObject btSkip;

    GameObject effect;
    private AudioSource mAudio;

    public void SetXingQiu(int _index)
    {
        AudioManager.Instance.StopBG();
        mAudio = AudioManager.Instance.Play(AudioManager.Instance.clipGameStart, transform,false);
        mAudio.Play();
        // Once the opening clip's length has passed, AudioOver switches to the victory music.
        Invoke("AudioOver", AudioManager.Instance.clipGameStart.length);

        effect = (GameObject)Instantiate(Resources.Load("Effect_UI/Effect_TenBound"), new Vector3(transform.position.x, transform.position.y, transform.position.z + 30f), Quaternion.identity);
        if (_index == 0)
        {
            red.gameObject.SetActive(false);
            blue.gameObject.SetActive(true);
            blue.Play(true);
        }
        else if (_index == 1)
        {
            blue.gameObject.SetActive(false);
            red.gameObject.SetActive(true);
            red.Play(true);
        }
        else
        {
            Debuger.LogError("index is null");
        }

        btSkip = UIMananger.Instance.InstantiateUI(GameUI.SkipButton);
        UIEventListener.Get(btSkip).onClick = BtSkipCallback;
    }

    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        MenuSceneUIManager.Instance.AccountGUI.SetActive(false);
        Invoke("OnHide", 6f);
    }

    void AudioOver()
    {
        mAudio = AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/music_victory"), transform,false);
        mAudio.Play();
    }

    void BtSkipCallback(GameObject p_bt)
    {
        // Skipping stops any playing clip before hiding.
        if(mAudio)
            Destroy(mAudio);

        OnHide();
        // Cancels the pending OnHide and AudioOver calls so they do not fire after the skip.
        CancelInvoke();

        UIMananger.Instance.DestroyUI(btSkip);
    }

    void OnHide()
    {
        UIMananger.Instance.DestroyUI(btSkip);
        if (effect)
            Destroy(effect);

        gameObject.SetActive(false);
		MenuSceneUIManager.Instance.tanSuoOverGUI.SetActive(true);
	}
}
