/*
 * Shows a random tip in the first label each time the object is enabled.
 */
using UnityEngine;

public class PromptCut : MonoBehaviour {

    public UILabel[] labels;
    private string[] prompts = { "[00deff]今天命运抽奖的5次免费机会，您都用完了吗？", 
    "[00deff]你造吗？夺宝十次，必得一件紫装哦！",  
    "[00deff]只要完成装备夺宝模式中的关卡任务，下一关就能进入奖励关卡！",
    "[00deff]提升装甲、驾驶员、装备都可以提升战力呦！", 
    "[00deff]升级护甲，可以增加战车生命值！",  
    "[00deff]升级炮弹，可以增加战车的攻击力！", 
    "[00deff]想获得“装备”就去“装备夺宝模式“挑战吧！",  
    "[00deff]挑战关卡模式，有几率获得“装备进阶材料”！", 
    "[00deff]挑战精英模式，有几率获得“装甲升星材料”！",  
    "[00deff]挑战地狱模式，有几率获得“驾驶员芯片”！", 
    "[00deff]完成每日的活跃度任务后，记得领取超赞奖励哦！",  
    "[00deff]首次充值购买任意钻石礼包，即可开启超神装甲“混沌蜘蛛”！", 
    "[00deff]装备夺宝模式中若未在2分钟内解决战斗，敌人将进入狂暴状态！", 
    "[00deff]每天中午12:00到14:00，每晚19:00到21:00\r\n可分别免费领取两次50点闪电！",  
    "[00deff]同等战力，好友助战的得分加成是玩家助战两倍！",  
    "[00deff]每日前3次助战消耗金币，之后助战就会消耗钻石了！" };

	// Use this for initialization
	void OnEnable () {
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to
        // prompts.Length - 1 can come up, including a repeat of the last tip. Requires labels to
        // hold at least one element.
        labels[0].text = prompts[Random.Range(0, prompts.Length)];
	}
}
