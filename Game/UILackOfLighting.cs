/*
 * Confirming closes the panel and pays for the first entry in the shop's lighting IAP list.
 * Backing out only closes the panel.
 */
using UnityEngine;

/// <summary>
/// 购买闪电提示界面
/// </summary>
public class UILackOfLighting : MonoBehaviour 
{
    public GameObject buttonConfirm;
    public GameObject buttonBack;
    
    // Use this for initialization
    void Awake() 
    {
        UIEventListener.Get(buttonConfirm).onClick = OnConfirmCallback;
        UIEventListener.Get(buttonBack).onClick = OnBackCallback;
    }
    
    private void OnConfirmCallback(GameObject _button)
    {
        gameObject.SetActive(false);
		// The panel is hidden before the payment starts, so it is already closed whatever the
		// payment does next.
		ShopManager.Instance.PayLighting(ShopManager.Instance.mIAPLight[0]);
    }
    
    private void OnBackCallback(GameObject _button)
    {
        gameObject.SetActive(false);
    }
}
