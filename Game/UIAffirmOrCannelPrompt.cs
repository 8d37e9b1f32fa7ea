/*
 * Two-button confirmation popup. SetText picks a message by prompt kind and stores the confirm and
 * cancel delegates, and each button runs its delegate (if set) and then destroys the popup through
 * UIMananger.
 */
using UnityEngine;

public class UIAffirmOrCannelPrompt : MonoBehaviour
{
	public delegate void EventPrompt();

	public EventPrompt eventAffirm;//确定操作委托
	public EventPrompt eventCannel;//取消操作委托

	public GameObject btAffirm;
	public GameObject btCannel;

	public UILabel text_b;
	
	void Awake()
	{
		UIEventListener.Get(btAffirm).onClick=BtAffirmCallback;
		UIEventListener.Get(btCannel).onClick=BtCannelCallback;
	}

	/// <summary>
	/// Overload with no cancel action, so the cancel button only closes the popup.
	/// </summary>
	public void SetText(AffirmOrCannelPrompt p_type, EventPrompt p_Affirm)
	{
		SetText(p_type, p_Affirm, null);
	}

	public void SetText(AffirmOrCannelPrompt p_type, EventPrompt p_Affirm, EventPrompt p_Cannel)
	{
		string t_text = string.Empty;
		switch(p_type)
		{
		case AffirmOrCannelPrompt.LotteryDestroyDiamond:
			t_text = "好遗憾！您的黄金钥匙不足！\n是否要花费50钻石购买钥匙再抽一次？";
			break;
		case AffirmOrCannelPrompt.LotteryRefresh:
			t_text = "是否花费30钻石刷新轮盘奖品？";
			break;
		case AffirmOrCannelPrompt.IntergalShopRefresh:
			t_text = "是否消耗100钻，立刻刷新?";
			break;
		}

		// A prompt kind not in the switch leaves the label empty.
		text_b.text = t_text;
		
		eventAffirm = p_Affirm;
		eventCannel = p_Cannel;
	}

	/// <summary>
	/// The delegate runs before the popup is destroyed, so it can still read this popup's state.
	/// </summary>
	private void BtAffirmCallback(GameObject p_bt)
	{
		if(eventAffirm != null)
		{
			eventAffirm.Invoke();
		}
		UIMananger.Instance.DestroyUI(gameObject);
	}

	private void BtCannelCallback(GameObject p_bt)
	{
		if(eventCannel != null)
		{
			eventCannel.Invoke();
		}
		UIMananger.Instance.DestroyUI(gameObject);
	}
}
