using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class NetworkConnections : MonoBehaviour
{
	private string urlServer = "http://203.0.113.10/Clump/index.php/serviceconf/getModelConf/";
	
	private string idApplication = "YOUR_APP_ID/";
	private string moduleNameDailyLogIn = "DailyLogIn";
	private const string moduleNameNotice = "GG";
	
	private string url = string.Empty;
	
	public UISprite liPinIco;
	public UILabel liPinNum;
	public GameObject promptGUI;
	public GameObject loginGUI;
	public GameObject coverGUI;
	public GameObject bgGUI;
	public GameObject logoGUI;
	/// <summary>
	/// Static so that UpdateLoginTime can store the date from the latest successful login request.
	/// </summary>
	private static System.DateTime curDateTime;
	private int lastYear;
	private int lastMonth;
	private int lastday;
	
	private static NetworkConnections instance = null;

	public static NetworkConnections Instance
	{
		get 
		{
			return instance;
		}
	}
	
	public static bool ShowLogin;
	
	void Awake () 
	{
		instance = this;
	}
	public void LoginForTesting() 
	{
		StartCoroutine("LoginTesting");
	}
	
	private IEnumerator LoginTesting()
	{

		if(Global.Instance)
		{
			if(Global.Instance.Music)
			{
				AudioManager.Instance.PlayBG(AudioManager.Instance.clipBgMenu);
			}
		}
		NGUITools.SetActive(logoGUI, true);
		
		WWWForm form = new WWWForm();
		url = urlServer + idApplication + moduleNameDailyLogIn;
		// The sign field is an MD5 of the request URL joined with a fixed string, so it differs
		// for each module name.
		form.AddField("sign", Encoders.Md5Sum(url + "YOUR_SIGN_SECRET"));
		
		WWW www = new WWW(url, form);
		yield return www;
		
		NGUITools.SetActive(logoGUI, false);
		NGUITools.SetActive(bgGUI, true);
		// On a network error only the prompt is shown; ShowLogin, the date and the notice are left
		// unchanged.
		if (www.error != null)
		{
			NGUITools.SetActive(promptGUI, true);
		}
		else
		{
			JsonData jd = JsonMapper.ToObject(www.text);
			curDateTime = GetDate(long.Parse(jd["timestamp"].ToString()));
			
			// An empty stored time counts as a first login.
			if (Global.Instance.LastLoginTime == string.Empty)
			{
				ShowLogin = true;
				NGUITools.SetActive(coverGUI, true);
			}
			else
			{
				lastYear =System.DateTime.Parse(Global.Instance.LastLoginTime).Year;
				lastMonth = System.DateTime.Parse(Global.Instance.LastLoginTime).Month;
				lastday = System.DateTime.Parse(Global.Instance.LastLoginTime).Day;
				
				// The time of day is dropped on both sides so only calendar days count. For
				// example, a last login on day 3 at 23:59 and a server time on day 4 at 00:01 give
				// ts.Days of 1, which sets ShowLogin.
				System.TimeSpan ts = new System.DateTime(curDateTime.Year, curDateTime.Month, curDateTime.Day) - new System.DateTime(lastYear, lastMonth, lastday);
				// Both branches show the cover, and only a different day sets ShowLogin. Nothing
				// here sets it back to false, so a true value stays true.
				if(ts.Days != 0)
				{
					ShowLogin = true;
					NGUITools.SetActive(coverGUI, true);
				}
				else
				{
					NGUITools.SetActive(coverGUI, true);
				}	
			}
			
			Global.Instance.TongGuanTimesRefresh(curDateTime);
			
			StartCoroutine("GetNotice");
		}
	}
	
	
	private IEnumerator GetNotice()
	{
		WWWForm form = new WWWForm();
		url = urlServer + idApplication + moduleNameNotice;
		form.AddField("sign", Encoders.Md5Sum(url + "YOUR_SIGN_SECRET"));
		
		WWW www = new WWW(url, form);
		yield return www;
		if (www.error != null)
		{
		}
		else
		{
			JsonData jd = JsonMapper.ToObject(www.text);
			
			for (int i = 0; i < jd["data"].Count; i++)
			{
				// Each ggValue is appended with no separator onto whatever Notice already held.
				Global.Instance.Notice += jd["data"][i]["ggValue"];
			}

			NoticeRoll.instance.GGLabel.text=Global.Instance.Notice;
		}
	}
	
	
	public static System.DateTime GetDate(long seconds)
	{
		// Seconds are counted from 1 January 1970 with no time-zone change. For example, 86400
		// gives 2 January 1970.
		System.DateTime dt = new System.DateTime(1970, 1, 1);
		System.DateTime tar = dt.AddSeconds(seconds);
		return tar;
	}
	
	public static void UpdateLoginTime() 
	{
		Global.Instance.LastLoginTime = curDateTime.ToString();
	}

	public void Logined(string _str) 
	{
		NGUITools.SetActive(bgGUI, false);
		NGUITools.SetActive(loginGUI, true);
		NGUITools.SetActive(promptGUI, true);
	}
}
