/*
 * MonoBehaviour with empty Start and Update methods, so it does nothing.
 */
using UnityEngine;

public class PVPShowManager : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
	
	}
}
