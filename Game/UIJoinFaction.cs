/*
 * Congratulates the player on the faction stored in UserData when the panel opens. It hides the
 * account GUI, plays a sound, and sets the icon and title for that faction. Its start button
 * restores the account GUI, destroys the panel and continues login.
 */
using UnityEngine;

public class UIJoinFaction : MonoBehaviour
{
    public UILabel title;
    public UISprite ico;
    public GameObject btStart;
    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(btStart).onClick = BtStarCallback;
    }
    void OnEnable () 
    {
        MenuSceneUIManager.Instance.AccountGUI.SetActive(false);
        
        AudioClip ac = Resources.Load("Audio/level_up") as AudioClip;
        AudioManager.Instance.Play(ac, transform, false).Play();
        
        // DuLang shows camp_1 and reports 1, and XiongYing shows camp_2 and reports 2. Any other
        // value leaves the icon and title as they are and reports nothing.
        switch(UserData.Instance.mFaction)
        {
            case Faction.DuLang:
                ico.spriteName = "camp_1";
                title.text = "恭喜你加入湛蓝雄鹰阵营!";
                m_TalkingData.Instance.TD_battleArray(1);
                break;
            case Faction.XiongYing:
                ico.spriteName = "camp_2";
                title.text = "恭喜你加入炙热红狼阵营!";
                
                m_TalkingData.Instance.TD_battleArray(2);
            break;
        }
        
    }
    
    void BtStarCallback( GameObject p_bt )
    {
        // The account GUI hidden in OnEnable is shown again before the panel is destroyed.
        MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
        
        UIMananger.Instance.DestroyUI(gameObject);
        
        UILogin.Instance.LoginBounds();
    }
}
