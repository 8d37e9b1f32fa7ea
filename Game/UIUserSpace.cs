/*
 * Profile panel for the current player. OnEnable hides the shop's tank display, then fills in the
 * account name, the nickname and the faction icon, title and blurb, and asks the teaching system
 * to show its medal step. OnDisable shows the tank display again, so every open and close of this
 * panel is balanced. The close button ends the teaching step and hides the panel.
 */
using UnityEngine;

public class UIUserSpace : MonoBehaviour {

    public GameObject buttonClose;
    public GameObject buttonAffirm;
    public UILabel userName;
    public UILabel userNickName;
	public UILabel xunZhangCount;
    public UISprite junXian;
    public UILabel junXianAbount;
    public UISprite bar;
    public UISprite factionIco;
    public UILabel factionName;
    public UILabel TemAbount;

    void Awake ()
    {
        UIEventListener.Get(buttonClose).onClick = OnCloseCallback;
    }
	void OnEnable ()
    {
        UIShop.Instance.tanks.SetActive(false);
        userName.text = ServerManager.UserName;
        userNickName.text = ServerData.Instance.database.nickName;
        EnumData.MiliRank rank = Global.Instance.GetJunXian(ServerData.Instance.database.medalCount);
        // Only the two listed factions set the icon and texts; any other value leaves whatever the
        // widgets showed before. The DuLang case uses sprite camp_1 and XiongYing uses camp_2.
        switch (UserData.Instance.mFaction)
        {
            case Faction.DuLang:
                factionIco.spriteName = "camp_1";
                factionName.text = "湛蓝雄鹰";
                TemAbount.text = "世界正义联盟，志在\n维护世界和平，重建\n人类文明。";
                break;
            case Faction.XiongYing:
                factionIco.spriteName = "camp_2";
                factionName.text = "炙热红狼";
                TemAbount.text = "企图破坏世界和平，\n建立新秩序的邪恶\n组织。";
                break;
        }
        if (UITeachSay.Instance.ShowTeach(NewPlayerTeachStep.inxunzhang))
        {
            
        }
    }
    /// <summary>
    /// This is the counterpart of the first line of OnEnable. It runs on any deactivation,
    /// including the one done by OnCloseCallback.
    /// </summary>
    void OnDisable ()
    {
        UIShop.Instance.tanks.SetActive(true);
    }
    /// <summary>
    /// TeachEnd runs before the panel is deactivated, so the teaching step is closed before
    /// OnDisable brings back the shop tanks.
    /// </summary>
    void OnCloseCallback(GameObject _button)
    {
        UITeachSay.Instance.TeachEnd();
        this.gameObject.SetActive(false);
    }
    void OnAffirmCallback(GameObject _button)
    {

    }

}
