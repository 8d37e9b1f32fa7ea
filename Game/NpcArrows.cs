/*
 * Stores an arrow sprite object and private coordinate and transform fields. It declares no
 * methods.
 */
using UnityEngine;
public class NpcArrows : MonoBehaviour
{
    public GameObject arrowSprite;
    	
    private Vector3 coord01;
    private Vector3 coord02;
    private Vector3 uiScreen;
    private Transform thisTrans;
    private Transform arrowTrans;

}
