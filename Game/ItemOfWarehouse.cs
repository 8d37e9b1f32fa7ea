/*
 * Fills one warehouse list row from an Equip for a given DisplayType. The first Set call looks up
 * and caches the child widgets. Set fills the icon, name, description and stars, then configures
 * the action button and the upgrade button for the mode. Text and colors come from SetButtonColor.
 * Selection state is read from the upgrade, advance and warehouse screens through their
 * singletons. Getters expose the cached button, label and background so other code can react to
 * clicks on this row.
 */
using UnityEngine;

public class ItemOfWarehouse : MonoBehaviour {
	
	Transform _transform;
	
	GameObject _bt;
	UISprite _ico;
	UISprite _bg;
	UISprite _btBg;
	
	UILabel _name;
	UILabel _intro;
	UILabel _price;
	//equip info
	UILabel _btAbount;
	//intensify 
	UILabel _intensify;
	UIStarLevel _stars;
	
	DisplayType _uiType;
	
	Equip _equip;
	
	void Start(){
		
	}

	void OnInit(){
		// A non-null _transform means lookups already ran, so Set can be called again for a
		// recycled row without finding children again.
		if(_transform!=null)return;
		
		_transform=transform;
		
		_bt=_transform.FindChild("ButtonState").gameObject;
		_ico=_transform.FindChild("SpriteIco").GetComponent<UISprite>();

		_btBg=_bt.transform.FindChild("Background").GetComponent<UISprite>();
		_bg=_transform.FindChild("Spritebg").GetComponent<UISprite>();
		
		_name= _transform.FindChild("LabelName_warehouse").GetComponent<UILabel>();
		_intro= _transform.FindChild("LabelAbout_warehouse").GetComponent<UILabel>();
		_price= _transform.FindChild("LabelPrice_warehouse").GetComponent<UILabel>();
		
		_btAbount=_bt.transform.FindChild("Label").GetComponent<UILabel>();
		
		// The upgrade button is the parent of this label; later code shows, hides and renames it
		// through _intensify.transform.parent.
		_intensify=_transform.FindChild("ButtonUp").Find("Label").GetComponent<UILabel>();
		
		_stars =_transform.FindChild("Stars").GetComponent<UIStarLevel>();
		
	}

	//color button
	public enum ButtonColor{
		gray=0,green=1,blue=2,yellow=3,purple=4,Null=5
	}
	/// <summary>
	/// Always re-enables the background first. Null then hides it again while keeping the blue text
	/// colors. purple has no case, so it leaves the sprite and text colors as they were.
	/// </summary>
	public void SetButtonColor(ButtonColor _color,UISprite _bg,UILabel _text){
		_bg.gameObject.SetActive(true);
		switch(_color){
		case ButtonColor.gray:
			_bg.spriteName="Button_gray";
			_text.color=new Color(61/255f,61/255f,61/255f);
			_text.effectColor=new Color(206/255f,206/255f,206/255f);
			break;
		case ButtonColor.green:
			_bg.spriteName="Button_green";
			_text.color=new Color(1/255f,82/255f,33/255f);
			_text.effectColor=new Color(196/255f,236/255f,163/255f);
			break;
		case ButtonColor.blue:
			_bg.spriteName="Button_blue";
			_text.color=new Color(2/255f,40/255f,103/255f);
			_text.effectColor=new Color(54/255f,211/255f,253/255f);
			break;
		case ButtonColor.yellow:	
			_bg.spriteName="Button_Yellow";
			_text.color=new Color(181/255f,44/255f,0);
			_text.effectColor=new Color(1f,193/255f,35/255f);
			break;
		case ButtonColor.Null:
			_bg.gameObject.SetActive(false);
			_text.color=new Color(2/255f,40/255f,103/255f);
			_text.effectColor=new Color(54/255f,211/255f,253/255f);
			break;
		}
	}
	
	
	
