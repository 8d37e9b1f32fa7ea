/*
 * Shows the PVP entry menu with three tiers: gold, diamond and super diamond. Awake finds each
 * label and button by child path and wires the click handlers. It then fills the reward, price and
 * win/loss text from God.Instance.pvpInfo. Each join handler compares the player's currency in
 * ServerData with that tier's entry price. If the player is short, it shows the lack-of-currency
 * popup and stops. Otherwise it stores the tier number (1 to 3) in pvpLevelIndex and switches to
 * the matching screen. The remaining buttons return to the main menu, open the score shop or show
 * the rules.
 */
using UnityEngine;

public class PVPMainUI : MonoBehaviourBase 
{
	private Transform mTransform;
	
	private UILabel gold_bound;
	private UILabel diamond_bound;
	private UILabel superDiamond_bound;
	private UILabel gold_price;
	private UILabel diamond_price;
	private UILabel superDiamond_price;
	
	private GameObject btGold;
	private GameObject btDiamond;
	private GameObject btSuperDiamond;
	private UILabel pkInfo;
	
	private GameObject btBack;
	private GameObject btScoreShop;
	
	private GameObject btRule;
	
	void Awake ()
	{
		mTransform = transform;
		gold_bound = mTransform.FindChild("Item_Gold").FindChild("label01").GetComponent<UILabel>();
		diamond_bound = mTransform.FindChild("Item_Diamond").FindChild("label01").GetComponent<UILabel>();
		superDiamond_bound = mTransform.FindChild("Item_SuperDiamond").FindChild("label01").GetComponent<UILabel>();
		
		// Each tier's BT_Join child serves twice: its Label child shows the price, and the object
		// itself is the click target.
		gold_price = mTransform.FindChild("Item_Gold").FindChild("BT_Join").FindChild("Label").GetComponent<UILabel>();
		diamond_price = mTransform.FindChild("Item_Diamond").FindChild("BT_Join").FindChild("Label").GetComponent<UILabel>();
		superDiamond_price = mTransform.FindChild("Item_SuperDiamond").FindChild("BT_Join").FindChild("Label").GetComponent<UILabel>();
		
		btGold = mTransform.FindChild("Item_Gold").FindChild("BT_Join").gameObject;
		btDiamond = mTransform.FindChild("Item_Diamond").FindChild("BT_Join").gameObject;
		btSuperDiamond = mTransform.FindChild("Item_SuperDiamond").FindChild("BT_Join").gameObject;
		
		btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
		btScoreShop = mTransform.FindChild("Button_ScoreShop").gameObject;
		btRule = mTransform.FindChild("Button_rule").gameObject;
		
		pkInfo = mTransform.FindChild("Label_Info").GetComponent<UILabel>();
		
		UIEventListener.Get(btGold).onClick = BT_GoldCallback;
		UIEventListener.Get(btDiamond).onClick = BT_DiamondCallback;
		UIEventListener.Get(btSuperDiamond).onClick = BT_SuperDiamondCallback;
		UIEventListener.Get(btBack).onClick = BT_BackCallback;
		UIEventListener.Get(btScoreShop).onClick = BT_ScoreShop;
		UIEventListener.Get(btRule).onClick = BtRuleCallback;
		
		gold_bound.text = "赠送奖励：\n积分 " + God.Instance.pvpInfo.gold01_SCount;
		diamond_bound.text = "赠送奖励：\n积分 " + God.Instance.pvpInfo.Diamond01_SCount;
		superDiamond_bound.text = "赠送奖励：\n积分 " + God.Instance.pvpInfo.Diamond02_SCount;
		
		// While a free attempt remains, the gold price is replaced by the free text.
		// BT_GoldCallback uses the same freeTimes test to skip its gold check.
		if(God.Instance.pvpInfo.freeTimes < 1)
		{   
			gold_price.text = God.Instance.pvpInfo.gold01_EnterPrice.ToString();
		}
		else
		{
			gold_price.text = "免费";
		}
		diamond_price.text = God.Instance.pvpInfo.Diamond01_EnterPrice.ToString();
		superDiamond_price.text = God.Instance.pvpInfo.Diamond02_EnterPrice.ToString();
		
		// Losses are derived, not stored. For example, totalTimes 10 and winTimes 4 show 6 losses.
		pkInfo.text = "积分：" + God.Instance.pvpInfo.bounsPoint.ToString() + 
			"   胜利：" + God.Instance.pvpInfo.winTimes + "   失败：" + (God.Instance.pvpInfo.totalTimes - God.Instance.pvpInfo.winTimes);
		
		// The ratio is computed only when there is at least one win. With no wins the fixed 0.00%
		// text is used. Example: 4 wins of 10 gives 4/10*100, formatted as 40.00%.
		if(God.Instance.pvpInfo.winTimes > 0)
		{
			pkInfo.text += "   胜率：" + ((float)God.Instance.pvpInfo.winTimes / (float)God.Instance.pvpInfo.totalTimes * 100f).ToString("0.00") + "%";
		}
		else
		{
			pkInfo.text += "   胜率：0.00%";
		}
	}
	
	void SwitchToMatching()
	{
		// Unity defers Destroy to the end of the frame, so the two lines below still run before
		// the menu disappears.
		Destroy(gameObject);
		UIAccount.Instance.gameObject.SetActive(false);
		UIMananger.Instance.InstantiateUI(GameUI.PvpMathing);
	}
	
	private void BT_GoldCallback(GameObject p_bt)
	{
		// Gold is checked only when no free attempt is left. With a free attempt, any gold balance
		// passes.
		if(God.Instance.pvpInfo.freeTimes < 1 && ServerData.Instance.database.goldCount < God.Instance.pvpInfo.gold01_EnterPrice)
		{
			PublicUIManager.Instance.LackOfGold.SetActive(true);
			return;
		}
		
		// The tier is stored before switching, so it is already set when the matching UI is
		// instantiated.
		God.Instance.pvpInfo.pvpLevelIndex = 1;
		SwitchToMatching();
	}
	
	private void BT_DiamondCallback(GameObject p_bt)
	{
		// Both diamond tiers test the same diamondCount, each against its own entry price.
		if(ServerData.Instance.database.diamondCount < God.Instance.pvpInfo.Diamond01_EnterPrice)
		{
			PublicUIManager.Instance.LackOfDiamond.SetActive(true);
			return;
		}
		
		God.Instance.pvpInfo.pvpLevelIndex = 2;
		SwitchToMatching();
	}
	
	private void BT_SuperDiamondCallback(GameObject p_bt)
	{
		if(ServerData.Instance.database.diamondCount < God.Instance.pvpInfo.Diamond02_EnterPrice)
		{
			PublicUIManager.Instance.LackOfDiamond.SetActive(true);
			return;
		}
		
		God.Instance.pvpInfo.pvpLevelIndex = 3;
		SwitchToMatching();
	}
	
	private void BT_BackCallback(GameObject p_bt)
	{
		// Going back removes this menu through UIMananger and re-enables the main menu GUI.
		UIMananger.Instance.DestroyUI(gameObject);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}
	
	private void BT_ScoreShop(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(gameObject);
		UIMananger.Instance.InstantiateUI(GameUI.ScoreShop);
	}
	
	private void BtRuleCallback(GameObject p_bt)
	{
		// The rules panel opens on top of this menu without closing it.
		MenuSceneUIManager.Instance.PVPRule.SetActive(true);
	}
}
