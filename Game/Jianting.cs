/*
 * Controls a panel with back, rules and deploy buttons, which are wired in Awake. Init then shows
 * or hides the object named anniu, which Awake must have found first.
 */
using UnityEngine;
//建艇
public class Jianting : MonoBehaviour {

	public GameObject fanhui;
	public GameObject guize;
	public GameObject chuzheng;
	public GameObject guizetanchuang;

	private GameObject anniu;

	public void Init(int p_value)
	{
		// Only a value of exactly 1 shows anniu; any other value hides it.
		if (p_value == 1) {
			anniu.SetActive(true);
		}else{
			anniu.SetActive(false);
		}

	}
	private void Awake()
	{
		UIEventListener.Get(fanhui).onClick =fanhuiOn;
		UIEventListener.Get(guize).onClick =guizeOn;
		UIEventListener.Get(chuzheng).onClick = chuzhengOn;

		anniu = GameObject.Find ("anniu");
	}
	private void fanhuiOn (GameObject button)
	{
		print ("fanhuiOn页面");

		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
		Destroy(gameObject);
	}

	private void guizeOn (GameObject button)
	{
		GameObject s = GameObject.Find("UI Root/Camera");
		Transform gg = s.transform.FindChild("Panel_EndlessRule");
		gg.gameObject.SetActive(true);
	}

	private void chuzhengOn (GameObject button)
	{
		// Destroy takes effect at the end of the frame, so the menu calls below still run.
		Destroy(gameObject);
		print ("chuzhengOn页面");
		MenuSceneUIManager.Instance.listGUI.SetActive(true);
		UIList.Instance.SetShow(UIList.ListShowGUI.HelpMoShengRenGUI);

	}
}
