/*
 * Runs a build prompt that pauses the game and hides the in-game GUI while enabled, and restores
 * both when disabled. Building goes ahead only when the price label reads exactly "      x0",
 * which OnEnable sets during the CiBaoTa teaching step. A build saves data, hides the prompt and
 * shows the object passed to SetCiBaoTa.
 */
using UnityEngine;

public class UICiBaoTa : MonoBehaviour
{
    public GameObject buttonBuild;
    public GameObject buttonFangQi;

    public UISprite priceIco;
    public UILabel textPrice;

    private GameObject ciBaoTaTop;

    private void Awake()
    {
        UIEventListener.Get(buttonBuild).onClick = OnBuildCallback;
        UIEventListener.Get(buttonFangQi).onClick = OnCancelCallback;
    }

    private void OnEnable()
    {
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
        
        PublicUIManager.Instance.GameGUI.SetActive(false);
        //判断教学
        if (SystemTeach.Instance.CurStep == TeachStep.CiBaoTa)
        {
            textPrice.text = "      x0";
        }
        SystemTeach.Instance.ShowTeach(TeachStep.CiBaoTa, 1);
    }

    private void OnDisable()
    {
        PublicUIManager.Instance.GameGUI.SetActive(true);
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
    }

    private void OnBuildCallback(GameObject _button)
    {
        bool canBuilded = false;
        // Any other price text makes the click do nothing.
        if (textPrice.text == "      x0")
        {
            canBuilded = true;
        }

        if (canBuilded)
        {
            ServerData.Instance.SaveData();
            NGUITools.SetActive(base.gameObject, false);
            NGUITools.SetActive(ciBaoTaTop, true);
        }
    }

    private void OnCancelCallback(GameObject _button)
    {
        NGUITools.SetActive(base.gameObject, false);
        
    }

    public void SetCiBaoTa(GameObject _target)
    {
        // Must be called before a build, since OnBuildCallback activates this object.
        ciBaoTaTop = _target;
    }
}
