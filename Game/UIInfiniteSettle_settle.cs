/*
 * Fills the summary panel when it is enabled, using the totals and drop lists from
 * UIInfiniteSettleM. It shows the added score and rolls the current score up to mScore +
 * ScoresAdd. A new best score replaces the stored maximum and starts a delayed flash and shake of
 * the best-score marker. It then adds one icon per equipment drop and per other reward and lays
 * them out in the grid.
 */
using UnityEngine;

public class UIInfiniteSettle_settle : MonoBehaviour {

	UILabel _labMaxScore;
	UILabel _labCurScore;
	UILabel _labAddScore;
	
	GameObject _boundList;
	UIGrid _boundGrid;
	
	GameObject _objBestScores;
	
	Transform  _transform;
	
	void Awake(){
		_transform=transform;
		_labMaxScore=_transform.FindChild("scoreOfMax").GetComponent<UILabel>();
		_labCurScore=_transform.FindChild("score").GetComponent<UILabel>();
		_labAddScore=_transform.FindChild("scoreOfAdd").GetComponent<UILabel>();
		
		_objBestScores=_transform.FindChild("bestScores").gameObject;
		_boundList=_transform.FindChild("material").gameObject;
		_boundGrid=_boundList.GetComponent<UIGrid>();
	}
	
	
	void OnEnable(){
		
		_labAddScore.text=GameManager.Instance.ScoresAdd.ToString();
		NumberRoll.Get(_labCurScore.gameObject,GameingDataSystem.Instance.mScore+GameManager.Instance.ScoresAdd,3);
		
		// A tie keeps the stored best and plays no effect. Example: stored 500 and total 620 show
		// 620, write 620 into the local database and schedule the effect.
		if(ServerData.Instance.database.maxScore>=GameingDataSystem.Instance.mScore+GameManager.Instance.ScoresAdd){
			_labMaxScore.text=ServerData.Instance.database.maxScore.ToString();
		}else{
			_labMaxScore.text=(GameingDataSystem.Instance.mScore+GameManager.Instance.ScoresAdd).ToString();
			ServerData.Instance.database.maxScore=GameingDataSystem.Instance.mScore+GameManager.Instance.ScoresAdd;// reset max score
			Invoke("ShowBestScores", 0.2f);
		}
		
		
		for (int i=0; i<UIInfiniteSettleM.Instance.dropEquipList.Count; i++) {
			GameObject _obj=NGUITools.AddChild(_boundList,Resources.Load ("GUI/ico") as GameObject);
			UISprite _ico=_obj.GetComponent<UISprite>();
			_ico.spriteName=God.Instance.goodsInfoM.goodsInfoList[UIInfiniteSettleM.Instance.dropEquipList[i].id].icoName;
			// Equipment icons show a count only when more than one was dropped; otherwise the
			// count label is hidden.
			if (UIInfiniteSettleM.Instance.dropEquipList[i].count>1) {
				((UILabel)_ico.transform.FindChild("count").GetComponent<UILabel>()).text=UIInfiniteSettleM.Instance.dropEquipList[i].count.ToString();
			}else {
				(_ico.transform.FindChild("count").GetComponent<UILabel>()).gameObject.SetActive(false);
			}
			UISpritePromptInfo.Get(_obj).SetInfo(UIInfiniteSettleM.Instance.dropEquipList[i].id,0); 
		}
		
		for (int i=0; i<UIInfiniteSettleM.Instance.dropList.Count; i++) {
			GameObject _obj=NGUITools.AddChild(_boundList,Resources.Load ("GUI/infiteIco") as GameObject);
			UISprite _ico=_obj.GetComponent<UISprite>();
			_ico.spriteName=God.Instance.goodsInfoM.goodsInfoList[UIInfiniteSettleM.Instance.dropList[i].id].icoName;
			((UILabel)_ico.transform.FindChild("count").GetComponent<UILabel>()).text=UIInfiniteSettleM.Instance.dropList[i].count.ToString();
			UISpritePromptInfo.Get(_obj).SetInfo(UIInfiniteSettleM.Instance.dropList[i].id,0);
			if(UIInfiniteSettleM.Instance.dropList[i].id!=string.Empty)
			{
				_ico.transform.FindChild("Label").gameObject.SetActive(false);
			}
			
		}
		
		// Reposition runs after all icons are added so the grid lays out the full set at once.
		_boundGrid.Reposition();
	}
	
	//--------特效--------1:best socres flash;2:bests scores show  3:bests scores shake
	void ShowBestScores() {
		_objBestScores.SetActive(true);
		// The shake starts 0.2 s after the tween, 0.4 s after the panel was enabled.
		_objBestScores.GetComponent<UIPlayTween>().Play(true);
		Invoke("Shake", 0.2f);
	}
	
	void Shake(){
		// Rotation and position shake together over the same 0.5 s.
		iTween.ShakeRotation(_objBestScores,new Vector3(5,5,0),0.5f);
		iTween.ShakePosition(_objBestScores,new Vector3(0.03f,0.03f,0),0.5f);
	}
}
