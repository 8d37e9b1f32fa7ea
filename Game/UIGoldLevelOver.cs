/*
 * End screen for the gold level. Start stops the background music, hides the in-game GUI, reports
 * the gold earned to the server and plays the victory sound. The reward panel stays hidden until
 * the server replies. A reply with ret "1000" saves drops, level times, gold, diamonds and
 * lighting, then fills the grid with one icon per dropped item. Continue destroys the screen and
 * exits the game.
 */
using UnityEngine;

public class UIGoldLevelOver : MonoBehaviour {

	private const string IcoPrefabURI = "GUI/ico";
	public GameObject ani;
	public GameObject btContinue;
	public UIGrid listGrid;
	public UILabel descLabel;

	// Use this for initialization
	void Start () {
		AudioManager.Instance.StopBG();
		PublicUIManager.Instance.GameGUI.SetActive(false);
		ani.SetActive(false);
		m_TalkingData.Instance.TD_productGoldCount("金币副本获得金币", GameingDataSystem.Instance.mGold);
		ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_EndGoldLevel(GameingDataSystem.Instance.mGold, 0), ServerManager.Form_EndGoldLevel(0, 0, 0), FHttpStat);
		AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/music_victory"), transform, false).Play();
		UIEventListener.Get(btContinue).onClick = BtContinueCallback;
		// A transformed tank used during the level becomes the selected tank. The field is then
		// reset to Null so this happens only once.
		if(GameingDataSystem.Instance.bianShenTank != TankKind.Null) {
			God.Instance.tankM.curSelectTank = GameingDataSystem.Instance.bianShenTank;
			GameingDataSystem.Instance.bianShenTank = TankKind.Null;
		}
	}
	private void FHttpStat(string p_text) {
		Debuger.Log("FHttpStat<<" + p_text);
		LitJson.JsonData t_json = LitJson.JsonMapper.ToObject(p_text);
		// Any other ret leaves the reward panel hidden and stores nothing.
		if (t_json["ret"].ToString() == "1000") {
			m_TalkingData.Instance.TD_passInstanceMission("金币副本", 0);
			ani.SetActive(true);
			descLabel.text = string.Format("完成了{0}", ActiveSystem.Instance.activeDesc);
			ServerData.Instance.SaveBoundsObjectsNormal(t_json["data"]["dropData"], null);
			ServerData.Instance.SetGoldLevelTimes(t_json);
			ServerData.Instance.SetGold(t_json);
			ServerData.Instance.SetDiamond(t_json);
			ServerData.Instance.SetLighting(t_json);
			createGiftList(t_json);
		}
	}

	private void createGiftList(LitJson.JsonData jsonData) {
		// Each dropData entry supplies an id, used to look up the icon name in the goods table,
		// and a count shown on the icon's count label.
		for (int i = 0; i < jsonData["data"]["dropData"].Count; i++) {
			GameObject resItem = NGUITools.AddChild(listGrid.gameObject, Resources.Load(IcoPrefabURI) as GameObject);
			UISprite resSprite = resItem.GetComponent<UISprite>();
			string goodsID = jsonData["data"]["dropData"][i]["id"].ToString();
			resSprite.spriteName = God.Instance.goodsInfoM.goodsInfoList[goodsID].icoName;
			UILabel resLabel = resItem.transform.FindChild("count").GetComponent<UILabel>();
			resLabel.text = jsonData["data"]["dropData"][i]["count"].ToString();
			resItem.transform.localScale = Vector3.one;
		}
		// Setting repositionNow and calling Reposition lays out the newly added icons right away.
		listGrid.repositionNow = true;
		listGrid.Reposition();
	}


	private void BtContinueCallback(GameObject p_bt) {
		Destroy(gameObject);
		GameManager.Instance.GameExit();
	}
}
