/*
 * Runs the gold-purchase panel. Start finds its parts, shows the diamond cost and daily uses from
 * God.Instance.buyGoldTimes, and hides the 2D tank until OnDestroy. A purchase goes to the server
 * only while uses remain. A successful reply updates buyGoldTimes and the player's currency and
 * adds a result row to the scrolling list. updatePanel then swaps to a notice once uses reach
 * zero.
 */
using UnityEngine;
using LitJson;

public class UIDianJin : MonoBehaviour {

	private const string resultItemURI = "GUI/Panel_DianJin_item";

	private Transform	_transform;
	
	private GameObject 	_closeButton;
	
	private GameObject 	_buyButton;
	
	private UILabel		_labTimesLabel;
	
	private GameObject	_listScrollView;
	
	private UIGrid		_childGrid;
	
	private UILabel		_diamondLabel;
	
	private UILabel		_goldLabel;
						
	private GameObject	_panelBg;
	
	private GameObject 	_descLabel;
	
    private GameObject _btGetVip;

	// Use this for initialization
	void  Start () {
		_transform = this.transform;
		_panelBg = _transform.FindChild("ani").FindChild("panelBg").gameObject;
		_descLabel = _transform.FindChild("ani").FindChild("descLabel").gameObject;
        _btGetVip = _descLabel.transform.Find("buyButton").gameObject;
		_listScrollView = _transform.FindChild("ani").FindChild("listScrollView").gameObject;
		_childGrid = _listScrollView.transform.FindChild("child").GetComponent<UIGrid>();
		
		_diamondLabel = _transform.FindChild("ani").FindChild("panelBg").FindChild("diamondIco").FindChild("count").GetComponent<UILabel>();
		_diamondLabel.text = God.Instance.buyGoldTimes.diamond.ToString();
	
		_goldLabel = _transform.FindChild("ani").FindChild("panelBg").FindChild("goldIco").FindChild("count").GetComponent<UILabel>();
		// The gold amount shown is fixed text, not read from buyGoldTimes.
		_goldLabel.text = "10000";
		
		_labTimesLabel = _transform.FindChild("ani").FindChild("panelBg").FindChild("timesLabel").GetComponent<UILabel>();
		_labTimesLabel.text = string.Format("（今日可用{0}/{1}）",God.Instance.buyGoldTimes.times,God.Instance.buyGoldTimes.count);
		
		_closeButton = _transform.FindChild("ani").FindChild("closeButton").gameObject;
		
		_buyButton = _transform.FindChild("ani").FindChild("buyButton").gameObject;
		
		UIEventListener.Get (_closeButton).onClick = closeButtoneCallBack;
		UIEventListener.Get (_buyButton).onClick = buyButtonCallBack;
		
		updatePanel();

        Tank2DModelManager.Instance.SetHideTank();

        UIEventListener.Get(_btGetVip).onClick = BtGetVipCallback;

        GiftManager.ShowMoneyGift(1);
	}

    void OnDestroy()
    {
        Tank2DModelManager.Instance.EnableTank();
    }

    void BtGetVipCallback(GameObject p_bt)
    {
        // Closes this panel, including its main-UI refresh, before opening the gift.
        closeButtoneCallBack(p_bt);
        UIIAPGift.Create("gift_1");
    }

	private void closeButtoneCallBack( GameObject pSender)
	{
		UIMananger.Instance.DestroyUI (this.gameObject);
        // The main UI info is refreshed only while the activeness GUI is active.
        if (MenuSceneUIManager.Instance.activenessGUI.activeSelf)
        {
            UIMain.Instance.InitMainUIInfo();
        }
	}
	