	void NormalShow(Equip p_equip){
		// Materials and equipment whose color is Null get no action button at all.
		if(p_equip.colorValue==EnumData.ColorValue.Null || p_equip.kind==EnumData.EquipKind.CaiLiao)
		{
			_bt.SetActive(false);
		}
		else{
			_bt.SetActive(true);
			// Equipped items get a green row tint and a blue button. Unequipped items get a green
			// button.
			if(p_equip.isEquip==true){
				_bg.color=Color.green;
				_btAbount.text="卸载";
				SetButtonColor(ButtonColor.blue,_btBg,_btAbount);
			}else{
				_btAbount.text="装备";
				SetButtonColor(ButtonColor.green,_btBg,_btAbount);
			}
			
				if(p_equip.kind!=EnumData.EquipKind.CaiLiao){
						// Below max level the upgrade button shows one label. At max level it
						// shows the other label unless the item is purple with add == 1. In that
						// case it stays hidden, as Set hid it before calling here.
						if(p_equip.level<ModelEquip.Instance.MaxLevel(p_equip))
						{
							_intensify.transform.parent.gameObject.SetActive(true);
							_intensify.text="强化";
						}else if(!(p_equip.colorValue==EnumData.ColorValue.Purple && p_equip.add==1)){
							
							_intensify.transform.parent.gameObject.SetActive(true);
							_intensify.text= "进阶";
						}
					}
		}
		
	}
	
	public Equip equip{
		get{return _equip;}
	}
	
	//button
	public GameObject bt{
		get {return _bt;}
	}
	
	public GameObject btIntensify{
		get {return _intensify.transform.parent.gameObject;}
	}
	
	public string btText{
		get{return _btAbount.text;}
	}
	public UILabel btLabel{
		get{return _btAbount;}
	}
	
	public UISprite btBg{
		get{return _btBg;}
	}
	

