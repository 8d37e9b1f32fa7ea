/*
 * Lets the player pick touch or joystick control. The toggles start from UserData.controlModel,
 * and each click writes the chosen controlType entry back and reports the choice to analytics.
 */
using UnityEngine;

public class UIControlCut : MonoBehaviour
{
	private Transform mTransform;

	private GameObject btTouch;
	
	private GameObject btJoystick;
	
	void Awake()
	{
		mTransform = this.transform;
		
		btTouch = mTransform.FindChild("ToggleTouch").gameObject;
		btJoystick = mTransform.FindChild("ToggleJoystick").gameObject;
		
		UIEventListener.Get (btTouch).onClick = BtTouchCallback;
		
		UIEventListener.Get (btJoystick).onClick = BtJoystickCallback;
		
		// Only the first controlType counts as touch; any other model selects the joystick toggle.
		if(UserData.Instance.controlModel == UserData.Instance.controlType[0])
		{
			btTouch.GetComponent<UIToggle>().value = true;
		}
		else
		{
			btJoystick.GetComponent<UIToggle>().value = true;
		}
	}
	
	
	private void BtTouchCallback(GameObject p_bt)
	{
		//滑动操作，触动操作为 true
		m_TalkingData.Instance.TD_operationType(true);
        UserData.Instance.controlModel = UserData.Instance.controlType[0];
	}
	
	private void BtJoystickCallback(GameObject p_bt)
	{
		//滑动操作，触动操作为 true
		m_TalkingData.Instance.TD_operationType(false);
		// Only the joystick choice triggers the ControlCut teaching step.
		UserData.Instance.controlModel = UserData.Instance.controlType[1];
		//配置功能引导UI
		SystemTeach.Instance.ShowTeach(TeachStep.ControlCut ,1);
	}
}
