/*
 * Plays a full-screen transition around scene loads. Open slides two panels over the screen and
 * then loads a scene asynchronously, and Close runs the animation backwards and hides the object.
 * Both share t_ui, a challenge-map panel. Open creates it for infinite levels with a non-zero
 * challenge index, Close hides its map, and the closing animation destroys it. The closing path
 * also re-enables tanks and, in the menu scene, hands control to the tutorial.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	private static Loading instance;
	
	public GameObject left;
	public GameObject right;
	public GameObject bright;
	public GameObject dark;
	public GameObject circle;

	public Transform leftPoint;
	public Transform rightPoint;
	public Transform centerPoint;
	
	private AsyncOperation asyncOperation;
	
	private GameObject t_ui;
	
	public static Loading Instance
	{
		get{
			return instance;	
		}
	}
	
	void Awake () {
		instance = this;
	}

	public void Open (string _scene) {
		
		if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel && God.Instance.challengeLevelM.curLevelIndex != Vector2.zero)
		{
			t_ui = UIMananger.Instance.InstantiateUI(GameUI.ChallengeLevel);
			t_ui.GetComponent<UIChallengeLevel>().SetUI(1);
		}
		
		// Activated before Display starts, because a coroutine can't start on an inactive object.
		// The scene name goes through unchanged to Application.LoadLevelAsync.
		this.gameObject.SetActive(true);
		
		StartCoroutine("Display",_scene);
		
		AudioManager.Instance.Play(PublicUIManager.Instance._loadingAudio, transform, false).Play();

	}
	
	public void Close () {
		if (t_ui != null)
		{
			t_ui.GetComponent<UIChallengeLevel>().HideMap();
		}

		// Dispper only starts while the screen is showing, since coroutines can't start on an
		// inactive object.
		if(this.gameObject.activeSelf){
			StartCoroutine("Dispper");
		}
		AudioManager.Instance.Play(PublicUIManager.Instance._loadingAudio, transform, false).Play();
	}
	
	/// <summary>
	/// Opening timeline: the panels slide from the side points to the centre over 0.5 s, and a 0.6
	/// s wait lets them settle. The circle then turns from 180 to 0 degrees over 0.5 s, and bright
	/// is shown. That is about 1.1 s before loading starts, or 3.1 s when the challenge map is up.
	/// </summary>
	IEnumerator Display(string _scene){
		bright.SetActive (false);
		dark.SetActive(true);
		
		left.transform.position = leftPoint.position;
		
		circle.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180));
		
		iTween.MoveTo(left,iTween.Hash("position",centerPoint.position,"time", 0.5f,"easeType",iTween.EaseType.linear));
		
		right.transform.position = rightPoint.position;
		
		iTween.MoveTo(right, iTween.Hash("position",centerPoint.position,"time",0.5f, "easeType",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.RotateTo(circle,iTween.Hash("rotation",new Vector3(0, 0, 0),"easeType",iTween.EaseType.easeOutCirc,"time",0.5f));
		
		yield return new WaitForSeconds (0.5f);
		
		bright.SetActive(true);
		
		if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel && God.Instance.challengeLevelM.curLevelIndex != Vector2.zero)
		{
			yield return new WaitForSeconds(2);
		}

		Application.LoadLevelAsync(_scene);
	}
	
	/// <summary>
	/// Runs the opening steps backwards at 0.5 s each, then hides the screen before cleaning up.
	/// </summary>
	IEnumerator Dispper(){
		bright.SetActive (false);
		dark.SetActive (false);
		
		
		iTween.RotateTo(circle,iTween.Hash("rotation",new Vector3(0, 0, 180),"easeType",iTween.EaseType.easeOutCirc,"time",0.5f));
		
		yield return new WaitForSeconds (0.5f);
		
		left.transform.position = centerPoint.position;
		
		iTween.MoveTo(left,iTween.Hash("position",leftPoint.position,"time", 0.5f,"easeType",iTween.EaseType.linear));
		
		right.transform.position = centerPoint.position;
		
		iTween.MoveTo(right, iTween.Hash("position",rightPoint.position,"time",0.5f,"easeType",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.5f);

		this.gameObject.SetActive(false);
		if (t_ui)
		{
			UIMananger.Instance.DestroyUI(t_ui);
		}

		if (Tank2DModelManager.Instance)
		{
			Tank2DModelManager.Instance.EnableTank();
		}
        if (MenuSceneUIManager.Instance)
        {

            // The tutorial steps are tried in this order. The first one that ShowTeach accepts is
            // followed by backlblayer and ends the coroutine. If none is accepted, backlblayer is
            // still requested, so every menu-scene close asks for it.
            if (UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.inlv))
            {
                UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.backlblayer);
                yield break;
            }


            if (UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.lv2back))
            {
                UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.backlblayer);
                yield break;
            }

            if (UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.lvviewback))
            {
                UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.backlblayer);
                yield break;
            }

            if (UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.mession_Back))
            {
                UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.backlblayer);
                yield break;
            }

            if (UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.worldLB_comeByGame))
            {
                UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.backlblayer);
                yield break;
            }



            UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.backlblayer);
        } 
	}
}
