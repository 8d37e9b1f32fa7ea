/*
 * Two toggles that set Global.gameQuality: ToggleTouch sets high and ToggleJoystick sets low.
 * Awake wires the clicks and checks the toggle matching the current quality, so any value other
 * than high shows as the low toggle.
 */
using UnityEngine;

public class UIQualityCut : MonoBehaviour
{
    Transform mTransform;
    GameObject btTouch;
    GameObject btJoystick;

    void Awake()
    {
        mTransform = transform;
        btTouch = mTransform.FindChild("ToggleTouch").gameObject;
        btJoystick = mTransform.FindChild("ToggleJoystick").gameObject;

        UIEventListener.Get(btTouch).onClick = BtTouchCallback;
        UIEventListener.Get(btJoystick).onClick = BtJoystickCallback;

        if (Global.Instance.gameQuality == GameQuality.high)
        {
            btTouch.GetComponent<UIToggle>().value = true;
        }
        else
        {
            btJoystick.GetComponent<UIToggle>().value = true;
        }
    }

    void BtTouchCallback(GameObject p_bt)
    {
        Global.Instance.gameQuality = GameQuality.high;
    }

    void BtJoystickCallback(GameObject p_bt)
    {
        Global.Instance.gameQuality = GameQuality.low;
    }
}
