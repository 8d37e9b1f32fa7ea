using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        // Job 1 and the start: the Player's logo scene against the server stand-in, to the request for Main.
        [Fact]
        public void TheStartAppliesTheServerConfigAndRequestsMain()
        {
            World.Start();

            Assert.Contains(Host.Requests, r => r.Url.Contains("/ServiceConf/getGameConfClient/"));
            Assert.Equal("Main", Application.loadedLevelName);
            Assert.Equal(2, SystemVIP.Instance.mVipBoundInfo.vipLv.Count);
            Assert.NotEmpty(ShopManager.Instance.mIAPDiamond);
            Assert.Equal(7, UserData.Instance.LoginBoundInfo.Count);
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
