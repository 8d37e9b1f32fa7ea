/*
 * Sell-confirmation panel. SetSell stores the caller's equipment list and shows its total price.
 * Confirming splits the list by equipment kind into one server request. On a "1000" reply the gold
 * and equipment data are updated, the list is cleared, the panel is hidden and the warehouse view
 * is refreshed.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UIAffirmSell : MonoBehaviour
{
	public GameObject buttonAffirm;
	public GameObject buttonBack;
	public UILabel priceLabel;
	
	private List<Equip> sellList;
	private int price;
	
	void Awake()
	{
		UIEventListener.Get(buttonAffirm).onClick = OnAffirmCallback;		
		UIEventListener.Get(buttonBack).onClick = OnBackCallback;
	}
	
	public void SetSell(List<Equip> _listOfSell)
	{
		// The list is held by reference, so the Clear in SellFinish also empties the caller's
		// list.
		sellList = _listOfSell;
		
		// The total is reset on each call and summed over every item; an empty list shows "x0".
		price = 0;
		for(int i = 0; i < sellList.Count;i++)
		{
			price += sellList[i].price;
		}		
		priceLabel.text = "x" + price + "，";
	}
	
	void OnAffirmCallback(GameObject _button)
	{
		List<Equip> listOfE = new List<Equip>();
		List<Equip> listOfHujia = new List<Equip>();
		List<Equip> listOfLVdai = new List<Equip>();
		List<Equip> listOfPaotong = new List<Equip>();
		List<Equip> listOfCailiao = new List<Equip>();
		// Each item goes into the list for its kind; items of any other kind are left out of the
		// request.
		for (int i = 0; i < sellList.Count; i++)
		{
			if (sellList[i].kind == EnumData.EquipKind.Cannon)
				listOfE.Add(sellList[i]);
			if (sellList[i].kind == EnumData.EquipKind.HuJia)
				listOfHujia.Add(sellList[i]);
			if (sellList[i].kind == EnumData.EquipKind.LvDai)
				listOfLVdai.Add(sellList[i]);
			if (sellList[i].kind == EnumData.EquipKind.PaoTong)
				listOfPaotong.Add(sellList[i]);
			if (sellList[i].kind == EnumData.EquipKind.CaiLiao)
				listOfCailiao.Add(sellList[i]);
		}
		
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_SellEquip(), ServerManager.Form_Equip(listOfE,listOfHujia,listOfLVdai,listOfPaotong,listOfCailiao),SellFinish);
	}
	
	private void SellFinish(string _text)
	{
		Debuger.Log("SellFinish>>" + _text);
		JsonData j = JsonMapper.ToObject(_text);
		// On any other reply code nothing changes and the panel stays open.
		if (j["ret"].ToString() == "1000")
		{
			ServerData.Instance.SetGold(j);
			
			ServerData.Instance.SetEquipList(j);
			
			sellList.Clear();
			
			gameObject.SetActive(false);
			
			// The warehouse view is refreshed only if its static instance exists.
			if(UIWarehouse.Instance)
				UIWarehouse.Instance.RefreshDisplay();
		}
	}
	
	void OnBackCallback(GameObject _button)
	{
		gameObject.SetActive(false);
	}
}
