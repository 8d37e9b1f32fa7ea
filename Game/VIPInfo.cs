using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's VIP state (UserData.mVIPInfo): tier, diamonds topped up, and the VIP shop offers
/// bought. Read from data.gameVip of the basic info, purchase and VIP shop replies.
/// </summary>
public class VIPInfo
{
	public int vipLv;
	public int hadDiamond;
	public List<VIPShopItem> vipShopList = new List<VIPShopItem>();

	public void Init( JsonData p_jd )
	{
		vipLv = (int)p_jd["data"]["gameVip"]["vipLv"];
		hadDiamond = (int)p_jd["data"]["gameVip"]["hadDiamond"];
	}

	public void setVIPShop( JsonData p_jd )
	{
		JsonData t_jd = p_jd["data"]["gameVip"]["vipShopList"];
		vipShopList.Clear();
		for ( int i = 0; i < t_jd.Count; i++ )
			vipShopList.Add( new VIPShopItem( t_jd[i] ) );
	}
}

/// <summary>
/// A VIP shop offer the player has bought, by its itemId.
/// </summary>
public class VIPShopItem
{
	public string id;

	public VIPShopItem( JsonData p_jd )
	{
		id = p_jd["id"].ToString();
	}
}
