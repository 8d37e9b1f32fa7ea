/*
 * Pauses gameplay while a "not enough diamonds" panel is open and hides the shop's tank display
 * behind it. Closing the panel resumes play and shows the tanks again if the shop is closed. The
 * yes button can send the player to the shop's diamond page.
 */
using UnityEngine;

public class UILackOfDiamond : MonoBehaviour 
{
    public GameObject buttonYes;
    
    // Use this for initialization
    void Awake() 
    {
        UIEventListener.Get(buttonYes).onClick = OnYesCallback;
    }
    
    void OnEnable() 
    {        
        if (UIShop.Instance)
        {
            UIShop.Instance.tanks.SetActive(false);
        }
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
    }
    
    void OnDisable()
    {
        // Tanks are restored only when the shop itself is closed. OnDisable always sets the state
        // to Gameing, whatever it was before OnEnable paused it.
        if (UIShop.Instance && UIShop.Instance.gameObject.activeSelf == false)
        {
            UIShop.Instance.tanks.SetActive(true);
        }
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
    }
    
    private void OnYesCallback(GameObject _button)
    {
        gameObject.SetActive(false);
        // The name check means only the panel named Panel_LackOfDiamond redirects to the shop;
        // other panels using this component just close.
        if (UIShop.Instance && gameObject.name == "Panel_LackOfDiamond")
        {
            UIShop.Instance.SetShow(UIShop.IAPType.diamond);
        }
    }
    
    private void OnNoCallback(GameObject _button)
    {
        gameObject.SetActive(false);
    }
}
