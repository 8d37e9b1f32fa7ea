/*
 * Marks a shop panel container with the panel type it belongs to (`mUiType`) and shows or hides it
 * by switching its GameObject's active state.
 */
using UnityEngine;

public class UIPropItemShop_Container : MonoBehaviour {
	public UIPropItemShop.EnumPropItemUI mUiType;

	public void hideUI(){
		gameObject.SetActive (false);
	}
	
	public void showUI(){
		gameObject.SetActive(true);
	}
}
