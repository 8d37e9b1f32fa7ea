// a sample script on how to use the rotateby method of iTween

using UnityEngine;

public class RotateSample : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		// RotateBy counts in full turns, so .25 is a quarter turn, swung back and forth after 0.4
		// seconds.
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
