/*
 * Draw result panel. Awake caches each child slot's label, icon and highlight effect. OnEnable
 * reads UITanSuo.Instance.objectsOfTanSuo: a single item appears in slot 2 only, while several
 * items fill the slots in order. Each icon gets a UISpritePromptInfo so clicking it shows details.
 * The again button repeats the same draw size, and close returns to the draw panel.
 */
using UnityEngine;

public class UITanSuoOver : MonoBehaviour {

	public GameObject buttonAff;
	public GameObject btClose;
	public Transform ItemsParent;
	Transform[] items;
	
	UILabel[] abounts;
	UISprite[] icos;
    GameObject[] effects;
	
    private AudioSource mAudio;
    void Awake()
    {
        UIEventListener.Get(buttonAff).onClick = OnAffCallback;
        UIEventListener.Get(btClose).onClick = BT_BackCallback;
        // All four arrays are sized to the child count, and each child must contain "abount",
        // "ico" and "upEffect" children.
        items = new Transform[ItemsParent.childCount];
        abounts = new UILabel[ItemsParent.childCount];
        icos = new UISprite[ItemsParent.childCount];
        effects = new GameObject[ItemsParent.childCount];
        for (int i = 0; i < ItemsParent.childCount; i++)
        {
            items[i] = ItemsParent.GetChild(i);
            abounts[i] = ItemsParent.GetChild(i).FindChild("abount").GetComponent<UILabel>();
            icos[i] = ItemsParent.GetChild(i).FindChild("ico").GetComponent<UISprite>();
            effects[i] = ItemsParent.GetChild(i).FindChild("upEffect").gameObject; 
        }
    }

    void OnDisable()
    {
        // Leaving the panel stops the level-up clip and restores the menu background music.
        if (mAudio)
            Destroy(mAudio);
        AudioManager.Instance.PlayBG(AudioManager.Instance.clipBgMenu);
    }

	void OnEnable()
    {
        mAudio = AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/level_up") , transform,false);
        mAudio.Play();
		// 获得物品信息
		if(UITanSuo.Instance.objectsOfTanSuo.Count==1) {
			for(int i=0; i<items.Length;i++) {
				items[i].gameObject.SetActive(false);
				effects[i].gameObject.SetActive(false);
			}
			string _id = UITanSuo.Instance.objectsOfTanSuo[0]["id"].ToString();
			items[2].gameObject.SetActive(true);
			icos[2].spriteName = ServerData.Instance.GetItemIconName(_id);
			// Purple-quality items get the upEffect highlight.
			if (ServerData.Instance.IsPurpleId(_id)) 
            {
                effects[2].gameObject.SetActive(true);
            }
			// SetInfo is called with the default getIndex of 0, so that popup's button reads as
			// the collect action.
			UISpritePromptInfo.Get(icos[2].gameObject).SetInfo(_id);
			abounts[2].text = God.Instance.goodsInfoM.goodsInfoList[_id].name;
		} else {
			for(int i=0; i<items.Length;i++) {
				items[i].gameObject.SetActive(true);
				effects[i].gameObject.SetActive(false);
			}
			for(int i=0; i<UITanSuo.Instance.objectsOfTanSuo.Count;i++) {
				string _id = UITanSuo.Instance.objectsOfTanSuo[i]["id"].ToString();
				icos[i].spriteName = ServerData.Instance.GetItemIconName(_id);
				
				abounts[i].text = God.Instance.goodsInfoM.goodsInfoList[_id].name;
                if (ServerData.Instance.IsPurpleId(_id))
                {
                    effects[i].gameObject.SetActive(true);
                    print(_id);
                }
				UISpritePromptInfo.Get(icos[i].gameObject).SetInfo(_id);

			}
		}
        // The teaching step is shown after a 0.2 second delay.
        Invoke("Teach", 0.2f);
	}
    //给予指导 从物品名称开始
    void Teach()
    {
        SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_duobao, 0);
    }

	private void OnAffCallback(GameObject _button)
    {
		gameObject.SetActive(false);
        MenuSceneUIManager.Instance.tanSuoGUI.SetActive(true);
		// 重新探索,调用探索协议
		if(UITanSuo.Instance.objectsOfTanSuo.Count==1) {
			UITanSuo.Instance.OnOneTimeCallback(_button);
		} else {
			UITanSuo.Instance.OnTenTimeCallback(_button);
		}
        MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
	}

    void BT_BackCallback(GameObject p_bt)
    {
        // Closes the results and restores the draw panel and the account GUI.
        gameObject.SetActive(false);

        MenuSceneUIManager.Instance.tanSuoGUI.SetActive(true);
        MenuSceneUIManager.Instance.AccountGUI.SetActive(true);
    }
}
