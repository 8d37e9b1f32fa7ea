/*
 * Holds VIP data. VIPBoundInfo and VIPGiftInfo parse the server's per-row VIP configuration and
 * its list of gift ids, and the SystemVIP singleton wraps both. SystemVIP also adds fixed tables
 * of icon names, diamond thresholds and benefit texts keyed by VIP level 1 to 7. The Init methods
 * must receive the server response before the lists hold anything.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// One gift item taken from a row's gift array.
/// </summary>
public class BoundInfo
{
    public string id;

    public int count;

    /// <summary>
    /// The constructor does not set this, so it stays 1 unless a caller changes it.
    /// </summary>
    public int ratio = 1;

    public BoundInfo(JsonData p_jd)
    {
        this.id = p_jd["id"].ToString();
        // Parsing through ToString accepts a count sent either as a JSON number or as a numeric
        // string.
        this.count = int.Parse(p_jd["count"].ToString());
    }
}

public class VIPBoundInfo
{
    /// <summary>
    /// These are parallel lists: index i in each one refers to the i-th row of vipConfData.
    /// </summary>
    public List<int> vipLv = new List<int>();

    public List<string> vipName = new List<string>();

    public List<int> needMoney = new List<int>();

    public List<int> buyLightTimes = new List<int>();

    public List<int> buyGoldtimes = new List<int>();

    public List<int> sweepCards = new List<int>();

    /// <summary>
    /// Gifts from all rows are appended into one flat list, so the list does not record which row a
    /// gift came from.
    /// </summary>
    public List<BoundInfo> boundList = new List<BoundInfo>();

    public VIPBoundInfo()
    {

    }

    /// <summary>
    /// The lists are appended to without being cleared, so each call adds one entry per row to
    /// every list.
    /// </summary>
    public void Init(JsonData p_jd)
    {
        JsonData _temp = p_jd["data"]["vipConfData"];
        for (int i = 0; i < _temp.Count; i++)
        {
            vipLv.Add((int)_temp[i]["vipLv"]);
            vipName.Add(_temp[i]["name"].ToString());
            needMoney.Add(int.Parse(_temp[i]["open"].ToString()));
            buyLightTimes.Add(int.Parse(_temp[i]["buyLightTime"].ToString()));
            buyGoldtimes.Add(int.Parse(_temp[i]["buyGoldTime"].ToString()));
            sweepCards.Add(int.Parse(_temp[i]["sweep"].ToString()));
            for (int j = 0; j < _temp[i]["gift"].Count; j++)
            {
                boundList.Add(new BoundInfo(_temp[i]["gift"][j]));
            }
        }
    }
}

public class VIPGiftInfo
{
    public List<int> giftState = new List<int>();
    public VIPGiftInfo()
    {

    }

    public void Init(JsonData p_jd)
    {
        // Cleared first, so each call replaces the previous state with data.gameVip.get.
        giftState.Clear();
        JsonData _temp = p_jd["data"]["gameVip"];
        for (int i = 0; i < _temp["get"].Count; i++)
        {
            giftState.Add((int)_temp["get"][i]);
        }
    }

    /// <summary>
    /// 是否可以进行领取
    /// </summary>
    /// <param name="p_id"></param>
    /// <returns></returns>
    public bool IsHaveToReceive(int p_id)
    {
        // Returns true exactly when p_id appears in the list loaded from "get". An empty list
        // gives false for every id.
        for (int i = 0; i < giftState.Count; i++)
        {
            if (p_id == giftState[i])
            {
                return true;
            }
        }
        return false;
    }

}

public class SystemVIP : MonoBehaviour
{
    public VIPBoundInfo mVipBoundInfo = new VIPBoundInfo();

    public VIPGiftInfo mVipGift = new VIPGiftInfo();

    static SystemVIP instance;

    public static SystemVIP Instance
    {
        get
        {
            return instance;
        }
    }

    

    public void InitVIPBoundInfo(JsonData p_jd)
    {
        mVipBoundInfo.Init(p_jd);
    }

    public void InitVipGiftInfo(JsonData p_jd)
    {
        mVipGift.Init(p_jd);
    }

    void Awake()
    {
        // Set in Awake with no duplicate check, so the last SystemVIP to wake becomes Instance.
        instance = this;
    }

    public int ReviveTimes()
    {
        // The cast to int drops any fractional part.
        return (int)VipData.GetVipRevivecountPlus();
    }

    /// <summary>
    /// 根据VIP等级获取图片
    /// </summary>
    /// <param name="p_vip"></param>
    /// <returns></returns>
    public string GetVIPIco(int p_vip)
    {
        string _ico = "Svip_Icon";
        // Level 1 maps to the plain VIP icon. Every other value, including 0 or levels out of
        // range, gets the SVIP icon.
        if (p_vip == 1)
        {
            _ico = "vip_Icon";
        }
        return _ico;

    }

    public string GetVipTitleIco(int p_vip)
    {
        string _ico = "Word_Svip";
        if (p_vip == 1)
        {
            _ico = "Word_Vip";
        }
        return _ico;
    }

    public int GetDiaondCount(int p_vip)
    {
        int _ico = 0;

        // Diamond totals for levels 1 to 7. Any other level returns 0.
        switch (p_vip)
        {
            case 1:
                _ico = 60;
                break;
            case 2:
                _ico = 300;
                break;
            case 3:
                _ico = 600;
                break;
            case 4:
                _ico = 1200;
                break;
            case 5:
                _ico = 2000;
                break;
            case 6:
                _ico = 2900;
                break;
            case 7:
                _ico = 3900;
                break;
        }
        return _ico;

    }

    public string VipName(int p_vip)
    {
        string _name = "VIP";
        // Level 1 is "VIP" and higher levels are shown shifted down by one, so 3 gives "SVIP Lv.2"
        // and 0 would give "SVIP Lv.-1".
        if (p_vip != 1)
        {
            _name = "SVIP Lv." + (p_vip-1);
        }
        return _name;
    }

    public string nextVipInfo(int p_vip)
    {
        string _desc = string.Empty;
        // Example: for p_vip 3 with hadDiamond 20, the remainder is 600 - 20*10 = 400, giving
        // "再充值400钻, 升级为SVIP Lv.2".
        _desc = "再充值" + (GetDiaondCount(p_vip) - (UserData.Instance.mVIPInfo.hadDiamond * 10)) + "钻, 升级为" + VipName(p_vip);
        return _desc;
    }

    public float VIPProgress(int p_vip)
    {
        // The ratio of hadDiamond to the level's threshold, so 300 of 600 gives 0.5. For a level
        // outside 1 to 7 the divisor is 0, and float division then yields infinity or NaN instead
        // of throwing.
        return (float)UserData.Instance.mVIPInfo.hadDiamond / (float)GetDiaondCount(p_vip);
    }

    public string VIPRight01(int p_vip)
    {
        string _desc = string.Empty;
        // Benefit texts for levels 1 to 7, with an empty string for any other level. VIPRight02
        // and VIPRight03 follow the same rule.
        switch (p_vip)
        {
            case 1:
                _desc = "体力上限+20";
                break;
            case 2:
                _desc = "每日可领取1000金币";
                break;
            case 3:
                _desc = "每日可免费刷新5次命运抽奖轮盘";
                break;
            case 4:
                _desc = "每日可领取3个纳米材料";
                break;
            case 5:
                _desc = "额外扩充10格背包";
                break;
            case 6:
                _desc = "每天可以额外刷新5次积分商城";
                break;
            case 7:
                _desc = "PVP胜利获得额外20%积分奖励";
                break;
            default:
                break;
        }
        return _desc;
    }
    public string VIPRight02(int p_vip)
    {
        string _desc = string.Empty;
        switch (p_vip)
        {
            case 1:
                _desc = "全屏轰炸威力*1.5";
                break;
            case 2:
                _desc = "可以额外购买一次复活";
                break;
            case 3:
                _desc = "可以额外购买一次体力";
                break;
            case 4:
                _desc = "可以额外升级5次驾驶员";
                break;
            case 5:
                _desc = "无尽模式额外获得30%金币";
                break;
            case 6:
                _desc = "体力回复时间缩短20%";
                break;
            case 7:
                _desc = "每天可额外抽取5次命运轮盘";
                break;
            default:
                break;
        }
        return _desc;
    }
    public string VIPRight03(int p_vip)
    {
        string _desc = string.Empty;
        switch (p_vip)
        {
            case 1:
                _desc = "可以额外进行一次金币关卡";
                break;
            case 2:
                _desc = "无尽模式好友免费助战次数+1";
                break;
            case 3:
                _desc = "可以额外进行一次经验材料关卡";
                break;
            case 4:
                _desc = "开启第3个副驾驶位";
                break;
            case 5:
                _desc = "关卡模式地狱关卡每天可通关次数+1";
                break;
            case 6:
                _desc = "关卡模式精英关卡每天可通关次数+1";
                break;
            case 7:
                _desc = "每日可领取1个进阶材料宝箱";
                break;
            default:
                break;
        }
        return _desc;
    }
}
