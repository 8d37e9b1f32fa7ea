/*
 * Sweep panel: replays an already-cleared level for its drops without playing it. Start builds the
 * panel for the current level. Each button first works out how many sweeps the player can afford,
 * then sends a request. The reply updates the stored player data and plays an animated list of the
 * drops from each run. The sweep buttons stay hidden while a request or animation is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


/// <summary>
/// The request data: a 1-based mission number, the difficulty kind, and how many sweeps to run.
/// </summary>
public class SweepData
{
    public int missionNum;
    public int hardLevel;
    public int sweepTimes;
    
    public SweepData(int missionNum, int hardLevel, int sweepTimes)
    {
        this.missionNum = missionNum;
        this.hardLevel = hardLevel;
        this.sweepTimes = sweepTimes;
    }
}

public class UISaoDang : MonoBehaviour 
{
    public  const string itemURI = "GUI/Panel_SaoDang_item";
    public  const string iconURI = "GUI/ico";
    private const int maxRowCount = 4;
    private const int pageRowCount = 2;
    private const int maxSweepCount = 10;
	private const int maxMissionSweepCount = 3;
    
    private Transform _transfrom;
    private GameObject _closeButton;
    private GameObject _sweepOneButton;
    private GameObject _sweepTenButton;
    private UILabel _titleLabel;
    private UILabel _sweepTenLabel;
    private GameObject _descLabel;
    private GameObject _list;
    private UIScrollView _listScrollView;
    private UIGrid _grid;
    public  SweepData _sweepData;
    public UILabel _sweepLabel;
    public UILabel btIntro;
	private GameObject _btGiftGet;

    private Vector3 initPos = new Vector3(-160, 60, 0);
    private Vector2 nextPos = new Vector2(108, 140);
    private int _pageCount;
    /// <summary>
    /// curLevelIndex is 0-based, so it is incremented to get the mission number the server expects.
    /// </summary>
    private void Start()
    {
        int missionIndex = God.Instance.levelDataM.curLevelIndex;
        missionIndex++;
        _sweepData = new SweepData(missionIndex, (int)God.Instance.levelDataM.curKind, 1);

        Debug.Log("UISaoDang Start");
        _transfrom = transform;
        _closeButton = _transfrom.FindChild("ani").FindChild("closeButton").gameObject;
        _sweepOneButton = _transfrom.FindChild("ani").FindChild("sweepOneButton").gameObject;
        _sweepTenButton = _transfrom.FindChild("ani").FindChild("sweepTenButton").gameObject;
        _sweepTenLabel = _sweepTenButton.transform.FindChild("Label").GetComponent<UILabel>();
        _titleLabel = _transfrom.FindChild("ani").FindChild("titleLabel").GetComponent<UILabel>();
        _titleLabel.text = "立刻扫荡";
        _descLabel = _transfrom.FindChild("ani").FindChild("descLabel").gameObject;
		_btGiftGet = _descLabel.transform.GetChild(1).GetChild (0).gameObject;
        _listScrollView = _transfrom.FindChild("ani").FindChild("giftListScrollView").GetComponent<UIScrollView>();
        _list = _transfrom.FindChild("ani").FindChild("giftListScrollView").FindChild("child").gameObject;
        _grid = _list.GetComponent<UIGrid>();

        // _sweepLabel and btIntro are not looked up here, so they must be set before Start runs.
        _sweepLabel.text = God.Instance.user.sweep.ToString();

        _sweepTenLabel.text = "扫荡10次";

		// Kind 0 allows up to 10 sweeps and other kinds up to 3, matching the caps in
		// checkTenSweepTimes.
		if( (int)God.Instance.levelDataM.curKind == 0)
			btIntro.text = "扫荡10次";
		else
			btIntro.text = "扫荡3次";
        UIEventListener.Get(_closeButton).onClick = closeButtonCallBack;
        UIEventListener.Get(_sweepOneButton).onClick = sweepOneButtonCallBack;
        UIEventListener.Get(_sweepTenButton).onClick = sweepTenButtonCallBack;
		UIEventListener.Get(_btGiftGet).onClick = BtGetVipCallback;

		// The VIP gift link is shown only to players below VIP 1 while the VIP switch is on.
		_descLabel.transform.GetChild (1).gameObject.SetActive ((UserData.Instance.mVIPInfo.vipLv <= 0 ) && GiftManager.VipSwitch);
    }

	/// <summary>
	/// Closes the sweep panel before opening the gift purchase.
	/// </summary>
	private void BtGetVipCallback(GameObject p_bt)
	{
		closeButtonCallBack (p_bt);
		UIIAPGift.Create("gift_1");
	}
    /// <summary>
    /// Returns the smallest of 10, the sweeps left, and the energy divided by the level's cost. For
    /// example, 50 energy at cost 6 with 20 sweeps left gives 8. Non-zero kinds are then capped by
    /// 3 and by the passes owned, so 2 passes turns 8 into 2. A result of 0 comes with a prompt.
    /// </summary>
    private int checkTenSweepTimes()
    {
        int tempSweepCount = 0;
        if (ServerData.Instance.database.lightingCount >= maxSweepCount * God.Instance.levelDataM.GetLevelInfo().expendLight)
        {
            Debug.Log(God.Instance.user.sweep);
            if (God.Instance.user.sweep >= maxSweepCount)
            {
                tempSweepCount = maxSweepCount;
            }
            else
            {
                tempSweepCount = God.Instance.user.sweep;
            }
        }
        else
        {
            int maxSweepTimes = ServerData.Instance.database.lightingCount / God.Instance.levelDataM.GetLevelInfo().expendLight;
            if (God.Instance.user.sweep >= maxSweepTimes)
            {
                tempSweepCount = maxSweepTimes;
            }
            else
            {
                tempSweepCount = God.Instance.user.sweep;
            }
        }

        // Non-zero kinds: above 3 the count drops to 3 or to the passes owned, whichever is lower.
        // At or below 3 it drops to the passes owned only when the player has at least one.
        if (tempSweepCount > maxMissionSweepCount && (int)God.Instance.levelDataM.curKind != 0)
        {
            if (LevelData.OwnPassNumber() >= maxMissionSweepCount)
            {
                tempSweepCount = maxMissionSweepCount;
            }
            else if (tempSweepCount > LevelData.OwnPassNumber())
            {
                tempSweepCount = LevelData.OwnPassNumber();
                if (LevelData.OwnPassNumber() < 1)
                {
                    UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().
                        SetPrompt(PromptInfo.LackOfLevelTimes);
                }
            }
        }
        else if ((int)God.Instance.levelDataM.curKind != 0 && LevelData.OwnPassNumber() > 0 && tempSweepCount > LevelData.OwnPassNumber())
        {
            tempSweepCount = LevelData.OwnPassNumber();
        }

        // Energy below one run's cost opens the energy shop instead of a prompt. A non-zero kind
        // with no passes returns 0 even when energy and sweeps are enough.
        if (ServerData.Instance.database.lightingCount < God.Instance.levelDataM.GetLevelInfo().expendLight)
        {
            UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
        }
        else if (tempSweepCount < 1)
        {
            UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().
                SetPrompt(PromptInfo.lackOfSaoDangTime);
        }
        else if ((int)God.Instance.levelDataM.curKind != 0 && LevelData.OwnPassNumber() < 1)
        {
            tempSweepCount = 0;
            UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().
                SetPrompt(PromptInfo.LackOfLevelTimes);
        }

        return tempSweepCount;
    }

    /// <summary>
    /// Waits one frame so the children removed before it are gone before the grid is laid out
    /// again.
    /// </summary>
    private IEnumerator updateSweepList(JsonData p_jd)
    {
        yield return new WaitForEndOfFrame();
        _grid.repositionNow = true;
        _grid.Reposition();

        // One timeline for all runs. Each title grows after itemRunTime + 0.1 and moves the time
        // on by 0.5. Each icon waits 0.1 and takes 0.1, moving it on by 0.2. Each run adds 0.25 at
        // the end. Run 0 with two icons: title at 0.1, icons at 0.6 and 0.8, run ends at 1.15.
        float initTime = 0.1f, delayTime = 0.1f, itemDelayTime = 0.08f, duration = 0.3f, itemDuration = 0.1f,itemRunTime = 0;

        int count = 0;
        _pageCount = 0;
        for (int i = 0; i < p_jd["data"]["dropData"].Count; i++)
        {
            GameObject itemObj = NGUITools.AddChild(_list, Resources.Load(itemURI) as GameObject);
            itemObj.transform.name = "item" + i;
            GameObject itemList = itemObj.transform.FindChild("iconList").gameObject;

			itemList.transform.localPosition = new Vector3(0,-15f,0);//改偏移量
            UILabel titleLabel = itemObj.transform.FindChild("titleBg").FindChild("titleLabel").GetComponent<UILabel>();
            titleLabel.text = "第 " + (i + 1)+ " 战";

            titleLabel.gameObject.transform.parent.localScale = Vector3.zero;
            TweenScale scaleScript = titleLabel.gameObject.transform.parent.gameObject.AddComponent<TweenScale>();

            scaleScript.from = Vector3.zero;
            scaleScript.to = Vector3.one;
            scaleScript.delay = initTime + itemRunTime;
            scaleScript.duration = duration;
            scaleScript.method = UITweener.Method.EaseInOut;
            itemRunTime = itemRunTime + initTime + duration + delayTime;

            if (i > 0)
            {
                // Run 0 is already in view. Each later run scrolls 0.6s before its icons start,
                // e.g. run 1 at 1.65 − 0.6 = 1.05s.
                Invoke("updateScrollView", itemRunTime - 0.6f);
            }

            for (int j = 0; j < p_jd["data"]["dropData"][i].Count; j++)
            {
                GameObject ico = NGUITools.AddChild(itemList, Resources.Load(iconURI) as GameObject);
            
                UISprite icon = ico.GetComponent<UISprite>();
                string itemId = p_jd["data"]["dropData"][i][j]["id"].ToString();
                icon.spriteName = God.Instance.goodsInfoM.goodsInfoList[itemId].icoName;
                UILabel iconNum = ico.transform.FindChild("count").GetComponent<UILabel>();
                iconNum.text = p_jd["data"]["dropData"][i][j]["count"].ToString();
                ico.transform.localScale = Vector3.zero;
                TweenScale icoScaleScript = ico.AddComponent<TweenScale>();
                icoScaleScript.from = Vector3.zero;
                icoScaleScript.to = Vector3.one;
                icoScaleScript.delay = itemRunTime + delayTime;
                icoScaleScript.duration = itemDuration;
                itemRunTime = itemRunTime + delayTime + itemDuration;
            }
            itemRunTime += 0.25f;
            count++;
        }
        _grid.repositionNow = true;
        _grid.Reposition();

        // The scroll view moves up 74 and its clip offset moves down 74, the opposite pairing NGUI
        // scrolling uses, so the view starts at the top of the first run.
        _grid.transform.localPosition = Vector3.zero;
        _listScrollView.ResetPosition();
        _listScrollView.panel.clipOffset = new Vector2(0, -74);
        _listScrollView.transform.localPosition = new Vector3(0, 74, 0);
        // The buttons come back only after the last icon's animation has finished.
        StartCoroutine(DelayShowSweepButton(true, itemRunTime));
    }
    /// <summary>
    /// Page n springs to y = 74 + 140·(n−1): the first call goes to 74, the second to 214.
    /// </summary>
    public void updateScrollView()
    {
        _pageCount++;
        SpringPanel.Begin(_listScrollView.gameObject, new Vector3(0, 74 + 140 * (_pageCount - 1), 0), 2.5f);
    }
    /// <summary>
    /// Collects the children into a list first so the loop does not walk the transform's children
    /// while removing them.
    /// </summary>
    private void destoryTransformChildren(Transform pTransform)
    {
        List<Transform> transformList = new List<Transform>();
        foreach (Transform t in pTransform)
        {
            transformList.Add(t);
        }
        for (int i = 0; i < transformList.Count; i++)
        {
            Destroy(transformList[i].gameObject);
        }
    }

    private void closeButtonCallBack(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(gameObject);
    }
    /// <summary>
    /// A single sweep still needs the full check to pass, so a result of 0 blocks it.
    /// </summary>
    private void sweepOneButtonCallBack(GameObject pSender)
    {
        int currentSweepTimes = checkTenSweepTimes();
        if (!isPassSweep(false, currentSweepTimes)) return;

        _sweepData.sweepTimes = 1;
        requestServer();
    }
    /// <summary>
    /// The count is worked out again when the request is built, and that value is what gets sent.
    /// </summary>
    private void sweepTenButtonCallBack(GameObject pSender)
    {
        int currentSweepTimes = checkTenSweepTimes();
        if (!isPassSweep(true, currentSweepTimes)) return;

        _sweepData.sweepTimes = checkTenSweepTimes();
        requestServer();
    }
    /// <summary>
    /// The ten-sweep button needs VIP 1 or higher while the VIP switch is on. A count of 0 or less
    /// stops without a new prompt, since checkTenSweepTimes already showed one.
    /// </summary>
    private bool isPassSweep(bool isTen, int times)
    {
        if (isTen && UserData.Instance.mVIPInfo.vipLv < 1 && GiftManager.VipSwitch)
        {
            UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().
                SetPrompt(PromptInfo.lackOfVipLv);
            return false;
        }
        if (times <= 0)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Hides the buttons one frame later, so they can't be pressed while the reply is pending.
    /// </summary>
    public void requestServer()
    {
        StartCoroutine(DelayShowSweepButton(false, Time.deltaTime));
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_SweepMission(_sweepData), responseServerCallBack);
    }

    private IEnumerator DelayShowSweepButton(bool isShow, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        showSweepButton(isShow);
    }
    private void showSweepButton(bool isShow)
    {
        if (isShow)
        {
            _sweepOneButton.SetActive(true);
            _sweepTenButton.SetActive(true);
        }
        else
        {
            _sweepOneButton.SetActive(false);
            _sweepTenButton.SetActive(false);
        }
    }

    public void responseServerCallBack(string jsonStr)
    {
        Debug.Log(jsonStr);
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if (jd["ret"].ToString() == "1000")
        {
            // Records one level pass for each sweep that was asked for, using the count sent, not
            // a count from the reply.
            for(int i = 0; i < _sweepData.sweepTimes; i++)
            {
                ServerData.Instance.SetLevelPassData();
            }
            LevelAbount.Instance.OnEnable();
            _titleLabel.text = "扫荡完成";
            _descLabel.SetActive(false);

            ServerData.Instance.SaveBoundsObjectsEr(jd["data"]["dropData"],null);
            ServerData.Instance.SetGold(jd);
            ServerData.Instance.SetLighting(jd);
            God.Instance.user.SetExpBallCount(jd);
            God.Instance.user.SetSweep(jd);

            _sweepLabel.text = God.Instance.user.sweep.ToString();

            destoryTransformChildren(_list.transform);
            StartCoroutine(updateSweepList(jd));
        }
        else
        {
            // On any failure code the buttons come back and the list is left as it was.
            StartCoroutine(DelayShowSweepButton(true, Time.deltaTime));
        }
   }
}
