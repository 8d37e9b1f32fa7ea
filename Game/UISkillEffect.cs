/*
 * Plays a skill-cast banner that pauses the game on Start and runs a chain of Invoke calls. After
 * 0.2 s, Left01Finish spawns Skill_show and slides in the second sprites over 0.5 s. Left02Finish
 * waits another 0.5 s, and CloseEffect slides both containers out over 0.5 s. Finally
 * DestroyEffect resumes the game and destroys the object, about 1.7 seconds after Start. Meanwhile
 * Update scrolls the speed bars leftward and respawns them on the right.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISkillEffect : MonoBehaviour {
	Transform left;
	Transform right;
	Transform left01;
	Transform left02;
	Transform right01;
	Transform right02;
	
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
	// Use this for initialization
	void Start () {
		// DestroyEffect is the only place in this class that sets the state back to Gameing.
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
		Transform t_bars = transform.FindChild("Container_speedBar");
		
		left = transform.FindChild("Container_left");
		right = transform.FindChild("Container_right");
		
		left01 = left.FindChild("Sprite_01");
		left02 = left.FindChild("Sprite_02");
		
		right01 = right.FindChild("Sprite_01");
		right02 = right.FindChild("Sprite_02");
		
		leftStartPoint = transform.FindChild("leftStart");
		leftEndPoint = transform.FindChild("leftEnd");
		rightStartPoint = transform.FindChild("rightStart");
		rightEndPoint = transform.FindChild("rightEnd");

		left_ItemStartPoint = left.FindChild("leftStart");
		left_ItemEndPoint = left.FindChild("leftEnd");
		right_ItemStartPoint = right.FindChild("rightStart");
		right_ItemEndPoint = right.FindChild("rightEnd");
		
		
		// Each bar starts at integer x 500 to 599 and float y between -300 and 300, with an
		// integer speed of 5 to 14, since Random.Range with ints excludes the maximum.
		for(int i = 0; i < t_bars.childCount; i++)
		{
			speedBars.Add(t_bars.GetChild(i));
			t_bars.GetChild(i).localPosition = new Vector3(Random.Range(500,600),Random.Range(-300f,300f),0);
			speedBarSpeed.Add(Random.Range(5,15));
		}
		
		left.localPosition = Vector3.zero;
		right.localPosition = Vector3.zero;
		// Items start at the local position of their container's start marker, and iTween then
		// moves them to the world position of the end marker.
		left01.localPosition = left_ItemStartPoint.localPosition;
		left02.localPosition = left_ItemStartPoint.localPosition;
		right01.localPosition = right_ItemStartPoint.localPosition;
		right02.localPosition = right_ItemStartPoint.localPosition;
		right02.GetChild(0).GetComponent<UISprite>().spriteName = SkillSystem.Instance.SkillName_font();
		left02.GetChild(0).GetComponent<UISprite>().spriteName = SkillSystem.Instance.TankIco();
		
		iTween.MoveTo(left01.gameObject,iTween.Hash("position",left_ItemEndPoint.position,"time",0.2f));
		iTween.MoveTo(right01.gameObject,iTween.Hash("position",right_ItemEndPoint.position,"time",0.2f));
		Invoke("Left01Finish",0.2f);
		
		AudioManager.Instance.Play(Resources.Load("Audio/MissionStart") as AudioClip, transform).Play();
	}
	
	void Left01Finish()
	{
		GameObject t_aniGo = Instantiate(Resources.Load("Skill_show"),Vector3.zero,Quaternion.identity) as GameObject;
		t_aniGo.transform.parent = transform;
		t_aniGo.transform.localPosition = Vector3.zero;
		t_aniGo.transform.localScale = Vector3.one;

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
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0; i <speedBars.Count; i++)
		{
			// Translate moves along the bar's own left axis at speedBarSpeed units per second.
			speedBars[i].Translate(Vector3.left * speedBarSpeed[i] * Time.deltaTime);
			if(speedBars[i].localPosition.x < -500)
			{
				// A bar past x -500 respawns at x 500 to 699: even indexes get y from -400 to -1,
				// and odd indexes get y from 0 to 399.
				if(i % 2 == 0)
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
