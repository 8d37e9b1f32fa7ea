/*
 * Drives the challenge level map screen. Awake first requires at least 15 lightingCount; otherwise
 * it opens the purchase UI and leaves. Otherwise it sets the level kind, finds its widgets and
 * wires the buttons. When no level data is cached yet, it requests it from the server and builds
 * the map in the reply handler; otherwise it builds the map directly. InitLevelList slides the map
 * in, adds masks, scrolls to the current level and calls InitLevel for each level. InitLevel
 * places the icon, an optional box and dotted links, and records the dots leading to linked levels
 * so TagMove can walk the current-level tag along them. Every exit button destroys this UI and
 * shows another menu.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;

public class UIChallengeLevel : MonoBehaviour {

	public TweenPosition mTweenPos;
	public UIPlayTween mTweenPlay;
	public Transform pointCenter;

	public Transform pointDown;

	Transform _transform;
	Transform _levelList;

	GameObject _btBack;
	GameObject _btRule;

	GameObject _btArmorLibrary;
	GameObject _btStart;
	GameObject _bg;

	GameObject _centerPoint;
	GameObject _downPoint;

	UILabel _labBoxCount;
	/// <summary>
	/// Grid spacing: a level at mPos (x, y) sits at local (x·150, y·50).
	/// </summary>
	float _xDis = 150;
	float _yDis = 50;
    /// <summary>
    /// Distance between the dots that LinKV lays along a link.
    /// </summary>
    float _pointDis = 25;
    LightAnimation _lightAni;

    /// <summary>
    /// Set by InitLevel for the level equal to curLevelIndex; TagMove shows and moves it.
    /// </summary>
    Transform t_curLevelTag=null;
	void Awake () {
        if (ServerData.Instance.database.lightingCount < 15)
        {
            UIMananger.Instance.InstantiateUI(GameUI.LightBuy);
            // BtBackCallback destroys this UI, and the return skips all other setup, so the fields
            // stay unset.
            BtBackCallback(gameObject);
            return;
        }
         God.Instance.levelDataM.curKind = LevelKind.infiniteLevel;
         _transform = base.transform;
         _levelList = _transform.FindChild("Panel_levelList").FindChild("List");
         _btBack = _transform.FindChild("buttons").FindChild("Button_fanhui").gameObject;
         _btArmorLibrary = _transform.FindChild("buttons").FindChild("Button_guize").gameObject;
         _btRule = _transform.Find("Panel").Find("Button_rule").gameObject;
         _btStart = _transform.FindChild("buttons").FindChild("Button_chuzheng").gameObject;
         _bg = _transform.FindChild("Background").gameObject;
         _labBoxCount = _bg.transform.FindChild("Label").GetComponent<UILabel>();
         _centerPoint = _transform.FindChild("centerPoint").gameObject;
         _downPoint = _transform.FindChild("downPoint").gameObject;
		_lightAni = _transform.Find("Panel").Find("LightAnimation").GetComponent<LightAnimation>();
		_lightAni.animationFinishEvent += OnLightAnimationCallback;
		UIEventListener.Get(_btBack).onClick = BtBackCallback;
		UIEventListener.Get(_btRule).onClick = BtRuleCallback;
		UIEventListener.Get(_btStart).onClick = BtStartCallback;
		UIEventListener.Get(_btArmorLibrary).onClick = BtArmorLibraryCallback;
        // The button group starts at pointDown, and Display later moves it to pointCenter.
        _btBack.transform.parent.position = pointDown.position;
        if (God.Instance.challengeLevelM.levelInfos.Count <= 0)
        {
            // The UIBaoDaTie panel is shown only for help info that is present and not from a
            // friend.
            if (HelpSystem.Instance.mHelpInfo != null && !HelpSystem.Instance.mHelpInfo.isFriend)
            {
                MenuSceneUIManager.Instance.baoDaTieGUI.SetActive(true);
                MenuSceneUIManager.Instance.baoDaTieGUI.GetComponent<UIBaoDaTie>().SetShow(HelpSystem.Instance.mHelpInfo);
            }
            // JoinGameOfEndless builds the list after the reply, whether or not the data loaded.
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_StartEndlessLevel(), JoinGameOfEndless);

        }
        else
        {
            StartCoroutine(InitLevelList());
        }
        _levelList.GetComponent<Collider>().enabled = true;
    }

    void OnDestroy()
    {
        // Closes the input ban that SetUI may have opened.
        M_UIInputBan.Instance.Close();
    }

    IEnumerator Display()
    {
        yield return new WaitForSeconds(0.1f);
        // The 0.3 s linear move is followed by a 0.3 s wait, so the teach step appears only after
        // the buttons arrive.
        iTween.MoveTo(_btBack.transform.parent.gameObject, iTween.Hash("position", pointCenter.position,
            "time", 0.3f,
            "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_challenge, 0);
    }
    void JoinGameOfEndless(string _text)
    {
        Debuger.Log("JoinGameOfEndless>>" + _text);
        JsonData json = JsonMapper.ToObject(_text);
        // Level data is stored only when ret is "1000"; InitLevelList runs in either case.
        if (json["ret"].ToString() == "1000")
        {
            God.Instance.challengeLevelM.InitLevelInfo(json["data"]);
        }
        StartCoroutine(InitLevelList());
    }

    public void SetUI(int p_value)
    {
        // Any non-zero value blocks input, hides the buttons and disables the list collider; zero
        // changes nothing and does not undo these.
        if (p_value != 0)
        {
            M_UIInputBan.Instance.Open();
            _btBack.transform.parent.gameObject.SetActive(false);
            _levelList.GetComponent<Collider>().enabled = false;

        }
    }

	void BtBackCallback(GameObject p_bt) {
        // Clears the level kind and help info set for this screen before returning to the main
        // GUI.
        God.Instance.levelDataM.curKind = LevelKind.Null;
		HelpSystem.Instance.mHelpInfo = null;
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
		UIMananger.Instance.DestroyUI(gameObject);
	}

	void BtRuleCallback(GameObject p_bt) {
		MenuSceneUIManager.Instance.EndlessRule.SetActive(true);
	}


	void BtStartCallback(GameObject p_bt) {
		// Goes straight to the same exit as the light animation's finish event.
		OnLightAnimationCallback();
	}

	void OnLightAnimationCallback() {
		UIMananger.Instance.DestroyUI(gameObject);
		MenuSceneUIManager.Instance.listGUI.SetActive(true);
		UIList.Instance.SetShow(UIList.ListShowGUI.HelpMoShengRenGUI);
	}

	void BtArmorLibraryCallback(GameObject p_bt) {
        UIMananger.Instance.DestroyUI(gameObject);
        MenuSceneUIManager.Instance.tankGUI.GetComponent<UITank>().backTarget = 1;
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
    }
	public void HideMap() {
        
        // Hides every child of the list, including masks, dots and icons, before the map tweens
        // down by 1000.
        for (int i = 0; i < _levelList.childCount; i ++) {
            _levelList.GetChild(i).gameObject.SetActive(false);
        }
        mTweenPos.from = Vector3.zero;
        mTweenPos.to = new Vector3(0, -1000, 0);
        mTweenPlay.Play(true);
	}

	IEnumerator InitLevelList() {
        // Maximum = 15 + VIP bonus, and the first number is that maximum minus totalBoxCount; with
        // a bonus of 5 and a totalBoxCount of 3, it shows 17/20.
        _labBoxCount.text = string.Format("今日已获得装备{0}/{1}", (15 + VipData.GetVipMaxboxcountPlus()) - God.Instance.challengeLevelM.totalBoxCount, 15 + VipData.GetVipMaxboxcountPlus());
		StartCoroutine(Display());
	    mTweenPos.from = new Vector3(0, 1000, 0);
	    mTweenPos.to = new Vector3(0, 0, 0);
	    mTweenPlay.Play(true);
		// The 0.6 s wait lets the slide-in tween run before any children are added.
		yield return new WaitForSeconds(0.6f);
		// curLevelIndex.x is a float, so this division is not truncated. At x = 5, (5+1)/4 = 1.5,
		// so masks go at 2325, 1725 and 1125, but not at 525. Each mask sits half a column before
		// columns 16, 12, 8 and 4.
		if ((God.Instance.challengeLevelM.curLevelIndex.x + 1)/4 < 4)
		{
		    GameObject t_objLv = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/mask") as GameObject);
		    t_objLv.transform.localPosition = new Vector3(16*_xDis-_xDis/2, 0, 0);
           
		}
		if ((God.Instance.challengeLevelM.curLevelIndex.x + 1) / 4 < 3)
		{
		    GameObject t_objLv1 = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/mask") as GameObject);
		    t_objLv1.transform.localPosition = new Vector3(12 * _xDis - _xDis / 2, 0, 0);
		}
		if ((God.Instance.challengeLevelM.curLevelIndex.x + 1) / 4 < 2) {
		    GameObject t_objLv2 = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/mask") as GameObject);
		    t_objLv2.transform.localPosition = new Vector3(8 * _xDis - _xDis / 2, 0, 0);
		}
		if ((God.Instance.challengeLevelM.curLevelIndex.x + 1) / 4 < 1) {
		    GameObject t_objLv3 = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/mask") as GameObject);
		    t_objLv3.transform.localPosition = new Vector3(4 * _xDis - _xDis / 2, 0, 0);
		}

		// The scroll target is clamped to [-2500, -350]: x = 5 gives -750 and keeps it, while x =
		// 1 gives -150 and becomes -350.
		float t_tarPointX = -God.Instance.challengeLevelM.curLevelIndex.x * _xDis;
		if (t_tarPointX > -350) {
			t_tarPointX = - 350;
		}
		if (t_tarPointX < -2500) {
			t_tarPointX = - 2500;
		}
		SpringPanel.Begin(_levelList.parent.gameObject, new Vector3(t_tarPointX, 0, 0), 10);

		// Emptied first so that the InitLevel calls below re-add each box level exactly once.
		God.Instance.challengeLevelM.boxLevels.Clear();
		for (int i = 0; i < God.Instance.challengeLevelM.levelInfos.Count; i ++) {
			for (int j = 0; j < God.Instance.challengeLevelM.levelInfos[i].levelInfos.Count; j ++) {
				InitLevel(God.Instance.challengeLevelM.levelInfos[i].levelInfos[j]);
			}
		}
	}

	void LinkPoint(Vector3 p_v1, Vector3 p_v2, bool p_pass, List<Transform> p_posList) {
		// When the heights differ, the link is drawn as an L shape: first horizontal at p_v1.y to
		// p_v2.x, then vertical to p_v2.
		if (p_v1.y != p_v2.y) {
			LinKV(p_v1, new Vector3(p_v2.x, p_v1.y, 0), p_pass, p_posList);
			LinKV(new Vector3(p_v2.x, p_v1.y, 0), p_v2, p_pass, p_posList);
		} else {
			LinKV(p_v1, p_v2, p_pass, p_posList);
		}
	}

	void LinKV(Vector3 p_v1, Vector3 p_v2, bool p_pass, List<Transform> p_posList) {
		float t_dis = (p_v2-p_v1).magnitude / _pointDis;
		Vector3 t_value = (p_v2-p_v1).normalized;
		// t_dis may be fractional. A length of 100 gives t_dis = 4, so i runs 0..4 and lays five
		// dots that include both ends; a zero length lays one dot at p_v1.
		for (int i = 0; i < t_dis+1; i ++) {
            GameObject t_child = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/point") as GameObject);
            t_child.transform.localPosition = p_v1 + t_value * _pointDis * i;
            UISprite t_spr = t_child.GetComponent<UISprite>();
            t_spr.spriteName = p_pass ? "dian" : "Ui_Endless_Point";
            t_spr.MakePixelPerfect();
            t_spr.alpha = p_pass ? 1 : 0.5f;
			// With a null list, the dots are only drawn and no path is recorded.
			if (p_posList != null) {
                p_posList.Add(t_child.transform);
			}
		}
	}

	void InitLevel(ChallengeLevelInfo p_info) {
		Vector2 t_curIndex = God.Instance.challengeLevelM.curLevelIndex;
        GameObject t_obj = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/ico_level") as GameObject);
        UISprite t_ss = t_obj.GetComponent<UISprite>();
		t_obj.transform.localPosition = new Vector3(p_info.mPos.x * _xDis, p_info.mPos.y * _yDis, 0);
        // The label is 1-based: mIndex (2, 0) shows "3-1".
        t_obj.transform.FindChild("name").GetComponent<UILabel>().text = (p_info.mIndex.x + 1) + "-" + (p_info.mIndex.y + 1);
		// The current level gets its own sprite and a hidden tag at its position, which TagMove
		// reveals later.
		if (p_info.mIndex == t_curIndex) {
            t_ss.spriteName = "biaozhi_huang";
            t_curLevelTag = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/ico_tag") as GameObject).transform;
            t_curLevelTag.localPosition = t_ss.transform.localPosition;
            t_curLevelTag.gameObject.SetActive(false);
		} else {
			if (p_info.isPass) {
				// Columns where (x+1) is a multiple of 4 (x = 3, 7, 11…) use separate sprites for
				// the passed and unpassed states.
				if ((p_info.mIndex.x + 1) % 4 == 0) {
                    t_ss.spriteName = "biaozhi_hong";
				} else {
                    t_ss.spriteName = "biaozhi_lan";
				}
			} else {
				if ((p_info.mIndex.x + 1) % 4 == 0) {
                    t_ss.spriteName = "Ui_Endless_Boss_2";
				} else {
                    t_ss.spriteName = "Ui_Endless_Lv_2";
				}
			}
		}
        t_ss.MakePixelPerfect();

		// bId -1 means the level has no box; every other level is listed in boxLevels and gets a
		// box icon.
		if (p_info.bId != -1) {
			God.Instance.challengeLevelM.boxLevels.Add(p_info);
			GameObject t_obj1 = NGUITools.AddChild(_levelList.gameObject, Resources.Load("GUI/Challenge/ico_baoXiang") as GameObject);
            UISprite t_ss1 = t_obj1.GetComponent<UISprite>();
			Vector3 t_tarP = t_obj1.GetComponent<TweenPosition>().from;
			Vector3 t_curP = t_obj1.GetComponent<TweenPosition>().to;
			// The box's own tween is retargeted to bob between 15 and 5 units above the level
			// icon.
			t_obj1.GetComponent<TweenPosition>().from = new Vector3(t_obj.transform.localPosition.x, t_obj.transform.localPosition.y + 15, 0);
			t_obj1.GetComponent<TweenPosition>().to = new Vector3(t_obj.transform.localPosition.x, t_obj.transform.localPosition.y + 5, 0);
			t_obj1.transform.localPosition = t_obj.transform.localPosition;

			switch (p_info.bId) {
			case 1:
				// With the current x at 5, a passed box at x ≤ 3 shows the "1" sprite variant at
				// once.
				if ((p_info.mIndex.x < God.Instance.challengeLevelM.curLevelIndex.x - 1) && p_info.isPass) {
                    t_ss1.spriteName = "baoxiang_huang1";
				} else {
                    t_ss1.spriteName = "baoxiang_huang";
				}
                UISpriteBoxInfo.Get(t_ss1.gameObject).SetInfo(1);
				break;

			case 2:
				if ((p_info.mIndex.x < God.Instance.challengeLevelM.curLevelIndex.x - 1) && p_info.isPass) {
                    t_ss1.spriteName = "baoxiang_lv1";
				} else {
                    t_ss1.spriteName = "baoxiang_lv";
				}
                UISpriteBoxInfo.Get(t_ss1.gameObject).SetInfo(2);
				break;

			case 3:
				if ((p_info.mIndex.x < God.Instance.challengeLevelM.curLevelIndex.x - 1) && p_info.isPass) {
                    t_ss1.spriteName = "baoxiang_lv1";
				} else {
                    t_ss1.spriteName = "baoxiang_lv";
				}
                UISpriteBoxInfo.Get(t_ss1.gameObject).SetInfo(3);
				break;

			case 4:
				if ((p_info.mIndex.x < God.Instance.challengeLevelM.curLevelIndex.x - 1) && p_info.isPass) {
                    t_ss1.spriteName = "baoxiang_lan1";
				} else {
                    t_ss1.spriteName = "baoxiang_lan";
				}
                UISpriteBoxInfo.Get(t_ss1.gameObject).SetInfo(3);
				break;

			case 5:
				if ((p_info.mIndex.x < God.Instance.challengeLevelM.curLevelIndex.x - 1) && p_info.isPass) {
                    t_ss1.spriteName = "baoxiang_zi1";
				} else {
                    t_ss1.spriteName = "baoxiang_zi";
				}
                UISpriteBoxInfo.Get(t_ss1.gameObject).SetInfo(4);
				break;
			}
			// A passed box exactly one column behind the current one (x = 4 when the current x is
			// 5) starts in its normal sprite and switches to the "1" variant after 1.5 s.
			if ((p_info.mIndex.x == God.Instance.challengeLevelM.curLevelIndex.x - 1) && p_info.isPass) {
                StartCoroutine(SetBoxOpen(t_ss1, t_ss1.spriteName + "1"));
			}
            t_ss1.MakePixelPerfect();
            t_obj1.transform.localScale = new Vector3(0.6f,0.6f,0.6f) ;
		}
		// With several links, each one bends at a point half a column left of its target and takes
		// its pass style from that link's mNext. The dots are saved into the target level's paths
		// only if this level is passed, and old entries are cleared first.
		if (p_info.cId.Count > 1) {
			for (int i = 0; i < p_info.cId.Count; i ++) {
				List<Transform> t_list = God.Instance.challengeLevelM.levelInfos[(int)p_info.cId[i].mIndex.x].levelInfos[(int)p_info.cId[i].mIndex.y].paths;
				if (!p_info.isPass) {
					t_list = null;
				} else {
					if (t_list.Count > 0) {
						t_list.Clear();
					}
				}
				LinkPoint(t_obj.transform.localPosition, new Vector3(p_info.cId[i].mPos.x * _xDis - _xDis/2, p_info.cId[i].mPos.y * _yDis, 0), p_info.cId[i].mNext, t_list);
				LinkPoint(new Vector3(p_info.cId[i].mPos.x * _xDis - _xDis/2, p_info.cId[i].mPos.y * _yDis, 0), new Vector3(p_info.cId[i].mPos.x * _xDis, p_info.cId[i].mPos.y * _yDis, 0), p_info.cId[i].mNext, t_list);
			}
		} else if (p_info.cId.Count > 0) {
			List<Transform> t_list = God.Instance.challengeLevelM.levelInfos[(int)p_info.cId[0].mIndex.x].levelInfos[(int)p_info.cId[0].mIndex.y].paths;
			if (!p_info.isPass) {
				t_list = null;
			} else {
				if (t_list.Count > 0) {
					t_list.Clear();
				}
			}
			// A single link goes straight to its target and takes its pass style from this level's
			// isPass.
			LinkPoint(t_obj.transform.localPosition, new Vector3(p_info.cId[0].mPos.x * _xDis, p_info.cId[0].mPos.y * _yDis, 0), p_info.isPass, t_list);
		}
		// A TagMove coroutine starts for each InitLevel call, so one runs per level built.
		StartCoroutine(TagMove());

	}

	IEnumerator SetBoxOpen(UISprite p_spr, string p_ima) {
		yield return new WaitForSeconds(1.5f);
		p_spr.spriteName = p_ima;
	}

	IEnumerator TagMove() {
		// Reads the dots recorded for the current level, which InitLevel saved while building the
		// level linking into it.
		List<Transform> t_path = God.Instance.challengeLevelM.levelInfos[(int)God.Instance.challengeLevelM.curLevelIndex.x].levelInfos[(int)God.Instance.challengeLevelM.curLevelIndex.y].paths;
		if (t_path.Count > 0) {
			yield return new WaitForSeconds(0.1f);
            t_curLevelTag.gameObject.SetActive(true);
			// The tag appears at the first recorded dot and waits 1 s before moving.
			t_curLevelTag.position = t_path[0].position;
			yield return new WaitForSeconds(1f);
			TanKTagMove(t_path, t_curLevelTag);
		} else {
			// With no recorded path, the tag appears in place after 1 s.
			yield return new WaitForSeconds(1);
            t_curLevelTag.gameObject.SetActive(true);
		}
	}

	void TanKTagMove(List<Transform> p_path, Transform p_tag) {
		if (p_tag != null) {
			Vector3[] t_poss = new Vector3[p_path.Count];
			for (int i = 0; i < p_path.Count; i ++) {
				t_poss[i] = p_path[i].position;
			}
			// The dots are converted to world positions and walked as an iTween path at a constant
			// linear speed of 1.
			iTween.MoveTo(p_tag.gameObject, iTween.Hash("path", t_poss, "speed", 1f, "easeType", iTween.EaseType.linear));
		}
	}
}
