/*
 * Three plain data holders whose only behaviour is in their constructors. PropShopItemAttr is
 * filled from its constructor arguments, PropShopConf carries configuration fields plus a nested
 * list of PropShopGift entries, and PropShopData keeps timer and refresh values. None of these
 * types calls another, and only PropShopConf owns instances of a second type, its gift list.
 */
using System.Collections.Generic;

/// <summary>
/// 道具商城物品配置信息
/// </summary>
public class PropShopItemAttr
{
    public int confIndex;
    public string index;
	public string itemId;
	public UIPropItemShop.EnumPropItemUI UIType;
	public string name;
	public string desc;
	public string iconPath;
	public int price;
	public string priceType;
	public int buyTimes;
	public int maxBuyTimes;
	public bool isBuy;
	public int itemCount;

	public PropShopItemAttr(int confIndex, string index, string itemId, UIPropItemShop.EnumPropItemUI type, string name, string desc, string iconPath, int price, string priceType, int count)
	{
        this.confIndex = confIndex;
        this.index = index;
		this.itemId = itemId;
		UIType = type;
		this.name = name;
		this.desc = desc;
		this.iconPath = iconPath;
		this.price = price;
		this.priceType = priceType;
		// Purchase state always starts the same whatever the arguments: no purchases yet, a limit
		// of one, and isBuy false.
		this.buyTimes = 0;
		this.maxBuyTimes = 1;
		isBuy = false;
		this.itemCount = count;
	}
}

/// <summary>
/// 道具商城配置
/// </summary>
public class PropShopConf
{
	public string index;
	public string itemId;
	public string name;
	public string desc;
	public int price;
	public string priceType;
	public List<PropShopGift> gift;
	public int vipLv;
	public int endTime;
	public bool isBuy;
	public int itemCount;

	public PropShopConf()
	{
		// gift starts as an empty list rather than null, so callers can add entries to it or
		// iterate it at once.
		gift = new List<PropShopGift>();
		vipLv = 1;
		endTime = -28800;
		isBuy = false;
		itemCount = 1;
	}

	/// <summary>
	/// 赠送礼物
	/// </summary>
	public class PropShopGift
	{
		public string id;
		public int count;
	}
}

/// <summary>
/// 道具商城数据
/// </summary>
public class PropShopData
{
	/// <summary>
	/// 计时器用
	/// </summary>
	public int handtimes;
	/// <summary>
	/// 下次刷新的时间
	/// </summary>
	public int refreshTime;
	/// <summary>
	/// 游戏当前运行时间
	/// </summary>
	public float runTime;

	public PropShopData()
	{
		handtimes = 0;
		refreshTime = -28800;
		runTime = 0;
	}
}
