/*
 * Server list screen: a scroll grid gets one button per zone group, and a fixed set of Region
 * slots shows the zones of the group in selectButton. Buttons and slots are renamed to their
 * index, so the click callbacks can int.Parse the name back. Picking a group redraws the slots
 * through RefreshZones, and picking a slot stores that zone in SystemServer.selectZong.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIServerList : MonoBehaviour {

	private Transform mTransform;
	private Transform parentTransform;

	private GameObject btBack = null;

	private UILabel title;
	private UILabel name;

	private int selectButton = 0;
	private int selectZone = 0;
	
	private List<UILabel> textRegionButton = new List<UILabel>();
	private List<UILabel> textRegionAbount = new List<UILabel>();
	
	void Awake()
	{
		// Position of the currently selected zone, compared with each slot index in RefreshZones
		// to pre-check its toggle.
		selectZone = SystemServer.Instance.GetZoneOfIndex(SystemServer.Instance.selectZong.index-1);
		mTransform = transform;
		btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;

		UIEventListener.Get(btBack).onClick = BtBackCallback;

		title = mTransform.FindChild("title").GetComponent<UILabel>();
		name = mTransform.FindChild("name").GetComponent<UILabel>();
		
		parentTransform = mTransform.FindChild("Scroll View").FindChild("UIGrid");
		for (int i = 0; i < SystemServer.Instance.ZoneArraycount(); i++)
		{
			GameObject _item = NGUITools.AddChild(parentTransform.gameObject,Resources.Load("GUI/ItemPrefabOfServerButton") as GameObject);
			_item.transform.FindChild("name").GetComponent<UILabel>().text = SystemServer.Instance.GetZoneArrayName(i);
			_item.name = i.ToString();
			textRegionButton.Add(_item.transform.FindChild("name").GetComponent<UILabel>());
			UIEventListener.Get(_item).onClick = BtZoneArraryCallback;
		}
		// The slot count comes from the Region children of this object, not from the zone data.
		textRegionAbount.Clear();
		for (int i = 0; i < mTransform.FindChild("Region").childCount; i++)
		{
			textRegionAbount.Add(mTransform.FindChild("Region").GetChild(i).FindChild("name").GetComponent<UILabel>());
			mTransform.FindChild("Region").GetChild(i).name = i.ToString();
			UIEventListener.Get(mTransform.FindChild("Region").GetChild(i).gameObject).onClick = BtZoneCallback;
		}
		
		RefreshZones();
	}

	void RefreshZones(){
		
		for (int i = 0; i < textRegionButton.Count; i++)
		{
			if (i == selectButton)
			{
				textRegionButton[i].transform.parent.gameObject.GetComponent<UIToggle>().value=true;
			}
		}
		
		for (int i = 0; i < textRegionAbount.Count; i++)
		{
			textRegionAbount[i].transform.parent.gameObject.SetActive(false);
		}
		
		// Every slot is hidden first, and then the first ZoneCount(selectButton) slots are filled,
		// so a group may hold no more zones than there are Region children. Each label reads
		// index, "区", name and status tag.
		for (int i = 0; i < SystemServer.Instance.ZoneCount(selectButton); i++)
		{
			textRegionAbount[i].transform.parent.gameObject.SetActive(true);
			textRegionAbount[i].text = SystemServer.Instance.mZongInfos[SystemServer.Instance.ZoneTotalIndex(selectButton,i)].index+ "区  "
				+ SystemServer.Instance.mZongInfos[SystemServer.Instance.ZoneTotalIndex(selectButton,i)].names
					+ SystemServer.Instance.GetZoneTag(SystemServer.Instance.mZongInfos[SystemServer.Instance.ZoneTotalIndex(selectButton,i)].stattus);
			if (i == selectZone)
			{
				textRegionAbount[i].transform.parent.GetComponent<UIToggle>().value = true;
			}
		}
		// The title shows the last entry of mZongInfos rather than the selected zone.
		ZoneInfo _zong = SystemServer.Instance.mZongInfos[Mathf.Max(0, SystemServer.Instance.mZongInfos.Count-1)];
		title.text = _zong.names + SystemServer.Instance.GetZoneTag(_zong.stattus);
		name.text = SystemServer.Instance.GetZoneArrayName(selectButton);
	}

	void BtBackCallback(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(gameObject);
		UIMananger.Instance.InstantiateUI(GameUI.ServerSelect);
	}

	void BtZoneCallback(GameObject p_bt)
	{
		// Maps the slot's position within group selectButton to the overall zone list; no redraw
		// follows.
		SystemServer.Instance.selectZong = SystemServer.Instance.mZongInfos[SystemServer.Instance.ZoneTotalIndex(selectButton,int.Parse(p_bt.name))];
		selectZone = SystemServer.Instance.GetZoneOfIndex(SystemServer.Instance.selectZong.index-1);
	}

	void BtZoneArraryCallback(GameObject p_bt)
	{
		selectButton = int.Parse(p_bt.name);
		RefreshZones();
	}
}
