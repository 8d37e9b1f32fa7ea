/*
 * Debug GUI with four buttons, each of which cross-fades every Animation in the array to the clip
 * named on that button.
 */
using UnityEngine;
public class testanimation : MonoBehaviour {
	
	public Animation[] t_animation;
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(100,100,50,50),"fire"))
		{
			PlayAnimation("fire");
		}
		if(GUI.Button(new Rect(160,100,50,50),"moveFire"))
		{
			PlayAnimation("moveFire");
		}
		
		if(GUI.Button(new Rect(100,160,50,50),"await"))
		{
			PlayAnimation("await");
		}
		if(GUI.Button(new Rect(160,160,50,50),"move"))
		{
			PlayAnimation("move");
		}
	}
	
	
	void PlayAnimation(string p_name)
	{
		// Every entry receives the same clip name, so each Animation must have a clip called by
		// that name.
		int k = t_animation.Length;
		for(int m = 0;m<k;m++)
		{
			t_animation[m].CrossFade(p_name);
		}
	}
}
