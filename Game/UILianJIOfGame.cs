/*
 * Drives an on-screen skill button. A mask sprite fully covering the button marks it as not ready.
 * SetMaxLianJI uncovers the button, enables its collider, and adds a sound, a flashing icon and a
 * particle effect. A click resets the button, opens the Panel_LianJI panel and asks HeroManager to
 * apply the skill. The joystick setting in UserData decides which of the two buttons is used.
 */
using UnityEngine;

public class UILianJIOfGame : MonoBehaviour {

    public Transform posL;
    public Transform posR;
    public GameObject btLianJI01;
    public GameObject btLianJI02;
    public GameObject lianJIFont;
    public UILabel lianJIC;

    private UISprite bar;
    public UISprite mask;
    public UISprite lianJIIco;

    private GameObject btLianJI
    {
        get
        {
            if (UserData.Instance.IsJoystickControl())
            {
                return btLianJI02;
            }
            return btLianJI01;
        }
    }

    void Awake()
    {
        // The bar sprite and the click handler are bound to whichever button the setting picks
        // when Awake runs.
        bar = btLianJI.transform.FindChild("bar").GetComponent<UISprite>();
        ResetLianJI();

        UIEventListener.Get(btLianJI).onClick = BTLianJICallback;
    }


    void OnEnable()
    {
        //check  which joy will be actived
        if (UserData.Instance.IsJoystickControl())
        {
            btLianJI01.SetActive(false);
            btLianJI02.SetActive(true);
        }
        else
        {
            btLianJI01.SetActive(true);
            btLianJI02.SetActive(false);
        }

        //defualt also set disable
        btLianJI.SetActive(false);
    }


    public void SetMaxLianJI()
    {

        // fillAmount doubles as a state flag: 1 after ResetLianJI, 0 once ready. The check stops
        // repeated calls from replaying the sound and particle.
        if (mask.fillAmount != 0)
        {
            mask.fillAmount = 0;
            btLianJI.GetComponent<BoxCollider>().enabled = true;

            TE_NGUI_Flare_Imange.Get(lianJIIco.gameObject, "lianJI_bt02", "lianJI_bt01");
            AudioManager.Instance.Play(Resources.Load("Audio/level_up") as AudioClip, transform, false).Play();

            //particle
            GameObject skill_show = Instantiate(Resources.Load("Skill_show"), Vector3.zero, Quaternion.identity) as GameObject;
            skill_show.transform.parent = btLianJI.transform;
            skill_show.transform.localPosition = Vector3.zero;
            skill_show.transform.localScale = Vector3.one;
        }
    }


    public void ResetLianJI()
    {
        lianJIFont.SetActive(false);
        mask.fillAmount = 1;
        btLianJI.GetComponent<BoxCollider>().enabled = false;
        Destroy(TE_NGUI_Flare_Imange.Get(lianJIIco.gameObject, "lianJI_bt02", "lianJI_bt01"));
        lianJIIco.spriteName = "lianJI_bt02";
    }


    void BTLianJICallback(GameObject p_bt)
    {
        // Resetting first disables the collider, so a second click cannot fire before the next
        // SetMaxLianJI.
        ResetLianJI();
        NGUITools.AddChild(PublicUIManager.Instance.gameObject, Resources.Load("GUI/Panel_LianJI") as GameObject);

        HeroManager.Instance.SetLianJISkill();
    }


    public void Init()
    {
        lianJIFont.transform.position = posL.position;
        iTween.MoveTo(lianJIFont, iTween.Hash("position", posR.position, "time", 0.2f));
    }

    public void SetLianJIC(int p_count)
    {
    }


    void Update()
    {
    }

}
