/*
 * Gathers the game's analytics events in one place and writes each one to the log as a line of the
 * form "TalkingData Event(value, value)". Every public method passes its event name and arguments
 * to Report, turning a bool into a word first where one is given. Callers reach it through
 * Instance, which Awake sets, so a call made before this object wakes finds Instance null.
 */
using UnityEngine;

/// <summary>
/// TalkingData 统计: the game's analytics events. No analytics SDK is part of the game, so each
/// event is written to the log with its values.
/// </summary>
public class m_TalkingData : MonoBehaviour {
	/// <summary>
	/// Holds whichever object woke last; it stays null until an object with this component has
	/// woken.
	/// </summary>
	private static m_TalkingData instance;
	public static m_TalkingData Instance { get { return instance; } }

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// string.Join calls ToString on each value, so enums log their names. For example,
	/// Report("passPKMission", 3, 1) logs "TalkingData passPKMission(3, 1)". With no values the
	/// brackets are empty, and a null value prints as nothing.
	/// </summary>
	private void Report(string p_event, params object[] p_values) {
		Debug.Log("TalkingData " + p_event + "(" + string.Join(", ", p_values) + ")");
	}

	//帐号
	public void TD_SetAccoundName(string p_name) { Report("SetAccoundName", p_name); }
	public void TD_SetAccountType(AccountType p_type) { Report("SetAccountType", p_type); }

	//充值: request when payment starts, success when the server confirms
	public void TD_SetChargeRequest(string p_item, int p_price, int p_count) { Report("SetChargeRequest", p_item, p_price, p_count); }
	public void TD_SetChargeSuccess() { Report("SetChargeSuccess"); }
	/// <summary>
	/// One method covers both phases: true logs "request" and false logs "success". The same holds
	/// for the growth fund below.
	/// </summary>
	public void TD_buyMonthCard(bool p_request) { Report("buyMonthCard", p_request ? "request" : "success"); }
	public void TD_buyGrowthFund(bool p_request) { Report("buyGrowthFund", p_request ? "request" : "success"); }

	//货币
	public void TD_DiamondBuy(string p_item) { Report("DiamondBuy", p_item); }
	public void TD_GoldBuy(string p_item) { Report("GoldBuy", p_item); }
	public void TD_LightingBuy(string p_item) { Report("LightingBuy", p_item); }
	/// <summary>
	/// Count comes before price here, while TD_SetChargeRequest takes price before count, so
	/// callers must follow each signature.
	/// </summary>
	public void TD_DiamondExpend(string p_item, int p_count, int p_price) { Report("DiamondExpend", p_item, p_count, p_price); }
	public void TD_productDiamond(string p_reason, int p_count) { Report("productDiamond", p_reason, p_count); }
	public void TD_productGoldCount(string p_reason, int p_count) { Report("productGoldCount", p_reason, p_count); }
	public void TD_costGoldCount(string p_reason, int p_count) { Report("costGoldCount", p_reason, p_count); }

	//关卡
	public void TD_BeginLevel(string p_level) { Report("BeginLevel", p_level); }
	public void TD_enterInstanceMission(string p_mission, int p_index) { Report("enterInstanceMission", p_mission, p_index); }
	public void TD_passInstanceMission(string p_mission, int p_index) { Report("passInstanceMission", p_mission, p_index); }
	public void TD_passPKMission(int p_level, int p_succeed) { Report("passPKMission", p_level, p_succeed); }

	//系统
	public void TD_getActivity(string p_id, int p_index) { Report("getActivity", p_id, p_index); }
	public void TD_getAccomplishment(string p_typeId, string p_id) { Report("getAccomplishment", p_typeId, p_id); }
	public void TD_seriesLogin(int p_day) { Report("seriesLogin", p_day); }
	public void TD_teachStep(int p_step) { Report("teachStep", p_step); }
	public void TD_lotteryGift(bool p_free, int p_keys) { Report("lotteryGift", p_free ? "free" : "paid", p_keys); }
	public void TD_TanSuo(int p_times) { Report("TanSuo", p_times); }
	public void TD_operationType(bool p_touch) { Report("operationType", p_touch ? "touch" : "joystick"); }
	public void TD_battleArray(int p_faction) { Report("battleArray", p_faction); }
	/// <summary>
	/// The tank is logged by its TankKind name, followed by the level number.
	/// </summary>
	public void TD_LevelOfTank(TankKind p_tank, int p_level) { Report("LevelOfTank", p_tank, p_level); }
	public void TD_EquipJinJie(EnumData.ColorValue p_color, EnumData.EquipKind p_kind) { Report("EquipJinJie", p_color, p_kind); }
	public void TD_EquipMaxLevel(EnumData.ColorValue p_color, EnumData.EquipKind p_kind) { Report("EquipMaxLevel", p_color, p_kind); }
}
