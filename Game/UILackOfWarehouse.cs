/*
 * Handles the "warehouse is full" prompt with three choices. Give up closes it; the tank-factory
 * button closes the menu panels and opens the warehouse; continue goes on to prop selection or the
 * challenge level. Continue plays a light animation first outside infinite mode, and that
 * animation's finish event runs the same handler.
 */
using UnityEngine;

public class UILackOfWarehouse : MonoBehaviour 
{
    public GameObject buttonFangQi;
    public GameObject buttonQiangHua;
    public GameObject buttonQiangXing;
    
    private LightAnimation _lightAni;
    
    // Use this for initialization
    void Awake() 
    {
        _lightAni = transform.Find("ani").Find("LightAnimation").GetComponent<LightAnimation>();
        // The finish event is subscribed here, so OnLightAnimationCallback runs once the light
        // animation started in OnContiuneCallback ends.
        _lightAni.animationFinishEvent += OnLightAnimationCallback;
        UIEventListener.Get(buttonFangQi).onClick = OnFangQiCallback;
        UIEventListener.Get(buttonQiangHua).onClick = OnTankFactoryCallback;
        UIEventListener.Get(buttonQiangXing).onClick = OnContiuneCallback;
    }
    
    private void OnFangQiCallback(GameObject _button)
    {
        gameObject.SetActive(false);
    }
    
    private void OnTankFactoryCallback(GameObject _button)
    {
        // Every menu panel that could cover the warehouse is hidden, and the warehouse opens in
        // its normal display.
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.listGUI.SetActive(false);
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        UIWarehouse.Instance.SetDisplayOfNormal();
        MenuSceneUIManager.Instance.propGUI.SetActive(false);
        MenuSceneUIManager.Instance.levelSelectGUI.SetActive(false);
    }
    
    private void OnContiuneCallback(GameObject _button)
    {
        // Infinite mode skips the animation and calls the finish handler straight away.
        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            OnLightAnimationCallback();
            return;
        }
        _lightAni.PlayAnimation();
    }
    
    private void OnLightAnimationCallback()
    {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.mainGUI.SetActive(false);
        // If level select is open, the flow goes on to the prop GUI. Otherwise the challenge level
        // UI is created.
        if (MenuSceneUIManager.Instance.levelSelectGUI.activeSelf)
        {
            MenuSceneUIManager.Instance.propGUI.SetActive(true);
            MenuSceneUIManager.Instance.tankGUI.SetActive(false);
        }
        else
        {
            UIMananger.Instance.InstantiateUI(GameUI.ChallengeLevel);
        }
    }
}
