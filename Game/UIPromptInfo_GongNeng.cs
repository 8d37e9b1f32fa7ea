/*
 * Feature-unlock banner: SetPrompt plays the tween forward with either a given text or a message
 * chosen by GongNengType. After 2.5 s HidePrompt plays the tween in reverse, and 0.5 s later the
 * banner is destroyed through UIMananger. An unlisted GongNengType shows an empty label.
 */
using UnityEngine;

public class UIPromptInfo_GongNeng : MonoBehaviour
{
    public UIPlayTween mTween;
    public UILabel textInfo;
    
    public void SetPrompt(string p_info)
    {
        mTween.Play(true);
        textInfo.text = p_info;
        Invoke("HidePrompt", 2.5f);
    }

    public void SetPrompt(GongNengType p_info)
    {
        mTween.Play(true);
        string str = string.Empty;
        switch (p_info)
        {
            case GongNengType.XingJiDuoBao:
               str = "星际夺宝功能已开启";
                break;
            case GongNengType.EilteLevel:
              str =  "精英副本已开启";
                break;
            case GongNengType.EndlessLevel:
                str = "挑战模式已开启";
                break;
            case GongNengType.PKMode:
                str = "PK模式已开启";
                break;
            case GongNengType.HellLevel:
                str =  "地狱副本已开启";
                break;
            case GongNengType.Driver:
                str = "驾驶员功能已开启";
                break;
            case GongNengType.EquipSystem:
                str = "装备系统已开启";
                break;
        }
        textInfo.text = str;
        Invoke("HidePrompt", 2.5f);
    }

    void HidePrompt()
    {
        mTween.Play(false);
        // The 0.5 s delay gives the reverse tween time to play before the object is removed.
        Invoke("DestroyUI", 0.5f);
    }

    void DestroyUI()
    {
        UIMananger.Instance.DestroyUI(gameObject);
    }
}
