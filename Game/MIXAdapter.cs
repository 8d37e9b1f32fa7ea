/*
 * Wraps four native ad functions linked into the iOS binary, each exposed as a static method that
 * calls through only on an iPhone player and does nothing elsewhere.
 */
using System.Runtime.InteropServices;
using UnityEngine;

// MIXSDK 适配器类
public class MIXAdapter 
{	
	[DllImport("__Internal")]
	static extern void _InitMIX(string mixId);
    [DllImport("__Internal")]
	static extern void _ShowMIX(string placeName);
	[DllImport("__Internal")]
	static extern void _PreloadMIX(string placeName);   
    [DllImport("__Internal")]
	static extern void _DismissMIX();


	// 广告SDK初始化方法
    public static void InitMIX(string mixId)
    {
		// This check keeps the editor and non-iOS builds from calling symbols that exist only in
		// the iOS native library.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
			_InitMIX(mixId);
        }
        
    }

   	// 广告显示方法
    public static void ShowMIX(string placeName)
    {
		if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
			_ShowMIX(placeName);
        }
    }

	// 广告预请求方法
	public static void PreloadMIX(string placeName)
	{		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
        {			
			_PreloadMIX(placeName);			
        }
	}
   
	// 广告Disappear方法
    public static void DismissMIX()
    {		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
			_DismissMIX();
        }
    }
}
