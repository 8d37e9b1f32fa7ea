/*
 * Holds a static instance field exposed read-only through Instance.
 */
using UnityEngine;

public class PVP_MainNpc : MonoBehaviourBase {

    static PVP_MainNpc instance;

    public static PVP_MainNpc Instance { get { return instance; } }
}
