/*
 * Runs an iOS purchase and then checks the receipt with a game server. StartPay stores a callback
 * and starts the native payment. The receipt and success flag are then set through Setreceipt and
 * IsSuccess, and VerifyPay must be called after both. On success it posts the receipt, reads a
 * product id from the JSON reply and passes it to the callback. Each path clears the callback once
 * it has been used.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class IOSVerifyBuy : MonoBehaviour
{
    public delegate void BuyDelegate( string pid, bool isSuccess );

    private static IOSVerifyBuy instance;
    public static IOSVerifyBuy Instance {  get { return instance; } }

    private BuyDelegate m_gDelegate;
	/// <summary>
	/// Holds the integer parsed in IsSuccess. Zero means the payment failed.
	/// </summary>
	private int m_bIsSuccess;

    void Awake()
    {
        instance = this;
    }

    public void StartPay( string pid, BuyDelegate dele )
    {
        m_gDelegate = dele;
        IosIapManager.IosPay( pid );
    }

    /// <summary>
    /// Static, so the receipt is shared by all instances and stays set until the next Setreceipt.
    /// </summary>
    private static string m_receipt = string.Empty;//receipt

    public void Setreceipt( string receipt )
    {
        m_receipt = receipt;
    }

    public void IsSuccess(string tis)
    {
		// int.Parse throws on text that is not an integer, which leaves the flag unchanged.
		m_bIsSuccess = int.Parse(tis);
    }

    public void VerifyPay()
    {
		if( m_bIsSuccess == 0 )
		{
            Debug.Log("===========VerifyPay=========PAY FAILED");
            // The callback is cleared after use, so a second VerifyPay cannot call it again.
            if ( m_gDelegate != null )
                m_gDelegate(string.Empty, false);

            m_gDelegate = null;
			return;
		}
		
		StartCoroutine(StartVerify());
    }

    public void VerifyPayTest()
    {
    }

    private IEnumerator StartVerify()
	{
        Debug.Log("===========StartVerify=========SUCCESS  receipt : " + m_receipt);
        // The flag is reset here, so a later VerifyPay without a new IsSuccess counts as a
        // failure.
        m_bIsSuccess = 0;

        bool tempLoop = true;
        while( tempLoop )
        {
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("receipt", m_receipt);
            // The sign is an MD5 digest of a fixed concatenated string sent as a query parameter.
            string sign = Encoders.Md5Sum("apple_verify_key" + "YOUR_VERIFY_SECRET");
            string postUrl = "http://" + "203.0.113.10:5089" + "/onestore/apple-payment-check?sign=" + sign + "&platform=" + AppConst.TalkingDataPlatformID;
			WWW www = new WWW(postUrl,wwwForm);
			yield return www;

			// A network error reports failure and clears the callback but leaves the loop running.
			// The form is posted again until a reply arrives without an error.
			if ( www.error != null )
			{
                Debuger.Log("===PAY VERIFY  ERROR===" + www.error);

                if ( m_gDelegate != null )
                    m_gDelegate(string.Empty, false);

                m_gDelegate = null;
			}
			else
			{
                tempLoop = false;
                Debuger.Log("===PAY VERIFY SERVER TEXT ===" + www.text);
				//check result
				//according to result set pid

				JsonData jd = JsonMapper.ToObject(www.text);

                string pid = string.Empty;
                // A product id is read only when ret, the status and the bundle id all match. Any
                // other reply leaves pid empty and is reported as a failure.
                if ( jd["ret"].ToString() == "1000" && jd["data"]["status"].ToString()=="0" && jd["data"]["receipt"]["bid"].ToString()== "com.belnomex.waroftank" )
                {
                    pid = jd["data"]["receipt"]["product_id"].ToString();
                    Debuger.Log("PAY PID" + pid);
                }

                if ( m_gDelegate != null )
                {
                    if ( pid != string.Empty )
                        m_gDelegate(pid, true);
                    else
                        m_gDelegate(pid, false);
                }

                m_gDelegate = null;
			}
		}


	}


}
