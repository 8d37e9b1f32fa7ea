using System;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    // Login, register, channel login, zone, player data, nickname and faction, daily reward, logout.
    public class AccountTests : GameTest
    {
        // A menu panel with its script, hidden as the scene holds it.
        static void Panel(GameObject panel, Type script, params string[] layout)
        {
            panel.SetActive(false);
            Scene.Add(panel, script);
            Scene.Layout(panel, layout);
        }

        static string Prompt()
        {
            return UIFriendlyPrompt.Instance.prompt.text;
        }

        // The login panel sends the tourist login with the device id and hides; registering checks the name
        // (InputValidation) before it sends, saves the name and key to save.xml, and the success prompt's OK logs in
        // with them.
        [Fact]
        public void ATouristLogsInAndARegisteredAccountIsSavedAndLogsIn()
        {
            var menu = World.LogIn(m => Panel(m.registerGUI, typeof(UIRegister)));
            Prefab("GUI/Panel_Prompt", typeof(UIPromptInfo));
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/GamePlayer/playerFastLogin/" + SystemInfo.deviceUniqueIdentifier));
            Assert.False(menu.loginGUI.activeSelf);

            menu.registerGUI.SetActive(true);
            var register = menu.registerGUI.GetComponent<UIRegister>();
            register.userNameForRegister.value = "9tanker";
            register.userKeyForRegister.value = register.userKey2ForRegister.value = "secret1";
            int sent = Host.Requests.Count;
            UICamera.Tap(register.buttonRegisterUser);
            Assert.Equal("账号名格式错误", Opened<UIPromptInfo>().textInfo.text);
            Assert.Equal(sent, Host.Requests.Count);

            register.userNameForRegister.value = "tanker_01";
            UICamera.Tap(register.buttonRegisterUser);
            World.RunUntil(() => !menu.registerGUI.activeSelf);
            var request = Host.Requests.Last();
            Assert.EndsWith("/GamePlayer/playerRegister", request.Url);
            Assert.Equal("username=tanker_01&password=secret1&device_id=" + SystemInfo.deviceUniqueIdentifier, request.Body);
            Assert.Contains("注册成功", Prompt());
            Assert.Equal("tanker_01", new DataAccess().DataReadString("userName"));
            Assert.Equal("secret1", new DataAccess().DataReadString("userKey"));

            ServerManager.UserID = "";
            UICamera.Tap(UIFriendlyPrompt.Instance.buttonYes);
            World.RunUntil(() => ServerManager.UserID != "");
            request = Host.Requests.Last(r => r.Url.Contains("/GamePlayer/"));
            Assert.EndsWith("/GamePlayer/playerLogin", request.Url);
            Assert.Equal("username=tanker_01&password=secret1", request.Body);
            Assert.Equal("10001", ServerManager.UserID);
            Assert.Equal("tanker_01", Global.Instance.UserName);
            World.AssertNoException();
        }

        // The login's and the register's own codes: a banned account, a wrong password, a taken name and the key
        // checks (in the register's order) each show their prompt and log in or save nothing.
        [Fact]
        public void RefusedLoginsAndRegistrationsShowTheirPromptAndSaveNothing()
        {
            var menu = World.LogIn(m => Panel(m.registerGUI, typeof(UIRegister)));
            ServerManager.UserID = "";
            UILogin.Instance.LoginFinish("{\"ret\":\"-1014\",\"data\":{}}");
            Assert.StartsWith("您的账号已被封停", Prompt());
            UILogin.Instance.LoginFinish("{\"ret\":\"-1002\",\"data\":{}}");
            Assert.Equal("密码错误或用户名不存在。", Prompt());
            Assert.Equal("", ServerManager.UserID);

            menu.registerGUI.SetActive(true);
            var register = menu.registerGUI.GetComponent<UIRegister>();
            register.userNameForRegister.value = "tanker_01";
            register.userKeyForRegister.value = "secret1";
            UICamera.Tap(register.buttonRegisterUser);
            Assert.Equal("两次密码不一致。", Prompt());
            register.userKeyForRegister.value = register.userKey2ForRegister.value = "abc";
            UICamera.Tap(register.buttonRegisterUser);
            Assert.Equal("密码长度不够。", Prompt());
            Call(register, "OnRegisterFinish", "{\"ret\":\"-1009\",\"data\":{}}");
            Assert.Equal("用户名已存在。", Prompt());
            Assert.Equal("", Global.Instance.UserName);
            Assert.True(menu.registerGUI.activeSelf);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/playerRegister"));
            World.AssertNoException();
        }

        // A channel login logs in only with a verified channel id. QQ and WeChat reach the sign-in stand-in,
        // which signs nobody in; XiaoMi verifies once both uid and session came, and the pay server refuses it; an
        // accepted errcode logs in as "XM"+uid, another opens the retry panel; an iOS channel's refused check does
        // not log in and opens the retry panel; the device's QQ answer logs in with its id, and a WeChat answer then opens the account-switch
        // prompt, which signs out, goes to the logout scene and signs in again.
        [Fact]
        public void AChannelLoginLogsInOnlyWithAVerifiedChannelId()
        {
            var menu = World.LogIn();
            Prefab("GUI/Panel_SDKLoginPrompt", typeof(UISDKLoginPrompt), "Ani/ButtonCannel", "Ani/ButtonYes", "Ani/prompt:UILabel");
            menu.resetLoginGameUI.SetActive(false);
            Host.Requests.Clear();

            UILogin.Instance.OnLoginQQCallback(null);
            UILogin.Instance.OnLoginWeiXinCallback(null);
            Assert.Contains(Host.Log, l => l.Contains(".LoginQQ()"));
            Assert.Contains(Host.Log, l => l.Contains(".LoginWeiXin()"));
            Assert.False(LeapSDKMananger.Instance._isLogin);

            IDDataMananger.mChannel = ChannelType.XiaoMi;
            Call(SDKMananger.Instance, "LoginFinish_GetUid", "42");
            Assert.Empty(Host.Requests);
            Call(SDKMananger.Instance, "LoginFinish_GetSessionId", "s1");
            Host.RunFrames(3);
            Assert.EndsWith("/payServer.php/XiaoMiPurchaseVerify/verifySession/42/s1", Host.Requests.Single().Url);
            Call(SDKMananger.Instance, "FHttpVerify", "{\"ret\":\"1000\",\"data\":{\"errcode\":\"200\"}}");
            Host.RunFrames(3);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/GamePlayer/playerFastLogin/XM42"));
            Call(SDKMananger.Instance, "FHttpVerify", "{\"ret\":\"1000\",\"data\":{\"errcode\":\"1515\"}}");
            Assert.True(menu.resetLoginGameUI.activeSelf);

            IDDataMananger.mChannel = ChannelType.PPHelper;
            menu.resetLoginGameUI.SetActive(false);
            int logins = Host.Requests.Count(r => r.Url.Contains("/playerFastLogin/"));
            Call(IOSSDKManager.Instance, "IOSBelveVelLoginCallBack", "77");
            Host.RunFrames(3);
            Assert.EndsWith("/PPHelperPurchaseVerify/verifySession/77", Host.Requests.Last(r => r.Url.Contains("/verifySession/")).Url);
            World.RunUntil(() => menu.resetLoginGameUI.activeSelf);
            Assert.Equal(logins, Host.Requests.Count(r => r.Url.Contains("/playerFastLogin/")));

            Call(LeapSDKMananger.Instance, "LoginQQFinish", "q1");
            Host.RunFrames(3);
            Assert.EndsWith("/GamePlayer/playerFastLogin/q1", Host.Requests.Last(r => r.Url.Contains("/playerFastLogin/")).Url);
            Call(LeapSDKMananger.Instance, "LoginWeiXinFinish", "w1");
            var prompt = Opened<UISDKLoginPrompt>().transform.Find("Ani");
            Assert.StartsWith("此微信帐号与当前游戏登录的QQ帐号不一致", prompt.Find("prompt").GetComponent<UILabel>().text);
            Assert.DoesNotContain(Host.Requests, r => r.Url.EndsWith("/playerFastLogin/w1"));
            UICamera.Tap(prompt.Find("ButtonYes").gameObject);
            Host.RunFrames(1);
            Assert.Equal("logout", Application.loadedLevelName);
            Assert.Contains(Host.Log, l => l.Contains(".SignOut()"));
            Assert.Contains(Host.Log, l => l.Contains(".JoinGame()"));
            World.AssertNoException();
        }

        // The zone the login recorded is chosen and the game server moved to it; the zone list pages the
        // zones by eight, a zone picked there moves the game server, and joining a zone under maintenance is
        // refused with a prompt and loads nothing.
        [Fact]
        public void TheRecordedZoneIsChosenAndAZonePickedFromTheListMovesTheGameServer()
        {
            World.LogIn();
            Assert.Equal(GameUI.ServerSelect, UIMananger.Instance.curUI);
            Assert.Equal("http://127.0.0.1:8100/home.php/", IDDataMananger.IPGameServer());

            SystemServer.Instance.recordSelectZoneIndex = 3;
            SystemServer.Instance.Init(JsonMapper.ToObject("{\"ret\":\"1000\",\"data\":[" + string.Join(",", Enumerable.Range(1, 9).Select(i =>
                "{\"name\":\"Zone " + i + "\",\"ip\":\"http://127.0.0.1\",\"port\":\"" + (8100 + i) + "\",\"status\":\"" + (i == 9 ? 0 : 1)
                + "\",\"index\":" + i + ",\"timestamp\":1700000000}")) + "]}"));
            Assert.Equal("http://127.0.0.1:8103/home.php/", IDDataMananger.IPGameServer());

            Prefab("GUI/ItemPrefabOfServerButton", typeof(UIToggle), "name:UILabel");
            GameObject list = Prefab("GUI/Panel_TE_FenFu", typeof(UIServerList), "Container_down/Image Button_Back", "title:UILabel", "name:UILabel", "Scroll View/UIGrid");
            for (int i = 0; i < 8; i++)
                Scene.Layout(list, "Region/" + i + ":UIToggle", "Region/" + i + "/name:UILabel");
            list = UIMananger.Instance.InstantiateUI(GameUI.ServerList);
            Transform region = list.transform.Find("Region");
            Assert.True(region.Find("2").GetComponent<UIToggle>().value);
            UICamera.Tap(list.transform.Find("Scroll View/UIGrid").GetChild(1).gameObject);
            Assert.Equal("9区  Zone 9[818181]  维护", region.Find("0/name").GetComponent<UILabel>().text);
            Assert.False(region.Find("1").gameObject.activeSelf);
            UICamera.Tap(region.Find("0").gameObject);
            Assert.Equal("http://127.0.0.1:8109/home.php/", IDDataMananger.IPGameServer());
            Assert.StartsWith("http://127.0.0.1:8109/home.php/UserData/getUserGameData/", ServerManager.Port_GetBasicInfo(9));

            Prefab("GUI/Panel_Prompt", typeof(UIPromptInfo));
            Host.Requests.Clear();
            UICamera.Tap(list.transform.Find("Container_down/Image Button_Back").gameObject);
            Host.RunFrames(3);
            Assert.Equal("无法连接服务器，请稍后再试！", Opened<UIPromptInfo>().textInfo.text);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/getAllActivityConf"));
            World.AssertNoException();
        }

        // Joining the zone (UIServerSelect) loads the activities, the config (UserData.SetAllConfig and the
        // gift-code switch) and the player's data (God.FHttpUserBasicInfo); a returning player gets the account bar
        // and, on a new day, the daily reward.
        [Fact]
        public void JoiningTheZoneLoadsThePlayerAndOpensTheDailyReward()
        {
            var menu = World.LogIn();
            World.RunUntil(() => menu.loginBoundsGUI.activeSelf);

            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/Activity/getAllActivityConf"));
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/ServiceConf/getSystemShowConf/1"));
            Assert.Equal(5, ModelActiveness.Instance.activenessBounds.Count);
            Assert.True(ServerData.Instance.database.openCDKey);
            Assert.Equal(10000, ServerData.Instance.database.goldCount);
            Assert.Equal(500, ServerData.Instance.database.diamondCount);
            Assert.Equal(100, ServerData.Instance.database.lightingCount);
            Assert.Equal("Commander", ServerData.Instance.database.nickName);
            Assert.True(menu.AccountGUI.activeSelf);
            World.AssertNoException();
        }

        // A player without a nickname gets the nickname panel; the dice picks a name from the lists, the
        // name is sent signed and the server's name kept; the faction chosen is sent, the reply's faction kept and
        // the welcome shown for it; its start button brings back the account bar and the daily reward.
        [Fact]
        public void ANewPlayerPicksANicknameAndAFaction()
        {
            var menu = World.LogIn(m =>
            {
                Panel(m.nickNameGUI, typeof(UINickName));
                Panel(m.factionGUI, typeof(UISelectFaction), "Button_Left", "Button_Right");
            });
            Prefab("GUI/Panel_JoinFactionWin", typeof(UIJoinFaction));
            var reply = JsonNode.Parse(World.Reply("UserData/getUserGameData"));
            reply["data"]["changeNickFlag"] = 0;
            Call(God.Instance, "FHttpUserBasicInfo", reply.ToJsonString());
            Assert.True(menu.nickNameGUI.activeSelf);

            var nick = menu.nickNameGUI.GetComponent<UINickName>();
            UICamera.Tap(nick.btShaiZi);
            string name = nick.nickName.value;
            Assert.Contains(UserData.Instance.nickList, n => name.Length > n.Length + 1 && name.EndsWith(n));
            ServerData.Instance.database.nickName = "";
            UICamera.Tap(nick.buttonAffirm);
            World.RunUntil(() => menu.factionGUI.activeSelf);
            var request = Host.Requests.Last(r => r.Url.Contains("/UserData/updateName/"));
            Assert.EndsWith("/updateName/10001/" + Sign("10001" + name), request.Url);
            Assert.Equal("nickName=" + WebUtility.UrlEncode(name), request.Body);
            Assert.Equal("Commander", ServerData.Instance.database.nickName);
            Assert.False(menu.nickNameGUI.activeSelf);
            Assert.False(menu.AccountGUI.activeSelf);

            UICamera.Tap(menu.factionGUI.transform.Find("Button_Left").gameObject);
            World.RunUntil(() => !menu.factionGUI.activeSelf);
            Assert.EndsWith("/updateBattleArray/10001/0/" + Sign("10001" + "0"), Host.Requests.Last().Url);
            Assert.Equal(Faction.XiongYing, UserData.Instance.mFaction);
            var welcome = Opened<UIJoinFaction>();
            Assert.Equal("camp_2", welcome.ico.spriteName);
            Assert.False(menu.AccountGUI.activeSelf);
            UICamera.Tap(welcome.btStart);
            Assert.True(menu.AccountGUI.activeSelf);
            Assert.True(menu.loginBoundsGUI.activeSelf);
            World.AssertNoException();
        }

        // The daily reward follows the server's calendar day (UTC+8): the login opens it on a new day; the
        // claim is sent once, the day's gold added and shown, then the notice board opens onto the main menu; a
        // second login that day opens the notice board instead; the first login of a new day opens it at that day
        // (the seventh from then on, the days before marked claimed).
        [Fact]
        public void TheDailyRewardComesOncePerServerDayAndIsClaimedOnce()
        {
            var menu = World.LogInVeteran();
            var bounds = UILoginBounds.Instance;
            World.RunUntil(() => bounds.buttonLingQu.activeSelf);
            Assert.EndsWith("x1000", bounds.boundAbouts[0].text);

            int gold = ServerData.Instance.database.goldCount;
            UICamera.Tap(bounds.buttonLingQu);
            UICamera.Tap(bounds.buttonLingQu);
            World.RunUntil(() => menu.mainGUI.activeSelf);
            Assert.EndsWith("/UserSystemData/seriesLoginReward/10001/" + Sign("10001"), Host.Requests.Single(r => r.Url.Contains("/seriesLoginReward/")).Url);
            Assert.Equal(gold + 1000, ServerData.Instance.database.goldCount);
            Assert.Equal((gold + 1000).ToString(), UIAccount.Instance.goldLabel.text);
            Assert.False(menu.loginBoundsGUI.activeSelf);
            var alert = PublicUIManager.Instance.gameObject.GetComponentInChildren<UIAlertView>();
            Assert.Equal("连续登录奖励", alert.messageLabel.text);
            Transform icon = alert.Bg.transform.GetChild(0);
            Assert.Equal(ServerData.Instance.GetItemIconName("ME001"), icon.GetComponent<UISprite>().spriteName);
            Assert.Equal("1000", icon.GetChild(0).GetComponent<UILabel>().text);

            LoginInfo info = God.Instance.user.loginInfo;
            info.Init(JsonMapper.ToObject("{\"timestamp\":1700063940,\"data\":{\"lastLoginTime\":1699977660,\"landDayCount\":9}}"));
            menu.mainGUI.SetActive(false);
            UILogin.Instance.LoginBounds();
            Assert.True(menu.mainGUI.activeSelf);
            Assert.False(menu.loginBoundsGUI.activeSelf);

            info.Init(JsonMapper.ToObject("{\"timestamp\":1700064060,\"data\":{\"lastLoginTime\":1700063940,\"landDayCount\":9}}"));
            UILogin.Instance.LoginBounds();
            Assert.True(menu.loginBoundsGUI.activeSelf);
            Host.RunSeconds(1.1f);
            Assert.Equal("已领取", bounds.boundAbouts[5].text);
            Assert.Equal(7000, bounds.boundData.count);
            Assert.EndsWith("x7000", bounds.boundAbouts[6].text);
            World.AssertNoException();
        }

        // Logging out signs out of the channel, closes the screens and shows the login panel, which logs in
        // again; a request that keeps failing is tried 13 times, then every request stops and the network-error
        // prompt shows; its OK goes to the logout scene, whose WifiFail reloads Main from a fresh start.
        [Fact]
        public void LogoutLogsInAgainAndANetworkErrorRestartsFromTheLogoutScene()
        {
            var menu = World.LogIn(m => Panel(m.logoutGUI, typeof(UILogout)));
            GameObject screen = UIMananger.Instance.InstantiateUI(GameUI.Shop);
            int logins = Host.Requests.Count(r => r.Url.Contains("/playerFastLogin/"));
            menu.logoutGUI.SetActive(true);
            UICamera.Tap(menu.logoutGUI.GetComponent<UILogout>().buttonAffirmLogout);
            Host.RunFrames(3);
            Assert.Equal(logins + 1, Host.Requests.Count(r => r.Url.Contains("/playerFastLogin/")));
            Assert.False(screen);
            Assert.False(menu.logoutGUI.activeSelf);
            Assert.Contains(Host.Log, l => l.Contains(".SignOut()"));
            Assert.Contains(Host.Log, l => l.Contains("Event(loginOff)"));

            int calls = 0;
            string notice = ServerManager.Port_LoginNotice();
            ServerManager.Instance.HTTP_ConnectionServer(notice, text => calls++);
            World.RunUntil(() => UIFriendlyPrompt.Instance.gameObject.activeSelf);
            Host.RunFrames(10);
            Assert.Equal("网络开小差啦，请稍候再试！", Prompt());
            Assert.Equal(14, Host.Requests.Count(r => r.Url.EndsWith("/ServiceConf/getLoginSystemShowConf")));
            Assert.Equal(0, calls);

            Host.SceneLoader = level => { if (level == "logout") Scene.Build("WifiFail", null, typeof(WifiFail)).SetActive(true); };
            God.Instance.levelDataM.curKind = LevelKind.puTongLevel;
            UICamera.Tap(UIFriendlyPrompt.Instance.buttonYes);
            Host.RunFrames(3);
            Assert.Equal("Main", Application.loadedLevelName);
            Assert.Equal(LevelKind.Null, God.Instance.levelDataM.curKind);
            World.AssertNoException();
        }
    }
}
