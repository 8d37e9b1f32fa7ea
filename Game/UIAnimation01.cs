/*
 * Holds two window object references set in the inspector.
 */
using UnityEngine;

public class UIAnimation01 : MonoBehaviour {
	
	public GameObject window01;
	public GameObject window02;
	
	void OnEnable(){

	}
}
