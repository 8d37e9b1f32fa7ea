/*
 * Runs a fixed, step-numbered tutorial over the menu scene. A table of NewPlayerTeach entries
 * holds each step's caption and whether the step highlights a button. ShowTeach shows an entry
 * only when the step counter stored in ServerData equals the requested step, and it advances that
 * counter before showing anything. A shown step either lifts a menu button into this panel and
 * points the bobbing arrow and circle at it, or just points at a position and lets a click on this
 * panel continue after a one-second delay. OnClick then chains certain steps straight into the
 * next one, and Update animates the arrow every frame from the values that SetArrowPosition sets.
 */
using UnityEngine;

public class UITeachSayingame : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. The first component to wake keeps the slot, and any later one destroys its own
	/// GameObject.
	/// </summary>
	private static UITeachSayingame instance;

	public GameObject SayView;
	public UILabel SayLabel;
	public GameObject[] Buttons;
	public GameObject thisButton;
	public GameObject m_bg;
	public GameObject[] posObj;

	/// <summary>
	/// Original parent of the button that ShowTeach lifts into this panel.
	/// </summary>
	private GameObject m_obj;
	private UISprite m_sprite;
	private int m_depth;
	/// <summary>
	/// Index of the step being shown, used for newPlayerTeachArr, for MenuSceneUIManager's
	/// TeachButtons and for the Buttons array.
	/// </summary>
	private int m_nowStep;
	/// <summary>
	/// Gate for OnClick. It is false while a step is being set up and becomes true only when
	/// SetClick runs after the one-second Invoke delay.
	/// </summary>
	private bool isClick;

	public GameObject m_fangyutaMask;
	public GameObject arrow;
	public GameObject circul;

	/// <summary>
	/// Vertical velocity of the arrow's bob per frame. SetArrowPosition resets it to 1 and each
	/// Update changes it by 0.2.
	/// </summary>
	private float m_movescale;
	/// <summary>
	/// Rest height that the arrow oscillates around, 25 units below the target position.
	/// </summary>
	private float m_basePosy;
	
	public static UITeachSayingame Instance
	{
		get
		{
			return instance;
		} 
	}
	
	/// <summary>
	/// Entries are looked up by the integer value of a step, so an entry's position in this array
	/// must equal its NewPlayerTeachStep value. isButton true means the step highlights a button,
	/// and an empty text hides the caption box.
	/// </summary>
	private NewPlayerTeach[] newPlayerTeachArr = {new NewPlayerTeach(true, NewPlayerTeachStep.firstInMenu, "欢迎您来到[12f953]雷霆装甲[ffffff]的世界，点击\n[12f953]关卡模式[ffffff]进入关卡模式挑战。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.firstInMap, "请点击[12f953]序章[ffffff]进入[12f953]教学关卡。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.firstInShop, "充足的[12f953]战前补给[ffffff]往往能决定一场战役的胜败！记得要善加利用哦！",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.StartGame, "请点击[12f953]出击[ffffff]，开始战斗！",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.inlv, "祝贺您顺利通过模拟训练考核，接下来是您的第一次实战任务，要好好表现哦！[12f953]（点击关卡1）",0),
		new NewPlayerTeach(false, NewPlayerTeachStep.useshandian, "闯关需要[12f953]消耗[ffffff]闪电[ffffff]，闪电每2分钟回复1点。",0),
		new NewPlayerTeach(false, NewPlayerTeachStep.zhanli, "注意！若装甲战力低于[12f953]推荐战力[ffffff]，闯关将非常困难。",0),
		new NewPlayerTeach(false, NewPlayerTeachStep.cailiao, "关卡挑战成功就可以获得[12f953]经验材料[ffffff]，用来升级装备，[12f953]点击[ffffff]图标可[12f953]查看[ffffff]详细信息！",0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.jingyinglv, "[12f953]点击[ffffff]选择[ffff00]普通[ffffff]、[12f953]精英[ffffff]、[ff00ff]地狱[ffffff]难度。\n首次挑战精英以上难度可以获得[00ffff]钻石奖励[ffffff]哦！",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.jinruzhanchang, "请点击[12f953]进入战场[ffffff]，开始第一次实战任务！",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.lv1start, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.lvviewback, string.Empty, 0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.tankejidi, "新功能[12f953]坦克基地[ffffff]已开启[ffffff]\n您可以在这里，配置装甲、合成装备等等以提升[12f953]战力[ffffff]。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.tankuplv, "[12f953]装甲升级：[ffffff]可以提升装甲的[ffff00]基本属性[ffffff]和[ffff00]技能属性[ffffff]！\n这是提升战力最简单直接的方法，请积攒金币第一时间来升级装甲。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.anzhuangpaodan, "[00ffff]装备[ffffff]可提升装甲[ffff00]对应属性[ffffff]和[ffff00]特殊属性效果\n[ffffff]我们先来给纳米坦克[12f953]更换[ffffff]一个钢铁炮弹吧！",0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.equippaodan, "点击[12f953]装备[ffffff]，给纳米坦克安装一枚炮弹。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.backtotankjidi, "[ffff00]恭喜您！炮弹装备成功！\n[ffffff]您攻击力增加了20点。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipdes, "[12f953]炮弹[ffffff]提升攻击力[12f953]   [12f953]履带[ffffff]提升移动速度\n[12f953]装甲[ffffff]提升生命值   [12f953]炮筒[ffffff]提升子弹速度\n不同的装备还能激活特殊属性，要切记！",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.gotoupequip, "[ffff00]装备强化[00ffff]功能已开启，\n[ffffff]我们去给[12f953]钢铁炮弹[ffffff]强化一下！",0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.equipsel, "[12f953]点击选择[ffffff]一个想要强化的装备。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipselitem, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipselbox, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipselbylist, "请选择[12f953]经验材料[ffffff]\n[ffff00]（强化用的经验材料可以通过[12f953]故事模式关卡[ffffff]获得。）", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipenter, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipqianghuabutton, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.equipqianghuabutton2, "[ffff00]恭喜您！钢铁炮弹等级提升！\n[ffffff]攻击力增加了120点。",0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.qianghuaBack, "装备的强化是需要消耗一定数量金币的，完成[12f953]主线任务[ffffff]能获得大量金币、钻石、材料。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.qianghuaBack2, string.Empty, 0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_InButton, "总部下达了最新的[12f953]任务指示[ffffff]，咱们去看一下吧！",0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_GotoButton, "完成[ffff00]主线任务[ffffff]可以得到丰厚的奖励！\n[12f953]点击前往[ffffff]可以快速去到相应界面。",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_inLv2, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_inGame, string.Empty, 0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_go, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.defta, "[00ffff]磁暴防御塔[ffffff]火力非常强大，可以有效阻止一切来犯之敌！\n[12f953]点击基座，建造一个防御塔！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.fustinstall, "点击[12f953]立即安装[ffffff]，就可以建造磁暴防御塔了！", 0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.mession_Back, "恭喜你！完成了主线任务，让我们立刻去领取奖励！",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission_gift_InButton, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission_gift_GetButton, "主线任务是您一步步提升装甲实力的最佳向导，迷茫时就请相信组织吧！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission_gift_CloseButton, string.Empty, 0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_inbutton, "坦克的升级、装备的升级合成都需要一定额度的金币和钻石.\n[12f953]点击[ffffff]进入[12f953]商城[ffffff]界面。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_backbutton, "这里可以购买[ffff00]金币[ffffff]、[00ffff]钻石、[00ffff]闪电，[ffffff]惊喜大折扣，买的越多送的越多！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_des, string.Empty, 0),	
		new NewPlayerTeach(true, NewPlayerTeachStep.iap_firstGift, "好消息！首次光临商城，总部通过[12f953]邮箱[ffffff]赠送了50钻石、500金币，一会记着去领取。", 0),
		
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_tankBaseB, "主线任务完成奖励了2个[ffff00]钢铁装甲碎片，[ffffff]现在我们可以去坦克基地进阶一件白色装备了。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_upB, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_selEquip, "点击选择[12f953]钢铁装甲碎片。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_selItemType, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_selItem, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_up, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_success, "恭喜！您进阶合成了一件白色[ffff00]钢铁装甲!\n[ffffff]记着去坦克基地装备上它。", 0),
		
		
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_back, "为了提高您的技战术水平，总部开设了一个[12f953]虚拟竞技场[ffffff]，让我们一起看看吧。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.upequip_back2, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_InButton, "[ffff00]无尽模式[00ffff]已经开启！\n[ffffff]请点击进入。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say1, "总部[12f953]每周[ffffff]会随机分配其他玩家与您同场竞技！您可以[ffff00]点击查看[ffffff]他们的[12f953]装甲等级[ffffff]和[12f953]装备配置[ffffff]！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say2, "每日竞技榜[00ffff]每天[00ffff]结算[ffffff]，并根据您的[00ffff]排名[ffffff]分发勋章。\n[12f953]（您可以在邮箱中领取勋章奖励）", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_userspace, "[12f953]勋章[ffffff]可以[12f953]提升您的军衔等级。\n具体信息您可以到[12f953]玩家空间[ffffff]去查看。", 0),
		new NewPlayerTeach(false, NewPlayerTeachStep.infinitylv_userspace_say1, "这里就是您的[12f953]军衔等级\n[ffffff]收集足够的勋章，还可以兑换超级坦克[12f953]合金弹头[ffffff]。", 0),
		new NewPlayerTeach(false, NewPlayerTeachStep.infinitylv_userspace_say2, "这里是您的[ffff00]玩家ID[ffffff]，以后[12f953]领奖[ffffff]需要的时候，记得上这来找哦！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_userspace_Back, "了解了每日竞技的规则，接下来就去竞技场证明自己吧！",0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say3, "选中其他玩家，可以申请他为[ffff00]好友[ffffff]。点击[ffff00]选择助战[ffffff]，邀请好友与您一起上阵杀敌！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_say4, "您可以选择[ffff00]玩家助战[ffffff]和[ffff00]好友助战[ffffff]，好友助战结算后的奖励加成更多！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_friendHelpB, "选择[ffff00]好友助战[ffffff]，您的好友就会与您一同出现在战场上，与您并肩杀敌！\n点击进入好友助战页面。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_selFriend, "选择你的好友[12f953]雷霆蜘蛛[ffffff]，让好基友助你一臂之力。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_readyB, string.Empty, 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.infinitylv_Go, "注意！竞技场不光是提升技巧，也是获得[12f953]装备[ffffff]的主要途径！\n每个关卡都有一定几率获得装备奖励！", 0),
		
		
		new NewPlayerTeach(true, NewPlayerTeachStep.skill_1, "[ffff00]每种装甲都有自己独有的技能\n[ffffff]当CD时间结束后，[00ffff]点击[ffffff]技能图标，就可以[00ffff]释放[ffffff]技能啦！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.skill_2, "提升装甲的等级可以\n[00ffff]减少[ffffff]技能的[ffff00]CD时间\n[00ffff]增加[ffffff]技能的[ffff00]持续时间", 0),
		
		
		new NewPlayerTeach(true, NewPlayerTeachStep.worldLB_comeByGame, "[ffff00]世界排行[00ffff]功能开启\n我们去看看高富帅白富美们都喜欢什么样的装甲吧！", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.worldLB_say1, "世界排行榜，是根据个人战力排名的，每小时会自动刷新一次！", 0),
		
		
		new NewPlayerTeach(true, NewPlayerTeachStep.worldLB_Back, "总部又派发了[12f953]新的任务[ffffff]，去看看。", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission2_email, "邮件", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission2_friend, "好友", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission2_active, "活跃度", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.mission2_mission, "任务", 0),
		new NewPlayerTeach(true, NewPlayerTeachStep.teachend, string.Empty, 0),
		};
	
	void Awake ()
	{		
		// A second instance removes itself, so Instance keeps pointing at the first one.
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}

		// Starts the caption at the first anchor. ShowTeach moves it to the second anchor unless
		// the target's local y is negative.
		SayView.transform.position = posObj[0].transform.position;
	}

	private void OnEnable()
	{
		// Re-enabling always starts with clicks blocked, the mask hidden and the arrow reset to
		// the panel origin.
		isClick = false;
		m_fangyutaMask.SetActive(false);
		SetArrowPosition(new Vector3(0, 0, 0));
	}


	/// <summary>
	/// Click handler for this panel. It does nothing until SetClick has run for the current step.
	/// </summary>
	private void OnClick()
	{
		if(isClick == true)
		{
			TeachEnd();
			// The stored counter now holds the value after the step just shown, so these cases
			// chain straight into the following step. ShowTeach still refuses if that step's enum
			// value differs from the counter.
			switch(ServerData.Instance.database.mTeachStep)
			{
			case 3:
				ShowTeach(NewPlayerTeachStep.StartGame);
				break;
			case 6:
				ShowTeach(NewPlayerTeachStep.zhanli);
				break;
			case 7:
				ShowTeach(NewPlayerTeachStep.cailiao);
				break;
			case 8:
				ShowTeach(NewPlayerTeachStep.jingyinglv);
				break;
			}
		}
	}

	public bool TeachEnd()
	{
		return false;
	}

	/// <summary>
	/// Returns false and changes nothing when the stored counter differs from the step's value, so
	/// a call for an old or future step has no effect.
	/// </summary>
	public bool ShowTeach(NewPlayerTeachStep step)
	{
		if( ServerData.Instance.database.mTeachStep !=(int) step)
		{
			return false;
		}
		m_nowStep = (int)step;
		// The counter advances before anything is displayed, so a step can be entered at most once
		// even if its display is cut short.
		ServerData.Instance.database.mTeachStep =(int) step + 1;
		// When the advance reaches 100, nothing is displayed and the call still returns true.
		if(ServerData.Instance.database.mTeachStep == 100)
		{
			Debug.Log("NewPlayerTeachStep.backlblayer");
			return true;
		}
		
		// The arrow, circle, background and caption are reset for every step before one of the
		// branches below decides what to highlight.
		arrow.SetActive(false);
		circul.SetActive(false);

		m_bg.SetActive(true);
		isClick = false;
		gameObject.SetActive(true);
		SayView.SetActive(true);
		if(newPlayerTeachArr[m_nowStep].text == string.Empty)
		{
			SayView.SetActive(false);
		}
		else
		{
			SayLabel.text = newPlayerTeachArr[m_nowStep].text;
		}
		// Default caption anchor. Each branch below moves the caption to posObj[0] when the
		// target's local y is negative.
		SayView.transform.position = posObj[1].transform.position;
		thisButton = null;
		
		Debug.Log("UITeachSay : step " + m_nowStep);
		
		// Point-only step. The arrow is aimed at the TeachButtons entry's position without moving
		// that object, the background is hidden and clicks are allowed after one second.
		if(newPlayerTeachArr[m_nowStep].isButton == false)
		{
			Debug.Log("UITeachSay : isButton false");

			// This is the entry's local position in its own parent's space, used unchanged as a
			// position inside this panel.
			Vector3 pos = MenuSceneUIManager.Instance.TeachButtons[m_nowStep].transform.localPosition;

			if(pos.y < 0)
			{
				SayView.transform.position = posObj[0].transform.position;
			}
			SetArrowPosition(pos);
			
			arrow.SetActive(true);
			circul.SetActive(true);
			
			m_bg.SetActive(false);

			Invoke("SetClick", 1.0f);
		}
		else if(MenuSceneUIManager.Instance.TeachButtons[m_nowStep] != null)
		{
			// Button step. The button and its parent are remembered, then the button is moved
			// under this panel.
			thisButton = MenuSceneUIManager.Instance.TeachButtons[m_nowStep];
			m_obj = MenuSceneUIManager.Instance.TeachButtons[m_nowStep].transform.parent.gameObject;
			MenuSceneUIManager.Instance.TeachButtons[m_nowStep].SetActive(false);
			// Read before reparenting because assigning transform.parent keeps the world position
			// and so changes localPosition. Writing the saved value back afterwards puts the
			// button at the same local coordinates inside this panel, with z set to 0.
			Vector3 pos = MenuSceneUIManager.Instance.TeachButtons[m_nowStep].transform.localPosition;
			pos = new Vector3(pos.x,pos.y, 0);
			MenuSceneUIManager.Instance.TeachButtons[m_nowStep].transform.parent = gameObject.transform;
			MenuSceneUIManager.Instance.TeachButtons[m_nowStep].SetActive(true);
			MenuSceneUIManager.Instance.TeachButtons[m_nowStep].transform.localPosition = pos;


			if(pos.y < 0)
			{
				SayView.transform.position = posObj[0].transform.position;
			}
			SetArrowPosition(pos);
			
			arrow.SetActive(true);
			circul.SetActive(true);
		}
		else if(m_nowStep == 34)
		{
			// Fallback used only for step index 34 when TeachButtons has no entry. It takes the
			// button from this component's own Buttons array and lifts it the same way, but keeps
			// the button's original z.
			thisButton = Buttons[m_nowStep];
			m_obj = Buttons[m_nowStep].transform.parent.gameObject;
			Buttons[m_nowStep].SetActive(false);
			Vector3 pos = Buttons[m_nowStep].transform.localPosition;
			Buttons[m_nowStep].transform.parent = gameObject.transform;
			Buttons[m_nowStep].SetActive(true);
			Buttons[m_nowStep].transform.localPosition = pos;

			if(pos.y < 0)
			{
				SayView.transform.position = posObj[0].transform.position;
			}
			SetArrowPosition(pos);
			
			arrow.SetActive(true);
			circul.SetActive(true);
		}
		else
		{
			// No target at all: only the caption is shown, and clicks are enabled after one
			// second.
			Debug.Log("UITeachSay : no button");
			Invoke("SetClick", 1.0f);
		}
		
		
		return true;
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming it breaks both delayed calls in ShowTeach.
	/// </summary>
	void SetClick()
	{
		isClick = true;
	}
	
	/// <summary>
	/// Puts the circle on the target and the arrow 20 units below it, and restarts the bob with
	/// velocity 1 around a rest height 25 below the target. Example: a target y of 100 gives an
	/// arrow y of 80 and a rest height of 75.
	/// </summary>
	public void SetArrowPosition(Vector3 pos)
	{
		arrow.transform.localPosition = new Vector3(pos.x, pos.y - 20, pos.z);
		circul.transform.localPosition = pos;
		
		m_movescale = 1;
		m_basePosy = pos.y - 25;
	}
	
	/// <summary>
	/// Spring-like bob that changes each frame, not scaled by Time.deltaTime. Above the rest height
	/// the velocity drops by 0.2, below it the velocity rises by 0.2. From the example start (y 80,
	/// rest 75, velocity 1), y goes 80.8, 81.4, 81.8 and peaks near 82 as the velocity reaches
	/// zero. It then falls past 75 and swings back, oscillating around the rest height.
	/// </summary>
	void Update()
	{
		
		if (arrow.transform.localPosition.y > m_basePosy)
		{
			m_movescale -= 0.2f;
		}
		else
		{
			m_movescale += 0.2f;
		}
		
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + m_movescale, arrow.transform.localPosition.z);
		// The circle's scale is recomputed each frame from the arrow's x scale plus velocity times
		// 0.04, so it pulses with the arrow's speed rather than accumulating. With an arrow scale
		// of 1 and velocity 1, the circle's scale is 1.04. The two-argument Vector3 leaves z at 0.
		circul.transform.localScale = new Vector3(arrow.transform.localScale.x + m_movescale * 0.04f, arrow.transform.localScale.x + m_movescale * 0.04f);
	}
}
