/*
 * Plays a one-shot banner effect. Start pauses the game state, gathers named children, scatters
 * the speed bars to the right and slides the first sprites and text in over 0.2 s. Invoke then
 * chains each step as the previous move ends: Left01Finish spawns Skill_show and slides the second
 * sprites in for 0.5 s, then a 0.5 s hold follows. CloseEffect moves both containers out over 0.5
 * s, and DestroyEffect destroys the object and shows lianJIUI. Meanwhile, Update scrolls the bars
 * left and recycles them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILianJIEffect : MonoBehaviour
{
	Transform left;
	Transform right;
	
	Transform left01;
	Transform left02;
	Transform right01;
	Transform right02;
	
	Transform font_bianShen;
	
	Transform leftStartPoint;
	Transform leftEndPoint;
	Transform left_ItemStartPoint;
	Transform left_ItemEndPoint;
	
	Transform rightStartPoint;
	Transform rightEndPoint;
	Transform right_ItemStartPoint;
	Transform right_ItemEndPoint;
	
	List<Transform> speedBars = new List<Transform>();
	List<float> speedBarSpeed = new List<float>();
	void Start()
	{
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
		
		Transform speedBar = transform.FindChild("Container_speedBar");
		left = transform.FindChild("Container_left");
		right = transform.FindChild("Container_right");
		
		left01 = left.FindChild("Sprite_01");
		left02 = left.FindChild("Sprite_02");
		right01 = right.FindChild("Sprite_01");
		right02 = right.FindChild("Sprite_02");
		
		font_bianShen = transform.FindChild("font_bianshen");
		
		leftStartPoint = transform.FindChild("leftStart");
		leftEndPoint = transform.FindChild("leftEnd");
		rightStartPoint = transform.FindChild("rightStart");
		rightEndPoint = transform.FindChild("rightEnd");
		       
		left_ItemStartPoint = left.FindChild("leftStart");
		left_ItemEndPoint = left.FindChild("leftEnd");
		right_ItemStartPoint = right.FindChild("rightStart");
		right_ItemEndPoint =  right.FindChild("rightEnd");
		
		for(int i = 0; i < speedBar.childCount; i++)
		{
			speedBars.Add(speedBar.GetChild(i));
			// The integer overloads of Random.Range exclude their maximum, so bars start at x 500
			// to 599 with speeds 5 to 14.
			speedBar.GetChild(i).localPosition = new Vector3(Random.Range(500,600),Random.Range(-300f,300f),0);
			speedBarSpeed.Add(Random.Range(5,15));
		}
		
		left.localPosition = Vector3.zero;
		right.localPosition = Vector3.zero;
		
		left01.localPosition = left_ItemStartPoint.localPosition;
		left02.localPosition = left_ItemStartPoint.localPosition;
		right01.localPosition = right_ItemStartPoint.localPosition;
		right02.localPosition = right_ItemStartPoint.localPosition;
		
		font_bianShen.localPosition = new Vector3(0,-500,0);
		
		// The targets are world positions taken from the endpoint transforms.
		iTween.MoveTo(left01.gameObject,iTween.Hash("position",left_ItemEndPoint.position,"time",0.2f));
		iTween.MoveTo(right01.gameObject,iTween.Hash("position",right_ItemEndPoint.position,"time",0.2f));
		iTween.MoveTo(font_bianShen.gameObject,iTween.Hash("position",this.transform.position,"time",0.2f));
		
		Invoke("Left01Finish",0.2f);
		
		AudioManager.Instance.Play(Resources.Load("Audio/MissionStart") as AudioClip, transform, false).Play();
	}
	
	void Left01Finish()
	{
		// Parented to this object with zero offset and unit scale, so it is destroyed together
		// with the effect.
		GameObject startToLianJI = (GameObject)GameObject.Instantiate(Resources.Load("Skill_show"),Vector3.zero,Quaternion.identity);
		startToLianJI.transform.parent = this.transform;
		startToLianJI.transform.localPosition = Vector3.zero;
		startToLianJI.transform.localScale = Vector3.one;
		
		iTween.MoveTo(left02.gameObject,iTween.Hash("position",left_ItemEndPoint.position,"time",0.5f));
		iTween.MoveTo(right02.gameObject,iTween.Hash("position",right_ItemEndPoint.position,"time",0.5f));
		
		Invoke("Left02Finish",0.5f);
	}
	
	void Left02Finish()
	{
		Invoke("CloseEffect",0.5f);
	}
	
	void CloseEffect()
	{
		iTween.MoveTo(left.gameObject,iTween.Hash("position",leftEndPoint.position,"time",0.5f));
		iTween.MoveTo(right.gameObject,iTween.Hash("position",rightEndPoint.position,"time",0.5f));
		
		Invoke("DestroyEffect",0.5f);
	}
	
	void DestroyEffect()
	{
		GameObject.Destroy(this.gameObject);
		
		UIGame.Instance.lianJIUI.SetActive(true);
	}
	
	void Update()
	{
		for(int i = 0; i < speedBars.Count; i++)
		{
			speedBars[i].Translate(Vector3.left * speedBarSpeed[i] * Time.deltaTime);
			// A bar that passes x -500 respawns at x 500 to 699, on the lower half for even
			// indices and the upper half for odd ones, with a new speed.
			if(speedBars[i].localPosition.x < -500)
			{
				if( i % 2 == 0)
				{
					speedBars[i].localPosition = new Vector3(Random.Range(500,700),Random.Range(-400,0),0);
				}
				else
				{
					speedBars[i].localPosition = new Vector3(Random.Range(500,700),Random.Range(0,400),0);
				}
				speedBarSpeed[i] = Random.Range(5,15);
			}
		}
	}
}
