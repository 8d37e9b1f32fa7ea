/*
 * Replays its tweens and counts down from 5 each time it is enabled; at zero it hides itself and
 * calls ResetLianJISkill.
 */
using UnityEngine;
using System.Collections;

public class UILianJI : MonoBehaviour
{
	public UILabel mTime;//倒计时时间
	
	public TweenPosition mTweenPos;
	public TweenScale mTweenScale;
	public TweenRotation mTweenRot;
	
	private float lianJITime;
	void OnEnable()
	{
		mTweenPos.ResetToBeginning();
		mTweenScale.ResetToBeginning();
		mTweenRot.ResetToBeginning();
		
		mTweenPos.PlayForward();
		mTweenScale.PlayForward();
		mTweenRot.PlayForward();
		
		lianJITime = 5;
		StartCoroutine("UpdateTime");
	}
	
	IEnumerator UpdateTime()
	{
		while(true)
		{
			// Shows 5 down to 1. Deactivating the object at zero also stops this coroutine.
			mTime.text = "" + (int)lianJITime;
			yield return new WaitForSeconds(1);
			lianJITime--;
			if(lianJITime <= 0)
			{
				this.gameObject.SetActive(false);
				HeroManager.Instance.ResetLianJISkill();
			}
		}
	}
}
