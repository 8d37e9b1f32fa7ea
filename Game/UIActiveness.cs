/*
 * Shows the daily activeness panel from the ModelActiveness singleton: eight task rows with name,
 * point value, progress count and fill bar, plus an overall bar and a star row where 100
 * activeness fills the bar and every 20 lights one star. OnEnable starts a slide-in animation and
 * calls OnGetInfo, which ends in RefreshBoundsInfo to pick the reward-claim state and preview
 * icon. A claim request's reply reaches OnHandleSaveBound, which reloads the model, saves the
 * reward for the tier just claimed (OnSaveFinish then shows an alert), logs diamond or gold
 * analytics, and refreshes the claim state. Star buttons switch the reward preview to the tier
 * named by the pressed button.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UIActiveness : MonoBehaviour {
    public UILabel title;

    /// <summary>
    /// Task-name labels; OnGetInfo writes indices 0 to 7, so this array and
    /// ModelActiveness.activenessInfos must each hold at least eight entries.
    /// </summary>
    public UILabel[] taskAbount;

    /// <summary>
    /// Each count label's parent must have children named "background" and "Go", because OnGetInfo
    /// finds them by name through the label's transform.
    /// </summary>
    public UILabel task01Times;
    public UILabel task02Times;
    public UILabel task03Times;
    public UILabel task04Times;
    public UILabel task05Times;
    public UILabel task06Times;
    public UILabel task07Times;
    public UILabel task08Times;

    public UILabel textActiveValue01;
    public UILabel textActiveValue02;
    public UILabel textActiveValue03;
    public UILabel textActiveValue04;
    public UILabel textActiveValue05;
    public UILabel textActiveValue06;
    public UILabel textActiveValue07;
    public UILabel textActiveValue08;

    /// <summary>
    /// Per-task progress bars, filled with completed times divided by total times.
    /// </summary>
    public UISprite barForTask01;
    public UISprite barForTask02;
    public UISprite barForTask03;
    public UISprite barForTask04;
    public UISprite barForTask05;
    public UISprite barForTask06;
    public UISprite barForTask07;
    public UISprite barForTask08;

    /// <summary>
    /// Overall activeness bar, where a value of 100 fills it completely.
    /// </summary>
    public UISprite activeBar;
    public UISprite boundIco;
    public UILabel boundCount;

    /// <summary>
    /// One object per 20 activeness; star i is shown when ActiveValue() / 20 is greater than i.
    /// </summary>
    public GameObject[] stars;

    /// <summary>
    /// Each button's name must parse as an integer index into activenessBounds, since
    /// starsButtonCallBack reads the index from the name.
    /// </summary>
    public GameObject[] starsButton;

    /// <summary>
    /// RefreshBoundsInfo activates exactly one of objLingQuBounds, objWeiWanCheng and
    /// objMingRiLingQu; objLingQuBounds being active is also what OnLingQuCallback checks before
    /// sending a claim.
    /// </summary>
    public GameObject buttonLingQu;
    public GameObject objMingRiLingQu;
    public GameObject objLingQuBounds;
    public GameObject objWeiWanCheng;

    public GameObject backButton;

    /// <summary>
    /// Panel root that Display snaps to downPoint and then tweens to centerPoint.
    /// </summary>
    public GameObject down;
    public Transform downPoint;
    public Transform centerPoint;

    /// <summary>
    /// All star buttons share one click handler and are told apart by their GameObject names.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(backButton).onClick = OnBackCallback;
        for (int i = 0; i < starsButton.Length; i++)
        {
            UIEventListener.Get(starsButton[i]).onClick = starsButtonCallBack;
        }
    }

    /// <summary>
    /// Rebuilds every displayed value from the model, so it can be called again after the model
    /// changes; it finishes by refreshing the reward section.
    /// </summary>
    public void OnGetInfo()
    {

        // The title label shows the player's total activeness value.
        title.text = ModelActiveness.Instance.ActiveValue().ToString();

        taskAbount[0].text = ModelActiveness.Instance.activenessInfos[0].mName;
        taskAbount[1].text = ModelActiveness.Instance.activenessInfos[1].mName;
        taskAbount[2].text = ModelActiveness.Instance.activenessInfos[2].mName;
        taskAbount[3].text = ModelActiveness.Instance.activenessInfos[3].mName;
        taskAbount[4].text = ModelActiveness.Instance.activenessInfos[4].mName;
        taskAbount[5].text = ModelActiveness.Instance.activenessInfos[5].mName;
        taskAbount[6].text = ModelActiveness.Instance.activenessInfos[6].mName;
        taskAbount[7].text = ModelActiveness.Instance.activenessInfos[7].mName;


        textActiveValue01.text = "" + ModelActiveness.Instance.activenessInfos[0].mActiveVal;
        textActiveValue02.text = "" + ModelActiveness.Instance.activenessInfos[1].mActiveVal;
        textActiveValue03.text = "" + ModelActiveness.Instance.activenessInfos[2].mActiveVal;
        textActiveValue04.text = "" + ModelActiveness.Instance.activenessInfos[3].mActiveVal;
        textActiveValue05.text = "" + ModelActiveness.Instance.activenessInfos[4].mActiveVal;
        textActiveValue06.text = "" + ModelActiveness.Instance.activenessInfos[5].mActiveVal;
        textActiveValue07.text = "" + ModelActiveness.Instance.activenessInfos[6].mActiveVal;
        textActiveValue08.text = "" + ModelActiveness.Instance.activenessInfos[7].mActiveVal;

        // Count text is "times/total", for example "3/5".
        task01Times.text = ModelActiveness.Instance.activenessInfos[0].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[0].mTotalTimes.ToString();
        task02Times.text = ModelActiveness.Instance.activenessInfos[1].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[1].mTotalTimes.ToString();
        task03Times.text = ModelActiveness.Instance.activenessInfos[2].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[2].mTotalTimes.ToString();
        task04Times.text = ModelActiveness.Instance.activenessInfos[3].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[3].mTotalTimes.ToString();
        task05Times.text = ModelActiveness.Instance.activenessInfos[4].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[4].mTotalTimes.ToString();
        task06Times.text = ModelActiveness.Instance.activenessInfos[5].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[5].mTotalTimes.ToString();
        task07Times.text = ModelActiveness.Instance.activenessInfos[6].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[6].mTotalTimes.ToString();
        task08Times.text = ModelActiveness.Instance.activenessInfos[7].mTimes.ToString()+"/"+ModelActiveness.Instance.activenessInfos[7].mTotalTimes.ToString();

        // The float casts keep the fraction: 3 of 5 gives 0.6, where integer division would give
        // 0.
        barForTask01.fillAmount = (float)ModelActiveness.Instance.activenessInfos[0].mTimes / (float)ModelActiveness.Instance.activenessInfos[0].mTotalTimes;
        barForTask02.fillAmount = (float)ModelActiveness.Instance.activenessInfos[1].mTimes / (float)ModelActiveness.Instance.activenessInfos[1].mTotalTimes;
        barForTask03.fillAmount = (float)ModelActiveness.Instance.activenessInfos[2].mTimes / (float)ModelActiveness.Instance.activenessInfos[2].mTotalTimes;
        barForTask04.fillAmount = (float)ModelActiveness.Instance.activenessInfos[3].mTimes / (float)ModelActiveness.Instance.activenessInfos[3].mTotalTimes;
        barForTask05.fillAmount = (float)ModelActiveness.Instance.activenessInfos[4].mTimes / (float)ModelActiveness.Instance.activenessInfos[4].mTotalTimes;
        barForTask06.fillAmount = (float)ModelActiveness.Instance.activenessInfos[5].mTimes / (float)ModelActiveness.Instance.activenessInfos[5].mTotalTimes;
        barForTask07.fillAmount = (float)ModelActiveness.Instance.activenessInfos[6].mTimes / (float)ModelActiveness.Instance.activenessInfos[6].mTotalTimes;
        barForTask08.fillAmount = (float)ModelActiveness.Instance.activenessInfos[7].mTimes / (float)ModelActiveness.Instance.activenessInfos[7].mTotalTimes;


        // Every row is first reset to the default background sprite with its "Go" child hidden, so
        // a row styled as complete on an earlier refresh does not keep that style.
        task01Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";
        task02Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";
        task03Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";
        task04Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";
        task05Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";
        task06Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";
        task07Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";
        task08Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao";



        task01Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
        task02Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
        task03Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
        task04Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
        task05Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
        task06Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
        task07Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
        task08Times.transform.parent.FindChild("Go").gameObject.SetActive(false);


        // A task counts as complete once times reaches total (5 of 5 gives a fill of 1.0); its row
        // gets the alternate background and a completed marker is appended after the count text.
        if (barForTask01.fillAmount >= 1f)
        {
            task01Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task01Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task01Times.text += "   " + "已完成";
        }
        if (barForTask02.fillAmount >= 1f)
        {
            task02Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task02Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task02Times.text += "   " + "已完成";
        }
        if (barForTask03.fillAmount >= 1f)
        {
            task03Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task03Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task03Times.text += "   " + "已完成";
        }
        if (barForTask04.fillAmount >= 1f)
        {
            task04Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task04Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task04Times.text += "   " + "已完成";
        }
        if (barForTask05.fillAmount >= 1f)
        {
            task05Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task05Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task05Times.text += "   " + "已完成";
        }
        if (barForTask06.fillAmount >= 1f)
        {
            task06Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task06Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task06Times.text += "   " + "已完成";
        }
        if (barForTask07.fillAmount >= 1f)
        {
            task07Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task07Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task07Times.text += "   " + "已完成";
        }
        if (barForTask08.fillAmount >= 1f)
        {
            task08Times.transform.parent.FindChild("background").GetComponent<UISprite>().spriteName = "Active_Tiao_1";
            task08Times.transform.parent.FindChild("Go").gameObject.SetActive(false);
            task08Times.text += "   " + "已完成";
        }

        // The overall bar maps activeness onto 0 to 1 with 100 as full; for example 60 gives 0.6.
        activeBar.fillAmount = (float)ModelActiveness.Instance.ActiveValue() / 100f;

        for (int i = 0; i < stars.Length; i++)
        {
            // Integer division: 45 activeness gives 45 / 20 = 2, so stars 0 and 1 are shown and
            // the rest hidden.
            if ((ModelActiveness.Instance.ActiveValue() / 20) > i)
                stars[i].SetActive(true);
            else
                stars[i].SetActive(false);
        }
		RefreshBoundsInfo();
    }
    
	/// <summary>
	/// Display runs until its first yield and then OnGetInfo fills the data in the same frame,
	/// before the slide-in begins at the end of the frame.
	/// </summary>
	void OnEnable()
	{
		StartCoroutine("Display");
		OnGetInfo();
	}
	
	/// <summary>
	/// Waits for the end of the frame, snaps the panel to downPoint, then tweens it linearly to
	/// centerPoint over 0.3 seconds; the final wait only keeps the coroutine alive for the tween's
	/// length.
	/// </summary>
	IEnumerator Display()
	{
		yield return new WaitForEndOfFrame();
		down.transform.position = downPoint.position;
		iTween.MoveTo(down, iTween.Hash("position",centerPoint.position,"time",0.3f,"easeType",iTween.EaseType.linear));

		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// With five or more claims, only objMingRiLingQu is shown. Otherwise claim n+1 needs (n+1) *
	/// 20 activeness: with mGetTimes 2 and activeness 60 the claim object is shown, and with 59
	/// objWeiWanCheng is shown instead.
	/// </summary>
	void RefreshBoundsInfo()
	{
		if(ModelActiveness.Instance.mGetTimes >= 5)
		{
			objLingQuBounds.SetActive(false);
			objWeiWanCheng.SetActive(false);
			objMingRiLingQu.SetActive(true);
		}
		else
		{
			if(ModelActiveness.Instance.ActiveValue() >= (ModelActiveness.Instance.mGetTimes + 1) * 20)
			{
				objLingQuBounds.SetActive(true);
				objWeiWanCheng.SetActive(false);
				objMingRiLingQu.SetActive(false);
			}
			else
			{
				objLingQuBounds.SetActive(false);
				objWeiWanCheng.SetActive(true);
				objMingRiLingQu.SetActive(false);
			}
		}
		
		
		// The preview index is the next tier to claim, clamped to the last entry: with mGetTimes 5
		// and five rewards it shows entry 4.
		int index = Mathf.Min(ModelActiveness.Instance.mGetTimes, ModelActiveness.Instance.activenessBounds.Count - 1);
		boundIco.spriteName = ServerData.Instance.GetItemIconName(ModelActiveness.Instance.activenessBounds[index].boundId);
		boundCount.text = ModelActiveness.Instance.activenessBounds[index].count.ToString();
	}
	
	/// <summary>
	/// Hides this panel and shows the main menu again.
	/// </summary>
	void OnBackCallback(GameObject _button)
	{
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}
    
    /// <summary>
    /// Runs after the reward save; by then Init has raised mGetTimes, so the tier just claimed sits
    /// at mGetTimes - 1 (mGetTimes 3 gives entry 2). The text argument is not read.
    /// </summary>
    void OnSaveFinish(string _text)
    {
        UIAlertView ui = PublicUIManager.Instance.CreateAlertView();
        ui.SetLabelText("活跃度达成");
        ui.SetAbount("恭喜您！达成新的活跃度！\n请收好您的奖品！");
        
        AlertItem[] items = new AlertItem[1];
        items[0] = new AlertItem(ServerData.Instance.GetItemIconName(ModelActiveness.Instance.activenessBounds[ModelActiveness.Instance.mGetTimes - 1].boundId), ModelActiveness.Instance.activenessBounds[ModelActiveness.Instance.mGetTimes - 1].count, "-1");
        ui.SetItems(items, UIAlertView.DisplayType.smallIco);
    }

	/// <summary>
	/// Handles the claim reply. The model and reward are updated only when ret is "1000", but
	/// RefreshBoundsInfo runs either way so the claim state always matches the current model.
	/// </summary>
	void OnHandleSaveBound(string _text)
	{
		Debuger.Log("OnHandleSaveBound>>" + _text);
		JsonData jd = JsonMapper.ToObject(_text);
		if(jd["ret"].ToString() == "1000")
		{
			// Init must come before the switch, which reads the claim count already raised by the
			// server reply.
			ModelActiveness.Instance.Init(jd);

			string boundId = string.Empty;
			int boundCount = 0;

			// A new claim count k from 1 to 5 saves reward entry k - 1; for any other value
			// nothing is saved and boundId and boundCount stay at their empty and zero defaults.
			switch(ModelActiveness.Instance.mGetTimes)
			{
			case 1:
				ServerData.Instance.SaveBoundsObjects(ModelActiveness.Instance.activenessBounds[0].boundId, ModelActiveness.Instance.activenessBounds[0].count, OnSaveFinish);
                boundId = ModelActiveness.Instance.activenessBounds[0].boundId;
                boundCount = ModelActiveness.Instance.activenessBounds[0].count;
				break;
			case 2:
				ServerData.Instance.SaveBoundsObjects(ModelActiveness.Instance.activenessBounds[1].boundId, ModelActiveness.Instance.activenessBounds[1].count, OnSaveFinish);
                boundId = ModelActiveness.Instance.activenessBounds[1].boundId;
                boundCount = ModelActiveness.Instance.activenessBounds[1].count;
				break;
			case 3:
				ServerData.Instance.SaveBoundsObjects(ModelActiveness.Instance.activenessBounds[2].boundId, ModelActiveness.Instance.activenessBounds[2].count, OnSaveFinish);
                boundId = ModelActiveness.Instance.activenessBounds[2].boundId;
                boundCount = ModelActiveness.Instance.activenessBounds[2].count;
				break;
			case 4:
				ServerData.Instance.SaveBoundsObjects(ModelActiveness.Instance.activenessBounds[3].boundId, ModelActiveness.Instance.activenessBounds[3].count, OnSaveFinish);
                boundId = ModelActiveness.Instance.activenessBounds[3].boundId;
                boundCount = ModelActiveness.Instance.activenessBounds[3].count;
				break;
			case 5:
				ServerData.Instance.SaveBoundsObjects(ModelActiveness.Instance.activenessBounds[4].boundId, ModelActiveness.Instance.activenessBounds[4].count, OnSaveFinish);
                boundId = ModelActiveness.Instance.activenessBounds[4].boundId;
                boundCount = ModelActiveness.Instance.activenessBounds[4].count;
				break;
			}

			//TalkingData统计
			if (ServerData.Instance.IsDiamond(boundId))
			{
                // The analytics call receives the same reward amount that was passed to
                // SaveBoundsObjects.
                m_TalkingData.Instance.TD_productDiamond("活跃度奖励钻石", boundCount);
			}
			else if (ServerData.Instance.IsGold(boundId))
			{
                m_TalkingData.Instance.TD_productGoldCount("活跃度奖励金币", boundCount);
			}
		}		
		
		RefreshBoundsInfo();
	}
	
	/// <summary>
	/// The claim request is sent only while the claim object is active, meaning RefreshBoundsInfo
	/// found the next tier reachable.
	/// </summary>
	void OnLingQuCallback()
	{
		if(objLingQuBounds.activeSelf)
		{
			ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_UpdateActivesBound(), OnHandleSaveBound);
		}
	}

	/// <summary>
	/// Shows the reward for the tier named by the pressed button; int.Parse throws FormatException
	/// for a non-numeric name, and the index is used without clamping.
	/// </summary>
	void starsButtonCallBack(GameObject pSender)
	{
		Debug.Log("starsButtonCallBack:" + pSender.name);
		int index = int.Parse(pSender.name);
		boundIco.spriteName = ServerData.Instance.GetItemIconName(ModelActiveness.Instance.activenessBounds[index].boundId);
		boundCount.text = ModelActiveness.Instance.activenessBounds[index].count.ToString();
	}
}
