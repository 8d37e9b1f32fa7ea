using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartupTests : GameTest
    {
        [Fact]
        public void TheDataTablesLoadAtStartUpWithNoErrorAndServeTheJobsLookups()
        {
            var global = new GameObject("Global");
            global.AddComponent<God>();
            global.AddComponent<LevelStarSystem>();
            global.AddComponent<InitGameData>();
            Host.RunFrames(2);

            Assert.Empty(Host.Errors);
            foreach (TankKind kind in new[] { TankKind.NaMiTK, TankKind.HunDunZZ })
                Assert.NotNull(God.Instance.tankM.GetTankInfo(kind));
        }
    }
}
