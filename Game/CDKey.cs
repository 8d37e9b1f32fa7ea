/*
 * Redeems a code typed into lipinma: the confirm button posts it to the server, and a successful
 * reply lists gift entries that are each saved through ServerData. Every save calls back into
 * OnHandleCdKeyLingQu, which counts finished saves and, after the last one, shows a single alert
 * listing all the gifts. Any other reply shows liPinOver.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// CDKEYs
/// </summary>
public class CDKey : MonoBehaviour 
{
    public UIInput lipinma;
    public GameObject buttonBack;
    public GameObject buttonConfirm;

    JsonData _recordData = new JsonData();

	void Awake () 
    {
        #region 事件注册
        UIEventListener.Get(buttonBack).onClick = OnBackCallback;
        UIEventListener.Get(buttonConfirm).onClick = OnConFirmCallback;
        #endregion
	}

    #region 事件反馈区
    void OnConFirmCallback(GameObject _button)
    {
        // An empty field sends no request, so the button does nothing until text is entered.
        if (lipinma.value != string.Empty)
        {
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_CDKey(), ServerManager.Form_CDKey(lipinma.value), OpenCDKey);
        }
    }

    void OnBackCallback(GameObject _button)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts finished saves. OpenCDKey resets it to zero before starting them, so with three gift
    /// entries the alert appears on the third callback.
    /// </summary>
    int t_lingQuIndex;
    void OnHandleCdKeyLingQu(string _text)
    {
        t_lingQuIndex++;
        if (t_lingQuIndex >= _recordData.Count)
        {
            UIAlertView t_alert = PublicUIManager.Instance.CreateAlertView();
            t_alert.SetLabelText("恭喜您获得");

            AlertItem[] t_aitems = new AlertItem[_recordData.Count];
            for (int i = 0; i < _recordData.Count; i++)
            {
                t_aitems[i] = new AlertItem(ServerData.Instance.GetItemIconName(_recordData[i]["attachType"].ToString()), (int)(_recordData[i]["attachCount"]), "-1");
            }
            t_alert.SetItems(t_aitems, UIAlertView.DisplayType.smallIco);
        }
    }
    #endregion

    void OpenCDKey(string _text)
    {
        Debuger.Log("OpenCDKey>>" + _text);
        JsonData t_json = JsonMapper.ToObject(_text);
        if (t_json["ret"].ToString() == "1000")
        {
            _recordData = t_json["data"]["exchangeGift"];
            t_lingQuIndex = 0;
            for (int i = 0; i < _recordData.Count; i++)
            {
                ServerData.Instance.SaveBoundsObjects(_recordData[i]["attachType"].ToString(), (int)(_recordData[i]["attachCount"]), OnHandleCdKeyLingQu);
            }
        }
        else
        {
            MenuSceneUIManager.Instance.liPinOver.SetActive(true);
        }
    }
}
