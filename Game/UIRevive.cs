/*
 * The revive countdown panel shown when the hero dies. While the panel is active, Update drains
 * reviveBar, and when it reaches zero the panel hides itself and reports a failed game. A revive
 * is free when the button reads the free-revive text. Otherwise it costs 2^mReviveTime × 10
 * diamonds. Hiding the panel also hides the background and puts the game state back to Gameing.
 */
using UnityEngine;

/// <summary>
/// 复活界面逻辑处理类
/// </summary>
public class UIRevive : MonoBehaviour
{
    public UISprite reviveButton01;
    
    //复活按钮上的字
    public UILabel reviveButton02;
    
    //背景
    public GameObject uiBg;
    
    //复活倒计时的条
    public UISprite reviveBar;
    
    //复活按钮上的钻石图标
    public GameObject Ico;
    
    //点击复活按钮
    public GameObject buttonRevive;
    
    public UILabel textRevivetimes;
    
    //复活条每秒倒计时的变化率
    private float speed = 0.2f;
    
    public RaceTank mtank;
    
    private void Awake()
    {
        UIEventListener.Get(buttonRevive).onClick = OnRevive;
    }

    void OnEnable()
    {
        this.gameObject.SetActive(false);
        GameManager.Instance.GameOver(EnumData.OverKind.Fail);
    }

    void OnDisable()
    {
        NGUITools.SetActive(uiBg, false);
        
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
    }

    void Update()
    {
        reviveBar.fillAmount -= speed * Time.deltaTime;
        if (reviveBar.fillAmount <= 0)
        {
            NGUITools.SetActive(gameObject, false);
            GameManager.Instance.GameOver(EnumData.OverKind.Fail);
        }
    }

    private void OnClick()
    {
        reviveBar.fillAmount -= 0.2f;
    }

    private void OnRevive(GameObject button)
    {
        // The cost below reads mReviveTime after this call.
        GameingDataSystem.Instance.AddReviveTime();
        
        if (reviveButton02.text == "免费复活")
        {
            HeroManager.Instance.ReviveHero();
            NGUITools.SetActive(gameObject, false);
        }
        else if(ServerData.Instance.database.diamondCount >= Mathf.Pow(2,GameingDataSystem.Instance.mReviveTime)*10)
        {
            ServerData.Instance.database.diamondCount -= (int)Mathf.Pow(2,GameingDataSystem.Instance.mReviveTime)*10;
            ServerData.Instance.SaveData();
            m_TalkingData.Instance.TD_DiamondExpend("复活",1,(int)Mathf.Pow(2,GameingDataSystem.Instance.mReviveTime)*10);
            HeroManager.Instance.ReviveHero();
            NGUITools.SetActive(gameObject, false);
        }
    }
}