	public void Set(DisplayType p_type,Equip p_equip,int p_dataIndex){
		OnInit();
		_equip=p_equip;
		_uiType=p_type;

		
		// Both buttons are named with the data index string, so code that receives the clicked
		// button object can recover which list entry it belongs to.
		_bt.name=p_dataIndex.ToString();
		_intensify.transform.parent.name=p_dataIndex.ToString();
		
		
		_ico.spriteName=ModelEquip.Instance.GetEquipIco(p_equip);
		// Forces the icon to 60x60 whatever the sprite's own size is.
		_ico.SetDimensions(60,60);
		UISpritePromptInfo.Get(_ico.gameObject).SetInfo(p_equip);
		
		_name.text=God.Instance.goodsInfoM.goodsInfoList[p_equip.emailId].name+"[00ff00] Lv."+p_equip.level;
		if(p_equip.kind!=EnumData.EquipKind.CaiLiao){	//set wepon
			_intro.text=ModelEquip.Instance.GetEquipAbount(p_equip);
			
		}else if(p_equip.kind==EnumData.EquipKind.CaiLiao){
			_intro.text="[ffffff]提供升级经验[00ff00]"+p_equip.exp;
		}

		// Price text, background tint and the upgrade button are reset here. A reused row then
		// keeps nothing from its last mode, and each branch below only sets what it needs.
		_price.text=string.Empty;
		
		_stars.SetStarLevel(p_equip.starLv);
		_bg.color=Color.white;
		
		//normal UI
		_intensify.transform.parent.gameObject.SetActive(false);
		switch(p_type){
		case DisplayType.Normal:
			NormalShow(p_equip);
			break;
		case DisplayType.Install:
			NormalShow(p_equip);
			break;
		case DisplayType.QiangHua:
			_bt.SetActive(true);
			if(p_equip.isEquip==true){
				_bg.color=Color.green;
			}

				// The item already chosen as the upgrade target shows a gray selected state. Other
				// upgradable items show a yellow button. Max-level items use the Null style, with
				// text only and no background.
				if(p_equip.level<ModelEquip.Instance.MaxLevel(p_equip))
				{
					
					
					if(p_equip==UIZhuangBeiQiangHua.Instance.TargetEquip){
						_btAbount.text="已选中";
						SetButtonColor(ButtonColor.gray,_btBg,_btAbount);
					}else{
						
						_btAbount.text="强化";
						SetButtonColor(ButtonColor.yellow,_btBg,_btAbount);
					}
				}
				else
				{
					_btAbount.text= "等级已满";
				SetButtonColor(ButtonColor.Null,_btBg,_btAbount);
				}

			break;
		case DisplayType.QiangHuaCaiLiao:
			
			if(p_equip.kind!=EnumData.EquipKind.CaiLiao){
				if(p_equip!=UIZhuangBeiQiangHua.Instance.TargetEquip){
					// A non-material that is not the target shows 70% of its exp, truncated. For
					// example, exp 150 gives 105.
					_price.text=" [ffffff]提供升级经验[00ff00]"+((int)(p_equip.exp*0.7f));
				}
			}
			// Order matters: equipped items are grayed, the target itself gets no button, and
			// every other item is selectable. An item found in caiLiaos switches to a blue
			// selected state.
			if(p_equip.isEquip==true){
				_bt.SetActive(true);
				_btAbount.text="已装备";
				
				SetButtonColor(ButtonColor.gray,_btBg,_btAbount);	
				_btBg.gameObject.SetActive(true);
			}else if(p_equip==UIZhuangBeiQiangHua.Instance.TargetEquip){
				_bt.SetActive(false);
			}else{
				_bt.SetActive(true);
				_btAbount.text="选择";
				SetButtonColor(ButtonColor.green,_btBg,_btAbount);
				for(int i=0;i<UIZhuangBeiQiangHua.Instance.caiLiaos.Count;i++){
					if(p_equip==UIZhuangBeiQiangHua.Instance.caiLiaos[i]){
						_btAbount.text="已选中";
						SetButtonColor(ButtonColor.blue,_btBg,_btAbount);
					}
				}
				
			}
			break;
		case DisplayType.JinJie:
			if(p_equip.isEquip==true){
				_bg.color=Color.green;
				_bt.SetActive(true);
				_btAbount.text="已装备";
				SetButtonColor(ButtonColor.blue,_btBg,_btAbount);
				_btBg.gameObject.SetActive(true);
			}
			// This runs after the equipped branch and overwrites its label and color, so the text
			// always shows either selected or advance. Visibility is decided last: purple items
			// with add == 1 lose the button.
			if(p_equip==UIZhuangBeiAdvance.Instance.TargetEquip){
				_btAbount.text="已选中";
				SetButtonColor(ButtonColor.blue,_btBg,_btAbount);
			}else{
				_btAbount.text="进阶";
				SetButtonColor(ButtonColor.yellow,_btBg,_btAbount);
			}
			if(p_equip.colorValue==EnumData.ColorValue.Purple && p_equip.add==1){
				_bt.SetActive(false);
			} else {
				_bt.SetActive(true);
			}
			
			break;
		case DisplayType.ChuShou:
			_price.text="[ffffff]出售价格:[00ff00]"+p_equip.price.ToString();
			if(p_equip.isEquip==true){
				_bg.color=Color.green;
				_bt.SetActive(true);
				_btAbount.text="已装备";
				SetButtonColor(ButtonColor.gray,_btBg,_btAbount);
				_btBg.gameObject.SetActive(true);
			}else{				
				_bt.SetActive(true);
				_btAbount.text="选择";
				SetButtonColor(ButtonColor.blue,_btBg,_btAbount);
				// Matches by ID rather than by object, so an entry in sellList marks this row as
				// selected (green) even if it is a different Equip instance.
				for(int i=0;i<UIWarehouse.Instance.sellList.Count;i++){
					if(p_equip.ID==UIWarehouse.Instance.sellList[i].ID){
						_btAbount.text="已选中";
						SetButtonColor(ButtonColor.green,_btBg,_btAbount);
					}
				}			
			}
			break;
		}
		
		
	}

	
}
