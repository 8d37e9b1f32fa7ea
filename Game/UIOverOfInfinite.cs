/*
 * Plays the result sequence for the non-level mode. OnEnable hides every element, starts the Init
 * coroutine and compares the total score (mScore plus ScoresAdd) with the stored best. Init then
 * shows the gold-chip count, rolls the score and gold labels up, and opens one box for each of the
 * first three entries in UIOver.Instance.dropList. At the end it shows the continue button.
 * Continue clears the helper bonus label, closes the shared result GUI and exits the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIOverOfInfinite : MonoBehaviour
{
	public GameObject bestScores;
	public UILabel scoreAdd;
	public UILabel score;
	public UILabel scoreOfMax;
	public UILabel gold;
	public UILabel goldAdd;
	public UILabel goldChipCount;
	
	public UISprite equipBg01;
	public UISprite equipBg02;
	public UISprite equipBg03;
	public UISprite box01;
	public UISprite box02;
	public UISprite box03;
	public UISprite equip01;
	public UISprite equip02;
	public UISprite equip03;
	public GameObject buttonContinue;
	public GameObject buttonShare;

	private NumberRoll _numberRoll = new NumberRoll();
	
	void Awake ()
	{
		UIEventListener.Get(buttonContinue).onClick = OnContinueCallback;
	}

	void OnEnable ()
	{
		bestScores.SetActive(false);
		score.gameObject.SetActive(false);
		gold.gameObject.SetActive(false);
		equipBg01.gameObject.SetActive(false);
		equipBg02.gameObject.SetActive(false);
		equipBg03.gameObject.SetActive(false);
		box01.gameObject.SetActive(false);
		box02.gameObject.SetActive(false);
		box03.gameObject.SetActive(false);
		equip01.gameObject.SetActive(false);
		equip02.gameObject.SetActive(false);
		equip03.gameObject.SetActive(false);
		buttonContinue.SetActive(false);
		
		StartCoroutine("Init");

		// A tie keeps the stored best and shows no badge. A higher total is written into the local
		// database copy, and the badge appears after 0.2 seconds, with its shake 0.2 seconds after
		// that.
		if (ServerData.Instance.database.maxScore >= (GameingDataSystem.Instance.mScore + GameManager.Instance.ScoresAdd))
		{
			scoreOfMax.text = ServerData.Instance.database.maxScore.ToString();
		}
		else
		{
			scoreOfMax.text = (GameingDataSystem.Instance.mScore + GameManager.Instance.ScoresAdd).ToString();
			ServerData.Instance.database.maxScore = GameingDataSystem.Instance.mScore + GameManager.Instance.ScoresAdd;
			Invoke("ShowBestScores", 0.2f);
		}
	}

	void ShowBestScores ()
	{
		bestScores.SetActive(true);
		bestScores.GetComponent<UIPlayTween>().Play(true);

		Invoke("Shake", 0.2f);
	}

	void Shake()
	{
		iTween.ShakeRotation(bestScores, new Vector3(5, 5, 0), 0.5f);
		iTween.ShakePosition(bestScores, new Vector3(0.03f, 0.03f, 0), 0.5f);
	}
	
	IEnumerator Init ()
	{
		goldChipCount.gameObject.SetActive(false);
		
		// A count of zero or below keeps the chip label hidden.
		if (GameingDataSystem.Instance.mGoldChip > 0)
		{
			goldChipCount.gameObject.SetActive(true);
			goldChipCount.text = GameingDataSystem.Instance.mGoldChip.ToString();
		}
		
		yield return new WaitForSeconds(0.5f);
		
		score.gameObject.SetActive(true);
		// The score rolls up over 3 seconds, starting 0.5 seconds after the panel is enabled.
		_numberRoll = NumberRoll.Get(score.gameObject, GameingDataSystem.Instance.mScore + GameManager.Instance.ScoresAdd, 3f);
		
		// scoreAdd is only set when helper info exists, which is why OnContinueCallback empties it
		// before the next run.
		if (HelpSystem.Instance.mHelpInfo != null)
		{
			if (HelpSystem.Instance.mHelpInfo.isFriend)
			{
				scoreAdd.text = "助战+" + HelpSystem.Instance.ScoreAdd_Friend(HelpSystem.Instance.mHelpInfo.fight) + "%";
			}
			else
			{
				scoreAdd.text = "助战+" + HelpSystem.Instance.ScoreAdd_Stranger(HelpSystem.Instance.mHelpInfo.fight) + "%";
			}
		}
		
		goldAdd.text = string.Empty;
		gold.gameObject.SetActive(true);

		// Gold shows doubled with the 200% label only when the JinBiShuangBei activity has info
		// and IsActiveTime accepts its dayTime; otherwise plain mGold rolls.
		if (ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.JinBiShuangBei) != null)
		{
			if (ActiveSystem.Instance.IsActiveTime(ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.JinBiShuangBei).dayTime))
			{
				goldAdd.text = "金币200%";
				NumberRoll.Get(gold.gameObject, GameingDataSystem.Instance.mGold * 2, 3f);
			}
			else
			{
				NumberRoll.Get(gold.gameObject, GameingDataSystem.Instance.mGold, 3f);
			}
		}
		else
		{
			NumberRoll.Get(gold.gameObject, GameingDataSystem.Instance.mGold, 3f);
		}
		

		// Each of up to three drops shows its background, then a closed box 0.2 seconds later,
		// which opens after another 0.2 seconds. Drops beyond three get no slot. Example: two
		// drops take 0.5 + 2 × 0.4 + 0.2 = 1.5 seconds before the continue button appears.
		if (UIOver.Instance.dropList.Count > 0)
		{
			equipBg01.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.2f);
			
			box01.spriteName = "boxClose";
			box01.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.2f);
			
			box01.spriteName = "boxOpen";
		}
		
		if (UIOver.Instance.dropList.Count > 1)
		{
			equipBg02.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.2f);
			
			box02.spriteName = "boxClose";
			box02.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.2f);

			box02.spriteName = "boxOpen";
		}
		
		if (UIOver.Instance.dropList.Count > 2)
		{
			equipBg03.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.2f);
			
			box03.spriteName = "boxClose";
			box03.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.2f);
			
			box03.spriteName = "boxOpen";
		}

		yield return new WaitForSeconds(0.1f);
		
		// The boxes are hidden once opened, while the equipment backgrounds stay visible.
		box01.gameObject.SetActive(false);
		box02.gameObject.SetActive(false);
		box03.gameObject.SetActive(false);

		yield return new WaitForSeconds(0.1f);

		buttonContinue.SetActive(true);
	}

	string getIcoName(Equip _equip)
	{
		Debuger.Log("Type>>" + _equip.type);
		Debuger.Log("Color>>" + _equip.colorValue);

		string icoName = God.Instance.goodsInfoM.goodsInfoList[_equip.emailId].icoName;

		Debuger.Log("NAME>>" + icoName);

		return icoName;
	}
	
	void OnContinueCallback (GameObject _button)
	{
		scoreAdd.text = string.Empty;
		NGUITools.SetActive(PublicUIManager.Instance.OverGUI, false);
		
		GameManager.Instance.GameExit();
	}
	
	void OnShareCallback (GameObject _button)
	{
		
	}
	
	
}
