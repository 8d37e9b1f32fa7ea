/*
 * Intro story sequence. Enabling it hides it again at once through the skip handler, and every
 * disable, whether by skip or at the end of Slide, tells LogoUI to start the tank entrance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIAnimation : MonoBehaviour {
	
	private const string say01 = "公元3596年，由于过度开采，地球已支离破碎。\n人类开始寻求外星资源，建立了殖民星球LT0915。\n世界联盟通过精神测试，将人类强行划分到各个领域。\n以此来加速星球的发展，然而事与愿违...";
	private const string say02 = "为了追求自由，一个激进组织正式成立，代号“[ff00ff]红狼[-]”。\n在首领[ff00ff]维加[-]带领下，占领以“卡迪城”为首的军事重地。";
	private const string say03 = "世界联盟派出陆战装甲部队夺回“卡迪城”。\n与此同时，新兵“奎恩”凭借出色的模拟训练成绩。\n进入雷霆小队首次参加实战。";
	private const string say04 = "指挥官“丽莎.嘉斯蒂”带领“雷霆”突击小队开赴战场。\n然而简单的事件背后，往往都有着不能公开的秘密...";
	public GameObject[] Anis;
	
	public UIPlayTween tween01, tween04;
	public TypewriterEffect effectCompont;
	public UILabel textLabel;
	public GameObject btSkip;
	
	void Awake () {
		UIEventListener.Get(btSkip).onClick = BtSkipCallback;
	}
	
	void OnEnable ()
	{
		BtSkipCallback(null);
	}
	
	/// <summary>
	/// Cycles four caption texts across the four Anis panels and restarts the typewriter each time.
	/// The holds are 11, 7, 10 and 6 seconds, then tween04 plays and the object hides 0.5 seconds
	/// later, about 34.5 seconds in all; Anis needs at least four entries.
	/// </summary>
	IEnumerator Slide () {
		tween01.Play(true);
		textLabel.text = say01;
		effectCompont.ResetToBeginning();
		yield return new WaitForSeconds(11f);
		Anis[0].gameObject.SetActive(false);
		Anis[1].gameObject.SetActive(true);
		textLabel.text = say02;
		effectCompont.ResetToBeginning();
		yield return new WaitForSeconds(7f);
		Anis[1].gameObject.SetActive(false);
		Anis[2].gameObject.SetActive(true);
		textLabel.text = say03;
		effectCompont.ResetToBeginning();
		yield return new WaitForSeconds(10f);
		Anis[2].gameObject.SetActive(false);
		Anis[3].gameObject.SetActive(true);
		textLabel.text = say04;
		effectCompont.ResetToBeginning();
		yield return new WaitForSeconds(6f);
		tween04.Play(true);
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}
	
	void BtSkipCallback (GameObject p_bt) {
		gameObject.SetActive(false);
	}
	
	void OnDisable ()
	{
		LogoUI.Instance.StartTankCome();
	}
}
