/*
 * Reads VIP bonuses for the current user's VIP level from the vipconf table, whose rows are keyed
 * SVip plus the level, so level 3 reads row SVip3. The count getters read fixed columns of that
 * row. The power getters go through GetVipPowerPluse, each passing its own power id from v1 to
 * v11.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


public class VipData
{
	//vip赠送体力的优化次数
	public static int getVipStaminaPlus()
    {
		VIPInfo info = UserData.Instance.mVIPInfo;
		// Needs a vipconf row for the user's level and needs SysTable.Load to have run.
		int cishu = SysTable.Get<SysTable.vipconf>("SVip"+ info.vipLv).staminacount;
		return cishu;
    }

    public static int getVipGoldpointPlus()
    {
        VIPInfo info = UserData.Instance.mVIPInfo;
        int cishu = SysTable.Get<SysTable.vipconf>("SVip" + info.vipLv).goldpoint;
        return cishu;
    }

    public static int getVipSapdangtPlus()
    {
        VIPInfo info = UserData.Instance.mVIPInfo;
        int cishu = SysTable.Get<SysTable.vipconf>("SVip" + info.vipLv).saodanggift;
        return cishu;
    }

	/// <summary>
	/// Level 0 returns 1 without reading the table. A higher level returns the row's value for
	/// powerid, or 0 when the row lists no such power. For example, a level 2 user whose SVip2 row
	/// lacks v3 gets 0 from GetVipResetstorePlus.
	/// </summary>
	public static float GetVipPowerPluse(string powerid)
	{
		int viplv = UserData.Instance.mVIPInfo.vipLv;
		if (viplv==0)
		{
			return 1;
		}
		Dictionary< string , float > powers  = SysTable.Get<SysTable.vipconf>("SVip"+ viplv).powers;
		if (powers.ContainsKey(powerid))
		{
			return powers[powerid];
		}else
		{
			return 0;
		}
	}

	//vip权限列表
	//可重置次数
	public static float GetVipResetcountPlus()
	{
		return GetVipPowerPluse("v1");
	}
	//复活次数
	public static float GetVipRevivecountPlus()
	{
		return GetVipPowerPluse("v2");
	}
	//可重置商店
	public static float GetVipResetstorePlus()
	{
		return GetVipPowerPluse("v3");
	}
	//增加三倍挑战兑换时间
	public static float GetVipThreeplacePlus()
	{
		return GetVipPowerPluse("v4");
	}
	//额外购买（升级）
	public static float GetVipOtherlvupPlus()
	{
		return GetVipPowerPluse("v5");
	}
	//额外挑战次数
	public static float GetVipChallengecountPlus()
	{
		return GetVipPowerPluse("v6");
	}
	//每日奖励功能
	public static float GetVipTenfunctionPlus()
	{
		return GetVipPowerPluse("v7");
	}
	//竞技场功能
	public static float GetVipChallengegoldratePlus()
	{
		return GetVipPowerPluse("v8");
	}
	//夺宝功能
	public static float GetVipOnefunctionPlus()
	{
		return GetVipPowerPluse("v9");
	}
	//添加最大挑战玩法次数（竞技  无限 地狱 夺宝）
	public static float GetVipMaxboxcountPlus()
	{
		return GetVipPowerPluse("v10");
	}
	//战斗额外双倍值(竞技场等战斗分值额外增幅
	public static float GetVipScoreratePlus()
	{
		return GetVipPowerPluse("v11");
	}
}
