/*
 * Steps the player through a chain of control-guide panels, one panel per click. OnEnable shows
 * the movement panel and lifts its sprites to depths 100–103 so they draw on top. Each step of
 * OnClickCallback hides the previous panel, drops its sprites to depths starting at 11, and raises
 * the next panel's sprites to 100 and up. The sixth click switches the game state to playing and
 * sets the global guide flag.
 */
using UnityEngine;

public class UIGameControlGuide : MonoBehaviour {
	public GameObject moveGuide;
	public GameObject fireButtonGuide;
	public GameObject hpGuide;
	public GameObject goldGuide;
	public GameObject npcGuide;
	public GameObject timeGuide;

	public UISprite move01;
	public UISprite move02;
	public UISprite move03;
	public UISprite move04;
	public UISprite fire01;
	public UISprite fire02;
	public UISprite fire03;
	public UISprite hp01;
	public UISprite hp02;
	public UISprite gold01;
	public UILabel gold02;
	public UISprite npc01;
	public UILabel npc02;
	public UISprite time01;
	public UILabel time02;

	/// <summary>
	/// Counts OnClickCallback calls. Values 1 to 6 choose the step; any later count matches no
	/// branch and does nothing.
	/// </summary>
	int bucout = 0;

	void OnEnable(){
		// With no moveGuide assigned, no panel or depth is changed.
		if(!moveGuide)
			return;
		moveGuide.SetActive(true);
		move01.depth =100;
		move02.depth =101;
		move03.depth =102;
		move04.depth =103;
		fireButtonGuide.SetActive(false);
		hpGuide.SetActive(false);
		goldGuide.SetActive(false);
		npcGuide.SetActive(false);
		timeGuide.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


	}

	void OnClickCallback(){
		bucout++;
		if(bucout==1){
			fireButtonGuide.SetActive(true);
			moveGuide.SetActive(false);

			move01.depth =11;
			move02.depth =12;
			move03.depth =13;
			move04.depth =14;
			fire01.depth = 100;
			fire02.depth = 101;
			fire03.depth = 102;
		}else if(bucout==2){
			hpGuide.SetActive(true);
			fireButtonGuide.SetActive(false);

			fire01.depth = 11;
			fire02.depth = 12;
			fire03.depth = 13;
			hp01.depth = 100;
			hp02.depth = 101;
		}else if(bucout==3){
			goldGuide.SetActive(true);
			hpGuide.SetActive(false);

			hp01.depth = 11;
			hp02.depth = 12;
			gold01.depth = 100;
			gold02.depth = 101;
		}else if(bucout==4){
			npcGuide.SetActive(true);
			goldGuide.SetActive(false);

			gold01.depth = 11;
			gold02.depth = 12;
			npc01.depth = 100;
			npc02.depth = 101;
		}else if(bucout==5){
			timeGuide.SetActive(true);
			npcGuide.SetActive(false);

			npc01.depth = 11;
			npc02.depth = 12;
			time01.depth = 100;
			time02.depth = 101;
		}else if(bucout==6){
			// Last step: no new panel opens, and the time panel stays active while its sprites
			// drop to depths 11 and 12.
			GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);		
			Global.Instance.Guide_Control=true;
			time01.depth = 11;
			time02.depth = 12;
		}

	}

	void OnClick(){
		print("xxxxxxxxxxxxxx");

	}
}
