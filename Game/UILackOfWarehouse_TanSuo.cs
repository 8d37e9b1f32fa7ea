/*
 * A reduced copy of the full-warehouse prompt for the TanSuo screen, with only give-up and
 * tank-factory buttons. Going to the tank factory closes the list, TanSuo, prop and level-select
 * panels, then shows the warehouse in its normal display.
 */
using UnityEngine;

public class UILackOfWarehouse_TanSuo : MonoBehaviour 
{
    public GameObject buttonFangQi;
    public GameObject buttonQiangHua;
    
    // Use this for initialization
    void Awake() 
    {
        UIEventListener.Get(buttonFangQi).onClick = OnFangQiCallback;
        UIEventListener.Get(buttonQiangHua).onClick = OnTankFactoryCallback;
    }
    
    private void OnFangQiCallback(GameObject _button)
    {
        gameObject.SetActive(false);
    }
    
    private void OnTankFactoryCallback(GameObject _button)
    {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(false);

        // This hides tanSuoGUI in place of the mainGUI that the other full-warehouse prompt hides.
        MenuSceneUIManager.Instance.tanSuoGUI.SetActive(false);
        UIWarehouse.Instance.SetDisplayOfNormal();
        MenuSceneUIManager.Instance.propGUI.SetActive(false);
        MenuSceneUIManager.Instance.levelSelectGUI.SetActive(false);
    }
}
