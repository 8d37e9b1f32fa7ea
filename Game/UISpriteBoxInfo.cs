/*
 * Makes a sprite clickable and, on click, shows a popup of the possible rewards of one of four
 * boxes. SetInfo picks the ID set; values other than 1 to 4 leave boxId unchanged. Awake adds a
 * trigger collider sized to the sprite when none exists. The popup disables the tank camera while
 * open, and its close button re-enables the camera and destroys the popup.
 */
using UnityEngine;

public class UISpriteBoxInfo : MonoBehaviour 
{
	#region 变量
	public string[] boxId;
	#region (所有的宝箱ID) 
	public string[] boxId01 = new string[]{"EQA001", "EQA002", "EQA003", "EQA004", "EQF004", "EQF003", "EQF002", "EQF001"};
	public string[] boxId02 = new string[]{"EQG005", "EQG006", "EQH007", "EQH008", "EQA004", "EQA003", "EQF002", "EQF001"};
	public string[] boxId03 = new string[]{"EQB009", "EQB010", "EQC011", "EQC012", "EQG008", "EQG007", "EQH006", "EQH005"};
	public string[] boxId04 = new string[]{"EQB009", "EQB010", "EQC011", "EQC012", "EQG012", "EQG011", "EQH010", "EQH009"};
	#endregion
	private GameObject mIntroUI;
	public string title = "宝箱奖励";
	public string intro = "随机获得以下奖励";
	#endregion
	
	#region unity 性质
	void Awake()
	{
		if(gameObject.GetComponent<BoxCollider>() == null)
		{
			BoxCollider t_bc = gameObject.AddComponent<BoxCollider>();
			if(gameObject.GetComponent<UISprite>())
			{
				t_bc.size = gameObject.GetComponent<UISprite>().localSize;
			}
			t_bc.isTrigger = true;
		}
		UIEventListener.Get(gameObject).onClick = BtClickCallback;
	}
	
	void OnDestroy()
	{
		Destroy(UIEventListener.Get(gameObject));
	}
	#endregion
	
	#region Inherited Member 1
	public void SetInfo(int p_bId)
	{
		switch(p_bId)
		{
		case 1:
			boxId = boxId01;
			break;
		case 2:
			boxId = boxId02;
			break;
		case 3:
			boxId = boxId03;
			break;
		case 4:
			boxId = boxId04;
			break;
		}
	}
	#endregion
	
	#region event part
	private void BtClickCallback(GameObject p_bt)
	{
		if(Tank2DModelManager.Instance && Tank2DModelManager.Instance.tankCamera)
		{
			Tank2DModelManager.Instance.tankCamera.enabled = false;
		}
		// The popup goes under PublicUIManager at z -300. Each child of bounds reads boxId[i], so
		// SetInfo must run before a click and bounds may hold at most eight children.
		mIntroUI = NGUITools.AddChild(PublicUIManager.Instance.gameObject, Resources.Load("BoxAbount") as GameObject);
		mIntroUI.transform.localPosition = new Vector3(0,0,-300);
		
		Transform t_ani = mIntroUI.transform.FindChild("ani");
		UIEventListener.Get(t_ani.Find("Image Button_Close").gameObject).onClick = BtDestroyIntroUI;
		
		Transform t_bounds = t_ani.FindChild("bounds");
		for(int i = 0; i < t_bounds.childCount; i++)
		{
			t_bounds.GetChild(i).GetComponent<UISprite>().spriteName = God.Instance.goodsInfoM.goodsInfoList[boxId[i]].icoName;
			NGUITools.AddWidgetCollider(t_bounds.GetChild(i).gameObject);
			// Each reward icon gets an Equip with kind Cannon, level 1 and White color, carrying
			// only the box ID for the prompt info.
			Equip t_equip = new Equip();
			t_equip.emailId = boxId[i];
			t_equip.kind = EnumData.EquipKind.Cannon;
			t_equip.level = 1;
			t_equip.colorValue = EnumData.ColorValue.White;
			UISpritePromptInfo.Get(t_bounds.GetChild(i).gameObject).SetInfo(t_equip);
		}
		
		t_ani.FindChild("Name").GetComponent<UILabel>().text = title;
		t_ani.FindChild("intro").GetComponent<UILabel>().text = intro;
	}
	
	private void BtDestroyIntroUI(GameObject p_bt)
	{
		if(Tank2DModelManager.Instance && Tank2DModelManager.Instance.tankCamera)
		{
			Tank2DModelManager.Instance.tankCamera.enabled = true;
		}
		Destroy(mIntroUI);
	}
	#endregion
	
	#region singleton pattern
	/// <summary>
	/// Returns the existing component on go, or adds one, so repeated calls never stack duplicates.
	/// </summary>
	public static UISpriteBoxInfo Get(GameObject go)
	{
		UISpriteBoxInfo soi = go.GetComponent<UISpriteBoxInfo>();
		if(soi == null) soi = go.AddComponent<UISpriteBoxInfo>();
		return soi;
	}
	#endregion
}
