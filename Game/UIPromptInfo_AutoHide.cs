/*
 * Self-removing toast: SetPrompt writes a message for the given PromptInfo and schedules DestroyUI
 * after 2 seconds. This class has its own switch, so its text for a PromptInfo value can differ
 * from UIPromptInfo's. Two cases instead destroy the toast at once and open the level-times reset
 * UI.
 */
using UnityEngine;

public class UIPromptInfo_AutoHide : MonoBehaviour
{
    public UILabel textInfo;

    public void SetPrompt(PromptInfo p_info)
    {
        // Values with no case show an empty label but are still removed after 2 seconds.
        string str = string.Empty;
        switch (p_info)
        {
            case PromptInfo.EndessModeUnlock:
                str = "通关普通副本第6关后开启！";
                break;
            case PromptInfo.PVPModelUnlock:
                str = "通关普通副本第25关后开启！";
                break;
            case PromptInfo.DriverUnlock:
                str = "通关普通副本第20关后开启！";
                break;
            case PromptInfo.DuoBaoUnlock:
               str = "通关普通副本第5关后开启！";
               break;
            case PromptInfo.LockJingYingLevel:
                str = "通关普通副本第10关后开启！";
                break;
            case PromptInfo.LockDiYuLevel:
                str = "通关普通副本第20关后开启！";
                break;
            case PromptInfo.EquipSystem:
                str = "通关普通副本第5关后开启！";
                break;
            case PromptInfo.LackOfFight1200:
                str = "战力不足1200，无法购买成长基金";
                break;
            case PromptInfo.upStarLv:
                str = "等级不足，无法进阶装甲";
                break;
            case PromptInfo.maxStarLv:
                str = "装甲星级已满，无法进阶";
                break;
            case PromptInfo.LackOfExpBall:
                str = "能源核心不足，无法升级";
                break;
            case PromptInfo.lackOfJiFen:
                str = "积分不足，无法购买";
                break;
            case PromptInfo.lackOfTiaoZhanBi:
                str = "挑战币不足，无法购买";
                break;
            case PromptInfo.lackOfSaoDangStar:
                str = "三星通关开启扫荡功能";
                break;
            case PromptInfo.lackOfTiaoZhanTime:
                // For exhausted attempts the toast is removed at once and the ResetLevelTimes UI
                // is opened instead. The return skips both the text assignment and the 2-second
                // timer, so str is never displayed here. LackOfLevelTimes below takes the same
                // path.
                str = "该关卡挑战次数已达本日上限";
                DestroyUI();
                UIMananger.Instance.InstantiateUI(GameUI.ResetLevelTimes);
                return;
            case PromptInfo.lackOfUpStarTankMaterial:
                str = "材料不足，无法升星！";
                break;
            case PromptInfo.lackOfJinJieEquipMaterial:
                str = "材料不足，无法进阶！";
                break;
            case PromptInfo.lackOfVipLv:
                str = "您尚未领取尊享礼包!";
                break;
            case PromptInfo.LackOfExpLevel01:
                str = "通关普通副本第10关后开启！";
                break;
            case PromptInfo.LackOfExpLevel02:
                str = "通关普通副本第20关后开启！";
                break;
            case PromptInfo.LackOfExpLevel03:
                str = "通关普通副本第30关后开启！";
                break;
            case PromptInfo.LackOfGoldLevel01:
                str = "通关普通副本第7关后开启！";
                break;
            case PromptInfo.LackOfGoldLevel02:
                str = "通关普通副本第15关后开启！";
                break;
            case PromptInfo.LackOfGoldLevel03:
                str = "通关普通副本第25关后开启！";
                break;
            case PromptInfo.lackOfSaoDangTime:
                str = "扫荡劵不足！";
                break;
            case PromptInfo.Null:
                str = "敬请期待！";
                break;
            case PromptInfo.LackOfLevelTimes:
                str = "本关的今日可通关次数为0，明天再来吧。";
                DestroyUI();
                UIMananger.Instance.InstantiateUI(GameUI.ResetLevelTimes);
                return;
            case PromptInfo.sdkLoginWin:
                str = "授权成功";
                break;
            case PromptInfo.sdkLoginFail:
                str = "登录授权失败";
                break;
            case PromptInfo.payCannel:
                str = "取消支付";
                break;
        }
        textInfo.text = str;
        // Invoke is bound to this component, so the pending call does not run if the object is
        // destroyed first.
        Invoke("DestroyUI", 2f);
    }

    /// <summary>
    /// Reached either from the 2-second Invoke or directly from the two redirect cases.
    /// </summary>
    void DestroyUI()
    {
        UIMananger.Instance.DestroyUI(gameObject);
    }
}
