/*
 * Calls a named method with the given arguments on the current Android activity, reached through
 * UnityPlayer's static currentActivity field.
 */
using System;
using UnityEngine;

public class SDKBase:MonoBehaviour
{
	protected void CSharpToJava(string p_method, params System.Object[] p_objs)
	{
		AndroidJavaClass mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using (AndroidJavaObject mJOA = mJC.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			mJOA.Call(p_method, p_objs);			
		}
	}
}