	private void buyButtonCallBack(GameObject pSender)
	{	    
		// With no uses left the click sends nothing; updatePanel also hides the button in that
		// case.
		if(God.Instance.buyGoldTimes.times <= 0) 
		{ return;}

        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPBuyGold("1"), buyGoldResponseCallBack);
	}
	
	private void updatePanel()
	{
		if(God.Instance.buyGoldTimes.times <= 0) 
		{
			_panelBg.SetActive(false);
			_descLabel.SetActive(true);
			_buyButton.SetActive(false);
            // The VIP offer appears only for players at VIP level 0 or below and while
            // GiftManager.VipSwitch is on; otherwise the notice just says to come back tomorrow.
            if(UserData.Instance.mVIPInfo.vipLv <= 0 && GiftManager.VipSwitch)
            {
                _btGetVip.SetActive(true);
                _descLabel.GetComponent<UILabel>().text = "今日点金手次数已耗尽\n领取至尊礼包可以增加点金次数";
            }
            else
            {
                _btGetVip.SetActive(false);
                _descLabel.GetComponent<UILabel>().text = "今日点金手次数已耗尽\n请明日再来！";
            }
		}
		else
		{
			_panelBg.SetActive(true);
			_descLabel.SetActive(false);
			_buyButton.SetActive(true);		
		}
		
	}
	
	public void buyGoldResponseCallBack(string jsonStr)
	{
        Debug.Log("buyGoldResponseCallBack" + jsonStr);        
		JsonData _data = JsonMapper.ToObject(jsonStr);
		
		// Only ret "1000" counts; on any other reply the panel is left unchanged.
		if(_data["ret"].ToString() == "1000")
		{
			God.Instance.buyGoldTimes.setInfo(_data);
			
			// times is the remaining daily uses and count the daily limit, shown together as
			// "（今日可用times/count）".
			int time = (int)_data["data"]["buyGoldTimes"]["times"];
			
            int timesCount = (int)_data["data"]["buyGoldTimes"]["count"]; 
			
            int goldCount = (int)_data["data"]["getGold"];
			
            int diamondCount = (int)_data["data"]["costDiamond"];
			
            int ratio = (int)_data["data"]["ratio"];
            
            ServerData.Instance.SetDiamond(_data);
            ServerData.Instance.SetGold(_data);
			
			_diamondLabel.text = God.Instance.buyGoldTimes.diamond.ToString();
			
			addGridListResult(diamondCount,goldCount,ratio,time,timesCount);
			
			updatePanel();
		}
	}
	
	private void addGridListResult(int diamondCount,int goldCount,int ratio,int labTimes,int timesCount)
	{
		GameObject _item = NGUITools.AddChild(_childGrid.gameObject ,Resources.Load(resultItemURI) as GameObject);
		// These locals hide the panel's label fields and refer to the new row's labels only.
		UILabel _diamondLabel =  _item.transform.FindChild("diamondCountLabel").GetComponent<UILabel>();
		UILabel _goldLabel = _item.transform.FindChild("goldCountLabel").GetComponent<UILabel>();
		UILabel _baoJiLabel = _item.transform.FindChild("baoJiLabel").GetComponent<UILabel>();
		
		_diamondLabel.text = diamondCount.ToString();
		_goldLabel.text = goldCount.ToString();
		_baoJiLabel.text = string.Format("暴击{0}倍", ratio);
		
		// The panel's usage line is refreshed here from the reply values.
		_labTimesLabel.text = string.Format("（今日可用{0}/{1}）",labTimes,timesCount);
		//重新计算UIGrid 
		_childGrid.repositionNow = true;
		// Layout runs right away, so childCount and positions already include the new row.
		_childGrid.Reposition();
		Vector3 newPosition = Vector3.zero;
		// Integer division rounds the row count down to a multiple of three. With cellHeight 40
		// and five rows, (4/3)*3 = 3, so y = -40 + 120 = 80; with one row y = -40.
		newPosition.y = -_childGrid.cellHeight + (_childGrid.cellHeight * ((_childGrid.transform.childCount- 1)/3 * 3));
		Debug.Log(newPosition.y);
		// SpringPanel moves the scroll view toward that position at strength 10.
		SpringPanel spring = SpringPanel.Begin(_listScrollView , newPosition ,10);
		spring.target = newPosition;
		spring.gameObject.SetActive(true);
		
	}
	
}
