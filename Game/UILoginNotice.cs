/*
 * Notice panel that closes itself and opens the login screen as soon as Start runs.
 * FHttpLoginNotice appends each data entry's title and desc to the text list as two lines, keeping
 * their order.
 */
using UnityEngine;
using LitJson;

public class UILoginNotice : MonoBehaviour {

    public UITextList textList;
    public GameObject btAffirm;
    // Use this for initialization
    void Start()
    {
        BtAffirmCallback(gameObject);
    }
    void FHttpLoginNotice(string p_text)
    {
        Debuger.Log("FHttpLoginNotice<<" + p_text);
        JsonData p_json = JsonMapper.ToObject(p_text);
        for (int i = 0; i < p_json["data"].Count; i++)
        {
            textList.Add(p_json["data"][i]["title"].ToString() + "\n");
            textList.Add(p_json["data"][i]["desc"].ToString() + "\n");
        }
    }
    void BtAffirmCallback(GameObject p_bt)
    {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.loginGUI.SetActive(true);
    }
}
