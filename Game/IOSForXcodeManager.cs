/*
 * Wraps native iOS functions linked into the app binary for the toolbar, login view, payment,
 * logout, login status, channel lookup and push registration. Each public method calls its native
 * counterpart only when running as the iPhone player. On any other platform it does nothing, and
 * the two int queries return 0.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;

public class IOSForXcodeManager{

	/// <summary>
	/// "__Internal" resolves each symbol from code statically linked into the iOS app, so every
	/// declared function must exist in the native project for the build to link.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void belveVel_showToolBar();
	
	[DllImport("__Internal")]
	private static extern void belveVel_hideToolBar();
	
	[DllImport("__Internal")]
	private static extern void belveVel_showLoginView();
	
	[DllImport("__Internal")]
	private static extern void belveVel_hideLoginView();
	
	[DllImport("__Internal")]
	private static extern void belveVel_Pay (string cpOrderId, string tankId, string userId, string payId, string payName, int price, string serverId);

	[DllImport("__Internal")]
	private static extern void belveVel_loginOut();
	
	[DllImport("__Internal")]
	private static extern int belveVel_loginStatus();
	
	[DllImport("__Internal")]
	private static extern int belveVel_getChannel();

	[DllImport("__Internal")]
	private static extern void belveVel_RegistPushUserId(string userId);
	
	public static void showToolBar() {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			belveVel_showToolBar ();
		}
	}
	
	public static void hideToolBar() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			belveVel_hideToolBar();
		}
	}
	
	public static void showLoginView() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			belveVel_showLoginView();
		}
	}
	
	public static void hideLoginView() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			belveVel_hideLoginView();
		}
	}
	
	/// <summary>
	/// All arguments, including the integer price, go to the native call unchanged.
	/// </summary>
	public static void belveVelPay(string cpOrderId, string tankId, string userId, string payId, string payName, int price, string serverId ) {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			belveVel_Pay (cpOrderId, tankId, userId, payId, payName, price, serverId);
		}
	}
	
	public static void loginOut() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			belveVel_loginOut();
		}
	}

	public static int loginStatus() {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return belveVel_loginStatus();
		}
		// Outside iOS, callers always get 0 here, which cannot be told apart from a native result
		// of 0.
		return 0;
	}

	public static int getXcodeChannel() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return belveVel_getChannel();
		}
		// Same 0 fallback as loginStatus when not on iOS.
		return 0;
	}

	public static void registPushUserId(string userId) {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			belveVel_RegistPushUserId(userId);
		}
	}
}
