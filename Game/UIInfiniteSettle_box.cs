/*
 * Plays the box-opening display for equipment drops. When the panel is enabled, it adds one box
 * per entry in the settle manager's dropEquipList. Each box gets a closed frame picked by its
 * index and a coroutine that opens it after a staggered delay. Opening a box plays an effect,
 * swaps to the open frame, reveals the item icon and shows the Get button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIInfiniteSettle_box : MonoBehaviour 
{

	Transform _transform;
	GameObject _boxList;
	GameObject _equipList;
	UIGrid _boxGrid;
	UIGrid _equipGrid;
	
	GameObject _btGet;
	
	/// <summary>
	/// Indexed by drop position, not by item. Positions 2 and 3 share the same frame names.
	/// </summary>
	string[] boxUnOpenFrameName=new string[]{
		"baoxiang_huang",
		"baoxiang_lv",
		"baoxiang_lan",
		"baoxiang_lan",
		"baoxiang_zi"
	};
	string[] boxOpenFrameName=new string[]{
		"baoxiang_huang1",
		"baoxiang_lv1",
		"baoxiang_lan1",
		"baoxiang_lan1",
		"baoxiang_zi1"
	};
	
	void Awake(){
		_transform=transform;
		_boxList=_transform.FindChild("boxs").gameObject;
		_equipList=_transform.FindChild("material").gameObject;
		_boxGrid=_boxList.GetComponent<UIGrid>();
		_equipGrid=_equipList.GetComponent<UIGrid>();
		_btGet=_transform.FindChild("ButtonContinue").gameObject;
		// Hidden until the first box opens, so the player cannot leave before any reward is shown.
		_btGet.SetActive(false);
	}
	
	void OnEnable(){
		
		// The first box opens after 1 s and each later one 0.5 s after the previous. Three drops
		// open at 1.0, 1.5 and 2.0 s.
		float _time=1;
		for (int i=0; i<UIInfiniteSettleM.Instance.dropEquipList.Count; i++) {
			GameObject _obj=NGUITools.AddChild(_boxList,Resources.Load ("GUI/infiteBox") as GameObject);
			UISprite _ico=_obj.GetComponent<UISprite>();
			_ico.spriteName=boxUnOpenFrameName[i];
			StartCoroutine(openBoxAnimate(_ico,boxOpenFrameName[i],God.Instance.goodsInfoM.goodsInfoList[UIInfiniteSettleM.Instance.dropEquipList[i].id].icoName,_time));
			_time+=0.5f;
		}
		
		_boxGrid.Reposition();
		_equipGrid.Reposition();
	}
	
	IEnumerator openBoxAnimate(UISprite sprite,string frameName,string itemIdFrameName,float dealyTime){
		yield return new WaitForSeconds (dealyTime);
		Instantiate(Resources.Load ("SkillEffect/LevelUp_Equip_UI"),sprite.transform.position,Quaternion.identity);
		sprite.spriteName=frameName;
		
		UISprite equipIco=sprite.transform.FindChild("equip").GetComponent<UISprite>();
		equipIco.spriteName=itemIdFrameName;
		equipIco.gameObject.SetActive(true);
		
		// Each opening sets the button active again; the first one to finish makes it visible.
		_btGet.SetActive(true);
	}
}
