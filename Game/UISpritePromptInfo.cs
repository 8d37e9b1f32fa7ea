/*
 * Makes an NGUI sprite clickable and, on click, opens an "EquipAbount" popup that shows a star
 * level, icon, name, skill text and property text. One of the three SetInfo overloads fills the
 * public fields first, from an equipment item, a goods id or a role chip. The click handler only
 * copies those fields into the popup. The tank model camera is switched off while the popup is
 * open and switched back on when it closes. The static Get attaches the component on demand.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISpritePromptInfo : MonoBehaviour {
		
		/// <summary>
		/// These display fields stay empty until a SetInfo call fills them, and BtClickCallback
		/// reads them each time the popup is built.
		/// </summary>
		public string icoName = string.Empty;
		public string name = string.Empty;	
		public string property = string.Empty;
		public string intro = string.Empty;
    public int starLv;
		
		/// <summary>
		/// The get button inside the popup most recently built by BtClickCallback.
		/// </summary>
		GameObject _btGet;
		/// <summary>
		/// Set only by the goods-id SetInfo overload: 0 gives the collect action, 1 gives the
		/// upgrade action, and it picks the button label for any other value too.
		/// </summary>
		int _getIndex;
	
		/// <summary>
		/// Adds a trigger BoxCollider when none exists, so NGUI's raycast can hit the sprite. It
		/// takes the UISprite's localSize when there is one and keeps the default size otherwise.
		/// </summary>
		void Awake(){
				if (gameObject.GetComponent<BoxCollider>()==null)
				{
						BoxCollider _collider = gameObject.AddComponent<BoxCollider>();
						if (gameObject.GetComponent<UISprite>())
						{
								_collider.size = gameObject.GetComponent<UISprite>().localSize;
						}
						_collider.isTrigger = true;	
				}
				UIEventListener.Get(gameObject).onClick = BtClickCallback;
		}

		void OnDestroy ()
		{
				// Removes the UIEventListener component that Awake fetched or added to hold the
				// click handler.
				Destroy(UIEventListener.Get(gameObject));
		}
	
		public void SetInfo(Equip p_equip)
		{
            //获取装备基本信息
            starLv = p_equip.starLv;
        
         	// The level suffix is added only for non-material items; for example, level 3 with a
         	// maximum of 10 appends "[00ff00]Lv.3/10".
         	icoName = ModelEquip.Instance.GetEquipIco(p_equip);
		
			name = God.Instance.goodsInfoM.goodsInfoList[p_equip.emailId].name;
			if(p_equip.kind != EnumData.EquipKind.CaiLiao)
			{
				name +=  "[00ff00]Lv."+p_equip.level+"/"+ModelEquip.Instance.MaxLevel(p_equip);
			}
				
			property = God.Instance.goodsInfoM.goodsInfoList[p_equip.emailId].property;
			// In the goods table "0" marks an absent value, so it becomes an empty string and the
			// popup's property label stays blank.
			if(property == "0"){
				property = string.Empty;
			}
			
			intro = string.Empty;
        
            //计算装备属性
            if (p_equip.kind == EnumData.EquipKind.CaiLiao)
            {
                // The intro is picked in this order: materials show the experience they give, then
                // a colorValue of 0 shows the fragment hint, and everything else gets skill text.
                intro = Global.Instance.GetColorValue("lv") + "材料描述" + "\n" + Global.Instance.GetColorValue("la") + "用于装备强化，为装备提供" + Global.Instance.GetColorValue("lv") + p_equip.exp + Global.Instance.GetColorValue("la") + "点经验值";
            }
            else if ((int)p_equip.colorValue == 0)
            {
                intro = "使用两个完全相同的碎片，可以进阶成一件装备";
            }
            else
            {
                //计算装备技能
                Dictionary<SkillType, SkillData> _dic = EquipSkillSystem.GetEquipSkill();

                intro = God.Instance.goodsInfoM.goodsInfoList[p_equip.emailId].skillName + "\n\n"; 
			    // With an equipSkillDat entry, skillIntro is a format string whose arguments
			    // depend on the skill type. Without one, the raw skillIntro is appended as it is.
			    if(XmlManager.equipSkillDat.data.ContainsKey(p_equip.emailId)){
				    EquipSkillDat _skill = XmlManager.equipSkillDat.data[p_equip.emailId];
				    string _intro = God.Instance.goodsInfoM.goodsInfoList[p_equip.emailId].skillIntro;
				    string _str = _intro;
				    switch(_skill.type){
				    // Probabilities are shown as percentages, so a pr of 0.2 fills the slot with
				    // "20%". A type not listed below leaves _str as the unformatted intro.
				    case (int)SkillType.baoJi:
					    _str = string.Format(_intro,_skill.pr*100+"%",_skill.addval);
					    break;
				    case (int)SkillType.baoZou:
					    _str = string.Format(_intro,_skill.pr*100+"%");
					    break;
				    case (int)SkillType.burn:
					    _str = string.Format(_intro,_skill.pr*100+"%",_skill.time,_skill.addval*100+"%");
					    break;
				    case (int)SkillType.burnTimeAdd:
					    _str = string.Format(_intro,_skill.addval);
					    break;
				    case (int)SkillType.frost:
					    _str = string.Format(_intro,_skill.pr*100+"%",_skill.time);
					    break;
				    case (int)SkillType.frostTimeAdd:
					    _str = string.Format(_intro,_skill.addval);
					    break;
				    case (int)SkillType.jianShang:
					    _str = string.Format(_intro,_skill.pr*100+"%",_skill.addval*100+"%");
					    break;
				    case (int)SkillType.killAtkAdd:
					    _str = string.Format(_intro,_skill.pr*100+"%",_skill.time,_skill.addval);
					    break;
				    case (int)SkillType.killHpReturn:
					    _str = string.Format(_intro,_skill.pr*100+"%",_skill.addval*100+"%");
					    break;
				    case (int)SkillType.mianShang:
					    _str = string.Format(_intro,_skill.pr*100+"%");
					    break;
				    case (int)SkillType.yinXue:
					    _str = string.Format(_intro,_skill.pr*100+"%",_skill.addval*100+"%");
					    break;
				    }

				    // The suit section lists the 2-, 3- and 4-piece bonuses. Tiers the player has
				    // reached are coloured "[00ff00]" and the rest "[A9A9A9]". A suit count of 3,
				    // for example, lights the 2- and 3-piece lines.
				    if(_skill.suitid != 0) {//套装
					    string _color2 = "[A9A9A9]";
					    string _color3 = "[A9A9A9]";
					    string _color4 = "[A9A9A9]";
					    // If the skill type is missing from _dic, or its suit count is not 2, 3 or
					    // 4, all three tiers stay grey.
					    if(_dic.ContainsKey((SkillType)_skill.type)) {
						    switch(_dic[(SkillType)_skill.type].suit) {
						    case 2:
							    _color2 = "[00ff00]";
							    break;
						    case 3:
							    _color3 = "[00ff00]";
							    _color2 = "[00ff00]";
							    break;
						    case 4:
							    _color4 = "[00ff00]";
							    _color3 = "[00ff00]";
							    _color2 = "[00ff00]";
							    break;
						    }
					    }
					    _str += "\n\n[ffff00]套装效果[-]\n";
					    // A suitid with no matching case adds no bonus lines, but the Format call
					    // below still runs on _str.
					    switch((SuitType)_skill.suitid) {
					    case SuitType.gangtie:
						    _str += _color2 +"2件：伤害减免{0}%[-]\n";
						    _str += _color3 +"3件：伤害减免{1}%[-]\n";
						    _str += _color4 +"4件：伤害减免{2}%[-]";
						    break;
					    case SuitType.lieyan:
						    _str += _color2 +"2件：暴击伤害为{0}%[-]\n";
						    _str += _color3 +"3件：暴击伤害为{1}%[-]\n";
						    _str += _color4 +"4件：暴击伤害为{2}%[-]";
						    break;
					    case SuitType.yinxue:
						    _str += _color2 +"2件：生命偷取量{0}%[-]\n";
						    _str += _color3 +"3件：生命偷取量{1}%[-]\n";
						    _str += _color4 +"4件：生命偷取量{2}%[-]";
						    break;
					    }
					    // Fills {0}, {1} and {2} with doubleCom, tribleCom and ultraCom × 100 from
					    // the suit table, keyed by suitid as a string; a doubleCom of 0.05 shows
					    // as 5%.
					    _str = string.Format(_str,XmlManager.suitSkillDat.data[_skill.suitid.ToString()].doubleCom*100f,XmlManager.suitSkillDat.data[_skill.suitid.ToString()].tribleCom*100f,XmlManager.suitSkillDat.data[_skill.suitid.ToString()].ultraCom*100f);
				    }
				    intro += _str;
			    } else {
				    intro += God.Instance.goodsInfoM.goodsInfoList[p_equip.emailId].skillIntro;
			    }
            }
		}
		
		//碎片
		public void SetInfo(string p_id,int p_getIndex = 0){
		
		print("p_id<<"+p_id);
				// p_getIndex defaults to 0, so callers that pass only an id get the collect
				// button.
				_getIndex = p_getIndex;
				
				GoodsInfo _info = God.Instance.goodsInfoM.goodsInfoList[p_id];
				starLv = _info.starLv;
			
				icoName = _info.icoName;
				name = _info.name;
				property = _info.property;
				if(property == "0"){
						property = string.Empty;
				}
				
				// A dropPos of 0 becomes an empty string, so the intro then ends with just the
				// blank lines after goodsIntro.
				string _goodsPonit = _info.dropPos.ToString(); 
				if(_goodsPonit == "0"){
					_goodsPonit = string.Empty;
				}
			
				// The intro uses goodsIntro plus the drop position first, then the skill name and
				// skill intro, and is empty when both are "0".
				if(_info.goodsIntro != "0"){
						intro = _info.goodsIntro + "\n\n" + _goodsPonit;
				}else if(_info.skillName != "0"){
						intro = God.Instance.goodsInfoM.goodsInfoList[p_id].skillName + "\n\n";
						intro += God.Instance.goodsInfoM.goodsInfoList[p_id].skillIntro;
				}else{
						intro = string.Empty;
				}
		}

		//Role
		public void SetInfo(RoleIndex p_role){
            // Role chips show zero stars. property and _getIndex are not touched here, so they
            // keep whatever an earlier call set.
            starLv = 0;
            icoName = SystemRole.Instance.GetChipIco(p_role);
			name = SystemRole.Instance.GetChipName(p_role) + Global.Instance.GetColorValue("la") + "\n类型" + Global.Instance.GetColorValue("hu") + " 驾驶员芯片";
			intro = Global.Instance.GetColorValue("lv") + "材料描述" + "\n[-]" + SystemRole.Instance.GetChipAbount(p_role) + Global.Instance.GetColorValue("lv") + "\n\n掉落位置" + "\n[ffffff]"+ "地狱模式";
		}
	
		/// <summary>
		/// The popup currently open; each click replaces the reference with a new instance.
		/// </summary>
		GameObject mIntroUI;
		
		void BtClickCallback(GameObject p_bt){
		
				if(Tank2DModelManager.Instance){
						if(Tank2DModelManager.Instance.tankCamera){
								Tank2DModelManager.Instance.tankCamera.enabled = false;
						}
				}
	
				// A new popup is built on each click as a child of PublicUIManager. Clicking its
				// root runs BtDestroyIntroUI, which closes it and restores the camera.
				mIntroUI = NGUITools.AddChild(PublicUIManager.Instance.gameObject,Resources.Load("EquipAbount") as GameObject);	
				mIntroUI.transform.localPosition = new Vector3(0f,0f,-300f);
				UIEventListener.Get(mIntroUI).onClick = BtDestroyIntroUI;
				
				
				Transform _ani = mIntroUI.transform.FindChild("ani");
				_btGet = _ani.Find("ButtonGet").gameObject;
				_btGet.transform.Find("Label").GetComponent<UILabel>().text = _getIndex ==0?"去收集":"去升级";
				// The get button is shown only when the menu scene manager exists and the advance
				// or tank-star panel is active, because BtGetCallback navigates away from those
				// panels.
				if(MenuSceneUIManager.Instance
					&& (MenuSceneUIManager.Instance.advanceGUI.activeSelf
					|| MenuSceneUIManager.Instance.tankStarGUI.activeSelf)){
							_btGet.SetActive(true);
							UIEventListener.Get(_btGet).onClick = BtGetCallback;
				}else{
							_btGet.SetActive(false);
				}
				
				
				// The "Skill" label gets intro and the "intro" label gets property.
				_ani.FindChild("Stars").GetComponent<UIStarLevel>().SetStarLevel(starLv);
				_ani.FindChild("SpriteIco").GetComponent<UISprite>().spriteName = icoName;
				_ani.FindChild("Name").GetComponent<UILabel>().text = name;
				_ani.FindChild("Skill").GetComponent<UILabel>().text = intro;
				_ani.FindChild("intro").GetComponent<UILabel>().text = property;
		}
		
		//get
		void BtGetCallback(GameObject p_bt){
				// Closes the popup first, so the camera is restored before the screen changes.
				BtDestroyIntroUI(p_bt);
			
				// The collect path picks the level kind from the open panel. When both panels are
				// active, tankStarGUI is checked second and wins with jingYingLevel. Both panels
				// are then hidden and level selection is opened.
				if(_getIndex == 0){
					if(MenuSceneUIManager.Instance.advanceGUI.activeSelf){
							God.Instance.levelDataM.curKind = LevelKind.puTongLevel;
					}
					
					if(MenuSceneUIManager.Instance.tankStarGUI.activeSelf){
							God.Instance.levelDataM.curKind  = LevelKind.jingYingLevel; 
					}
				
					MenuSceneUIManager.Instance.levelSelectGUI.SetActive(true);
					MenuSceneUIManager.Instance.advanceGUI.SetActive(false);
					MenuSceneUIManager.Instance.tankStarGUI.SetActive(false);
				}else if(_getIndex == 1){
					// The upgrade path passes this sprite's GameObject as the button argument.
					UIZhuangBeiAdvance.Instance.BtQiangHuaCallback(gameObject);
				}
		}
	
		void BtDestroyIntroUI(GameObject p_bt)
		{
				// Shared by the popup-root click and the get button: it re-enables the tank camera
				// and then destroys the popup.
				if(Tank2DModelManager.Instance){
						if(Tank2DModelManager.Instance.tankCamera){
								Tank2DModelManager.Instance.tankCamera.enabled = true;
						}
				}
		
				Destroy(mIntroUI);	
		}

		public static UISpritePromptInfo Get(GameObject go)
		{
				// Adding the component runs its Awake, which sets up the collider and the click
				// handler, so callers only need to call SetInfo afterwards.
				UISpritePromptInfo _comp = go.GetComponent<UISpritePromptInfo>();
				if (_comp == null)
				{
						_comp = go.AddComponent<UISpritePromptInfo>();
				}

				return _comp;
		}
}
