using UnityEngine;
using System.Collections;

/// <summary>
/// The light sweep shown before a level opens: PlayAnimation shows this object (at the target, if
/// one is given) for duration seconds of game time, hides it and raises animationFinishEvent.
/// </summary>
public class LightAnimation : MonoBehaviour
{
	public delegate void AnimationFinish();
	public event AnimationFinish animationFinishEvent;

	public float duration = 1f;

	public void PlayAnimation()
	{
		PlayAnimation(null);
	}

	public void PlayAnimation(Transform target)
	{
		if (target != null)
		{
			transform.position = target.position;
		}
		gameObject.SetActive(true);
		// A second start while playing restarts it, so the event comes once.
		StopAllCoroutines();
		StartCoroutine(Play());
	}

	IEnumerator Play()
	{
		yield return new WaitForSeconds(duration);
		gameObject.SetActive(false);
		if (animationFinishEvent != null)
		{
			animationFinishEvent();
		}
	}
}
