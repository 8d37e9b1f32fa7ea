using LitJson;
using System.Collections.Generic;

/// <summary>
/// 礼包: the gift-pack configuration (the pkgShop part of the prop-shop reply) and the pop-ups that
/// offer a pack. A pop-up only opens the pack screen (UIIAPGift); paying is that screen's button.
/// Packs: gift_1 VIP, gift_2 tanks, gift_3 gold, gift_4 star-up materials, gift_5 newbie, firstGift.
/// </summary>
public static class GiftManager {
	/// <summary>
	/// VIP buttons and the VIP-level gates (sweep, driver seat 4) are on; nothing in the game turns
	/// them off.
	/// </summary>
	public static bool VipSwitch = true;
	/// <summary>
	/// Set by the lobby's first-charge button, so the shop it opens does not also offer the newbie
	/// pack; the shop clears it.
	/// </summary>
	public static bool giftToShop = false;

	public static List<PropShopConf> pkgShopConfList = new List<PropShopConf>();
	public static Dictionary<string, PropShopConf> pkgShopConfList_dic = new Dictionary<string, PropShopConf>();

	private static bool tankGiftWaiting;
	private static bool tankMaterialGiftShown;
	private static List<int> moneyGiftShown = new List<int>();

	/// <summary>
	/// Asks the prop shop for its configuration, as the shop does when it opens, so the packs are
	/// known before the shop is.
	/// </summary>
	public static void GetGiftConf() {
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetPropShopUI(), OnPropShopConfCallback);
	}

	/// <summary>
	/// Reads data.pkgShop[] {index (the pack id), itemId, price, priceType, gift[] {id, count}} of a
	/// prop-shop reply. As with the shop's other lists, a ret other than "1000" keeps what was held.
	/// </summary>
	public static void OnPropShopConfCallback(string p_text) {
		JsonData jd = JsonMapper.ToObject(p_text);
		if (jd["ret"].ToString() != "1000") { return; }
		JsonData pkg = jd["data"]["pkgShop"];
		List<PropShopConf> list = new List<PropShopConf>();
		Dictionary<string, PropShopConf> dic = new Dictionary<string, PropShopConf>();
		for (int i = 0; i < pkg.Count; i++) {
			PropShopConf conf = new PropShopConf();
			conf.index = pkg[i]["index"].ToString();
			conf.itemId = pkg[i]["itemId"].ToString();
			GoodsInfo info = God.Instance.goodsInfoM.goodsInfoList[conf.itemId];
			conf.name = info.name;
			conf.desc = info.skillName != "0" ? info.property + "\n" + info.skillName : info.goodsIntro;
			conf.price = (int)pkg[i]["price"];
			conf.priceType = pkg[i]["priceType"].ToString();
			for (int j = 0; j < pkg[i]["gift"].Count; j++) {
				PropShopConf.PropShopGift gift = new PropShopConf.PropShopGift();
				gift.id = pkg[i]["gift"][j]["id"].ToString();
				gift.count = (int)pkg[i]["gift"][j]["count"];
				conf.gift.Add(gift);
			}
			list.Add(conf);
			dic[conf.index] = conf;
		}
		pkgShopConfList = list;
		pkgShopConfList_dic = dic;
	}

	/// <summary>
	/// Opens a pack the server configures and the player has not bought yet, while no pack pop-up
	/// is open.
	/// </summary>
	private static bool Show(string p_giftId) {
		if (UIIAPGift.Instance || !pkgShopConfList_dic.ContainsKey(p_giftId) || God.Instance.user.buyed_gifts.Contains(p_giftId)) {
			return false;
		}
		UIIAPGift.Create(p_giftId);
		return true;
	}

	/// <summary>
	/// Battle results pass true: the tank pack waits for the lobby, as the battle scene has no menu
	/// to hold the pack screen. The lobby passes false and opens a waiting pack.
	/// </summary>
	public static bool ShowTankGift(bool p_later) {
		if (p_later) {
			tankGiftWaiting = true;
			return false;
		}
		if (!tankGiftWaiting) { return false; }
		tankGiftWaiting = false;
		return Show("gift_2");
	}

	/// <summary>
	/// The VIP pack, for players without VIP while VIP is switched on.
	/// </summary>
	public static void ShowVipGift() {
		if (VipSwitch && UserData.Instance.mVIPInfo.vipLv <= 0) {
			Show("gift_1");
		}
	}

	/// <summary>
	/// The first-charge pack while the lobby shows its first-charge button: the activity exists, and
	/// either no first charge was made or its tank (HunDunZZ) is not owned yet.
	/// </summary>
	public static void ShowFirstGift() {
		if (UIIAPGift.Instance || ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.ShouChongSongLi) == null) { return; }
		if (UserData.Instance.mShouChouData.isBuy && God.Instance.tankM.GetTankInfo(TankKind.HunDunZZ).curLv > 0) { return; }
		UIIAPGift.Create("firstGift");
	}

	/// <summary>
	/// The gold pack, offered once per run by each screen (p_kind: 0 equipment strengthening, 1 buy
	/// gold).
	/// </summary>
	public static void ShowMoneyGift(int p_kind) {
		if (!moneyGiftShown.Contains(p_kind) && Show("gift_3")) {
			moneyGiftShown.Add(p_kind);
		}
	}

	/// <summary>
	/// The star-up screen passes false when it opens; while materials are short its star-up button
	/// then offers the material pack once, and its own lack-of-materials prompt after that.
	/// </summary>
	public static bool ShowTankMaterialGift(bool p_show) {
		if (!p_show) {
			tankMaterialGiftShown = false;
			return false;
		}
		return ShowTankMaterialGift();
	}

	public static bool ShowTankMaterialGift() {
		if (tankMaterialGiftShown || !Show("gift_4")) { return false; }
		tankMaterialGiftShown = true;
		return true;
	}
}
