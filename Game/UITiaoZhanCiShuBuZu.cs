/*
 * Panel whose private BuyTiaoZhanCiShu method does nothing except hide the panel's own GameObject.
 */
using UnityEngine;

public class UITiaoZhanCiShuBuZu : MonoBehaviour {

    public UILevelSelect levelGUI;

    // Use this for initialization
    void Start () {
	
	}

    private void BuyTiaoZhanCiShu()
    {
        this.gameObject.SetActive(false);
    }
}
