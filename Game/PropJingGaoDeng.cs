/*
 * A warning light that stays hidden until Open. Open shows its bright and light children and then
 * flips the bright renderer on and off every 0.2 s, which makes it blink.
 */
using UnityEngine;

public class PropJingGaoDeng : MonoBehaviour {

    private MeshRenderer bright;
    private GameObject mLight;

    void Awake()
    {
        bright = transform.FindChild("bright").GetComponent<MeshRenderer>();
        mLight = transform.FindChild("light").gameObject;
        
        bright.gameObject.SetActive(false);
        mLight.SetActive(false);
    }

    void FareOfBright()
    {
        if (bright.enabled)
        {
            bright.enabled = false;
        }
        else
        {
            bright.enabled = true;
        }
    }

    void OnDestory()
    {
        CancelInvoke("FareOfBright");
    }
    public void Open()
    {
        InvokeRepeating("FareOfBright", 0 ,0.2f);
        bright.gameObject.SetActive(true);
        mLight.SetActive(true);
    }

}
