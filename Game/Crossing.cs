/*
 * Component that tags a scene object with a control key chosen in the Inspector.
 */
using UnityEngine;

public class Crossing : MonoBehaviour {
    public EnumData.ControlKeys key;

}
