/*
 * Drives the new-player tutorial overlay: a singleton that shows a speech view, an arrow and a
 * pulsing circle over whichever menu button the player should press next. Awake publishes the
 * instance and parks the speech view at the first anchor. OnEnable resets the click flag, the
 * tower mask and the arrow. When click-to-continue is armed, OnClick reads the saved tutorial step
 * from ServerData and opens the matching follow-up text. SetButton pulls one of
 * MenuSceneUIManager's tutorial buttons under this object and aims the arrow at it. Update then
 * bobs the arrow around a base height every frame and scales the circle with it.
 */
using UnityEngine;

public class UITeachSay : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and read through Instance; the last UITeachSay to wake wins, and Instance is
	/// null until one has.
	/// </summary>
	static UITeachSay instance;
	public GameObject SayView;
	public UILabel SayLabel;

	public GameObject[] Buttons;
	public GameObject thisButton;
	public GameObject m_bg;
	/// <summary>
	/// Anchor objects for the speech view; index 0 is the default spot, used both at Awake and
	/// whenever the target button sits below this object's origin.
	/// </summary>
	public GameObject[] posObj;

	GameObject m_obj;
	UISprite m_sprite;
	/// <summary>
	/// Index into MenuSceneUIManager.TeachButtons that SetButton operates on; it must be in range
	/// for that array before SetButton runs.
	/// </summary>
	int m_depth;
	int m_nowStep;
	/// <summary>
	/// When true, a click on this object advances the tutorial. It is raised only by SetClick and
	/// cleared on every OnEnable.
	/// </summary>
	bool isClick;

	public GameObject m_fangyutaMask;
	public GameObject tanks;

	/// <summary>
	/// Step that DelayTime re-shows once the input blocker is closed.
	/// </summary>
	NewPlayerTeachStep t_step;
	public static UITeachSay Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Script for every tutorial step: each entry pairs a NewPlayerTeachStep with a flag, the text
	/// for SayLabel and a number. Bracketed six-digit hex codes switch the NGUI label colour for
	/// the text that follows, and "\n" breaks the line. Several entries have empty text.
	/// </summary>
	NewPlayerTeach[] newPlayerTeachArr = new NewPlayerTeach[]
	{
		new NewPlayerTeach(true, NewPlayerTeachStep.firstInMenu,"欢迎您来到[12f953]雷霆装甲[ffffff]的世界，请点击\n[12f953]关卡模式[ffffff]进入战场！",0.5f),
		new NewPlayerTeach(true, NewPlayerTeachStep.firstInMap,"请点击[12f953]序章[ffffff]进入[12f953]教学关卡。", 0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.firstInShop,"充足的[12f953]战前补给[ffffff]往往能决定一场战役的胜败！记得要善加利用哦！", 0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.StartGame,"请点击[12f953]出击[ffffff]，开始战斗！", 0.5f),
		new NewPlayerTeach(true, NewPlayerTeachStep.inlv,"祝贺您顺利通过模拟训练考核，接下来是您的第一次实战任务，要好好表现哦！[12f953]\n（点击关卡1）", 0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.useshandian,"闯关需要[12f953]消耗[ffffff]闪电[ffffff]，闪电2分钟回复1点。", 0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.zhanli,"注意！若装甲战力低于[12f953]推荐战力[ffffff]，闯关将非常困难。", 0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.cailiao,"关卡挑战成功就可以获得[12f953]经验材料[ffffff]，用来升级装备，[12f953]点击[ffffff]图标可[12f953]查看[ffffff]详细信息！", 0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.jingyinglv,"点击[ffffff]选择[00ffff]普通[ffffff]、[12f953]精英[ffffff]、[ff0000]地狱[ffffff]难度。\n首次挑战精英以上难度能获得[00ffff]钻石[ffffff]奖励[ffffff]！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.jinruzhanchang,"请点击[12f953]进入战场[ffffff]，开始第一次实战任务！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.lv1start,"",0.5f),
		new NewPlayerTeach(true, NewPlayerTeachStep.lvviewback,"",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.tankejidi,"新功能[00ffff]坦克基地[ffffff]已开启[ffffff]\n您可以在这里，配置装甲、合成装备等等以提升[12f953]战力[ffffff]。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.tankuplv,"[12f953]装甲升级：\n[ffffff]可以提升装甲的[00ffff]基本属性[ffffff]和[00ffff]技能属性[ffffff]！\n这是提升战力最简单直接的方法。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.anzhuangpaodan,"[00ffff]装备[ffffff]可提升装甲的[00ffff]对应属性[ffffff]和[0fffff]特殊效果[ffffff]。\n[ffffff]我们来给纳米坦克更换一个[00ffff]钢铁炮弹[ffffff]吧！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equippaodan,"点击[12f953]装备[ffffff]，给纳米坦克安装一枚炮弹。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.backtotankjidi,"[ffff00]恭喜您！炮弹装备成功！\n[ffffff]您攻击力增加了20点。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipdes,"[12f953]炮弹[ffffff]提升攻击力[12f953]   [12f953]履带[ffffff]提升移动速度\n[12f953]装甲[ffffff]提升生命值   [12f953]炮筒[ffffff]提升子弹速度\n不同的装备还能激活特殊属性，要切记！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.gotoupequip,"[00ffff]装备强化[ffffff]功能已开启！！！\n[ffffff]我们去给[12f953]钢铁炮弹[ffffff]强化一下。",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipsel,"[12f953]点击选择[ffffff]一个想要强化的装备。",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipselitem,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipselbox,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipselbylist,"请选择[00ffff]经验材料[ffffff]。\n[12f953]（经验材料可以在[12f953]故事模式[12f953]中获得）",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipenter,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipqianghuabutton,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipqianghuabutton2,"[ffff00]恭喜您！钢铁炮弹等级提升！\n[ffffff]攻击力增加了120点。",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.qianghuaBack,"装备强化需要消耗一定数量的金币，完成[12f953]主线任务[ffffff]能获得[00ffff]金币[ffffff]、[00ffff]钻石[ffffff]、[00ffff]经验素材[ffffff]！",0.2f),
		new NewPlayerTeach(true, NewPlayerTeachStep.qianghuaBack2,"",0.2f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_InButton,"总部下达了最新的[12f953]任务指示[ffffff]，咱们去看一下吧！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_GotoButton,"完成主线任务可以得到丰厚的[12f953]奖励[ffffff]！\n点击[12f953]前往[ffffff]可以快速去到相应界面。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_inLv2,"",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_inGame,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_go,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.defta,"据说基地防御塔火力非常强大，可以有效阻止一切来犯之敌！先[12f953]建造[ffffff]一个试试！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.fustinstall,"点击[12f953]立即安装[ffffff]，就可以建造磁暴防御塔了！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_Back,"[ffff00]恭喜你！完成了主线任务！\n[ffffff]我们快去总部领取任务奖励吧。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission_gift_InButton,"",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission_gift_GetButton,"[ffff00]恭喜你获得了两件[12f953]钢铁炮管碎片[ffff00]！[ffffff]\n主线任务是一步步提升战力的最佳向导，迷茫时就请相信组织吧！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission_gift_CloseButton,"",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_inbutton,"请[12f953]点击[ffffff]进入[12f953]商城[ffffff]界面。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_backbutton,"这里可以购买[00ffff]金币[ffffff]、[00ffff]钻石、[00ffff]闪电，\n[ffff00]惊喜大折扣，买的越多，送的就越多！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_des,"",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_firstGift,"好消息！首次光临商城，总部通过[12f953]邮箱[ffffff]赠送了50钻石、500金币，一会记着去领取。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_tankBaseB,"收集到2个[00ffff]钢铁炮管碎片[ffffff]。\n[ffffff]我们可以去坦克基地[12f953]进阶[ffffff]一件白色装备！",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_upB,"",0.5f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_selEquip,"点击选择[12f953]钢铁炮管碎片。",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_selItemType,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_selItem,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_up,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_success,"[ffff00]恭喜您！钢铁炮管进阶成功！\n[ffffff]记着去坦克基地装备上它。",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_back,"为了提高您的技战术水平，总部开设了一个[12f953]虚拟竞技场[ffffff]，让我们一起看看吧。",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_back2,"",0.2f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_InButton,"[ffff00]无尽挑战模式[00ffff]已经开启！\n[ffffff]请点击进入。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say1,"总部[12f953]每周[ffffff]会分配其他玩家与您同场竞技！[00ffff]点击查看[ffffff]他们的[00ffff]装甲等级[ffffff]和[00ffff]装备配置[ffffff]。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say2,"每日竞技榜会在[00ffff]每天凌晨2:30结算[ffffff]，并根据您的[00ffff]当日排名[ffffff]派发[ffffff]勋章[ffffff]奖励。\n[12f953]（勋章奖励将通过邮件式发放）",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_userspace,"[00ffff]勋章[ffffff]可以提升您的[00ffff]军衔等级[ffffff]。\n具体信息您可以到[00ffff]玩家空间[ffffff]去查看。",0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.infinitylv_userspace_say1,"这里就是您的[00ffff]军衔等级\n[ffffff]收集300枚勋章，还可以兑换超级坦克[ffff00]\n合金弹头[ffffff]。",0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.infinitylv_userspace_say2,"这里是您的[ffff00]玩家ID[ffffff]，[12f953]领奖[ffffff]需要的时候，记得上这来找哦！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_userspace_Back,"咱们去虚拟竞技场，实际体验一下吧！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say3,"选中其他玩家，可以申请他为[00ffff]好友[ffffff]。\n点击[ffff00]选择助战[ffffff]，邀请好友一起上阵杀敌！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say4,"您可以选择[00ffff]玩家助战[ffffff]或[00ffff]好友助战[ffffff]。\n同等战力，好友助战的[12f953]得分加成[ffffff]是玩家助战的一倍！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_friendHelpB,"点击进入[00ffff]好友助战[ffffff]页面。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_selFriend,"选择你的好友[12f953]雷霆蜘蛛[ffffff]，让好基友助你一臂之力。",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_readyB,"",0.3f),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_Go,"[ff00ff]重要提示：\n[ffffff]竞技场中挑战的关卡越多，越有机会获得[12f953]高阶装备[ffffff]奖励的哦！",0.5f),
		new NewPlayerTeach(true, NewPlayerTeachStep.skill_1,"0",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.skill_2,"0",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.worldLB_comeByGame,"[ffff00]世界排行[00ffff]功能开启\n[ffffff]我们去看看高富帅都喜欢什么样的装甲！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.worldLB_say1,"世界排行榜，是根据个人战力排名的，每小时会自动刷新一次！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.worldLB_Back,"总部又派发了[12f953]新的任务[ffffff]，去看看。",0.0f),  
		new NewPlayerTeach(false, NewPlayerTeachStep.mission2_email,"这是您的[12f953]邮箱[ffffff]，好友申请、系统奖励，都可以到这里来查看领取！",0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.mission2_friend,"这里是您的[12f953]好友列表[ffffff]，添加好友最多可以获得[00ffff]115个钻石奖励[ffffff]！",0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.mission2_active,"别忘记每天领取丰厚的[00ffff]活跃度奖励[ffffff]哦！",0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.mission2_tansuo,"[12f953]星际探索[ffffff]中可以快速获得[00ffff]高阶装备[ffffff]、[00ffff]高级经验素材[ffffff]，是提升战力最有效的方法！",0.0f),
		new NewPlayerTeach(false, NewPlayerTeachStep.mission2_huodong,"关注[ffff00]官方活动[ffffff]，完成[00ffff]日常活动任务[ffffff]能获得极为丰厚的[00ffff]奖励[ffffff]，会让您再万千玩家中脱颖而出！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission2_mission,"总部发来了新的任务，我们快去集合吧！",0.0f),
		new NewPlayerTeach(true, NewPlayerTeachStep.teachend,"",0.0f),  
        #region linTestCode
        new NewPlayerTeach(true, NewPlayerTeachStep.equipjinjie,"装备的强化是需要消耗一定数量金币的，完成[12f953]主线任务[ffffff]能获得大量金币、钻石、材料。",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.jinjieselbox,"装备分为白、[12f953]绿[ffffff]、[32c8ff]蓝[ffffff]、[c000ff]紫[ffffff]、[c000ff]紫+1[ffffff]5个阶级，[12f953]相同颜色[ffffff]的两个[12f953]满级[ffffff]装备就可以进阶为[12f953]下一阶[ffffff]的装备，请您先[12f953]选择[ffffff]一个装备。",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.jinjiesel,"",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.backtojinjieview,"当您有[12f953]两件满级[ffffff]的白装后就可以进来[12f953]进阶[ffffff]绿装了。",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.backjinjieview,"关于装备的教学基本已经完毕，点击[12f953]返回[ffffff]咱们去故事模式继续闯关吧！",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.inlv2_1,"",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.inlv2_2,"",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.inlv2,"前线传来紧急求援，立即出发！进入[12f953]关卡2[ffffff]。",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.inlv2_3,"",0.0f),
        new NewPlayerTeach(true, NewPlayerTeachStep.inlv2_4,"",0.0f),
        #endregion
	};

	/// <summary>
	/// Pointer sprite; SetArrowPosition places it 20 units below the target, and Update makes it
	/// bob.
	/// </summary>
	public GameObject arrow;
	/// <summary>
	/// Ring drawn on the target itself; Update rescales it in step with the arrow's motion.
	/// </summary>
	public GameObject circul;

	void Awake()
	{
		instance = this;

		// Requires posObj to have at least one element, or Awake throws.
		SayView.transform.position = posObj[0].transform.position;
	}

	void OnEnable()
	{
		// The spare tank model is hidden on enable except when the saved step is one of these six
		// values, where it stays as it is.
		if(ServerData.Instance.database.mTeachStep != 18 && ServerData.Instance.database.mTeachStep != 55 && ServerData.Instance.database.mTeachStep != 60 
			&& ServerData.Instance.database.mTeachStep != 56 && ServerData.Instance.database.mTeachStep != 61 && ServerData.Instance.database.mTeachStep != 62)
		{
			Tank2DModelManager.Instance.SetHideTank();
		}
		isClick = false;
		m_fangyutaMask.SetActive(false);
		// Resetting to the origin also resets the bobbing state, so the arrow starts from rest
		// rather than keeping speed from a previous target.
		SetArrowPosition(new Vector3(0f,0f,0f));
		// Instance equals this once Awake has run, so this repeats the mask hide two lines above.
		Instance.m_fangyutaMask.SetActive(false);
	
	}
	
	void OnDisable()
	{
	}

	/// <summary>
	/// Unity/NGUI click callback on this object. It does nothing unless SetClick armed it, so
	/// clicks on an unarmed overlay are ignored.
	/// </summary>
	void OnClick()
	{
		if(isClick)
		{
			// The current step is closed before the next one is chosen; the choice below reads the
			// persisted mTeachStep, not any local field.
			TeachEnd();
			// Only these six saved steps have a click-to-continue follow-up; any other value just
			// ends the current teach.
			switch(ServerData.Instance.database.mTeachStep)
			{
			case (int)NewPlayerStep.fisrtInEquip:
				ShowTeach(NewPlayerTeachStep.StartGame);
				break;

			case (int)NewPlayerStep.thrid:
				ShowTeach(NewPlayerTeachStep.zhanli);
				break;

			case (int)NewPlayerStep.fourth:
				ShowTeach(NewPlayerTeachStep.cailiao);
				break;

			case (int)NewPlayerStep.setfour:
				ShowTeach(NewPlayerTeachStep.jingyinglv);
				break;

			case (int)NewPlayerStep.xinshoumail:
				ShowTeach(NewPlayerTeachStep.infinitylv_userspace_say2);
				break;
			case (int)NewPlayerStep.xinshoumail2:
				ShowTeach(NewPlayerTeachStep.infinitylv_userspace_Back);
				break;
			}
		}
	}

	/// <summary>
	/// Releases the global input ban first so the player can touch the step about to be shown, then
	/// shows t_step.
	/// </summary>
	public void DelayTime()
	{
		M_UIInputBan.Instance.Close();
		ShowTeach(t_step);
		
	}

	public bool TeachEnd()
	{
		

		return true;
	}
	
	public bool ShowTeach(NewPlayerTeachStep step)
	{
		return false;
	}

	/// <summary>
	/// Moves the tutorial button for m_nowStep under this overlay so it renders above the dimmed
	/// screen, then aims the arrow at it.
	/// </summary>
	private void SetButton()
	{
		
		// Deactivating, reparenting and reactivating makes the button's components run their
		// disable/enable callbacks under the new parent.
		MenuSceneUIManager.Instance.TeachButtons[m_nowStep].SetActive(false);
		MenuSceneUIManager.Instance.TeachButtons[m_nowStep].transform.parent = gameObject.transform;
		MenuSceneUIManager.Instance.TeachButtons[m_nowStep].SetActive(true);
		// Setting transform.parent keeps the world position, so this local position is now
		// relative to this overlay, in the same space as the arrow and circle.
		Vector3 pos = MenuSceneUIManager.Instance.TeachButtons[m_nowStep].transform.localPosition;
		// Z is flattened so the arrow and ring stay on the overlay's plane whatever depth the
		// button had.
		pos = new Vector3(pos.x,pos.y,0f);
		// For a button in the lower half, the speech view goes back to the first anchor; otherwise
		// it stays where it was.
		if(pos.y < 0)
		{
			SayView.transform.position = posObj[0].transform.position;
		}
		SetArrowPosition(pos);

		arrow.SetActive(true);
		circul.SetActive(true);
	}

	void SetClick()
	{
		isClick = true;

	}
	/// <summary>
	/// Also resets the bob: speed 1 and a base 25 units below the target. For a target at y=100 the
	/// arrow starts at 80 with base 75, so it begins 5 units above its rest line.
	/// </summary>
	public void SetArrowPosition(Vector3 pos)
	{
		arrow.transform.localPosition = new Vector3(pos.x,pos.y-20,pos.z);
		circul.transform.localPosition = pos;
		m_movescale = 1.0f;
		// The base is 5 units lower than the arrow's start height, so the first Update frames
		// always pull the arrow downward.
		m_basePosy = pos.y-25;
	}

	/// <summary>
	/// Current bob speed in units per frame; Update changes it by 0.2 each frame.
	/// </summary>
	float m_movescale;
	/// <summary>
	/// Rest height the bob oscillates around.
	/// </summary>
	float m_basePosy;

	/// <summary>
	/// Per-frame spring-like bob. Above the base the speed drops by 0.2, and below it the speed
	/// rises by 0.2. Starting at 80 with base 75 and speed 1, the arrow moves to 80.8, then 81.4,
	/// then 81.8, then 82.0, then peaks and falls back past 75. The motion depends on frame rate
	/// because no deltaTime is used.
	/// </summary>
	void Update()
	{
		// Unlike the ring, the arrow must exist; a missing arrow throws here every frame.
		if(arrow.transform.localPosition.y > m_basePosy)
		{
			m_movescale -= 0.2f;
		}
		else
		{
			m_movescale += 0.2f;
		}

		Vector3 pos = arrow.transform.localPosition;
		arrow.transform.localPosition = new Vector3(pos.x,pos.y+m_movescale,pos.z);
		// The ring's size follows the arrow's x scale plus 0.04 per unit of speed. With an arrow
		// scale of 1 and speed 1 the ring is 1.04. The two-argument Vector3 sets z scale to 0.
		circul.transform.localScale = new Vector3(arrow.transform.localScale.x + m_movescale*0.04f, arrow.transform.localScale.x+m_movescale*0.04f);
		
	}
}
