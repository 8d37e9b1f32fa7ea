/*
 * Animates a row of arrow sprites. Every 0.2 seconds it lights the next arrow and dims the one
 * before it, wrapping from the last arrow back to the first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class OverJianTou : MonoBehaviour {


	public UISprite[] jiantou;
 
	private int i;
 
	void Start () 
	{
		jiantou[0].spriteName="SanJiao2";
		StartCoroutine("AnimationJianTou");
	}
	
	void Update ()
	{
	}
 
	private IEnumerator AnimationJianTou()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.2f);
			i ++;
			if( i >= jiantou.Length )
			{
				i = 0;
			}
			jiantou[i].spriteName="SanJiao2";
			if( i != 0 )
			{
				jiantou[i-1].spriteName="SanJiao1";
			}
			else
			{
				// When the index wraps to 0, the arrow dimmed is the last one.
				jiantou[jiantou.Length-1].spriteName = "SanJiao1";
			}
		}
	}
}
