// Stand-in for the Umeng analytics Unity SDK (Umeng.Analytics): an analytics service, so each call is only
// logged. The SDK's own Umeng/JSONNodeType.cs ships with the project and is used as it is.
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Debug.Log("Umeng.Analytics.StartWithAppKeyAndChannelId(" + appKey + ", " + channelId + ")");
		}

		public static void Event(string eventId) { Debug.Log("Umeng.Analytics.Event(" + eventId + ")"); }
		public static void onPause() { Debug.Log("Umeng.Analytics.onPause()"); }
		public static void onResume() { Debug.Log("Umeng.Analytics.onResume()"); }
		public static void onKillProcess() { Debug.Log("Umeng.Analytics.onKillProcess()"); }
	}
}
