/*
 * Top account bar showing gold, diamonds, lighting, the experience-ball count, the faction emblem
 * and the nickname. Awake wires the add buttons and the personal-space button and subscribes to
 * God's expBallUpdate, which OnDestroy unsubscribes again. OnEnable refreshes lighting, faction
 * and name, while Start and RefrshData refresh gold, diamonds and the experience count. The add
 * buttons open the gold, diamond or lighting purchase UI by button name unless the shop is already
 * open.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAccount : MonoBehaviour
{
	private static UIAccount instance;
	
	public GameObject up;
	public Transform upPoint;
	public Transform downPoint;
	
	public UILabel goldLabel;
	public UILabel diamondLabel;
    public UILabel lightlabel;
    public UILabel time;
	
	public GameObject[] buttonAdds;

	public GameObject buttonSpace;

	public UILabel xunZhangCount;

	public UISprite _sprCamp;
	public UILabel _labName;

    private float timerForNext;
    private static Dictionary<string, int> hr;

    public static UIAccount Instance
    {
        get
        {
            return instance;
        }
    }
	void Awake()
	{
		instance =this;
		
		int i = 0;
		// Every element of buttonAdds shares one handler, which tells the buttons apart by
		// GameObject name.
		while(i < buttonAdds.Length)
		{
			UIEventListener.Get(buttonAdds[i]).onClick = OnAddCallback;
			i++;
		}

		UIEventListener.Get(buttonSpace).onClick=OnSpaceCallback;	

        // Paired with the unsubscription in OnDestroy, so a destroyed bar is no longer called
        // back.
        God.Instance.expBallUpdate += RefreshExpBall;
	}

	public void RefrshData()
	{
		// Returns without touching any label while ServerData does not exist.
		if( ServerData.Instance == null )
			return;
		RefreshAccountDisplay();
	}

	void OnEnable()
	{
        RefreshLightingDisplay();

		switch(UserData.Instance.mFaction)
		{
		case Faction.DuLang:
			// Only these two factions set a sprite; any other faction leaves the previous sprite
			// in place.
			_sprCamp.spriteName="camp_1";
			break;
		case Faction.XiongYing:
			_sprCamp.spriteName="camp_2";
			break;
		}

		_labName.text=ServerData.Instance.database.nickName;
	}
    void Start()
    {
        RefrshData();
    }

    void OnDestroy()
    {
        if (God.Instance != null)
            God.Instance.expBallUpdate -= RefreshExpBall;
    }

    public void RefreshLightingDisplay()
    {
        // Clears the time label and shows only the lighting count, prefixed with "x"; for example,
        // 20 lighting shows "x20".
        time.text = string.Empty;
        lightlabel.text = "x" + ServerData.Instance.database.lightingCount.ToString();
    }

	#region 属性显示

    private void RefreshExpBall(int p_value)
    {
        RefreshXunzhangDisplay();
    }

	/// <summary>
	/// 显示个人面板
	/// </summary>
	public void DisplayAccount()
	{
		gameObject.SetActive(true);
		// The panel is snapped to upPoint and then tweened linearly to downPoint over 0.2 seconds,
		// so it slides in from the same start every time.
		up.transform.position=upPoint.position;
		iTween.MoveTo(up, iTween.Hash("position", downPoint.position, "time", 0.2f, "easeType",  iTween.EaseType.linear));
	}

	/// <summary>
	/// 金币
	/// </summary>
	public void RefreshGoldDisplay()
	{
		goldLabel.text=ServerData.Instance.database.goldCount.ToString();
	}

	/// <summary>
	/// 钻石
	/// </summary>
	public void RefreshDiamondDisplay()
	{
		diamondLabel.text=ServerData.Instance.database.diamondCount.ToString();
	}

    /// <summary>
    /// 训练场EXP
    /// </summary>
    public void RefreshXunzhangDisplay()
    {
        EnumData.MiliRank miliRank = Global.Instance.GetJunXian(ServerData.Instance.database.medalCount);
		

		xunZhangCount.text = God.Instance.user.expBallCount.ToString();
    }

	/// <summary>
	/// 属性
	/// </summary>
	public void RefreshAccountDisplay()
	{
		RefreshGoldDisplay();
		RefreshDiamondDisplay();
        RefreshXunzhangDisplay();
	}

	#endregion

	#region 属性添加按钮点击
	
	void OnAddCallback(GameObject _button)
	{
		// Ends any running teaching prompt before the shop check, so the prompt closes even when
		// the click is then ignored.
		UITeachSay.Instance.TeachEnd();
		if (MenuSceneUIManager.Instance.shopGUI.activeSelf)
        {
            return;
        }
        // Button names other than the three listed do nothing.
        switch (_button.name)
        {
            case "ButtonAdd01":
                {
                    UIMananger.Instance.InstantiateUI( GameUI.DianJin );
                    break;
                }
			case "ButtonAdd02":
				{
					// Diamonds open the existing shop on its diamond page instead of instantiating
					// a new UI.
					UIShop.Instance.SetShow(UIShop.IAPType.diamond);
					break;
				}
            case "ButtonAdd03":
                UIMananger.Instance.InstantiateUI( GameUI.LightBuy );
                break;
        }
	}
    #endregion

    #region 个人界面点击

    void OnSpaceCallback(GameObject _button)
    {
		// As with the add buttons, the teaching prompt ends first and the click is ignored while
		// the shop is open.
		UITeachSay.Instance.TeachEnd();
        if (MenuSceneUIManager.Instance.shopGUI.activeSelf)
        {
            return;
        }
        MenuSceneUIManager.Instance.userSpaceGUI.SetActive(true);
    }
    #endregion
}
