/*
 * Shows the first-recharge panel and hides the tanks object while it is open. The claim button
 * checks its label text: one specific text sends a claim request to the server, and any other text
 * opens the diamond shop. A reply with ret 1000 updates diamonds, sets the HunDunZZ tank level to
 * 1 and refreshes the warehouse. That refresh's callback closes this panel, shows the claim popup
 * and hides the entry button.
 */
using UnityEngine;
using LitJson;

public class UIShouChong : MonoBehaviour {

	public GameObject buttonClose;
	public GameObject buttonLingQu;
	public UILabel lableOfLingQu;
	public UILabel lableOfDiamondAbount;
	public UILabel lableOfDiamondcount;
	
	public GameObject tanks;
	
	public GameObject ShouchongButton;
	
	void Awake()
	{
		UIEventListener.Get(buttonClose).onClick=OnCloseCallbakc;
		UIEventListener.Get(buttonLingQu).onClick=OnLingQuCallback;
	}
	
	void OnEnable()
	{
		tanks.SetActive(false);
	}
	
	void OnDisable()
	{
		tanks.SetActive(true);
	}
	
	//关闭面板
	void OnCloseCallbakc(GameObject _button)
	{
		gameObject.SetActive(false);
	}
	
	void OnRefreshWarehouseFinish(string _text)
	{
		Debuger.Log("OnRefreshWarehouseFinish>>" + _text);
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.shouchongLingQu.SetActive(true);
		ShouchongButton.SetActive(false);
	}
	
	void OnShouChongLingQuFinish(string _text)
	{
		Debuger.Log("OnShouChongLingQuFinish>>" + _text);
		
		JsonData t_jd = JsonMapper.ToObject(_text);
		if(t_jd["ret"].ToString() == "1000")
		{
			ServerData.Instance.SetDiamond(t_jd);
			
			
			ServerData.Instance.SetTankLevel(TankKind.HunDunZZ, 1);
			
			ServerData.Instance.SetWarehouseList(OnRefreshWarehouseFinish);
		}
	}
	
	void OnLingQuCallback(GameObject _button)
	{
		if(lableOfLingQu.text == "领取")
		{
			ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_IAPGetBuyShouChou(),OnShouChongLingQuFinish);
		}
		else
		{
			UIShop.Instance.SetShow(UIShop.IAPType.diamond);
		}
	}
}
