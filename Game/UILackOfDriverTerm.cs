/*
 * Shows a "not enough drivers" message with a confirm button and an optional gift button. Child
 * objects are looked up under "ani" in Awake, so SetPrompt has to be called after Awake has run.
 */
using UnityEngine;

public class UILackOfDriverTerm : MonoBehaviour 
{
    private GameObject btAffirm;
    private GameObject _btGetGift;
    private UILabel textPrompt;
    
    void Awake()
    {
        btAffirm = transform.FindChild("ani").FindChild("Button").gameObject;
        textPrompt = transform.FindChild("ani").FindChild("Label").GetComponent<UILabel>();
        _btGetGift = transform.FindChild("ani").FindChild("buyButton").gameObject;

        UIEventListener.Get(btAffirm).onClick = BtAffirmCallback;
        UIEventListener.Get(_btGetGift).onClick = BtGetGiftCallback;
    }
    
    void BtGetGiftCallback( GameObject p_bt )
    {
        // Destroys this panel first and then opens the gift_1 purchase UI.
        BtAffirmCallback(p_bt);
        UIIAPGift.Create("gift_1");
    }
    
    public void SetPrompt( string p_prompt, bool p_showGift = false )
    {
        textPrompt.text = p_prompt;   
        // The gift button is hidden unless a caller asks for it, because the parameter defaults to
        // false.
        _btGetGift.SetActive(p_showGift);
    }
    
    void BtAffirmCallback( GameObject p_bt )
    {
        UIMananger.Instance.DestroyUI(gameObject);
    }
}
