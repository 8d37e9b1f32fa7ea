/*
 * Exploration draw panel offering a single draw and a ten-draw. The button callbacks check
 * diamonds and warehouse space, then send an HTTP request. The finish handlers parse the JSON
 * reply, update server-side data, store the discovered items in objectsOfTanSuo, hide this panel
 * and start the UITanSuoINg animation, which later opens the result panel that reads
 * objectsOfTanSuo. Awake publishes the static Instance so those panels can reach it.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UITanSuo : MonoBehaviour {
    private static UITanSuo instance;
    public static UITanSuo Instance {
        get {
            return UITanSuo.instance;
        }
    }

	public GameObject buttonBack;
	public GameObject buttonOneTime;
	public GameObject buttonTenTime;
	public GameObject tanks;
    public GameObject btRule;
	public GameObject tansuoXingQiu;
	public UILabel textDanChou;
    public UILabel textFreeTime;

	// 探索物品列表
	public JsonData objectsOfTanSuo;

	// 费用：1次198，10次1900
	private int tansuo_1 = 198;
	/// <summary>
	/// tansuo_1 (198) and this value are compared with the local diamond count before a request and
	/// reported to analytics after a successful draw.
	/// </summary>
	private int tansuo_10 = 1900;

	// 目前的探索物品索引列表
	public enum TanSuoObject
	{
		BaiPao,
		BaiHuJia,
		BaiLvDai,
		BaiPaoTong,
		LvPao,
		LvHuJia,
		LvLvDai,
		LvPaoTong,
		LanPao,
		LanHuJia,
		LanLvDai,
		LanPaoTong,
		ZiPao,
		ZiHuJia,
		ZiLvDai,
		ZiPaoTong,
		HongZha,
		NaMi,
		ChaoJi
	}
	
	void Awake()
	{
        // Instance must be set before UITanSuoOver reads objectsOfTanSuo and before its again
        // button calls back here.
        UITanSuo.instance = this;
		UIEventListener.Get(buttonBack).onClick = OnBackCallback;
		UIEventListener.Get(buttonOneTime).onClick = OnOneTimeCallback;
		UIEventListener.Get(buttonTenTime).onClick = OnTenTimeCallback;
        UIEventListener.Get(btRule).onClick = BtRuleCallback;
	}

    void BtRuleCallback(GameObject p_bt)
    {
        MenuSceneUIManager.Instance.TanSuoRule.SetActive(true);
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    /// <returns></returns>
    private IEnumerator TimeRefresh()
    {
		// Unity stops coroutines when the GameObject is deactivated, so OnEnable restarts this
		// loop each time and the free-time label updates once a second only while the panel is
		// visible.
		while (true)
        {
            textFreeTime.text = SystemXunBao.Instance.GetFreeTime();

            yield return new WaitForSeconds(1);
        }
	}

	void OnEnable()
	{
        StartCoroutine("TimeRefresh");
		// Activating and then deactivating tansuoXingQiu at once lets its Awake run without
		// leaving it visible; the finish handlers later call UITanSuoINg.Instance.
		if(UITanSuoINg.Instance == null)
		{
			tansuoXingQiu.SetActive(true);
			tansuoXingQiu.SetActive(false);
		}

        // The single-draw button shows, in order of priority: free draws (label only, icon
        // unchanged), then sweep tickets as "1/N", then the diamond price.
        if (SystemXunBao.Instance.freeDuoBaoTimes > 0)
        {
            buttonOneTime.transform.FindChild("Label").GetComponent<UILabel>().text = "免费";
        }
        else if (God.Instance.user.searchSweep > 0)
        {
            buttonOneTime.transform.Find("ico").GetComponent<UISprite>().spriteName = "TanSuoQuan";
            buttonOneTime.transform.FindChild("Label").GetComponent<UILabel>().text = "1/" + God.Instance.user.searchSweep;
        }
        else
        {
            buttonOneTime.transform.Find("ico").GetComponent<UISprite>().spriteName = "resources_diamond";
            buttonOneTime.transform.FindChild("Label").GetComponent<UILabel>().text = "198";
        }
        textDanChou.text = string.Empty;
		// When both bonus switches are on, both lines are shown; with neither on, the label stays
		// empty.
		if(UserData.Instance.mDanChouBoundSwitch.DiamondSwitch &&
		   UserData.Instance.mDanChouBoundSwitch.MaterailSwitch){
			textDanChou.text = "每日首次购买立返120钻\n每次必送送纳米材料";
		} else if(UserData.Instance.mDanChouBoundSwitch.DiamondSwitch){
			textDanChou.text = "每日首次购买立返120钻";
		} else if(UserData.Instance.mDanChouBoundSwitch.MaterailSwitch){
			textDanChou.text = "每次必送送纳米材料";
		}
        //给予指导 架子编号
        SystemTeach.Instance.ShowTeach(TeachStep.XingJiDuoBao, 3);
        //给予指导 点击获取按钮
        SystemTeach.Instance.ShowTeach(TeachStep.XingJiDuoBao, 7);

    }

	void OnBackCallback(GameObject _button)
    {
		gameObject.SetActive(false);
		UIMananger.Instance.InstantiateUI(GameUI.XunBao);
	}

    /// <summary>
    /// 一次探索完成
    /// </summary>
    /// <param name="_text"></param>
	private void OnExploreOneFinish(string _text)
    {
        // Data is applied in a fixed order: analytics, equipment list, diamonds, sweep tickets and
        // free-draw count. discoveryItem is stored before the panel hides and animation 0 starts.
        Debuger.Log("OnExploreOneFinish>>" + _text);
		m_TalkingData.Instance.TD_TanSuo(1);		
		m_TalkingData.Instance.TD_DiamondExpend("单抽", 1, tansuo_1);
		JsonData _retValue = JsonMapper.ToObject(_text);
		ServerData.Instance.SetEquipList(_retValue);
		ServerData.Instance.SetDiamond(_retValue);
        God.Instance.user.SetSearchSweep(_retValue);
        SystemXunBao.Instance.SetFreeDuoBaoTimes(_retValue);
		objectsOfTanSuo = _retValue["data"]["discoveryItem"];
		gameObject.SetActive(false);
		// 播放探索中
		tansuoXingQiu.SetActive(true);
		UITanSuoINg.Instance.SetXingQiu(0);
	}

	// 一次探索
	public void OnOneTimeCallback(GameObject _button)
    {
        // A single draw is blocked only when there are no free draws and fewer than 198 diamonds;
        // sweep tickets are not checked here.
        if (SystemXunBao.Instance.freeDuoBaoTimes <= 0 && ServerData.Instance.database.diamondCount < tansuo_1)
        {
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);
			return;
		}

		// A full warehouse opens the exploration warehouse prompt instead of sending the request.
		if(ServerData.Instance.IsLackOfWarehouse())
        {
			MenuSceneUIManager.Instance.lackOfCangKuGUIOfTanSuo.SetActive(true);
			return;
		}

		ServerManager.Instance.HTTP_ConnectionServer(
			ServerManager.Port_ExploreOne(), new ServerManager.EventHandlerServerFinish(OnExploreOneFinish));
	}

    /// <summary>
    /// 十次探索
    /// </summary>
    /// <param name="_text"></param>
	private void OnExploreTenFinish(string _text)
    {
        Debuger.Log("OnExploreTenFinish>>" + _text);

		// Unlike the single-draw handler, this one does not update sweep tickets or free-draw
		// counts, and it plays animation 1.
		m_TalkingData.Instance.TD_TanSuo(10);		
		m_TalkingData.Instance.TD_DiamondExpend("十连抽", 1, tansuo_10);
		JsonData _retValue = JsonMapper.ToObject(_text);
		ServerData.Instance.SetEquipList (_retValue);
		ServerData.Instance.SetDiamond(_retValue);
		objectsOfTanSuo = _retValue["data"]["discoveryItem"];
		gameObject.SetActive(false);
		tansuoXingQiu.SetActive(true);
		UITanSuoINg.Instance.SetXingQiu(1);
	}

	// 十次探索
	public void OnTenTimeCallback(GameObject _button)
    {
		// A ten-draw always needs 1900 diamonds; free draws are not counted.
		if(ServerData.Instance.database.diamondCount < tansuo_10)
        {
			PublicUIManager.Instance.LackOfDiamond.SetActive(true);
			return;
		}

		if(ServerData.Instance.IsLackOfWarehouse())
        {
			MenuSceneUIManager.Instance.lackOfCangKuGUIOfTanSuo.SetActive(true);			
			return;
		}

		ServerManager.Instance.HTTP_ConnectionServer(
			ServerManager.Port_ExploreTen(), new ServerManager.EventHandlerServerFinish(OnExploreTenFinish));
	}
}
