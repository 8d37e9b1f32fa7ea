/*
 * A popup that lets the player reset how many times the current level has been attempted. Start
 * binds the buttons under the "ani" child, reads the VIP reset allowance into _count and calls
 * updatePanel. updatePanel works out the resets left and decides which buttons and text to show.
 * The buy button sends a reset request for the current level. When the reply's ret field is
 * "1000", the callback updates diamonds, reloads the level data for the returned difficulty,
 * refreshes LevelAbount if it exists and closes the popup.
 */
using UnityEngine;
using LitJson;

public class UIResetLevelTimes : MonoBehaviour 
{
    private Transform _transform;

    private GameObject _closeButton;
    private GameObject _buyButton;

    private GameObject _btGetGift;

    private UILabel _timesLabel;
    private UILabel _diamondLabel;

    //提示文件
    private UILabel _intro;

    /// <summary>
    /// Resets still available for the current level, as last worked out by updatePanel; buying is
    /// blocked while it is zero or less.
    /// </summary>
    private int _labTime = 0;
    private int _count = 0;

    private void Start()
    {
        _transform = transform;

        _closeButton = _transform.FindChild("ani").FindChild("closeButton").gameObject;
        UIEventListener.Get(_closeButton).onClick = closeButtonCallBack;

        _buyButton = _transform.FindChild("ani").FindChild("buyButton").gameObject;
        UIEventListener.Get(_buyButton).onClick = buyButtonCallBack;

        _btGetGift = _transform.FindChild("ani").FindChild("btGetGift").gameObject;
        UIEventListener.Get(_btGetGift).onClick = BtGetGiftCallback;

        _timesLabel = _transform.FindChild("ani").FindChild("timesLabel").GetComponent<UILabel>();
        _intro = _transform.FindChild("ani").FindChild("Label_intro").GetComponent<UILabel>();
        _diamondLabel = _transform.FindChild("ani").FindChild("diamondIco").FindChild("countLabel").GetComponent<UILabel>();

        // The allowance is cast to int, and a negative value is raised to zero, so the totals
        // shown never go below zero.
        _count = (int)VipData.GetVipResetcountPlus();
        if(_count < 0){
            _count = 0;
        }

        updatePanel();
    }

    private void closeButtonCallBack(GameObject pSender)
    {
        UIMananger.Instance.DestroyUI(gameObject);
    }

    private void BtGetGiftCallback(GameObject p_bt)
    {
        // The popup closes first, and then the "gift_1" gift window opens.
        closeButtonCallBack(gameObject);
        UIIAPGift.Create("gift_1");
    }

    private void buyButtonCallBack(GameObject pSender)
    {
        if(_labTime <= 0){
            return;
        }
        // The server gets the level index one-based, so curLevelIndex 0 is sent as 1.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_resetMissionTimes((int)God.Instance.levelDataM.curKind,God.Instance.levelDataM.curLevelIndex + 1), resetMissionResponseCallBack);
    }

    private void updatePanel(){
        // Example: _count 3 with resetMissionTimes 1 gives 2, so buy is shown and the label reads
        // 2/3. With resetMissionTimes 3 it gives 0, so buy is hidden.
        _labTime = _count - God.Instance.levelDataM.GetLevelInfo().resetMissionTimes;
        if(_labTime <= 0){
            _buyButton.SetActive(false);
            _intro.gameObject.SetActive(true);

            // Only non-VIP players (vipLv 0 or less) get the gift button, and only while VipSwitch
            // is on. Everyone else gets the out-of-attempts text instead.
            if(UserData.Instance.mVIPInfo.vipLv <= 0 && GiftManager.VipSwitch){
                _btGetGift.SetActive(true);
            }else{
                _btGetGift.SetActive(false);
                _intro.text = "今日的挑战次数已耗尽\n" + 
                              "请明日再来！";
            }

            // A literal 0 is shown instead of _labTime, so a negative remainder never appears.
            _timesLabel.text = string.Format("[02ff2e](可重置次数 [-][ff022e]{0}[-][02ff2e]/{1})[-]",0,_count);
        }else{
            _btGetGift.SetActive(false);

            _intro.gameObject.SetActive(false);
            _buyButton.SetActive(true);
            _timesLabel.text = string.Format("[02ff2e](可重置次数 {0}/{1})[-]",_labTime,_count);
        }
        _diamondLabel.text = "30";
    }

    public void resetMissionResponseCallBack(string jsonStr){
        Debug.Log("resetMissionResponseCallBack"+ jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

        if(jsonData["ret"].ToString() == "1000"){
            ServerData.Instance.SetDiamond(jsonData);
            // hardLv decides which difficulty's level data is rebuilt from this reply.
            int hardLv = (int)jsonData["data"]["hardLv"];

            ServerData.Instance.SetDiamond(jsonData);
            updatePassNumberData(jsonData,hardLv);
            updatePanel();

            if(LevelAbount.Instance){
                LevelAbount.Instance.OnEnable();
            }

            UIMananger.Instance.DestroyUI(gameObject);
        }
    }
    
    private void updatePassNumberData(JsonData jsonData, int hardLv)
    {
        switch (hardLv)
        {
        case 0:
            updateNormal(jsonData);
            break;
        case 1:
            updateElite(jsonData);
            break;
        case 2:
            updateHell(jsonData);
            break;
        // An unknown hardLv leaves all level data as it is.
        default:
            break;
        }
    }

    //更新普通
    private void updateNormal(JsonData jsondData)
    {
        God.Instance.InitLevelData_Normal(jsondData);
    }

    //更新精英
    private void updateElite(JsonData jsonData)
    {
        God.Instance.InitLevelData_Elite(jsonData);
    }

    //更新噩梦
    private void updateHell(JsonData jsonData)
    {
        God.Instance.InitLevelData_Hell(jsonData);
    }
}
