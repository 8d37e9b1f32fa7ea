using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        // The start: the Player's run against the server stand-in: the logo scene applies the server's
        // config and requests Main, whose entry flow logs the tourist in and loads the player; the day's reward is
        // claimed and the main menu shows the player's data from the reply.
        [Fact]
        public void TheStartAppliesTheServerConfigAndReachesTheMainMenu()
        {
            JsonNode data = JsonNode.Parse(World.Reply("UserData/getUserGameData"))["data"];
            MenuSceneUIManager menu = Player.Play(60f);

            Assert.NotNull(menu);
            Assert.Contains(Host.Requests, r => r.Url.Contains("/ServiceConf/getGameConfClient/"));
            Assert.Equal("Main", Application.loadedLevelName);
            Assert.Equal(2, SystemVIP.Instance.mVipBoundInfo.vipLv.Count);
            Assert.NotEmpty(ShopManager.Instance.mIAPDiamond);
            Assert.Equal(7, UserData.Instance.LoginBoundInfo.Count);
            BoundInfo reward = UserData.Instance.LoginBoundInfo[(int)data["landDayCount"]];
            Assert.Equal("ME001", reward.id);
            UIAccount account = menu.AccountGUI.GetComponent<UIAccount>();
            Assert.Equal(((string)data["name"], ((int)data["goldCount"] + reward.count * reward.ratio).ToString(), data["diamondCount"].ToString(),
                "x" + data["lightingCount"]), (account._labName.text, account.goldLabel.text, account.diamondLabel.text, account.lightlabel.text));
            World.AssertNoException();
        }

        [Fact]
        public void ATouristLogsInAndAPurchaseIsRefused()
        {
            World.LogIn();
            int diamonds = ServerData.Instance.database.diamondCount;

            ShopManager.Instance.PayDiamond(ShopManager.Instance.mIAPDiamond[0]);
            Host.RunSeconds(12f);

            Assert.Contains(Host.Requests, r => r.Url.Contains("/IAPManager/"));
            Assert.Equal(diamonds, ServerData.Instance.database.diamondCount);
            World.AssertNoException();
        }
    }
}
