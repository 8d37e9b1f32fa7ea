/*
 * At start, moves the object two units along x and back, looping forever.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
