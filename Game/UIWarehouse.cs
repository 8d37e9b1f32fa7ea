/*
 * Drives a warehouse screen that lists the player's equipment and materials in several modes:
 * plain browsing, installing on a tank, choosing an item for QiangHua or JinJie, choosing QiangHua
 * materials, and selling. A SetDisplayOf... call resets the controls through SetCurShowType. A
 * Display... method then picks a list from the warehouse data and starts the DisplayEquip
 * coroutine, which updates the count labels, sorts the list in place for the current mode and
 * passes it to CutEquitList to fill the item grid. Item clicks come back to OnEquipCallback, which
 * acts on the mode in `type` and on the item's button text. The fields `type`, `showEquip` and
 * CurEquipList are shared by all these paths, so RefreshDisplay can redraw whatever was last
 * shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UIWarehouse : MonoBehaviour
{
    /// <summary>
    /// Colour presets that SetButtonColor applies to an item button's background sprite and label;
    /// Null hides the background instead.
    /// </summary>
    public enum ButtonColor
    {
        gray,
        green,
        blue,
        yellow,
        purple,
        Null,
    }
    /// <summary>
    /// Set in Awake and read through Instance; nothing else assigns it, so Instance is null until
    /// this component has woken.
    /// </summary>
    private static UIWarehouse instance;
    public static UIWarehouse Instance
    {
        get { return instance; }
    }

    public GameObject btLeftCut;//左翻页
    public GameObject btRightCut;//右翻页
    public UIAffirmSell affirmSell;
    public GameObject objPages;//页码按钮
    public UIScrollView view;
    public UILabel title;
    public GameObject buttonBack;
    public GameObject buttonSell;//出售
    public GameObject button_YiJianSelect;//强化界面一键选择
    public GameObject buttonQueRen;//确认（强化界面返回,出售确认）
    public GameObject buttonAllEquip;

    public GameObject btCannon;
    public GameObject btHuJia;
    public GameObject btLvDai;
    public GameObject btPaoTong;

    public GameObject buttonCaiLiao;
    public GameObject btUpStarCaiLiao;
    public GameObject btUpStarCaiLiaoEquip;
    public GameObject btPropGift;
    public Transform ItemsParent;
	public GameObject down;
	public Transform downPoint;
	public Transform centerPoint;
	public UIWrapContent _wrapContent;
	
    /// <summary>
    /// Which list is on screen: Null means all four equipment kinds merged, CaiLiaoAndEquip means
    /// equipment plus materials, and any other kind means that kind's own warehouse list.
    /// RefreshDisplay and GetEquipList branch on it.
    /// </summary>
    private EnumData.EquipKind showEquip;
    /// <summary>
    /// Current mode; it picks the sort in DisplayEquip, is passed to every item's Set, and decides
    /// what OnEquipCallback, OnBackCallback and OnQueRenCallback do.
    /// </summary>
    private DisplayType type = DisplayType.Normal;

    public UILabel countOfEquip;	//装备数量
    public UILabel countOfMaterial;	//材料数量
    private GameObject prompt;

    private GameObject ObjUpStarCaiLiao;
    private GameObject objUpStarCaiLiao_equip;
    private GameObject objPropGift;
    public UILabel textPages;//当前页码
    /// <summary>
    /// The sorted list that the grid shows; OnWrapCallback and the Install fallback in
    /// OnEquipCallback index into it, so it must be the list from the most recent DisplayEquip.
    /// </summary>
    List<Equip> CurEquipList;
    public List<Equip> allEquip = new List<Equip>();//所有装备
    public List<Equip> allEquipAndCaiLiao = new List<Equip>();//所有装备和材料
    /// <summary>
    /// Items picked in ChuShou mode; OnEquipCallback adds and removes, OnBackCallback clears, and
    /// OnQueRenCallback passes it to affirmSell when it is not empty.
    /// </summary>
    public List<Equip> sellList = new List<Equip>();//出售列表


    /// <summary>
    /// Weights used to build the sort keys in the SortOf... methods: t_lv001 is added or subtracted
    /// for the mode's main test, t_lv002 is multiplied by starLv, and t_lv003 to t_lv007 come back
    /// from equipKindValue. Because t_lv001 is larger than the other terms for normal values, that
    /// test outweighs star level, kind and exp.
    /// </summary>
    int t_lv001 = 90000000;
    int t_lv002 = 1000000;
    int t_lv003 = 700000;
    int t_lv004 = 600000;
    int t_lv005 = 500000;
    int t_lv006 = 400000;
    int t_lv007 = 300000;
	
	//========================-装备模型表现部分-========================
	private EnumData.EquipKind _targetEquipKind_Unload = EnumData.EquipKind.Null;
	//========================-装备模型表现部分-========================
    public UIWarehouse() { }

    /// <summary>
    /// Caches child panels and wires every button to its handler. FindChild returns null for a
    /// missing child, so each named child ("Sprite_prompt" and the three panels) must exist, or the
    /// .gameObject access throws here.
    /// </summary>
    void Awake()
    {
        // Registers the singleton before any other script can call Instance after this component
        // wakes.
        instance = this;
        _wrapContent = ItemsParent.GetComponent<UIWrapContent>();
        prompt = transform.FindChild("Sprite_prompt").gameObject;
        ObjUpStarCaiLiao = transform.FindChild("Panel_UpStarCaiLiao").gameObject;
        objUpStarCaiLiao_equip = transform.FindChild("Panel_EquipUpStarCaiLiao").gameObject;
        objPropGift = transform.FindChild("Panel_propGift").gameObject;
        UIEventListener.Get(button_YiJianSelect).onClick = OnYiJianSelectCallback;
        UIEventListener.Get(buttonBack).onClick = OnBackCallback;
        UIEventListener.Get(buttonQueRen).onClick = OnQueRenCallback;
        UIEventListener.Get(buttonAllEquip).onClick = OnAllEquipCallback;
        UIEventListener.Get(btCannon).onClick = BtCannonCallback;
        UIEventListener.Get(btHuJia).onClick = BtHuJiaCallback;
        UIEventListener.Get(btLvDai).onClick = BtLvDaiCallback;
        UIEventListener.Get(btPaoTong).onClick = BtPaoTongCallback;
        UIEventListener.Get(buttonCaiLiao).onClick = OnCaiLiaoCallback;
        UIEventListener.Get(btUpStarCaiLiao).onClick = BtUpStarCaiLiaoCallback;
        UIEventListener.Get(btUpStarCaiLiaoEquip).onClick = BtUpStarMaterialEquipCallback;
        UIEventListener.Get(btPropGift).onClick = BtPropGiftCallback;
        UIEventListener.Get(buttonSell).onClick = OnSellCallback;
    }
    /// <summary>
    /// Started by Invoke from the Display coroutine, so the teaching prompt for the warehouse scene
    /// appears once the slide-in animation has had its 0.3 seconds.
    /// </summary>
    void showteach()
    {
        Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<show teach test");
        SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_warehouse, 0);
    }
    void HidePrompt()
    {
        prompt.SetActive(false);
    }
    /// <summary>
    /// Shows the tip sprite with one of two fixed messages; Random.Range with int bounds (0, 2)
    /// returns 0 or 1, so each message has an even chance.
    /// </summary>
    void ShowPromt()
    {
        prompt.SetActive(true);
        UILabel label = prompt.transform.GetChild(0).GetComponent<UILabel>();
        if (UnityEngine.Random.Range(0, 2) < 1)
        {
            label.text = "星际探索，可以直接抽到紫色装备呦！";
        }
        else
        {
            label.text = "装备夺宝模式中，有几率获得高阶装备！";
        }
    }
    /// <summary>
    /// Hides the three side panels and the tip. SetCurShowType and the ChuShou branch of
    /// OnBackCallback call it, so the grid view starts without a panel on top.
    /// </summary>
    public void ClearSelect()
    {
        ObjUpStarCaiLiao.SetActive(false);
        objUpStarCaiLiao_equip.SetActive(false);
        objPropGift.SetActive(false);
        HidePrompt();
    }

    /// <summary>
    /// Central mode switch: clear panels, store the mode, activate, animate, then turn every mode
    /// button and toggle off before the switch turns on only the ones this mode uses. For Install
    /// nothing is listed here; SetDisplayOfInstall draws the list right after.
    /// </summary>
    private void SetCurShowType(DisplayType p_type)
    {
        ClearSelect();
        type = p_type;
        // The object must be active before StartCoroutine, because Unity will not start a
        // coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        StartCoroutine("Display");
        title.gameObject.SetActive(false);
        buttonAllEquip.SetActive(false);
        buttonCaiLiao.SetActive(false);
        btUpStarCaiLiao.SetActive(false);
        btUpStarCaiLiaoEquip.SetActive(false);
        btPropGift.SetActive(false);

        buttonSell.SetActive(false);
        buttonQueRen.SetActive(false);
        button_YiJianSelect.SetActive(false);

        btCannon.SetActive(false);
        btHuJia.SetActive(false);
        btLvDai.SetActive(false);
        btPaoTong.SetActive(false);

        // Toggles are reset together with visibility, so a tab highlighted in an earlier mode does
        // not stay highlighted when the screen opens again.
        buttonAllEquip.GetComponent<UIToggle>().value = false;
        buttonCaiLiao.GetComponent<UIToggle>().value = false;
        btUpStarCaiLiao.GetComponent<UIToggle>().value = false;
        btUpStarCaiLiaoEquip.GetComponent<UIToggle>().value = false;
        btPropGift.GetComponent<UIToggle>().value = false;

        btCannon.GetComponent<UIToggle>().value = false;
        btHuJia.GetComponent<UIToggle>().value = false;
        btLvDai.GetComponent<UIToggle>().value = false;
        btPaoTong.GetComponent<UIToggle>().value = false;

        objPages.SetActive(true);

        switch (type)
        {
            case DisplayType.Normal:
                // Records Warehouse_Normal as the last menu on MenuSceneUIManager; only Normal
                // mode does this here.
                MenuSceneUIManager.Instance.lastMenu = EnumData.Menu.Warehouse_Normal;
                buttonAllEquip.SetActive(true);
                buttonCaiLiao.SetActive(true);
                btUpStarCaiLiao.SetActive(true);
                btUpStarCaiLiaoEquip.SetActive(true);
                btPropGift.SetActive(true);
                buttonSell.SetActive(true);//出售按钮

                buttonAllEquip.GetComponent<UIToggle>().value = true;
                DisplayAllEquip();
                break;
            case DisplayType.Install:
                ShowPromt();
                title.gameObject.SetActive(true);
                break;
            case DisplayType.QiangHua:
                btCannon.SetActive(true);
                btHuJia.SetActive(true);
                btLvDai.SetActive(true);
                btPaoTong.SetActive(true);

                btCannon.GetComponent<UIToggle>().value = true;
                DisplayCannon();
                break;
            // QiangHuaCaiLiao shows equipment and materials together with the quick-select and
            // confirm buttons, and uses the QiangHuaCaiLiao sort.
            case DisplayType.QiangHuaCaiLiao:
                title.gameObject.SetActive(true);
                title.text = "材料&装备";
                button_YiJianSelect.SetActive(true);
                buttonQueRen.SetActive(true);
                DisplayAllEquipAndCaiLiao();
                break;
            case DisplayType.JinJie:
                btCannon.SetActive(true);
                btHuJia.SetActive(true);
                btLvDai.SetActive(true);
                btPaoTong.SetActive(true);

                btCannon.GetComponent<UIToggle>().value = true;
                DisplayCannon();
                break;
        }
    }
    public void SetDisplayOfNormal()
    {
        SetCurShowType(DisplayType.Normal);
    }
    /// <summary>
    /// Opens Install mode and then draws only the list for _kind with a matching title. Any other
    /// kind leaves the title text unchanged and draws no list.
    /// </summary>
    public void SetDisplayOfInstall(EnumData.EquipKind _kind)//设置为安装装备显示类型
    {
        SetCurShowType(DisplayType.Install);
        switch (_kind)
        {
            case EnumData.EquipKind.Cannon:
                title.text = "炮弹";
                DisplayCannon();
                break;
            case EnumData.EquipKind.HuJia:
                title.text = "装甲";
                DisplayHuJia();
                break;
            case EnumData.EquipKind.LvDai:
                title.text = "履带";
                DisplayLvDai();
                break;
            case EnumData.EquipKind.PaoTong:
                title.text = "炮筒";
                DisplayPaoTong();
                break;
        }
    }
    public void SetDisplayOfQiangHua()
    {
        SetCurShowType(DisplayType.QiangHua);
    }
    public void SetDisplayOfQiangHuaCaiLiao()
    {
        SetCurShowType(DisplayType.QiangHuaCaiLiao);
    }
    public void SetDisplayOfJinJie()
    {
        SetCurShowType(DisplayType.JinJie);
    }
    /// <summary>
    /// Waits for the end of the frame so the UI layout is done, snaps `down` to downPoint, then
    /// slides it to centerPoint linearly over 0.3 seconds. showteach is invoked after the same 0.3
    /// seconds so the prompt shows when the slide has ended.
    /// </summary>
    private IEnumerator Display()
    {
        yield return new WaitForEndOfFrame();
        down.transform.position = downPoint.position;
        iTween.MoveTo(down, iTween.Hash("position", centerPoint.position, "time", 0.3f, "easeType", iTween.EaseType.linear));
        Invoke("showteach", 0.3f);
    }
    /// <summary>
    /// Activates the background first, then sets sprite name and label colours from 0 to 255
    /// channel values scaled to Unity's 0 to 1 range. Purple has no case, so for it only the
    /// background is activated and the current sprite and colours stay.
    /// </summary>
    public void SetButtonColor(ButtonColor _color, UISprite _bg, UILabel _text)
    {
        _bg.gameObject.SetActive(true);
        switch (_color)
        {
            case ButtonColor.gray:
                _bg.spriteName = "Button_gray";
                _text.color = new Color(61.0f / 255.0f, 61.0f / 255.0f, 61.0f / 255.0f);
                _text.effectColor = new Color(206.0f / 255.0f, 206.0f / 255.0f, 206.0f / 255.0f);
                break;
            case ButtonColor.green:
                _bg.spriteName = "Button_green";
                _text.color = new Color(1.0f / 255.0f, 82.0f / 255.0f, 33.0f / 255.0f);
                _text.effectColor = new Color(196.0f / 255.0f, 236.0f / 255.0f, 163.0f / 255.0f);
                break;
            case ButtonColor.blue:
                _bg.spriteName = "Button_blue";
                _text.color = new Color(2.0f / 255.0f, 40.0f / 255.0f, 103.0f / 255.0f);
                _text.effectColor = new Color(54.0f / 255.0f, 211.0f / 255.0f, 253.0f / 255.0f);
                break;
            case ButtonColor.yellow:
                _bg.spriteName = "Button_Yellow";
                _text.color = new Color(181.0f / 255.0f, 44.0f / 255.0f, 0.0f / 255.0f);
                _text.effectColor = new Color(255.0f / 255.0f, 193.0f / 255.0f, 35.0f / 255.0f);
                break;
            // Null hides the background again and uses the blue text colours.
            case ButtonColor.Null:
                _bg.gameObject.SetActive(false);
                _text.color = new Color(2.0f / 255.0f, 40.0f / 255.0f, 103.0f / 255.0f);
                _text.effectColor = new Color(54.0f / 255.0f, 211.0f / 255.0f, 253.0f / 255.0f);
                break;
        }
    }
	/// <summary>
	/// Coroutine that updates both capacity labels, sorts the given list in place for the current
	/// mode, stores it as CurEquipList and, after one frame, fills the grid. The equipment count
	/// adds the Cannon, HuJia, LvDai and PaoTong lists; a count below PackageTopCount is shown in
	/// green colour markup, and one equal or above in red. Example with cap 100: 37 items gives
	/// "(37/100)" in green, 100 gives "(100/100)" in red.
	/// </summary>
	IEnumerator DisplayEquip(List<Equip> _equioList)
	{
		int _tempCount = ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.Cannon).Count + ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.HuJia).Count + ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.LvDai).Count + ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.PaoTong).Count;
		if (_tempCount < UserData.Instance.PackageTopCount)
		{
			countOfEquip.text = "[00ff00](" + _tempCount + "/" + UserData.Instance.PackageTopCount + ")";
		}
		else
		{
			countOfEquip.text = "[ff0000](" + _tempCount + "/" + UserData.Instance.PackageTopCount + ")";
		}
		
		int _cailiaoCount = ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.CaiLiao).Count;
		if (_cailiaoCount < UserData.Instance.PackageTopCount)
		{
        	countOfMaterial.text = "[00ff00](" + _cailiaoCount + "/" + UserData.Instance.PackageTopCount + ")";
		}
		else
		{
			countOfMaterial.text = "[ff0000](" + _cailiaoCount + "/" + UserData.Instance.PackageTopCount + ")";
		}
		// The sort runs on the caller's list object, so for a single kind the order of the
		// warehouse's own list is changed too.
		if (type == DisplayType.QiangHuaCaiLiao)
            SortOfCaiLiao(_equioList);
        else if (type == DisplayType.QiangHua)
        {
            SortOfUpgrade(_equioList);
        }
        else if (type == DisplayType.JinJie)
        {
            SortOfJinJie(_equioList);
        }
        else
           SortOfInstall(_equioList);

        print("_equioList.Count<<<" + _equioList.Count);
        CurEquipList = _equioList;
		// Yields one frame before CutEquitList, after the labels and sort are done.
		yield return null;
		CutEquitList(CurEquipList);
	}
	
	/// <summary>
	/// Wrap callback for items beyond the first screen. It returns at once while wrapping is
	/// disabled, so a stale callback cannot write into the grid. CutEquitList sets the index range
	/// from -(Count-1) to 0, so the real index comes in as 0, -1, -2 …; Abs turns it into a list
	/// position, e.g. -7 becomes CurEquipList[7].
	/// </summary>
	void OnWrapCallback(GameObject p_go, int p_wrapIndex, int p_realIndex)
	{
		if( !_wrapContent.enabled ) return ;
		
		ItemOfWarehouse _item =  p_go.GetComponent<ItemOfWarehouse>();
		p_realIndex = Mathf.Abs(p_realIndex);
        _item.Set(type,CurEquipList[p_realIndex], p_realIndex);
        UIEventListener.Get(_item.bt).onClick = OnEquipCallback;
        UIEventListener.Get(_item.btIntensify).onClick = OnEquipIntensifyCallback;
	}
	
	/// <summary>
	/// Fills the grid from the list. The grid is repositioned and the scroll view reset first so a
	/// new list starts at the top.
	/// </summary>
	private void CutEquitList(List<Equip> _equioList)
	{
		ItemsParent.gameObject.SetActive(true);
		UIGrid _grid = ItemsParent.GetComponent<UIGrid>();
		_grid.Reposition();
		view.ShouldMove = false;
        view.ResetPosition();
		
		// More items than child slots: UIWrapContent recycles the children while scrolling, with
		// the index range from -(Count-1) to 0. Example: 30 items give minIndex -29 and maxIndex
		// 0. All children are filled with the first items and left active; later items are set
		// through OnWrapCallback.
		if (ItemsParent.childCount < _equioList.Count)//判断子项数目和装备数目
		{
			_wrapContent.minIndex = -(_equioList.Count - 1);
			_wrapContent.maxIndex = 0;
			_wrapContent.enabled = true;
			_wrapContent.onInitializeItem = OnWrapCallback;
			for (int i = 0; i < ItemsParent.childCount; i++)//如果装备数目大于孩子数目，刷新当前页面的
			{
				if (i < _equioList.Count)
				{
					ItemsParent.GetChild(i).gameObject.SetActive(true);
					ItemOfWarehouse _item = ItemsParent.GetChild(i).GetComponent<ItemOfWarehouse>();
					_item.Set(type, _equioList[i], i);
					UIEventListener.Get(_item.bt).onClick = OnEquipCallback;
					UIEventListener.Get(_item.btIntensify).onClick = OnEquipIntensifyCallback;
				}
			}
		}
		else//子项数目和装备数目同步
		{
			_wrapContent.enabled = false;
			for (int i = 0; i < ItemsParent.childCount; i++)
			{
				if (i < _equioList.Count)
				{
					ItemsParent.GetChild(i).gameObject.SetActive(true);
					ItemOfWarehouse _item = ItemsParent.GetChild(i).GetComponent<ItemOfWarehouse>();
					_item.Set(type, _equioList[i], i);
					UIEventListener.Get(_item.bt).onClick = OnEquipCallback;
					UIEventListener.Get(_item.btIntensify).onClick = OnEquipIntensifyCallback;
				}
				else
				{
					ItemsParent.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		// Triggers teaching step 11 of XingJiDuoBao each time a list is drawn; whether it shows is
		// up to SystemTeach.
		SystemTeach.Instance.ShowTeach(TeachStep.XingJiDuoBao, 11);
	}
    /// <summary>
    /// Rebuilds allEquipAndCaiLiao from the cannon, armoured, track, barrel and material lists in
    /// that order. The list is cleared first so a repeat call does not double the entries. It then
    /// marks showEquip as CaiLiaoAndEquip and starts the draw.
    /// </summary>
    private void DisplayAllEquipAndCaiLiao()
    {
        allEquipAndCaiLiao.Clear();
        for (int i = 0; i < ServerData.Instance.database.warehouse.mCannonList.Count; i++)
        {
            allEquipAndCaiLiao.Add(ServerData.Instance.database.warehouse.mCannonList[i]);
        }
        for (int i = 0; i < ServerData.Instance.database.warehouse.mArmouredList.Count; i++)
        {
            allEquipAndCaiLiao.Add(ServerData.Instance.database.warehouse.mArmouredList[i]);
        }
        for (int i = 0; i < ServerData.Instance.database.warehouse.mTrackList.Count; i++)
        {
            allEquipAndCaiLiao.Add(ServerData.Instance.database.warehouse.mTrackList[i]);
        }
        for (int i = 0; i < ServerData.Instance.database.warehouse.mBarrelList.Count; i++)
        {
            allEquipAndCaiLiao.Add(ServerData.Instance.database.warehouse.mBarrelList[i]);
        }
        for (int i = 0; i < ServerData.Instance.database.warehouse.mCaiLiaoList.Count; i++)
        {
            allEquipAndCaiLiao.Add(ServerData.Instance.database.warehouse.mCaiLiaoList[i]);
        }
        showEquip = EnumData.EquipKind.CaiLiaoAndEquip;
        StartCoroutine(DisplayEquip(allEquipAndCaiLiao));
    }
    /// <summary>
    /// Same as above without materials, with showEquip set to Null, which is the value
    /// RefreshDisplay and GetEquipList read as "all equipment".
    /// </summary>
    private void DisplayAllEquip()
    {
        allEquip.Clear();
        for (int i = 0; i < ServerData.Instance.database.warehouse.mCannonList.Count; i++)
        {
            allEquip.Add(ServerData.Instance.database.warehouse.mCannonList[i]);
        }
        for (int i = 0; i < ServerData.Instance.database.warehouse.mArmouredList.Count; i++)
        {
            allEquip.Add(ServerData.Instance.database.warehouse.mArmouredList[i]);
        }
        for (int i = 0; i < ServerData.Instance.database.warehouse.mTrackList.Count; i++)
        {
            allEquip.Add(ServerData.Instance.database.warehouse.mTrackList[i]);
        }
        for (int i = 0; i < ServerData.Instance.database.warehouse.mBarrelList.Count; i++)
        {
            allEquip.Add(ServerData.Instance.database.warehouse.mBarrelList[i]);
        }

        showEquip = EnumData.EquipKind.Null;
        StartCoroutine(DisplayEquip(allEquip));
    }
    /// <summary>
    /// Each single-kind display sets showEquip before fetching, so a later RefreshDisplay redraws
    /// the same kind.
    /// </summary>
    private void DisplayCannon()
    {
        showEquip = EnumData.EquipKind.Cannon;
        StartCoroutine(DisplayEquip(ServerData.Instance.database.warehouse.GetList(showEquip)));
    }
    private void DisplayHuJia()
    {
        showEquip = EnumData.EquipKind.HuJia;
        StartCoroutine(DisplayEquip(ServerData.Instance.database.warehouse.GetList(showEquip)));
    }
    private void DisplayLvDai()
    {
        showEquip = EnumData.EquipKind.LvDai;
        StartCoroutine(DisplayEquip(ServerData.Instance.database.warehouse.GetList(showEquip)));
    }
    private void DisplayPaoTong()
    {
        showEquip = EnumData.EquipKind.PaoTong;
        StartCoroutine(DisplayEquip(ServerData.Instance.database.warehouse.GetList(showEquip)));
    }
    private void DisplayCaiLiao()
    {
        showEquip = EnumData.EquipKind.CaiLiao;
        StartCoroutine(DisplayEquip(ServerData.Instance.database.warehouse.GetList(showEquip)));
    }
    /// <summary>
    /// Returns the list that matches showEquip, sorted in place for the current mode in the same
    /// way DisplayEquip sorts it.
    /// </summary>
    private List<Equip> GetEquipList()
    {
        List<Equip> _list;
        if (showEquip == EnumData.EquipKind.Null)
        {
            _list = allEquip;
        }
        else if (showEquip == EnumData.EquipKind.CaiLiaoAndEquip)
        {
            _list = allEquipAndCaiLiao;
        }
        else
        {
            _list = ServerData.Instance.database.warehouse.GetList(showEquip);
        }
        if (type == DisplayType.QiangHuaCaiLiao)
            SortOfCaiLiao(_list);
        else if (type == DisplayType.QiangHua)
        {
            SortOfUpgrade(_list);
        }
        else if (type == DisplayType.JinJie)
        {
            SortOfJinJie(_list);
        }
        else
            SortOfInstall(_list);
        return _list;
    }
    /// <summary>
    /// True when at least two items in the warehouse list of p_equip's kind have the same type and
    /// colorValue as p_equip and a level equal to p_equip's max level. If p_equip is itself in that
    /// list at max level, it counts as one of the two. The loop stops as soon as two are found.
    /// </summary>
    bool IsKeJinJie(Equip p_equip)
    {
        int count = 0;

        for (int i = 0; i < ServerData.Instance.database.warehouse.GetList(p_equip.kind).Count; i++)
        {
            if (ServerData.Instance.database.warehouse.GetList(p_equip.kind)[i].type == p_equip.type && ServerData.Instance.database.warehouse.GetList(p_equip.kind)[i].colorValue == p_equip.colorValue && ServerData.Instance.database.warehouse.GetList(p_equip.kind)[i].level == ModelEquip.Instance.MaxLevel(p_equip))
            {
                count++;
            }
            if (count >= 2)
                break;
        }

        if (count >= 2)
            return true;

        return false;

    }

    //判断是否满级
    bool IsMaxLv(Equip p_equip)
    {
        if (p_equip.level >= ModelEquip.Instance.MaxLevel(p_equip))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Per-kind term of the sort key. CaiLiao gets t_lv003 * 100 = 70,000,000, which is larger than
    /// any equipment kind's term, so materials rank above equipment unless star levels or the
    /// t_lv001 term say otherwise. Cannon 600,000, HuJia 500,000, LvDai 400,000, PaoTong 300,000,
    /// and any other kind 0.
    /// </summary>
    int equipKindValue(EnumData.EquipKind p_kind)
    {
        int _value = 0;
        switch (p_kind)
        {
            case EnumData.EquipKind.CaiLiao://材料
                _value = t_lv003 * 100;
                break;
            case EnumData.EquipKind.Cannon://炮弹
                _value = t_lv004;
                break;
            case EnumData.EquipKind.HuJia:
                _value = t_lv005;//装甲
                break;
            case EnumData.EquipKind.LvDai:
                _value = t_lv006;//履带
                break;
            case EnumData.EquipKind.PaoTong:
                _value = t_lv007;//炮筒
                break;
        }
        return _value;
    }

    //选择装备的时候分类
    private bool SortOfInstall(List<Equip> list)
    {
        int i, j;
        Equip temp;
        bool done = false;
        for (j = 1; j < list.Count && !done; j++)
        {
            done = true;
            for (i = 0; i < list.Count - j; i++)
            {
                if (((list[i].isEquip ? t_lv001 : 0) + (list[i].starLv) * t_lv002 + equipKindValue(list[i].kind) + list[i].exp) < ((list[i + 1].isEquip ? t_lv001 : 0) + (list[i + 1].starLv) * t_lv002 + equipKindValue(list[i + 1].kind) + list[i + 1].exp))
                {
                    done = false;
                    temp = list[i];
                    list[i] = list[i + 1];
                    list[i + 1] = temp;
                }
            }
        }
        return true;
    }
    //进入强化界面装备分类
    private void SortOfUpgrade(List<Equip> list)
    {
        int i, j;
        Equip temp;
        bool done = false;
        for (j = 1; j < list.Count && !done; j++)
        {
            done = true;
            for (i = 0; i < list.Count - j; i++)
            {
                if (((IsMaxLv(list[i]) ? -t_lv001 : 0) + (list[i].starLv) * t_lv002 + equipKindValue(list[i].kind) + list[i].exp) < ((IsMaxLv(list[i + 1]) ? -t_lv001 : 0) + (list[i + 1].starLv) * t_lv002 + equipKindValue(list[i + 1].kind) + list[i + 1].exp))
                {
                    done = false;
                    temp = list[i];
                    list[i] = list[i + 1];
                    list[i + 1] = temp;
                }
            }
        }
    }
    /// <summary>
    /// Same bubble sort with +90,000,000 for items where IsKeJinJie holds, putting those first.
    /// IsKeJinJie scans the warehouse list of the kind, so each comparison walks that list again.
    /// </summary>
    private void SortOfJinJie(List<Equip> list)
    {
        int i, j;
        Equip temp;
        bool done = false;
        for (j = 1; j < list.Count && !done; j++)
        {
            done = true;
            for (i = 0; i < list.Count - j; i++)
            {
                if (((IsKeJinJie(list[i]) ? t_lv001 : 0) + (list[i].starLv) * t_lv002 + equipKindValue(list[i].kind) + list[i].exp) < ((IsKeJinJie(list[i + 1]) ? t_lv001 : 0) + (list[i + 1].starLv) * t_lv002 + equipKindValue(list[i + 1].kind) + list[i + 1].exp))
                {
                    done = false;
                    temp = list[i];
                    list[i] = list[i + 1];
                    list[i + 1] = temp;
                }
            }
        }
    }
    //进入强化装备界面材料分类
    private void SortOfCaiLiao(List<Equip> list)
    {
        int i, j;
        Equip temp;
        bool done = false;
        for (j = 1; j < list.Count && !done; j++)
        {
            done = true;
            for (i = 0; i < list.Count - j; i++)
            {
                if (((list[i].isEquip ? -t_lv001 : 0) + (list[i].starLv) * t_lv002 + equipKindValue(list[i].kind) + list[i].exp) < ((list[i + 1].isEquip ? -t_lv001 : 0) + (list[i + 1].starLv) * t_lv002 + equipKindValue(list[i + 1].kind) + list[i + 1].exp))
                {
                    done = false;
                    temp = list[i];
                    list[i] = list[i + 1];
                    list[i + 1] = temp;
                }
            }
        }
    }
    /// <summary>
    /// Handles an item's QiangHua button. Below max level it opens the QiangHua screen for this
    /// item; at max level it opens the advance screen instead. Both set backUI to 1 and hide this
    /// screen.
    /// </summary>
    void OnEquipIntensifyCallback(GameObject p_bt)
    {
        ItemOfWarehouse _item = p_bt.GetComponentInParent<ItemOfWarehouse>();
        Equip _targetEquip = _item.equip;
        if (_targetEquip.level < ModelEquip.Instance.MaxLevel(_targetEquip))
        {
            UIZhuangBeiQiangHua _qiangHua = MenuSceneUIManager.Instance.qiangHuaGUI.GetComponent<UIZhuangBeiQiangHua>();
            _qiangHua.TargetEquip = _targetEquip;
            _qiangHua.backUI = 1;
            MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            // A Purple item with add == 1 at max level opens neither screen, and the click does
            // nothing.
            if (_targetEquip.colorValue == EnumData.ColorValue.Purple && _targetEquip.add == 1) return;
            UIZhuangBeiAdvance _advance = MenuSceneUIManager.Instance.advanceGUI.GetComponent<UIZhuangBeiAdvance>();
            _advance.TargetEquip = _targetEquip;
            _advance.backUI = 1;
            MenuSceneUIManager.Instance.advanceGUI.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Handles an item's main button by the current mode and by the text on the button.
    /// </summary>
    void OnEquipCallback(GameObject p_button)
    {
        UITeachSay.Instance.TeachEnd();//关闭战术指导
        ItemOfWarehouse _item = p_button.GetComponentInParent<ItemOfWarehouse>();
        switch (type)
        {
            case DisplayType.Normal: //普通装备查看
                if (_item.btText == "装备")
                {
                    EquipInstallOrUnload(_item.equip, true);

                }
                else if (_item.btText == "卸载")
                {
                    EquipInstallOrUnload(_item.equip, false);
                }
                break;
            case DisplayType.Install://安装装备浏览
                // Fallback when the clicked button has no ItemOfWarehouse parent: the button's own
                // "Label" child text is checked, and its GameObject name is parsed as an int index
                // into CurEquipList. int.Parse throws if the name is not a number.
                if (_item == null)
                {
                    if (p_button.transform.Find("Label").GetComponent<UILabel>().text == "装备")
                    {
                        EquipInstallOrUnload(CurEquipList[int.Parse(p_button.name)], true);//装备
                    }
                }
                else if (_item.btText == "装备")
                {
                    EquipInstallOrUnload(_item.equip, true);

                }
                else if (_item.btText == "卸载")
                {
                    EquipInstallOrUnload(_item.equip, false);
                }
                break;
            case DisplayType.QiangHua://强化装备
                // Uses UIZhuangBeiQiangHua.Instance, not the qiangHuaGUI component, and leaves
                // backUI as it was, unlike OnEquipIntensifyCallback.
                if (_item.btText == "强化")
                {
                    UIZhuangBeiQiangHua.Instance.TargetEquip = _item.equip;
                    MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true);
                    gameObject.SetActive(false);
                }
                break;
            case DisplayType.QiangHuaCaiLiao://装备强化选中材料
                if (_item.btText == "选择")
                {
                    // At most 9 materials can be picked; a tenth click on an unpicked item does
                    // nothing. OnYiJianSelectCallback keeps the same limit.
                    if (UIZhuangBeiQiangHua.Instance.caiLiaos.Count < 9)
                    {
                        UIZhuangBeiQiangHua.Instance.caiLiaos.Add(_item.equip);//材料列表里面添加装备
                        _item.btLabel.text = "已选中";
                        SetButtonColor(ButtonColor.blue, _item.btBg, _item.btLabel);
                    }
                }
                else if (_item.btText == "已选中")
                {
                    //首次强化引导步骤，点击指导进入强化界面不能取消装备
                    if (ServerData.Instance.database.mTeachStep <= 101 && UITeachSay.Instance.gameObject.activeSelf)
                    {
                        return;
                    }
                    UIZhuangBeiQiangHua.Instance.caiLiaos.Remove(_item.equip);
                    _item.btLabel.text = "选择";
                    SetButtonColor(ButtonColor.green, _item.btBg, _item.btLabel);
                }
                break;
            // Every click in JinJie mode opens the advance screen for the item, whatever the
            // button says.
            case DisplayType.JinJie://装备进阶                
                UIZhuangBeiAdvance.Instance.TargetEquip = _item.equip;
                MenuSceneUIManager.Instance.advanceGUI.SetActive(true);
                gameObject.SetActive(false);
                break;
            // In ChuShou mode a picked item turns green and an unpicked one blue.
            case DisplayType.ChuShou://装备出售
                if (_item.btText == "选择")
                {
                    _item.btLabel.text = "已选中";
                    SetButtonColor(ButtonColor.green, _item.btBg, _item.btLabel);
                    sellList.Add(_item.equip);
                }
                else if (_item.btText == "已选中")
                {
                    _item.btLabel.text = "选择";
                    SetButtonColor(ButtonColor.blue, _item.btBg, _item.btLabel);
                    sellList.Remove(_item.equip);
                }
                break;
        }
    }
	
	//========================-装备模型表现部分-========================
	void InstallEquipFinish(string _text)
	{
		Debuger.Log("InstallEquipFinish>>" + _text);
		JsonData jsonDataResponse = JsonMapper.ToObject(_text);
		if( jsonDataResponse["ret"].ToString() == "1000" )
		{
			// Reads the kind saved by the latest EquipInstallOrUnload call, so that field must
			// hold the kind of the request this reply belongs to.
			ServerData.Instance.SetEquipList(_targetEquipKind_Unload , jsonDataResponse);
			
			if (type == DisplayType.Install)
			{
				this.gameObject.SetActive(false);
				MenuSceneUIManager.Instance.tankGUI.SetActive(true);
			}
			else
			{
				this.RefreshDisplay();
			}
		}
	}
	//========================-装备模型表现部分-========================
	
    void EquipInstallOrUnload(Equip p_equip, bool _value)//装备、取下装备操作
    {
        AudioSource t_as = AudioManager.Instance.Play(PublicUIManager.Instance._loadingAudio, this.transform, false);
        // Play returns null when it gives no AudioSource, so the check keeps this from throwing.
        if (t_as) t_as.Play();
		
		_targetEquipKind_Unload = p_equip.kind;
		
		
        if (_value)
        {
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_EquipInstall(_targetEquipKind_Unload, p_equip.ID), InstallEquipFinish);
        }
        else
        {
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_UnloadEquip(_targetEquipKind_Unload, p_equip.ID), InstallEquipFinish);
        }
		
    }
   
    /// <summary>
    /// Back button: every mode but ChuShou hides this screen and shows the screen it was opened
    /// from. ChuShou stays here: it clears the panels and the sell list, goes back to Normal, swaps
    /// the sell and confirm buttons, and redraws so the items show Normal buttons.
    /// </summary>
    void OnBackCallback(GameObject _button)
    {
        UITeachSay.Instance.TeachEnd();//关闭战术指导
        switch (type)
        {
            case DisplayType.Normal:
                {
                    this.gameObject.SetActive(false);
                    MenuSceneUIManager.Instance.mainGUI.SetActive(true);
                }
                break;
            case DisplayType.Install:
                {
                    this.gameObject.SetActive(false);
                    MenuSceneUIManager.Instance.tankGUI.SetActive(true);
                }
                break;
            case DisplayType.QiangHua:
            case DisplayType.QiangHuaCaiLiao:
                {
                    this.gameObject.SetActive(false);
                    MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true);
                }
                break;
            case DisplayType.JinJie:
                {
                    this.gameObject.SetActive(false);
                    MenuSceneUIManager.Instance.advanceGUI.SetActive(true);
                }
                break;
            case DisplayType.ChuShou://出售界面返回
                Instance.ClearSelect();
                sellList.Clear();
                type = DisplayType.Normal;
                buttonSell.SetActive(true);
                buttonQueRen.SetActive(false);
                this.RefreshDisplay();
                break;
        }
    }

    /// <summary>
    /// Confirm button: in QiangHuaCaiLiao it returns to the QiangHua screen with the picked
    /// materials still in caiLiaos; in ChuShou it opens the sell dialog only if something is
    /// picked. Other modes ignore it.
    /// </summary>
    void OnQueRenCallback(GameObject _button) //强化界面返回按钮
    {
        switch (type)
        {
            case DisplayType.QiangHuaCaiLiao:
                UITeachSay.Instance.TeachEnd();//关闭战术指导
                this.gameObject.SetActive(false);
                MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true);
                break;
            case DisplayType.ChuShou://确认出售
                if (sellList.Count > 0)
                {
                    affirmSell.gameObject.SetActive(true);
                    affirmSell.SetSell(sellList);
                }
                break;
        }
    }

    /// <summary>
    /// "All equipment" tab: closes the side panels, shows the sell button only outside ChuShou
    /// mode, and draws all equipment.
    /// </summary>
    void OnAllEquipCallback(GameObject _button)
    {
        objUpStarCaiLiao_equip.SetActive(false);
        objPropGift.SetActive(false);
        ObjUpStarCaiLiao.SetActive(false);
        if (type != DisplayType.ChuShou)
        {
            buttonSell.SetActive(true);
        }
        objPages.SetActive(true);
        DisplayAllEquip();
    }
    void BtCannonCallback(GameObject p_bt)
    {
        DisplayCannon();
    }
    void BtHuJiaCallback(GameObject p_bt)
    {
        DisplayHuJia();
    }
    void BtLvDaiCallback(GameObject p_bt)
    {
        DisplayLvDai();
    }
    void BtPaoTongCallback(GameObject p_bt)
    {
        DisplayPaoTong();
    }
    /// <summary>
    /// Materials tab; the same panel and sell-button handling as the "all equipment" tab, then
    /// draws the material list.
    /// </summary>
    void OnCaiLiaoCallback(GameObject _button)
    {
        ObjUpStarCaiLiao.SetActive(false);
        objUpStarCaiLiao_equip.SetActive(false);
        objPropGift.SetActive(false);
        if (type != DisplayType.ChuShou)
        {
            buttonSell.SetActive(true);
        }
        objPages.SetActive(true);
        DisplayCaiLiao();
    }
    /// <summary>
    /// The three panel tabs hide the item grid, sell button and page buttons and show one panel,
    /// closing the other two.
    /// </summary>
    void BtUpStarCaiLiaoCallback(GameObject p_bt)
    {
        ItemsParent.gameObject.SetActive(false);
        ObjUpStarCaiLiao.SetActive(true);
        objUpStarCaiLiao_equip.SetActive(false);
        objPropGift.SetActive(false);
        buttonSell.SetActive(false);
        objPages.SetActive(false);
    }
    void BtUpStarMaterialEquipCallback(GameObject p_bt)
    {
        ItemsParent.gameObject.SetActive(false);
        ObjUpStarCaiLiao.SetActive(false);
        objPropGift.SetActive(false);
        objUpStarCaiLiao_equip.SetActive(true);
        buttonSell.SetActive(false);
        objPages.SetActive(false);
    }
    void BtPropGiftCallback(GameObject p_bt)
    {
        ItemsParent.gameObject.SetActive(false);
        ObjUpStarCaiLiao.SetActive(false);
        objPropGift.SetActive(true);
        objUpStarCaiLiao_equip.SetActive(false);
        buttonSell.SetActive(false);
        objPages.SetActive(false);
    }
    /// <summary>
    /// Enters ChuShou mode in place without SetCurShowType, so tabs and toggles stay as they are;
    /// RefreshDisplay redraws the current list so every item is set with the new mode.
    /// </summary>
    void OnSellCallback(GameObject _button)
    {
        type = DisplayType.ChuShou;
        buttonSell.SetActive(false);
        objPages.SetActive(true);
        buttonQueRen.SetActive(true);
        RefreshDisplay();
    }
    /// <summary>
    /// Quick-picks materials for the target item until their exp covers what it needs to reach max
    /// level, then confirms. Needed exp is the exp listed for the max level in the equipInfos entry
    /// for emailId, minus the item's current exp. If the materials already picked cover it, it
    /// confirms at once.
    /// </summary>
    void OnYiJianSelectCallback(GameObject _bt)
    {
        Equip _targetEquip = UIZhuangBeiQiangHua.Instance.TargetEquip;
        int _needExp = God.Instance.equipM.equipInfos[_targetEquip.emailId].equipLvInfo[God.Instance.equipM.equipUpStarID[_targetEquip.emailId].maxLv].exp - _targetEquip.exp;
        int _curExp = 0;
        for (int i = 0; i < UIZhuangBeiQiangHua.Instance.caiLiaos.Count; i++)
        {
            _curExp += UIZhuangBeiQiangHua.Instance.caiLiaos[i].exp;
        }
        if (_curExp >= _needExp)
        {
            this.OnQueRenCallback(this.gameObject);
            return;
        }

        // Sorts the warehouse's own material list in place with the QiangHuaCaiLiao order, then
        // walks it, skipping items already picked (matched by ID).
        this.SortOfCaiLiao(ServerData.Instance.database.warehouse.mCaiLiaoList);
        for (int i = 0; i < ServerData.Instance.database.warehouse.mCaiLiaoList.Count; i++)
        {
            bool isIn = true;
            for (int j = 0; j < UIZhuangBeiQiangHua.Instance.caiLiaos.Count; j++)
            {
                if (ServerData.Instance.database.warehouse.mCaiLiaoList[i].ID == UIZhuangBeiQiangHua.Instance.caiLiaos[j].ID)
                {
                    isIn = false;
                    break;
                }
            }
            if (isIn && UIZhuangBeiQiangHua.Instance.caiLiaos.Count < 9)
            {
                // A material is added only if it does not overshoot the need, or if it is the last
                // in the list. Example: need 500, picked 200, materials 250, 100, 80. The 250
                // gives 450 and is added; 100 would give 550 and is skipped; 80 is last, so it is
                // added, giving 530 ≥ 500, and the pick confirms.
                if (_curExp + ServerData.Instance.database.warehouse.mCaiLiaoList[i].exp <= _needExp || i == ServerData.Instance.database.warehouse.mCaiLiaoList.Count - 1)
                {
                    _curExp += ServerData.Instance.database.warehouse.mCaiLiaoList[i].exp;
                    UIZhuangBeiQiangHua.Instance.caiLiaos.Add(ServerData.Instance.database.warehouse.mCaiLiaoList[i]);
                }
                if (_curExp >= _needExp)
                {
                    this.OnQueRenCallback(this.gameObject);
                    return;
                }
            }
        }
        // When the list runs out or 9 are picked without covering the need, it still confirms with
        // what was picked.
        this.OnQueRenCallback(this.gameObject);
    }
    /// <summary>
    /// Redraws the list named by showEquip. Only the six kinds listed redraw; any other value, such
    /// as CaiLiaoAndEquip, leaves the grid as it is.
    /// </summary>
    public void RefreshDisplay()
    {
        switch (showEquip)
        {
            case EnumData.EquipKind.Cannon:
                DisplayCannon();
                break;
            case EnumData.EquipKind.HuJia:
                DisplayHuJia();
                break;
            case EnumData.EquipKind.LvDai:
                DisplayLvDai();
                break;
            case EnumData.EquipKind.PaoTong:
                DisplayPaoTong();
                break;
            case EnumData.EquipKind.CaiLiao:
                DisplayCaiLiao();
                break;
            case EnumData.EquipKind.Null:
                DisplayAllEquip();
                break;
        }
    }
}
