/*
 * Shows one tank in a reveal panel over the menu. SetOpenTank stores an optional close callback,
 * activates the panel, and fills the matching RaceTank and the name label. Activating the panel
 * fades every other UIPanel under the menu root to alpha 0 in OnEnable. OnDisable sets them back
 * to 1 and puts the 2D tank model into the state the menu screen behind it needs. The close button
 * deactivates the panel first, so that restore is done before the stored callback runs.
 */
using UnityEngine;

public class UIOpenTank : MonoBehaviour {

	private static UIOpenTank instance;

	public GameObject buttonClose;
	public RaceTank[] tanks;
	public UILabel tankname;

	eventDelegate closeEvent;
	public delegate void eventDelegate();

	public static UIOpenTank Instance
	{
		get { return instance; }
	} 

	public void SetOpenTank(TankKind _tank, eventDelegate p_event = null)
	{
		closeEvent = p_event;

		// If the panel was inactive, OnEnable runs inside this call, before the tank below is set
		// up.
		gameObject.SetActive(true);
		
		if (!MenuSceneUIManager.Instance.tankGUI.activeSelf)
		{
			for (int i = 0; i < tanks.Length; i ++)
			{
				tanks[i].ClearTank();
			}

			// The array is indexed by the enum value, so it must be ordered by TankKind. While the
			// tank screen is open, the slots are left as they are.
			tanks[(int)_tank].SetTank(_tank);
		}

		Tank2DModelManager.Instance.SetTankOpen();


		tankname.text = God.Instance.tankM.GetTankInfo(_tank).nickName;
	}


	void Awake ()
	{
		instance = this;

		UIEventListener.Get(buttonClose).onClick = OnClose;

	}

	
	void OnEnable ()
	{
		if (MenuSceneUIManager.Instance)
		{
			Transform mMenuGUI = MenuSceneUIManager.Instance.transform.GetChild(0);
			for (int i = 0; i < mMenuGUI.childCount; i ++)
			{
				// This panel itself is skipped, so it stays visible while its siblings fade.
				if (mMenuGUI.GetChild(i) != transform && mMenuGUI.GetChild(i).GetComponent<UIPanel>())
				{
					mMenuGUI.GetChild(i).GetComponent<UIPanel>().alpha = 0f;
				}
			}
		}
	}

	void OnDisable ()
	{
		if (MenuSceneUIManager.Instance)
		{
			if (MenuSceneUIManager.Instance.tankGUI.activeSelf)
			{
				if (UITank.Instance._module_tankAndRole.gameObject.activeSelf)
				{
					Tank2DModelManager.Instance.SetTankFactroy02();
				}
				else
				{
					Tank2DModelManager.Instance.SetTankFactroy();
				}
			}
			else
			{
				Tank2DModelManager.Instance.SetHideTank();
				
				for (int i = 0; i < tanks.Length; i ++)
				{
					tanks[i].ClearTank();
				}
			}

			Transform mMenuGUI = MenuSceneUIManager.Instance.transform.GetChild(0);
			for (int i = 0; i < mMenuGUI.childCount; i ++)
			{
				if (mMenuGUI.GetChild(i) != transform && mMenuGUI.GetChild(i).GetComponent<UIPanel>())
				{
					mMenuGUI.GetChild(i).GetComponent<UIPanel>().alpha = 1f;
				}
			}		
		}
	}

	void OnClose (GameObject _button)
	{
		gameObject.SetActive(false);

		if (closeEvent != null)
		{
			closeEvent();
		}
	}
}
