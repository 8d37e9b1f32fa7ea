/*
 * Equipment advancement screen. The caller sets TargetEquip and enables the screen. OnEnable
 * slides the lower panel in, and Init fills the current and next-tier name, icon, stars, level cap
 * and stats from the God.Instance equipment tables. CaiLiaoSelect then works out which materials
 * are needed and whether any are short. The advance button checks the selection, any shortage, the
 * level and the currency, then posts the chosen materials to the server. OnHandleJinJie applies
 * the reply and plays an effect, and EffectOver blanks the current side. The back, equip and
 * upgrade buttons hand off to other screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class UIZhuangBeiAdvance : MonoBehaviour
{
    //Static
    private static UIZhuangBeiAdvance instance;


    //Fields
    public GameObject buttonBack;
    public GameObject buttonEquip;
    public GameObject buttonJinJie;
    public GameObject buttonQiangHua;
    public GameObject btRule;
    public GameObject effect;

    public GameObject equipInfo;
    /// <summary>
    /// Null means nothing is selected, and Init, CaiLiaoSelect and OnJinJieCallback branch on it.
    /// The back and upgrade buttons, a successful reply and EffectOver all reset it to null.
    /// </summary>
    private Equip targetEquip = null;
    public UISprite equipShow;
    public UISprite nextEquipShow;
    public UIStarLevel curStars;
    public UILabel curName;
    public UILabel nextName;
    public UILabel curlevel;
    public UILabel curShuXingAdd;
    public UILabel nextLevel;
    public UILabel nextShuXingAdd;
    public UIStarLevel nextStars;

    public UILabel prompt;

    public UILabel price;
    public UISprite priceIco;

    public Transform caiLiaoItems;
    /// <summary>
    /// Filled by CaiLiaoSelect with the warehouse copies to consume, and sent as the forge form; it
    /// is cleared on every recompute and on most exits.
    /// </summary>
    public List<Equip> targetCaiLiao = new List<Equip>();
    /// <summary>
    /// caiLiaos, caiLiaoCount and caiLiaoBuZu are parallel arrays with one entry per child of
    /// caiLiaoItems, so index i in each belongs to the same material cell.
    /// </summary>
    private UISprite[] caiLiaos;
    private UILabel[] caiLiaoCount;
    private UILabel[] caiLiaoBuZu;
    /// <summary>
    /// True when any required material cell cannot be filled, and OnJinJieCallback refuses to
    /// advance while it is set. Only CaiLiaoSelect writes it, so it keeps its last value while
    /// nothing is selected.
    /// </summary>
    private bool lackOfCaiLiao;

    public GameObject down;
    public Transform downPoint;
    public Transform centerPoint;

    /// <summary>
    /// Read only when lastMenu is not one of the four tank-part warehouse menus: 0 returns to the
    /// tank screen, and any other value returns to the normal warehouse view.
    /// </summary>
    public int backUI;


    //Property
    public static UIZhuangBeiAdvance Instance
    {
        get { return instance; }
    }

    public Equip TargetEquip
    {
        get { return targetEquip; }
        set { targetEquip = value; }
    }


    //Function
    void Awake()
    {
        // Instance refers to the most recently woken copy and stays null until one has woken.
        instance = this;
        UIEventListener.Get(buttonBack).onClick = OnBackCallback;
        UIEventListener.Get(buttonEquip).onClick = OnEquipCallback;
        UIEventListener.Get(buttonJinJie).onClick = OnJinJieCallback;
        UIEventListener.Get(buttonQiangHua).onClick = BtQiangHuaCallback;
        UIEventListener.Get(btRule).onClick = BtRuleCallback;

        // The arrays are sized from the child count. The non-equipment branch of CaiLiaoSelect
        // writes indexes 0 to 3, and the equipment branch writes up to expendEquipCount, so the
        // container needs at least that many children.
        caiLiaos = new UISprite[caiLiaoItems.childCount];
        caiLiaoCount = new UILabel[caiLiaoItems.childCount];
        caiLiaoBuZu = new UILabel[caiLiaoItems.childCount];
        for (int i = 0; i < caiLiaoItems.childCount; i++)
        {
            // Each cell must contain children named Sprite_sucaiIco, Label_sucai and Label_count,
            // or Find returns null and GetComponent throws.
            caiLiaos[i] = caiLiaoItems.GetChild(i).Find("Sprite_sucaiIco").GetComponent<UISprite>();
            caiLiaoBuZu[i] = caiLiaoItems.GetChild(i).Find("Label_sucai").GetComponent<UILabel>();
            caiLiaoCount[i] = caiLiaoItems.GetChild(i).Find("Label_count").GetComponent<UILabel>();
        }
        for (int i = 0; i < caiLiaos.Length; i++)
        {
            // Every icon is fixed at 80 by 80 pixels, whatever sprite is assigned to it later.
            caiLiaos[i].SetDimensions(80, 80);
        }
    }
    void BtRuleCallback(GameObject p_bt)
    {
        MenuSceneUIManager.Instance.equipJinJieRule.SetActive(true);
    }
    void OnEnable()
    {
		// StartCoroutine runs Display up to its first yield, which waits for the end of the frame,
		// so Init below fills the labels before the panel starts moving.
		StartCoroutine("Display");
        Init();
    }

    public void Init()
    {
        // With nothing selected the screen shows placeholder names, hides the info block and the
        // prompt-free layout, and empties every material cell.
        if (targetEquip == null)
        {
            curName.text = "选择进阶装备";
            nextName.text = "进阶后装备";
            equipInfo.SetActive(false);
            prompt.gameObject.SetActive(true);
            for (int i = 0; i < caiLiaos.Length; i++)
            {
                caiLiaos[i].gameObject.SetActive(false);
                caiLiaoCount[i].text = string.Empty;
            }
            for (int i = 0; i < caiLiaoBuZu.Length; i++)
            {
                caiLiaoBuZu[i].gameObject.SetActive(false);
            }
        }
        else
        {
            prompt.gameObject.SetActive(false);
            // nextID is the id of the equipment this one becomes, and it keys the next-tier icon,
            // name, level cap and stats below.
            string t_jinJieEquipId = God.Instance.equipM.equipUpStarID[TargetEquip.emailId].nextID;
            // A currency kind of 0 is paid in gold and any other value in diamonds;
            // OnJinJieCallback uses the same test when it checks the balance.
            if (ModelEquip.Instance.JinJie_Price_HuoBi(TargetEquip) == 0)
            {
                priceIco.spriteName = "resources_Gold";
            }
            else
            {
                priceIco.spriteName = "resources_diamond";
            }
            price.text = "x" + ModelEquip.Instance.JinJie_Price_Count(TargetEquip);
            equipInfo.SetActive(true);
            int t_star = ModelEquip.Instance.GetStarLv_Equip(TargetEquip.colorValue);
            curStars.SetStarLevel(t_star);
            // Example: level 20 with a cap of 20 and a next-tier maxLv of 30 reads 20/20 here and
            // 20/30 on the next line, in NGUI bracket colours.
            curlevel.text = "[00ffff]等级：[-]" + targetEquip.level + "/" + ModelEquip.Instance.MaxLevel(TargetEquip);
            nextLevel.text = "[00ffff]等级：[00ff00]" + ModelEquip.Instance.MaxLevel(TargetEquip) + "/" + God.Instance.equipM.equipUpStarID[t_jinJieEquipId].maxLv;
            // The next tier is shown with one star more than the count derived from colorValue.
            nextStars.SetStarLevel(t_star + 1);
            equipShow.spriteName = ModelEquip.Instance.GetEquipIco(TargetEquip);
            nextEquipShow.spriteName = God.Instance.goodsInfoM.goodsInfoList[t_jinJieEquipId].icoName;
            curName.text = God.Instance.goodsInfoM.goodsInfoList[targetEquip.emailId].name;
            nextName.text = God.Instance.goodsInfoM.goodsInfoList[t_jinJieEquipId].name;

            // Current stats are read at the equipment's present level; the next-tier stats below
            // are read at the current cap level.
            EquipLevelInfo t_info = God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level];
            curShuXingAdd.text = string.Empty;
            // The attack and hp parts are joined by a newline only when both are positive; when
            // neither is positive the label stays empty.
            if (t_info.atk > 0)
            {
                curShuXingAdd.text = "[00ffff]攻击：[-]" + t_info.atk;
                if (t_info.hp > 0)
                {
                    curShuXingAdd.text = curShuXingAdd.text + "\n";
                }
            }
            if (t_info.hp > 0)
            {
                curShuXingAdd.text = curShuXingAdd.text + "[00ffff]血量：[-]" + t_info.hp;
            }
			print("ModelEquip.Instance.MaxLevel(TargetEquip)<<"+ModelEquip.Instance.MaxLevel(TargetEquip));
			print("TargetEquip<<"+TargetEquip.emailId);
			print("t_jinJieEquipId<<"+t_jinJieEquipId);

            // The next tier's stat table is indexed by the current cap, which matches the level
            // shown on the next-level label.
            t_info = God.Instance.equipM.equipInfos[t_jinJieEquipId].equipLvInfo[ModelEquip.Instance.MaxLevel(TargetEquip)];
            nextShuXingAdd.text = string.Empty;
            if (t_info.atk > 0)
            {
                nextShuXingAdd.text = "[00ffff]攻击：[00ff00]" + t_info.atk;
                if (t_info.hp > 0)
                {
                    nextShuXingAdd.text = nextShuXingAdd.text + "\n";
                }
            }
            if (t_info.hp > 0)
            {
                nextShuXingAdd.text = nextShuXingAdd.text + "[00ffff]血量：[00ff00]" + t_info.hp;
            }
            // CaiLiaoSelect runs only when something is selected, because it reads the up-star
            // data for TargetEquip.
            CaiLiaoSelect();
        }

        // The tutorial step is requested on every Init, whether or not anything is selected.
        SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_eauip_advanced,0);
    }

    void RefreshAdvance()
    {
        TargetEquip = null;
        Init();
    }
	
	
	/// <summary>
	/// Puts the lower panel at downPoint and tweens it linearly to centerPoint over 0.3 seconds;
	/// the last wait keeps the coroutine alive until the tween ends.
	/// </summary>
	private IEnumerator Display()
	{
		yield return new WaitForEndOfFrame();
		down.transform.position = downPoint.position;
		iTween.MoveTo(down,iTween.Hash("position",centerPoint.position,"time",0.3f,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.3f);
		                         
	}

    /// <summary>
    /// Fills the material cells for TargetEquip and rebuilds targetCaiLiao and lackOfCaiLiao. Every
    /// cell is first hidden, emptied and given the shortage text. One of two branches then runs,
    /// depending on whether the up-star info asks for copies of the same equipment or for four
    /// listed materials.
    /// </summary>
    void CaiLiaoSelect()
    {
        EquipUpStarInfo t_info = God.Instance.equipM.GetUpStarInfo(TargetEquip);
        for (int i = 0; i < caiLiaoBuZu.Length; i++)
        {
            caiLiaoBuZu[i].text = "材料不足";
            caiLiaoBuZu[i].gameObject.SetActive(false);
            caiLiaos[i].gameObject.SetActive(false);
            caiLiaoCount[i].text = string.Empty;
        }
        targetCaiLiao.Clear();
        lackOfCaiLiao = false;
        if (t_info.expendEquipCount > 0)//材料是装备
        {
            // t_count counts matching copies at any level, stopping at expendEquipCount; it
            // separates cells whose copy exists but is under-levelled from cells with no copy at
            // all.
            int t_count = 0;
            for (int i = 0; i < ServerData.Instance.database.warehouse.GetList(TargetEquip.kind).Count; i++)
            {
                if (ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].type == targetEquip.type &&
                    ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].colorValue == targetEquip.colorValue &&
                    ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].add == targetEquip.add &&                    
                    ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].ID != targetEquip.ID)//筛选出与该装备同属性的不同个体
                {
                    t_count++;
                    if (t_count >= t_info.expendEquipCount)
                    {
                        break;
                    }
                }
            }
            // The second pass keeps only copies already at the max level. These become
            // targetCaiLiao and are sent as the forge materials.
            for (int i = 0; i < ServerData.Instance.database.warehouse.GetList(TargetEquip.kind).Count; i++)
            {
                if (ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].type == targetEquip.type &&
                    ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].colorValue == targetEquip.colorValue &&
                    ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].add == targetEquip.add &&
                    ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].level == ModelEquip.Instance.MaxLevel(targetEquip) &&
                    ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].ID != targetEquip.ID)//筛选出与该装备同属性 等级最大的个体
                {
                    targetCaiLiao.Add(ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i]);
                    if (targetCaiLiao.Count >= t_info.expendEquipCount)
                    {
                        break;
                    }
                }
            }
            // Example: expendEquipCount 3 and four matching copies, one of them at max level, give
            // t_count 3 and one material. Cell 0 is full, and cells 1 and 2 are dimmed with the
            // under-level text. With a single copy in total, cells 1 and 2 go to the last branch
            // and keep the shortage text.
            for (int i = 0; i < t_info.expendEquipCount; i++)
            {
                caiLiaos[i].gameObject.SetActive(true);
                // Every cell shows TargetEquip's own icon, because each material is a copy of it.
                caiLiaos[i].spriteName = ModelEquip.Instance.GetEquipIco(TargetEquip);
                if (i < targetCaiLiao.Count)
                {
                    UISpritePromptInfo.Get(caiLiaos[i].gameObject).SetInfo(TargetEquip.emailId);
                    caiLiaos[i].alpha = 1f;
                }
                else if (i < t_count)
                {
                    UISpritePromptInfo.Get(caiLiaos[i].gameObject).SetInfo(TargetEquip.emailId, 1);
                    lackOfCaiLiao = true;
                    caiLiaoBuZu[i].gameObject.SetActive(true);
                    caiLiaoBuZu[i].text = "等级不足";
                    caiLiaos[i].alpha = 0.5f;
                }
                else
                {
                    UISpritePromptInfo.Get(caiLiaos[i].gameObject).SetInfo(TargetEquip.emailId);
                    lackOfCaiLiao = true;
                    caiLiaoBuZu[i].gameObject.SetActive(true);
                    caiLiaos[i].alpha = 0.5f;
                }
            }
        }
        else//材料是非装备
        {
            // This branch always uses exactly four cells, one per material id, and starts them all
            // at full alpha.
            caiLiaos[0].gameObject.SetActive(true);
            caiLiaos[1].gameObject.SetActive(true);
            caiLiaos[2].gameObject.SetActive(true);
            caiLiaos[3].gameObject.SetActive(true);
            caiLiaos[0].spriteName = God.Instance.goodsInfoM.goodsInfoList[t_info.material01Id].icoName;
            caiLiaos[1].spriteName = God.Instance.goodsInfoM.goodsInfoList[t_info.material02Id].icoName;
            caiLiaos[2].spriteName = God.Instance.goodsInfoM.goodsInfoList[t_info.material03Id].icoName;
            caiLiaos[3].spriteName = God.Instance.goodsInfoM.goodsInfoList[t_info.material04Id].icoName;
            UISpritePromptInfo.Get(caiLiaos[0].gameObject).SetInfo(t_info.material01Id);
            UISpritePromptInfo.Get(caiLiaos[1].gameObject).SetInfo(t_info.material02Id);
            UISpritePromptInfo.Get(caiLiaos[2].gameObject).SetInfo(t_info.material03Id);
            UISpritePromptInfo.Get(caiLiaos[3].gameObject).SetInfo(t_info.material04Id);
            caiLiaos[0].alpha = 1f;
            caiLiaos[1].alpha = 1f;
            caiLiaos[2].alpha = 1f;
            caiLiaos[3].alpha = 1f;
            // A cell gets dimmed, shows its shortage label and an owned/required count only when
            // stock is below the requirement; with enough stock the count stays empty. Example:
            // owning 3 of 5 shows 3/5.
            if (SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material01Id) < t_info.material01Count)
            {
                lackOfCaiLiao = true;
                caiLiaoBuZu[0].gameObject.SetActive(true);
                caiLiaos[0].alpha = 0.5f;
                caiLiaoCount[0].text = SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material01Id) + "/" + t_info.material01Count.ToString();
            }

            if (SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material02Id) < t_info.material02Count)
            {
                lackOfCaiLiao = true;
                caiLiaoBuZu[1].gameObject.SetActive(true);
                caiLiaos[1].alpha = 0.5f;
                caiLiaoCount[1].text = SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material02Id) + "/" + t_info.material02Count.ToString();
            }
            if (SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material03Id) < t_info.material03Count)
            {
                lackOfCaiLiao = true;
                caiLiaoBuZu[2].gameObject.SetActive(true);
                caiLiaos[2].alpha = 0.5f;
                caiLiaoCount[2].text = SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material03Id) + "/" + t_info.material03Count.ToString();
            }
            if (SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material04Id) < t_info.material04Count)
            {
                lackOfCaiLiao = true;
                caiLiaoBuZu[3].gameObject.SetActive(true);
                caiLiaos[3].alpha = 0.5f;
                caiLiaoCount[3].text = SystemCaiLiao.Instance.GetEquipMaterialCount(t_info.material04Id) + "/" + t_info.material04Count.ToString();
            }
        }

    }

    void OnBackCallback(GameObject _button)
    {
		// Ends the tutorial dialogue, then drops the selection and materials before leaving.
		UITeachSay.Instance.TeachEnd();
        TargetEquip = null;
        targetCaiLiao.Clear();
        gameObject.SetActive(false);
        // Returns to the screen this was opened from. The four tank-part warehouse menus reopen
        // the install view for their part kind, and any other menu falls back on backUI.
        switch (MenuSceneUIManager.Instance.lastMenu)
        {
            case EnumData.Menu.Warehouse_Tank_cannon:
                UIWarehouse.Instance.SetDisplayOfInstall(EnumData.EquipKind.Cannon);
                break;
            case EnumData.Menu.Warehouse_Tank_hujia:
                UIWarehouse.Instance.SetDisplayOfInstall(EnumData.EquipKind.HuJia);
                break;
            case EnumData.Menu.Warehouse_Tank_lvdai:
                UIWarehouse.Instance.SetDisplayOfInstall(EnumData.EquipKind.LvDai);
                break;
            case EnumData.Menu.Warehouse_Tank_paoguan:
                UIWarehouse.Instance.SetDisplayOfInstall(EnumData.EquipKind.PaoTong);
                break;
            default:
                if (backUI == 0)
                {
                    MenuSceneUIManager.Instance.tankGUI.SetActive(true);
                }
                else
                {
                    UIWarehouse.Instance.SetDisplayOfNormal();
                }
                break;
        }
    }

    /// <summary>
    /// Ends the tutorial dialogue and opens the warehouse advance list, leaving TargetEquip as it
    /// is.
    /// </summary>
    void OnEquipCallback(GameObject _button)
    {
		UITeachSay.Instance.TeachEnd();
        gameObject.SetActive(false);
        UIWarehouse.Instance.SetDisplayOfJinJie();
    }

    /// <summary>
    /// Handles the server reply to the forge request. Only a ret of 1000 is acted on; any other
    /// reply leaves the selection, materials and balances unchanged. On success it updates the
    /// equipment list of the advanced kind, the material stock, gold and diamonds from the reply
    /// before the effect plays.
    /// </summary>
    void OnHandleJinJie(string _text)
    {
        Debuger.Log("OnHandleJinJie>>" + _text);
        JsonData _jsonData = JsonMapper.ToObject(_text);
        if (_jsonData["ret"].ToString() == "1000")
        {
            ServerData.Instance.SetEquipList(targetEquip.kind, _jsonData);
            SystemCaiLiao.Instance.InitEquipJinJieMaterial(_jsonData);
            ServerData.Instance.SetGold(_jsonData);
            ServerData.Instance.SetDiamond(_jsonData);
            effect.SetActive(true);
            // EffectOver is invoked by name one second later.
            Invoke("EffectOver", 1f);
            AudioManager.Instance.Play(PublicUIManager.Instance._upLevel, transform, false).Play();
            // The analytics call records the colour one step above the old colorValue; it reads
            // the field before targetEquip is cleared below.
            m_TalkingData.Instance.TD_EquipJinJie((EnumData.ColorValue)targetEquip.colorValue + 1, TargetEquip.kind);
            targetCaiLiao.Clear();
            TargetEquip = null;
        }
    }


    /// <summary>
    /// Checks run in a fixed order: a selection with no shortage, then the level cap reached, then
    /// enough of the paying currency. The first check that fails shows its prompt and returns, and
    /// the server is called only when all of them pass.
    /// </summary>
    void OnJinJieCallback(GameObject _button)
    {
        if (targetEquip == null || lackOfCaiLiao)
        {
            UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.JinJieBuZu);
            return;
        }

        // Example: level 18 with a cap of 20 is refused here, even with every material present.
        if (targetEquip.level < ModelEquip.Instance.MaxLevel(targetEquip))
        {
            UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfEquipLv);
            return;
        }

        // The same currency test as in Init chooses between the gold and diamond balances.
        if (ModelEquip.Instance.JinJie_Price_HuoBi(TargetEquip) == 0)
        {
            if (ServerData.Instance.database.goldCount < ModelEquip.Instance.JinJie_Price_Count(TargetEquip))
            {
                PublicUIManager.Instance.LackOfGold.SetActive(true);
                return;
            }
            // The spend is logged here, before the request is sent.
            m_TalkingData.Instance.TD_costGoldCount("装备进阶消耗金币", ModelEquip.Instance.JinJie_Price_Count(TargetEquip));

        }
        else
        {
            if (ServerData.Instance.database.diamondCount < ModelEquip.Instance.JinJie_Price_Count(TargetEquip))
            {
                PublicUIManager.Instance.LackOfDiamond.SetActive(true);
                return;
            }

			m_TalkingData.Instance.TD_DiamondExpend("装备合成",1, ModelEquip.Instance.JinJie_Price_Count(TargetEquip));
        }

        // The port is built from the kind and ID of the equipment being advanced, and the form
        // from targetCaiLiao, which the non-equipment branch leaves empty; the reply goes to
        // OnHandleJinJie.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_ForgeEquip(TargetEquip.kind,targetEquip.ID), ServerManager.Form_ForgeEquip(targetCaiLiao), OnHandleJinJie);
    }

    /// <summary>
    /// Hides the first effect and spawns the LevelUp_Equip_UI prefab from Resources at the effect's
    /// second child. It then clears the selection and blanks the current-equipment stars, level,
    /// icon and stats; the names and the next-tier side keep their text.
    /// </summary>
    void EffectOver()
    {
        effect.SetActive(false);
        // GetChild(1) needs the effect object to have at least two children.
        Object obj = Object.Instantiate(Resources.Load("SkillEffect/LevelUp_Equip_UI"), effect.transform.GetChild(1).position, Quaternion.identity);
        TargetEquip = null;
		if(targetEquip ==null)
        {
        for (int i = 0; i < caiLiaos.Length; i++)
        {
            caiLiaos[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < caiLiaoBuZu.Length; i++)
        {
            caiLiaoBuZu[i].gameObject.SetActive(false);
        }
        
        curStars.SetStarLevel(0);
        curlevel.text = string.Empty;
        equipShow.spriteName = null;
        curShuXingAdd.text = string.Empty;
        
		}
    }
    
	/// <summary>
	/// Drops the selection and materials, then swaps this screen for qiangHuaGUI.
	/// </summary>
	public void BtQiangHuaCallback(GameObject p_bt)
	{
		TargetEquip = null;
		targetCaiLiao.Clear();
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.qiangHuaGUI.SetActive(true);
	}
    
}
