/*
 * Switches on the high or low effect object at Start to match Global.Instance.gameQuality; any
 * other quality leaves both unchanged.
 */
using UnityEngine;
public class EffectQulity : MonoBehaviour
{
    public GameObject highEffect;
    public GameObject lowEffect;
    void Start()
    {
        switch (Global.Instance.gameQuality)
        {
            case GameQuality.high:
                highEffect.SetActive(true);
                break;
            case GameQuality.low:
                lowEffect.SetActive(true);
                break;
        }
    }
}
