/*
 * Runs the equipment QiangHua panel. A target Equip and the chosen material Equips in caiLiaos are
 * set from outside, and InitTargetZhuangBeiInfo turns them into a preview of gained experience,
 * price, experience bars, stat gains and material icons. Both QiangHua buttons share one handler,
 * which groups the materials by kind and posts them to the server; the double button first runs an
 * SDK-specific ad step and keeps the lists in the t_ fields for RewardVideoCallback.
 * OnHandleQiangHua applies a successful reply, re-reads the target from the warehouse and redraws.
 * Awake must cache the material slots before any redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static EnumData;
using LitJson;

public class UIZhuangBeiQiangHua : MonoBehaviour {

	private static UIZhuangBeiQiangHua instance;

	public static UIZhuangBeiQiangHua Instance{
		get{return instance;}
	}

	public GameObject effect;
	public GameObject btRule;
	public GameObject buttonBack;			//关闭弹窗
	public GameObject buttonQiangHua;		//强化按钮
	public GameObject buttonQiangHua_double; //双倍强化按钮
	public GameObject buttonJinJie;			//进阶按钮
	public GameObject buttonEquip;			//武器按钮
	public GameObject buttonCaiLiao;		//材料按钮
	public UIStarLevel stars;				//武器星级
	public UILabel prompt;					//提示文本
	public UILabel curlevel;				//武器名称+等级
	public UILabel curLevelOfInfo;			//当前属性值
	public UILabel nextLevel;				//后续属性值
	public UILabel nextShuXingTitle;		//武器名属性值
	public UILabel nextExp;					//后续经验值
	public UISprite expBar01;				//武器经验条
	public UISprite expBar02;				//武器经验条
	public UILabel price;					//强化价格
	public UILabel lableOfQiangHuaButton;	//强化按钮标签
	public UISprite spriteOfQiangHuaButton;	//强化按钮图标
	public GameObject caiLiaoItem;			//经验材料group
	UISprite[] caiLiaoIcos;					//经验材料icon集合
	GameObject[] caiLiaoAbounts;			//经验材料+号
	public UISprite equipShow;				//强化武器图片
	public GameObject equipInfo;			//当前武器强化数值
	public GameObject nextEquipInfo;		//当前武器消耗
	public GameObject down;					//界面回弹大小变化的子节点
	public Transform downPoint;				//界面展开初始位置
	public Transform centerPoint;			//界面展开目标位置
	Equip targetEquip;						//当前强化武器

	/// <summary>
	/// Setting the target through the property also empties caiLiaos, so materials chosen for an
	/// earlier target are dropped; code that assigns the targetEquip field directly bypasses this
	/// and clears the list itself.
	/// </summary>
	public Equip TargetEquip{
		get{return targetEquip;}
		set{targetEquip = value;caiLiaos.Clear();}
	}

	/// <summary>
	/// Read only in the default branch of OnBackCallback: 0 returns to tankGUI, and any other value
	/// returns to the warehouse's normal view.
	/// </summary>
	public int backUI;	//返回场景选项

	public List<Equip> caiLiaos = new List<Equip>();//当前强化武器对应的经验材料集合
	int CaiLiao_expVal;		//经验材料总和
	/// <summary>
	/// Holds the price last computed by InitTargetZhuangBeiInfo; OnHandleQiangHua reports it as the
	/// gold spent when the reply succeeds.
	/// </summary>
	int qiangHuaPrice;		//强化费用

	/// <summary>
	/// These lists are filled only on the double-button path and are read later by
	/// RewardVideoCallback, which can run after the click handler has returned.
	/// </summary>
	List<Equip> t_sellListOfCannon;		//双倍强化使用的炮管材料
	List<Equip> t_sellListOfHuJia;		//双倍强化使用的护甲材料
	List<Equip> t_sellListOfLvDai;		//双倍强化使用的履带材料
	List<Equip> t_sellListOfPaoTong;	//双倍强化使用的炮筒材料
	List<Equip> t_sellListOfCaiLiao;	//双倍强化使用的经验材料

	void Awake()
	{
		instance = this;
		UIEventListener.Get(buttonBack).onClick = OnBackCallback;
		UIEventListener.Get(buttonEquip).onClick = OnEquipCallback;
		UIEventListener.Get(buttonCaiLiao).onClick = OnCaiLiaoCallback;
		UIEventListener.Get(buttonQiangHua).onClick = OnQiangHuaCallback;
		UIEventListener.Get(buttonQiangHua_double).onClick = OnQiangHuaCallback;
		UIEventListener.Get(buttonJinJie).onClick = OnAdvanceCallback;
		UIEventListener.Get(btRule).onClick = BtRuleCallback;
		// Both arrays are sized to the child count of caiLiaoItem, and each child must contain
		// objects named Sprite_sucaiIco and Label_sucai.
		caiLiaoIcos = new UISprite[caiLiaoItem.transform.childCount];
		caiLiaoAbounts = new GameObject[caiLiaoItem.transform.childCount];
		for(int i=0;i<caiLiaoItem.transform.childCount;i++)
		{
			caiLiaoIcos[i] = caiLiaoItem.transform.GetChild(i).transform.FindChild("Sprite_sucaiIco").GetComponent<UISprite>();
			caiLiaoAbounts[i] = caiLiaoItem.transform.GetChild(i).transform.FindChild("Label_sucai").gameObject;
		}
		for(int i=0;i<caiLiaoIcos.Length;i++)
		{
			caiLiaoIcos[i].SetDimensions(80,80);
		}
	}

	void BtRuleCallback(GameObject p_bt)
	{
		MenuSceneUIManager.Instance.equipUpGradeRule.SetActive(true);
	}

	void OnEnable()
	{
		//插屏广告开关
		if(ClickSDK.ADS_ACTIVE)
		{
			// With ads on, the single and double buttons sit side by side; with ads off, only the
			// single button shows, at a position of its own.
			buttonQiangHua.transform.localPosition = new Vector3(-150F,-62.5F,0);
			buttonQiangHua_double.transform.localPosition = new Vector3(100F,-62.5F,0);
			buttonQiangHua_double.SetActive(true);
		}
		else
		{
			buttonQiangHua.transform.localPosition = new Vector3(-25F,-62.5F,0);
			buttonQiangHua_double.SetActive(false);
		}
		StartCoroutine("Display");
		InitTargetZhuangBeiInfo();

		//购买奖励红点显示
		GiftManager.ShowMoneyGift(0);
		if(ClickSDK.sdkType == ClickSDKType.TongYong)
		{
			AndroidCallUnity.Instance.LoadRewardadAd("REWARD_AD_UNIT_ID");
		}
	}

	/// <summary>
	/// Display.
	/// </summary>
	/// <returns>The display.</returns>
	IEnumerator Display(){
		// The move starts only after the current frame ends; down is then snapped to downPoint and
		// tweened linearly to centerPoint over 0.3 seconds.
		yield return new WaitForEndOfFrame();
		down.transform.position = downPoint.position;
		iTween.MoveTo(down,iTween.Hash("position",centerPoint.position,"time",0.3F,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.3F);
	}

	/// <summary>
	/// 初始化当前强化武器信息
	/// </summary>
	public void InitTargetZhuangBeiInfo()
	{
		// With no target, the info block and every material slot are hidden and only a selection
		// prompt shows.
		if(targetEquip == null)
		{
			equipInfo.SetActive(false);
			for(int i=0;i<caiLiaoIcos.Length;i++)
			{
				caiLiaoIcos[i].gameObject.SetActive(false);
				caiLiaoAbounts[i].SetActive(false);
			}
			prompt.text = "请选择要强化的装备！";
		}
		else
		{
			// Below the max level, the next-level block shows and the prompt asks for materials
			// only when none are chosen; at max level that block is hidden and TD_EquipMaxLevel is
			// called.
			if(TargetEquip.level < ModelEquip.Instance.MaxLevel(TargetEquip))
			{
				nextEquipInfo.SetActive(true);
				if(caiLiaos.Count > 0)
				{
					prompt.text = "";
				}
				else
				{
					prompt.text = "右侧选择经验材料！";
				}
			}
			else
			{
				prompt.text = "装备等级已达上限，可以去进阶啦！";
				m_TalkingData.Instance.TD_EquipMaxLevel (targetEquip.colorValue, targetEquip.kind);
				nextEquipInfo.SetActive(false);
			}
			equipInfo.SetActive(true);
			stars.SetStarLevel(ModelEquip.Instance.GetStarLv_Equip(targetEquip.colorValue));
			curlevel.text = God.Instance.goodsInfoM.goodsInfoList[targetEquip.emailId].name;
			curLevelOfInfo.text = targetEquip.level + "/" + God.Instance.equipM.equipUpStarID[targetEquip.emailId].maxLv;
			//用于保存选中装备增加的总经验值
			int val = 0;
			// Total experience from the materials: CaiLiao items count in full, and every other
			// kind counts at 70% truncated to int. For example, a CaiLiao with exp 100 plus a
			// Cannon with exp 15 gives 100 + 10 = 110.
			for(int i=0;i<caiLiaos.Count;i++)
			{
				int caiLiao_Exp = caiLiaos[i].exp;
				if(caiLiaos[i].kind != EquipKind.CaiLiao)
				{
					caiLiao_Exp = (int)(caiLiaos[i].exp*0.7f);
				}
				val += caiLiao_Exp;
			}
			CaiLiao_expVal = val;
			if(val == 0)
			{
				price.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				price.transform.parent.gameObject.SetActive(true);
			}
			int max = God.Instance.equipM.GetMaxLvExp(targetEquip.emailId);
			// Only experience still usable is priced. With max 500, current exp 300 and val 300,
			// the sum 600 is not below 500, so the red branch prices 200 instead of 300.
			if((val+targetEquip.exp)<max)
			{
				print("targetEquip.exp<<"+targetEquip.exp + "max<<"+max);
				nextExp.text = "满级需要：" + (max-targetEquip.exp);
				price.text = "x" + ModelEquip.Instance.QiangHuaPrice(val);
				qiangHuaPrice = ModelEquip.Instance.QiangHuaPrice(val);
			}
			else
			{
				nextExp.text = "满级需要：[ff0000]" + (max-targetEquip.exp);
				price.text = "x" + ModelEquip.Instance.QiangHuaPrice(max-targetEquip.exp);
				qiangHuaPrice = ModelEquip.Instance.QiangHuaPrice((max-targetEquip.exp));
			}
			if(val != 0) nextExp.text += "[06c1ff]-" + val;
			// The first bar shows current progress and the second adds the pending materials, for
			// example 300/500 = 0.6 and (300+100)/500 = 0.8.
			expBar01.fillAmount = (float)targetEquip.exp/(float)max;
			expBar02.fillAmount = (float)(targetEquip.exp+val)/(float)max;
			equipShow.spriteName = God.Instance.goodsInfoM.goodsInfoList[targetEquip.emailId].icoName;
			// This is the level the target would reach with the added experience; its stat row is
			// compared with the current level's row to produce the green gains.
			int t_targetLv = God.Instance.equipM.GetTargetLevel(targetEquip.emailId,targetEquip.exp+val);
			nextShuXingTitle.text = "";
			// Each stat line is written only when its current value is above zero, and the gain
			// suffix only when materials add experience; a line break is added only when both the
			// HP and attack lines appear.
			if(God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level].hp > 0)
			{
				nextShuXingTitle.text = "血量：" + God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level].hp;
				if(val > 0)
				{
					Debug.Log("targetEquip.emailId<<"+targetEquip.emailId+"<<t_targetLv<<"+t_targetLv);
					nextShuXingTitle.text += "+ [00ff00]"+ (God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[t_targetLv].hp 
					                                       - God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level].hp)+"[-]";
				}
				if(God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level].atk > 0)
				{
					nextShuXingTitle.text += "\n";
				}
			}
			if(God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level].atk > 0)
			{
				nextShuXingTitle.text += "攻击：" + God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level].atk;
				if(val > 0)
				{
					nextShuXingTitle.text += "+ [00ff00]"+ (God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[t_targetLv].atk 
					                                       - God.Instance.equipM.equipInfos[targetEquip.emailId].equipLvInfo[targetEquip.level].atk)+"[-]";
				}
			}
			if(caiLiaos.Count <= 0)
			{
				nextLevel.gameObject.SetActive(false);
			}
			else
			{
				nextLevel.gameObject.SetActive(true);
				nextLevel.text = God.Instance.equipM.GetTargetLevel(targetEquip.emailId,targetEquip.exp+val) + "/" + God.Instance.equipM.equipUpStarID[targetEquip.emailId].maxLv;
			}
			for(int i=0;i<caiLiaoAbounts.Length;i++)
			{
				caiLiaoAbounts[i].SetActive(true);
			}
			// All icons are hidden first and then one is shown per chosen material, so icons left
			// from an earlier selection disappear.
			for(int i=0;i<caiLiaoIcos.Length;i++)
			{
				caiLiaoIcos[i].gameObject.SetActive(false);
			}
			for(int i=0;i<caiLiaos.Count;i++)
			{
				caiLiaoIcos[i].gameObject.SetActive(true);
				caiLiaoIcos[i].spriteName = God.Instance.goodsInfoM.goodsInfoList[caiLiaos[i].emailId].icoName;
			}
		}
		SystemTeach.Instance.ShowTeach (enGameSceneID.k_scene_eauip_strengthen,0);
	}

	/// <summary>
	/// 强化武器增幅效果结束
	/// </summary>
	void EffectOver()
	{
		// Runs through Invoke one second after a successful upgrade; it spawns the level-up effect
		// at the equip image and hides the effect object.
		Instantiate( Resources.Load("SkillEffect/LevelUp_Equip_UI") , equipShow.transform.position , Quaternion.identity );
		effect.SetActive(false);
	}
	/// <summary>
	/// 将被强化武器升级后的武器信息更新进仓库信息，刷新武器信息
	/// </summary>
	void UpdateOver()
	{
		// Replaces the cached target with the entry of the same ID in the warehouse list of its
		// kind. The field is assigned directly, so the materials are cleared by hand before the
		// redraw.
		for(int i=0;i<ServerData.Instance.database.warehouse.GetList(TargetEquip.kind).Count;i++)
		{
			if(ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i].ID == targetEquip.ID)
			{
				targetEquip = ServerData.Instance.database.warehouse.GetList(TargetEquip.kind)[i];
			}
		}
		caiLiaos.Clear();
		InitTargetZhuangBeiInfo();
	}

	/// <summary>
	/// Raises the handle qiang hua event.
	/// </summary>
	/// <param name="_text">_text.</param>
	void OnHandleQiangHua(string _text)
	{
		Debuger.Log("OnHandleQiangHua>>"+_text);
		JsonData jd = JsonMapper.ToObject(_text);
		// ret is compared as text: 1000 applies the upgrade, -3005 opens the lack-of-gold panel,
		// and any other value does nothing except end the tutorial step.
		if(jd["ret"].ToString() == "1000") //强化成功
		{
			m_TalkingData.Instance.TD_costGoldCount("装备强化消耗金币", qiangHuaPrice);
			
			// Gold and the equip list are stored before UpdateOver reads the target back from the
			// warehouse.
			ServerData.Instance.SetGold(jd);
			ServerData.Instance.SetEquipList(jd);
			UpdateOver();
			effect.SetActive(true);
			Invoke("EffectOver",1F);
			AudioManager.Instance.Play(PublicUIManager.Instance._upLevel, transform, false).Play();
		}
		else if(jd["ret"].ToString() == "-3005") //军饷不足
		{
			PublicUIManager.Instance.LackOfGold.SetActive(true);
		}

		UITeachSay.Instance.TeachEnd();
	}

	/// <summary>
	/// Raises the qiang hua event.
	/// 强化按钮点击
	/// </summary>
	/// <param name="_button">_button.</param>
	void OnQiangHuaCallback(GameObject _button)
	{
		// Nothing happens without a target or at max level; with no materials chosen, a prompt
		// asks for them.
		if(TargetEquip == null)	//未选择强化武器
		{
			return;
		}
		if(TargetEquip.level >= ModelEquip.Instance.MaxLevel(TargetEquip))	//武器已达到最大强化等级
		{
			return;
		}
		if(targetEquip == null || caiLiaos.Count <= 0)	//未选择强化材料
		{
			UIFriendlyPrompt.Instance.SetPrompt(UIFriendlyPrompt.PromptKind.AddCaiLiao);
			return ;
		}
		
		// The materials are split by kind into five lists for the request form; an item whose kind
		// is none of these five is not sent.
		List<Equip> sellListOfCannon = new List<Equip>();//强化使用的炮管材料
		List<Equip> sellListOfHuJia = new List<Equip>();//强化使用的护甲材料
		List<Equip> sellListOfLvDai = new List<Equip>();//强化使用的履带材料
		List<Equip> sellListOfPaoTong = new List<Equip>();//强化使用的炮筒材料
		List<Equip> sellListOfCaiLiao = new List<Equip>();//强化使用的经验材料材料
		for(int i=0;i<caiLiaos.Count;i++)
		{
			if(caiLiaos[i].kind == EquipKind.Cannon)
			{
				sellListOfCannon.Add(caiLiaos[i]);
			}
			if(caiLiaos[i].kind == EquipKind.HuJia)
			{
				sellListOfHuJia.Add(caiLiaos[i]);
			}
			if(caiLiaos[i].kind == EquipKind.LvDai)
			{
				sellListOfLvDai.Add(caiLiaos[i]);
			}
			if(caiLiaos[i].kind == EquipKind.PaoTong)
			{
				sellListOfPaoTong.Add(caiLiaos[i]);
			}
			if(caiLiaos[i].kind == EquipKind.CaiLiao)
			{
				sellListOfCaiLiao.Add(caiLiaos[i]);
			}
		}
		// Both buttons share this handler, so the plain path depends on the button object being
		// named ButtonQiangHua; any other name takes the double path.
		if(_button.name=="ButtonQiangHua")
		{
			Debug.Log("升级");
			ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LvlUpEquip(targetEquip.kind, targetEquip.ID, false),
			                                             ServerManager.Form_Equip(
				sellListOfCannon,
				sellListOfHuJia,
				sellListOfLvDai,
				sellListOfPaoTong,
				sellListOfCaiLiao
				), OnHandleQiangHua);
		}
		else
		{
			Debug.Log("双倍升级");
			t_sellListOfCannon = sellListOfCannon;
			t_sellListOfHuJia = sellListOfHuJia;
			t_sellListOfLvDai = sellListOfLvDai;
			t_sellListOfPaoTong = sellListOfPaoTong;
			t_sellListOfCaiLiao = sellListOfCaiLiao;
			// Each SDK type reaches RewardVideoCallback its own way: two set it as the
			// reward-video callback, and the interstitial branch calls it after a fixed 3 seconds.
			// Any other SDK type sends no request.
			switch(ClickSDK.sdkType)
			{
			case ClickSDKType.OPPO:
				//激励视频回调
				AndroidCallUnity.Instance.event_reward_vide_callback = RewardVideoCallback;
				//加载激励视频
				AndroidCallUnity.Instance.ShowRewardVideo(3, "激励视频_武器强化");
				break;
			case ClickSDKType.VIVO:
				//插屏
				AndroidCallUnity.Instance.ShowInteractionAD(1, "插屏_武器强化");
				Invoke("RewardVideoCallback",3);
				break;
			case ClickSDKType.TongYong:
				//激励视频回调
				AndroidCallUnity.Instance.event_reward_vide_callback = RewardVideoCallback;
				//加载激励视频
				AndroidCallUnity.Instance.PlayRewardVideo();
				// After playing, another reward ad load is requested, as OnEnable also does for
				// this SDK type.
				AndroidCallUnity.Instance.LoadRewardadAd("REWARD_AD_UNIT_ID");
				break;
			}
		}
	}

	/// <summary>
	/// 强化费用翻倍回调
	/// </summary>
	void RewardVideoCallback()
	{
		// Sends the same request as the plain button but with the double flag true, using the
		// lists stored at the last double click and the current targetEquip.
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LvlUpEquip(targetEquip.kind, targetEquip.ID, true),
		                                             ServerManager.Form_Equip(
			t_sellListOfCannon,
			t_sellListOfHuJia,
			t_sellListOfLvDai,
			t_sellListOfPaoTong,
			t_sellListOfCaiLiao
			), OnHandleQiangHua);
	}

	/// <summary>
	/// 材料按钮点击打开选择强化材料栏位
	/// </summary>
	void OnCaiLiaoCallback(GameObject _button)
	{
		UITeachSay.Instance.TeachEnd();
		if(targetEquip == null)
		{
			return;
		}
		if(targetEquip.level >= ModelEquip.Instance.MaxLevel(targetEquip))
		{
			UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.EquipMaxLv);
			return;
		}
		// This panel hides before the warehouse opens in material-picking mode; its next OnEnable
		// redraws from whatever target and materials are set at that time.
		gameObject.SetActive(false);
		UIWarehouse.Instance.SetDisplayOfQiangHuaCaiLiao();
	}
	/// <summary>
	/// 武器按钮点击
	/// </summary>
	void OnEquipCallback(GameObject _button)
	{
		UITeachSay.Instance.TeachEnd();
		// Unlike the back button, this keeps the target and materials while the warehouse shows
		// its QiangHua selection.
		gameObject.SetActive(false);
		UIWarehouse.Instance.SetDisplayOfQiangHua();
	}
	/// <summary>
	///关闭按钮点击
	/// </summary>
	void OnBackCallback(GameObject _button)
	{
		UITeachSay.Instance.TeachEnd();
		targetEquip = null;
		caiLiaos.Clear();
		gameObject.SetActive(false);
		// The four tank warehouse menus return to the install view of the matching kind; for any
		// other menu, backUI picks the destination.
		switch(MenuSceneUIManager.Instance.lastMenu)
		{
			case Menu.Warehouse_Tank_cannon:UIWarehouse.Instance.SetDisplayOfInstall(EquipKind.Cannon);break;
			case Menu.Warehouse_Tank_hujia:UIWarehouse.Instance.SetDisplayOfInstall(EquipKind.HuJia);break;
			case Menu.Warehouse_Tank_lvdai:UIWarehouse.Instance.SetDisplayOfInstall(EquipKind.LvDai);break;
			case Menu.Warehouse_Tank_paoguan:UIWarehouse.Instance.SetDisplayOfInstall(EquipKind.PaoTong);break;
		default:
			if(backUI == 0)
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
	/// 进阶界面
	/// </summary>
	void OnAdvanceCallback(GameObject _button)
	{
		UITeachSay.Instance.TeachEnd();
		targetEquip = null;
		caiLiaos.Clear();
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.advanceGUI.SetActive(true);
	}
}
