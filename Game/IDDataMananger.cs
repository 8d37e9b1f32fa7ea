/*
 * Builds the base addresses for the game's login, pay and center servers. mServerIP chooses the
 * host, and mServerPort appends the port and path. The game-server address is assembled from the
 * zone the player selected, and the analytics ID and channel name are derived from the same static
 * settings.
 */
using UnityEngine;

public class IDDataMananger
{
		//测试服
		//渠道Test
		static string IPLogin_Test = "http://test.server.example";
		static string IPPay_Test = "http://test.server.example";
		static string IPCenter_Test = "http://test.server.example";
		
		static string IP_SolviVex = "http://192.168.1.125";
		static string IP_LorraRaTest = "http://203.0.113.18";
		
		//安卓渠道
		static string IPLogin_LorvoTix = "http://android.login.game.example";
		static string IPPay_LorvoTix = "http://android.pay.game.example";
		static string IPcenter_LorvoTix = "http://android.center.game.example";
		
		//IOS渠道
		static string IPLogin_BelveVel = "http://ios.login.game.example";
		static string IPPay_BelveVel = "http://ios.pay.game.example";
		static string IPcenter_BelveVel = "http://ios.center.game.example";
		
		//talkingData
		static string TalkDataingID_Test="YOUR_TALKINGDATA_APP_ID_TEST";
		static string TalkDataingID_IOS="YOUR_TALKINGDATA_APP_ID_IOS";
		
		static string TalkDataingID_LorvoTix="YOUR_TALKINGDATA_APP_ID_ANDROID";
		static string TalkDataingID_New="YOUR_TALKINGDATA_APP_ID";
		
		//渠道ID
		static string CHANNEL_ID_Test="Test";
		static string CHANNEL_ID_LorvoTixSanHu="SanHuTest";
		
		static string CHANNEL_ID_XiaoMi="XiaoMi";
		
	
		/// <summary>
		/// Defaults to the test host. mServerPort and mChannel have no initializer, so they start
		/// at their enum's zero value.
		/// </summary>
		public static ServerIP mServerIP = ServerIP.Test;

		//服务器Port
		public static ServerPort mServerPort;

		//服务器   渠道   类型
		public static ChannelType mChannel;
		
		
		
		/// <summary>
		/// Written only by SetGameServerIP and read by IPGameServer.
		/// </summary>
		static string ___IPGameServer = string.Empty;
		
		public static string IPGameServer ()
		{
				return ___IPGameServer;
		}

	

		
		public static void SetGameServerIP ()
		{
				// Joins the selected zone's ips and ports and adds "/home.php/". ResetIP runs
				// after the string is updated, so anything it reads already sees the new address.
				___IPGameServer = SystemServer.Instance.selectZong.ips + ":" + SystemServer.Instance.selectZong.ports + "/home.php/";
				
				ServerManager.Instance.ResetIP ();
		}
		
		
		/// <summary>
		/// Any host value not listed here, such as ServerIP.Test, keeps the test login host. A port
		/// value not listed leaves the host with no port or path. For example, LorvoTix with
		/// Port_LorvoTixSanHu gives IPLogin_LorvoTix plus ":9931/home.php/".
		/// </summary>
		public static string IPLoginServer ()
		{
				string IPLoginServer = IPLogin_Test;
				switch (mServerIP) {
				case ServerIP.LorvoTix:
						IPLoginServer = IPLogin_LorvoTix;
						break;
						
				case ServerIP.SolviVex:
						IPLoginServer = IP_SolviVex;
						break;
				case ServerIP.LorvoTixTest:
						IPLoginServer = IP_LorraRaTest;
						break;
				case ServerIP.IOSYueYue:
						IPLoginServer = IPLogin_BelveVel;
						break;
						
				}
				
				switch (mServerPort) {
				case ServerPort.Port_Test:
						IPLoginServer += ":20004/home.php/";
						break;

				case ServerPort.Port_XiaoMi:
						IPLoginServer += ":20004/home.php/";
						break;
				case ServerPort.Port_LorvoTixSanHu:
						IPLoginServer += ":9931/home.php/";
						break;
				case ServerPort.Port_IosYueYue:
						IPLoginServer += ":20002/home.php/";
						break;
				}
				return IPLoginServer;
		}
		/// <summary>
		/// Uses the same host choice as login, but the pay port table and the payServer.php path;
		/// Port_IosYueYue uses port 80.
		/// </summary>
		public static string IPPayServer ()
		{
				string IPPayServer = IPPay_Test;
				switch (mServerIP) {
				case ServerIP.LorvoTix:
						IPPayServer = IPPay_LorvoTix;
						break;
						
				case ServerIP.LorvoTixTest:
						IPPayServer = IP_LorraRaTest;
						break;
				case ServerIP.SolviVex:
						IPPayServer = IP_SolviVex;
						break;
				case ServerIP.IOSYueYue:
						IPPayServer = IPPay_BelveVel;
						break;

				}
				
				switch (mServerPort) {
				case ServerPort.Port_Test:
						IPPayServer += ":20002/payServer.php/";
						break;

				case ServerPort.Port_XiaoMi:
						IPPayServer += ":20002/payServer.php/";
						break;
				case ServerPort.Port_LorvoTixSanHu:
						IPPayServer += ":9921/payServer.php/";
						break;
				case ServerPort.Port_IosYueYue:
						IPPayServer += ":80/payServer.php/";
						break;
				}
				return IPPayServer;
		}
		/// <summary>
		/// Uses the same pattern for the center server, which sits on port 20000 for every listed
		/// port value except the SanHu one.
		/// </summary>
		public static string IPCenterServer ()
		{
				string IPCenterServer = IPCenter_Test;
				switch (mServerIP) {
				case ServerIP.LorvoTix:
						IPCenterServer = IPcenter_LorvoTix;
						break;
						
				case ServerIP.SolviVex:
						IPCenterServer = IP_SolviVex;
						break;

				case ServerIP.LorvoTixTest:
						IPCenterServer = IP_LorraRaTest;
						break;
				case ServerIP.IOSYueYue:
						IPCenterServer = IPcenter_BelveVel;
						break;

				}
				
				switch (mServerPort) {
				case ServerPort.Port_Test:
						IPCenterServer += ":20000/home.php/";
						break;

				case ServerPort.Port_XiaoMi:
						IPCenterServer += ":20000/home.php/";
						break;
				case ServerPort.Port_LorvoTixSanHu:
						IPCenterServer += ":9911/home.php/";
						break;
				case ServerPort.Port_IosYueYue:
						IPCenterServer += ":20000/home.php/";
						break;
				}
				return IPCenterServer;
		}

		public static string TalkDataingID
		{
				get
				{
						
						// Only ServerIP.Test picks the test analytics ID; every other host uses
						// TalkDataingID_New.
						string talkingDataID = TalkDataingID_New;
						if(mServerIP == ServerIP.Test){
								talkingDataID = TalkDataingID_Test;
						}
						return talkingDataID;
				}
		}


		public static string TalkDataingCHANNEL_ID
		{
				get
				{
			
						// The channel ID is the name of the mChannel enum member, taken from
						// ToString.
						string talkingDataID = mChannel.ToString();
						return talkingDataID;
				}
		}
		
}
