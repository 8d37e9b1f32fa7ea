/*
 * Shortage dialog that pauses play while visible: enabling it sets the paused state and hides the
 * game GUI, and disabling it restores both. NoCallback closes the dialog by deactivating the
 * object, which triggers that restore. The static Instance is the most recently awakened one.
 */
using UnityEngine;

public class UIPropBuZu : MonoBehaviour
{
    private static UIPropBuZu instance;

    public static UIPropBuZu Instance
    {
        get { return UIPropBuZu.instance; }
    }

    public UILabel title;

    public UILabel buyNum;

    public UISprite ico;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
        PublicUIManager.Instance.GameGUI.SetActive(false);
    }

    void OnDisable()
    {
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
        PublicUIManager.Instance.GameGUI.SetActive(true);
    }

    public void NoCallback()
    {
        gameObject.SetActive(false);
    }
}
