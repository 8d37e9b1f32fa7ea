/*
 * On each enable, hides five windows and both backgrounds and plays the up tween. It then reveals
 * windows one to five in order at 1.5, 3, 4.5, 7 and 8.5 seconds, and plays the down tween at 5.5
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIAnimation03 : MonoBehaviour {
	
	public GameObject window01, window02, window03, window04, window05;
	public GameObject bg01, bg02;
	
	public UIPlayTween up, down;
	
	void OnEnable ()
	{
		StartCoroutine("DisplayAnimation");
	}
	
	IEnumerator DisplayAnimation (){
		window01.SetActive(false);
		window02.SetActive(false);
		window03.SetActive(false);
		window04.SetActive(false);
		window05.SetActive(false);
		bg01.SetActive(false);
		bg02.SetActive(false);
		up.Play(true);
		yield return new WaitForSeconds(1.5f);
		window01.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		window02.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		window03.SetActive(true);
		yield return new WaitForSeconds(1f);
		down.Play(true);
		yield return new WaitForSeconds(1.5f);
		window04.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		window05.SetActive(true);
	}
}
