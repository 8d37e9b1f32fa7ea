/*
 * Pause panel: enabling it pauses ads, freezes time with Time.timeScale 0 and fills in the task
 * text, and disabling it sets timeScale back to 1. Continue hides the panel and restores the game
 * GUI and running state; Quit hides both panels and ends the game as a failure.
 */
using UnityEngine;

public class UIPause : MonoBehaviour
{
    public GameObject buttonContinue;
    public GameObject buttonQuit;
    public UILabel task;
    public UILabel taskType;
    public GameObject stars;

    void Awake()
    {
        UIEventListener.Get(buttonContinue).onClick = OnPauseContinueCallback;
        UIEventListener.Get(buttonQuit).onClick = OnPauseQuitCallback;
    }

    void OnEnable()
    {
        // Returns before pausing when Global has no instance, so timeScale is left alone until
        // OnDisable sets it to 1.
        if (Global.Instance == null)
        { return; }

        //这里暂停 暂停广告
        LeapSDKMananger.Instance.AdSdkPauseAdview();
        Time.timeScale = 0;

        if (God.Instance.levelDataM.IsLevelMode)
        {
            task.text =  God.Instance.levelDataM. GetMapInfo(). taskIntro;
            stars.SetActive(true);
        }
        else
        {
            task.text = "[00ffff]任务类型：[ffffff]全歼敌军";
            task.text = "消灭所有敌方坦克！2分钟内不消灭他们会战力提升";
            stars.SetActive(false);
        }
        SystemTeach.Instance.ShowTeach(TeachStep.ControlCut, 0);
    }

    void OnDisable()
    {
        Time.timeScale = 1;
    }

    void OnPauseContinueCallback(GameObject _button)
    {
        PublicUIManager.Instance.PauseGUI.SetActive(false);
        PublicUIManager.Instance.GameGUI.SetActive(true);

        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
        GameBTManager.Instance.OnEnable();

        UIGame.Instance.SetBtPos();
    }

    void OnPauseQuitCallback(GameObject _button)
    {
        NGUITools.SetActive(gameObject, false);
        PublicUIManager.Instance.GameGUI.SetActive(false);

        GameManager.Instance.GameOver(EnumData.OverKind.Fail);
    }
}
