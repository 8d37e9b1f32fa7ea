/*
 * Modal prompt whose label text is chosen from a PromptInfo value; the confirm button destroys it
 * through UIMananger. Callers create it with UIMananger.InstantiateUI and then call SetPrompt, as
 * UIRegister does.
 */
using UnityEngine;

public class UIPromptInfo : MonoBehaviour
{
    public UILabel textInfo;
    public GameObject btAffirm;
    void Awake()
    {
        UIEventListener.Get(btAffirm).onClick = BtAffirmCallback;
    }

    void BtAffirmCallback(GameObject p_bt)
    {
        UIMananger.Instance.DestroyUI(this.gameObject);
    }

    /// <summary>
    /// Only sets textInfo (and, for one case, its layout); showing and closing the prompt are
    /// handled elsewhere.
    /// </summary>
    public void SetPrompt(PromptInfo p_info)
    {
        // Any PromptInfo value without a case below leaves the label as an empty string.
        string str = string.Empty;
        switch (p_info)
        {
            case PromptInfo.LackOfLevelTimes:
                // The text depends on the current level kind; a kind other than the three listed
                // leaves str empty.
                switch (God.Instance.levelDataM.curKind)
                {
                    case LevelKind.puTongLevel:
                        str = "本关的今日可通关次数为0，明天再来吧。";
                        break;
                    case LevelKind.jingYingLevel:
                        // Below VIP level 6 the message adds a hint about getting more attempts;
                        // from 6 up only the plain message is shown. The hell-level case below
                        // follows the same pattern with a threshold of 5.
                        if (UserData.Instance.mVIPInfo.vipLv < 6)
                        {
                            str = "本关的今日可通关次数为0，成为SVIP5可以获得更多次数";
                        }
                        else
                        {
                            str = "本关的今日可通关次数为0";
                        }
                        break;
                    case LevelKind.diYuLevel:
                        if (UserData.Instance.mVIPInfo.vipLv < 5)
                        {
                            str = "本关的今日可通关次数为0，成为SVIP4可以获得更多次";
                        }
                        else
                        {
                            str = "本关的今日可通关次数为0";
                        }
                        break;
                }
                break;
            case PromptInfo.LackOfExpLevel02:
                str = "关卡模式通关精英16关";
                break;
            case PromptInfo.LackOfExpLevel03:
                str = "关卡模式通关普通36关";
                break;
            case PromptInfo.EndessModeUnlock:
                str = "关卡模式通关精英第5关开启";
                break;
            case PromptInfo.PVPModelUnlock:
                str = "关卡模式通关精英第8关开启";
                break;
            case PromptInfo.DriverUnlock:
                str = "关卡模式通过精英第15后关开启";
                break;
            case PromptInfo.LackOfBuyLightTimes:
                // Same VIP pattern for stamina purchases, with a threshold of 3.
                if (UserData.Instance.mVIPInfo.vipLv < 3)
                {
                    str = "今日体力可购买次数已耗尽，成为SVIP2可以额外购买一次。";
                }
                else
                {
                    str = "今日体力可购买次数已耗尽。";
                }
                break;
            case PromptInfo.LackOfInteral:
                str = "您当前的积分不足！\n参加PK竞技可以获得积分！";
                break;
            case PromptInfo.DuoBaoUnlock:
                str = "通关第4关开启星际夺宝";
                break;
            case PromptInfo.LockJingYingLevel:
                str = "关卡模式通关普通第10关开启";
                break;
            case PromptInfo.LockDiYuLevel:
                str = "关卡模式通关精英第15关开启";
                break;
            case PromptInfo.LackOfTimes:
                str = "次数达到上限!";
                break;
            case PromptInfo.LackOfUpDriverTimes:
                str = "升级驾驶员达到最大次数";
                break;
            case PromptInfo.LackOfUpDriverChip:
                str = "驾驶员芯片不足";
                break;
            case PromptInfo.LackOfTankUpStar:
                str = "坦克升星达到最大值";
                break;
            case PromptInfo.LackOfJingJiTimes:
                str = "今日次数用完";
                break;
            case PromptInfo.LackOfMedel:
                str = "勋章不足";
                break;
            case PromptInfo.LackOfChengJiu:
                str = "成就未达成";
                break;
            case PromptInfo.LackOfChengJiuYiGet:
                str = "成就已领取";
                break;
			case PromptInfo.AccountNameError :
				str = "账号名格式错误";
				break ;
			case PromptInfo.NickNameBuHeFa:
				str = "存在敏感词，请重新输入";
				break ;
			case PromptInfo.BuyMonthCard:
				str = "恭喜您！购买成功！\n30天总计可获得3320钻！记着每天来领取哦！";
				break ;
			case PromptInfo.BuyFightFund:
				str = "恭喜您！购买成功！\n战力达到要求一定记着来领取奖励哦！";
				break ;
			case PromptInfo.LackOfVipGift:
				str = "您还未达到当前VIP等级，请升级VIP等级后再来领取此尊享礼包。";
				break ;
			case PromptInfo.DataError:
				str = "数据错误";
				break ;
			case PromptInfo.EquipMaxLv:
				str = "您的装备已经满级，请进阶后再强化！";
				break ;
			case PromptInfo.NetworkError:
                str = "很抱歉，您当前的网络情况不佳，请稍后重新尝试登陆！";
				break ;
			case PromptInfo.LackOfEquipLv:
				str = "您选择的装备尚未满级，无法进阶！";
				break ;
			case PromptInfo.ServerError  :
				str = "无法连接服务器，请稍后再试！";
				break ;
			case PromptInfo.CSIM:
				// Only this case changes the label layout, to a left pivot with no gradient. These
				// settings stay on this label, so they carry over if SetPrompt is called again on
				// the same instance.
				textInfo.pivot = UIWidget.Pivot.Left;
				textInfo.applyGradient = false;
                str = "                  客服中心\n\n客服QQ  ：[00ff00]100000000[-]\n交流Q群 ：[00ff00]200000000[-]\n客服电话：[00ff00]000-00000000[-]\n客服邮箱：[00ff00]support@studio.example[-]";
				break;
			case PromptInfo.LackOfLightGet:
				str = "您今天已领满好友赠送的180点体力，\n请明天再来领取！";
				break;
        }
        // The label is written once after the switch, so each case only has to choose str.
        textInfo.text = str;
    }
}
