/*
 * On each enable, hides the second window and both backgrounds and plays the up tween with the
 * flutter object shown; after 4.5 seconds it plays the down tween and reveals the second window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIAnimation02 : MonoBehaviour {
	
	public GameObject flutter;
	public GameObject window01, window02;
	public GameObject bg01, bg02;
	
	public UIPlayTween up, down;
	
	void OnEnable ()
	{
		StartCoroutine("DisplayAnimation");
	}
	
	IEnumerator DisplayAnimation (){
		window02.SetActive(false);
		bg01.SetActive(false);
		bg02.SetActive(false);
		flutter.SetActive(false);
		up.Play(true);
		flutter.SetActive(true);
		yield return new WaitForSeconds(4.5f);
		down.Play(true);
		window02.SetActive(true);
	}
}
