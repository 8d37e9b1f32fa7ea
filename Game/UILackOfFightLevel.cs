/*
 * Keeps a single instance of a panel that shows a star count, and closes it with its close button.
 * A duplicate removes its own component and returns before any child lookup or button wiring.
 */
using UnityEngine;

public class UILackOfFightLevel : MonoBehaviour {

    private static UILackOfFightLevel instance;
    public static UILackOfFightLevel Instance
    {
        get
        {
            return instance;
        }
    }
    
    private UILabel __title;
    private UILabel __starCount;

    private GameObject bt_Close;

    private int indexLevel;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        else
        {
            instance = this;
        }

        __title = transform.FindChild("ani").FindChild("Label_title").GetComponent<UILabel>();
        __starCount = transform.FindChild("ani").FindChild("Label_startCount").GetComponent<UILabel>();

        bt_Close = transform.FindChild("ani").FindChild("Buttons").FindChild("Image Button_Close").gameObject;
        
        UIEventListener.Get(bt_Close).onClick = BT_CloseCallback;
    }
	
    /// <summary>
    /// The count passed in is stored as indexLevel and shown as plain text, so 12 is shown as "12".
    /// </summary>
    public void SetStarCount( int p_count )
    {
        indexLevel = p_count;
        __starCount.text = "" + p_count;
    }

    /// <summary>
    /// Closing only deactivates the panel, so the same instance and Instance reference are reused
    /// when it is shown again.
    /// </summary>
    private void BT_CloseCallback( GameObject p_bt )
    {
        gameObject.SetActive(false);
    }
}
