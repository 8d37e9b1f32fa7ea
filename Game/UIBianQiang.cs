/*
 * Power-up guide panel with five category buttons. Each button swaps in one of SystemBianQiang's
 * config lists and rebuilds a scrolling list of rows, and Start shows the first category. Each row
 * shows an icon, a title and a description, hides its lock when the feature is unlocked, and has a
 * Go button that opens the configured UI. Rows are named by their index so the Go handler can find
 * the matching config entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class UIBianQiang : MonoBehaviour {

	public GameObject btTiShengZhuangJia;
	public GameObject btWoYaoGold;
	public GameObject btWoYaoDiamond;
	public GameObject btWoYaoLight;
	public GameObject btWoYaoCaiLiao;

	private Transform mTransform;
	private Transform parentTransform;
	private GameObject btBack;

	private List<BianQiangConfigInfo> infoList;
	private List<UISprite> icos = new List<UISprite>();
	private List<UILabel> titles = new List<UILabel>();
	private List<UILabel> desc = new List<UILabel>();
	private List<GameObject> btGos = new List<GameObject>();
	private List<GameObject> locks = new List<GameObject>();

	void Awake () {
		mTransform = transform;
		parentTransform = mTransform.FindChild("Scroll View_Desc").FindChild("UIGrid");
		btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;

		UIEventListener.Get(btBack).onClick = BtBackCallback;
		UIEventListener.Get(btTiShengZhuangJia).onClick = BtTiShengZhuangJiaCallback;
		UIEventListener.Get(btWoYaoGold).onClick = BtWoYaoGoldCallback;
		UIEventListener.Get(btWoYaoDiamond).onClick = BtWoYaoDiamondCallback;
		UIEventListener.Get(btWoYaoLight).onClick = BtWoYaoLightCallback;
		UIEventListener.Get(btWoYaoCaiLiao).onClick = BtWoYaoCaiLiaoCallback;
	}

	void Start () {
		BtTiShengZhuangJiaCallback(gameObject);
	}

	/// <summary>
	/// Rebuilds five parallel lists from the grid's children by fixed child names, so index i in
	/// each list belongs to child i; every row prefab must contain Ico, LabelTitle, LabelDesc, Go
	/// and lock.
	/// </summary>
	bool GetUI () {
		icos.Clear();
		titles.Clear();
		desc.Clear();
		btGos.Clear();
		locks.Clear();
		for(int i=0; i<parentTransform.childCount; i++){
			icos.Add(parentTransform.GetChild(i).FindChild("Ico").GetComponent<UISprite>());
			titles.Add(parentTransform.GetChild(i).FindChild("LabelTitle").GetComponent<UILabel>());
			desc.Add(parentTransform.GetChild(i).FindChild("LabelDesc").GetComponent<UILabel>());
			btGos.Add(parentTransform.GetChild(i).FindChild("Go").gameObject);
			locks.Add(parentTransform.GetChild(i).FindChild("lock").gameObject);
		}
		return true;
	}

	IEnumerator InitList () {
		for(int i=0; i<parentTransform.childCount; i++){
			Destroy(parentTransform.GetChild(i).gameObject);
		}
		// Destroy is deferred to the end of the frame, so this wait keeps the old rows out of
		// childCount by the time GetUI runs.
		yield return new WaitForEndOfFrame();
		for(int i=0; i<infoList.Count; i++){
			GameObject t_obj = NGUITools.AddChild(parentTransform.gameObject, Resources.Load("GUI/ItemPrefabOfBianQiang") as GameObject);
			t_obj.name = i.ToString();
		}
		parentTransform.GetComponent<UIGrid>().Reposition();
		parentTransform.parent.GetComponent<UIScrollView>().ResetPosition();
		if(GetUI()){
			for(int i=0; i<infoList.Count; i++){
				// Locks stay visible for locked features; this check passes false, while the click
				// handler passes true.
				if(UserData.Instance.UnlockGongNeng(infoList[i].funtype, false)){
					locks[i].SetActive(false);
				}
				icos[i].spriteName = infoList[i].ico;
				titles[i].text = infoList[i].title;
				desc[i].text = infoList[i].desc;
				UIEventListener.Get(btGos[i]).onClick = BtGoCallback;
			}
		}
	}

	void BtBackCallback(GameObject p_bt){
		UIMananger.Instance.DestroyUI(gameObject);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}

	void BtGoCallback(GameObject p_bt){
		// Recovers the row index from the row object's name, which InitList set; Go must be a
		// direct child of its row.
		int t_index = int.Parse(p_bt.transform.parent.name);
		if(UserData.Instance.UnlockGongNeng(infoList[t_index].funtype, true)){
			// Shop gold, diamond and light targets keep this panel alive; every other target
			// destroys it first.
			if(infoList[t_index].gotoUI != UIGotoType.ShopGold && 
			   infoList[t_index].gotoUI != UIGotoType.ShopDiamond && 
			   infoList[t_index].gotoUI != UIGotoType.ShopLight){
				UIMananger.Instance.DestroyUI(gameObject);
			}
			UIMananger.Instance.UIGoTo(infoList[t_index].gotoUI);
		}
	}

	/// <summary>
	/// Each category handler replaces infoList before restarting InitList, which reads it after a
	/// one-frame wait.
	/// </summary>
	void BtTiShengZhuangJiaCallback(GameObject p_bt){
		infoList = SystemBianQiang.Instance.tiShengZhuangJia;
		StartCoroutine("InitList");
	}

	void BtWoYaoGoldCallback(GameObject p_bt){
		infoList = SystemBianQiang.Instance.woYaoGold;
		StartCoroutine("InitList");
	}

	void BtWoYaoDiamondCallback(GameObject p_bt){
		infoList = SystemBianQiang.Instance.woYaoDiamond;
		StartCoroutine("InitList");
	}

	void BtWoYaoLightCallback(GameObject p_bt){
		infoList = SystemBianQiang.Instance.woYaoLight;
		StartCoroutine("InitList");
	}

	void BtWoYaoCaiLiaoCallback(GameObject p_bt){
		infoList = SystemBianQiang.Instance.woYaoCaiLiao;
		StartCoroutine("InitList");
	}
}
