using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    public class ServerProtocolTests : GameTest
    {
        // A reply as the server sends it (base64 of gzip), read through a local file so any ret code can be sent.
        void Send(string json, ServerManager.EventHandlerServerFinish callback)
        {
            string file = Path.Combine(SaveDir, Guid.NewGuid().ToString("N"));
            File.WriteAllText(file, GameServer.Encode(json));
            ServerManager.Instance.HTTP_ConnectionServer("file://" + file, callback);
            Host.RunFrames(2);
        }

        // HTTPConnectionServer acts on the reply's ret before the callback: prompts and shops for the codes it
        // knows; "-1026" and "-1027" end every request of ServerManager and never call back.
        [Fact]
        public void ReplyCodesAreHandledBeforeTheCallback()
        {
            World.Start();
            Prefab("GUI/Panel_Prompt", typeof(UIPromptInfo));
            Prefab("GUI/Panel_Prompt_GongNeng", typeof(UIPromptInfo_GongNeng));
            int calls = 0;
            ServerManager.EventHandlerServerFinish callback = text => calls++;

            Send("{\"ret\":\"1000\",\"data\":{\"accomplishMsg\":\"First win\"}}", callback);
            Assert.Equal("First win", Opened<UIPromptInfo_GongNeng>().textInfo.text);
            Send("{\"ret\":\"-1025\",\"data\":{}}", callback);
            Assert.Equal("存在敏感词，请重新输入", Opened<UIPromptInfo>().textInfo.text);
            Send("{\"ret\":\"-3016\",\"data\":{}}", callback);
            Assert.Equal("成就已领取", Opened<UIPromptInfo>().textInfo.text);
            Send("{\"ret\":\"-2007\",\"data\":{}}", callback);
            Assert.Equal(GameUI.LightBuy, UIMananger.Instance.curUI);
            Send("{\"ret\":\"-3004\",\"data\":{}}", callback);
            Assert.True(PublicUIManager.Instance.LackOfDiamond.activeSelf);
            Assert.Equal(5, calls);

            // A request still retrying is ended too: no more tries and no network-error prompt after it.
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_LoginNotice(), callback);
            Host.RunFrames(2);
            Send("{\"ret\":\"-1027\",\"data\":{}}", callback);
            int tries = Host.Requests.Count;
            Host.RunFrames(20);
            Assert.Equal(tries, Host.Requests.Count);
            Assert.Equal("很抱歉，您的账号在其他设备上登录，请重新尝试登录！", UIFriendlyPrompt.Instance.prompt.text);
            Send("{\"ret\":\"-1026\",\"data\":{}}", callback);
            Assert.Equal("网络开小差啦，请稍候再试！", UIFriendlyPrompt.Instance.prompt.text);
            Assert.Equal(5, calls);
            World.AssertNoException();
        }

        // Signed URLs end with the lower-case hex MD5 of the key and the URL's parameters in order; the logins
        // are not signed, and every request after the login carries the login's token.
        [Fact]
        public void RequestsAreSignedWithTheMd5OfTheKeyAndTheirParameters()
        {
            World.LogIn();
            string uid = ServerManager.UserID;

            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/ServiceConf/getGameConfClient/YOUR_APP_ID/" + Sign("YOUR_APP_ID")));
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/ServerConf/getServerList/" + Sign()));
            var basic = Host.Requests.Single(r => r.Url.Contains("/UserData/getUserGameData/"));
            Assert.EndsWith("/getUserGameData/" + uid + "/1/" + Sign(uid + "1"), basic.Url);
            Assert.Equal("stand-in-token", basic.Headers["Solvovextoken"]);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/PropShop/getPropShopUI/" + uid + "/" + Sign(uid)));
            World.AssertNoException();
        }

        // save.xml keeps an MD5 beside every value: a value edited outside the game reads back blank (not
        // the edited value); a file that is no XML is replaced by an empty one, so every value reads its default.
        [Fact]
        public void AnEditedSaveValueIsNotTrustedAndABrokenSaveFileStartsAfresh()
        {
            var global = new GameObject("Global").AddComponent<Global>();
            global.UserName = "tanker_01";
            global.UserKey = "secret1";
            global.activeBanner001 = 5;
            global.SaveKey = false;
            string path = Path.Combine(SaveDir, "save.xml");
            var doc = new XmlDocument();
            doc.Load(path);
            doc.SelectSingleNode("root/userName").Attributes["userName"].Value = "admin";
            doc.SelectSingleNode("root/activeBanner001").Attributes["activeBanner001"].Value = "99";
            doc.SelectSingleNode("root/saveUserKey").Attributes["saveUserKey"].Value = "True";
            doc.Save(path);

            global = Relaunch();
            Assert.Equal("", global.UserName);
            Assert.Equal("secret1", global.UserKey);
            Assert.Equal(0, global.activeBanner001);
            Assert.False(global.SaveKey);
            Assert.Equal(-1, global.activeBanner002);

            File.WriteAllText(path, "not xml");
            global = Relaunch();
            Assert.Equal("", global.UserKey);
            Assert.Equal(-1, global.activeBanner001);
            Assert.True(global.SaveKey);
            Assert.Contains("<root", File.ReadAllText(path));
        }

        // The next launch: a new Global reading the save folder.
        Global Relaunch()
        {
            Host.Reset();
            Host.PersistentDataPath = SaveDir;
            return new GameObject("Global").AddComponent<Global>();
        }

        // Database holds the money counters DES-encrypted with GameingDataSystem's key: no plain number in the
        // field, and each write reads back exactly.
        [Fact]
        public void MoneyCountersAreHeldDesEncryptedAndReadBackExactly()
        {
            World.Start();
            Database database = ServerData.Instance.database;
            FieldInfo gold = typeof(Database).GetField("__goldCount", BindingFlags.Instance | BindingFlags.NonPublic);

            database.goldCount = 123456;
            ServerData.Instance.database.diamondCount -= 150;

            string held = (string)gold.GetValue(database);
            Assert.DoesNotContain("123456", held);
            Assert.Equal("123456", Encoders.DecryptDES(held, "CHANGEME"));
            Assert.Equal(123456, database.goldCount);
            Assert.Equal(-50, database.diamondCount);
        }
    }
}
