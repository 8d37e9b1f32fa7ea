/*
 * Adds UserData, God, LevelStarSystem and InitGameData to one bare Global object and runs two
 * frames so their start-up reads happen. It then checks that no error was logged, that every
 * TankKind but Null finds its own row, that puTongLevel level 1 names an existing map, and that
 * VIP level 3 gives a positive stamina bonus.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartupTests : GameTest
    {
        // God.Awake, LevelStarSystem.Awake and InitGameData.Start read every table, with no error logged, and the
        // lookups the game makes find their rows.
        [Fact]
        public void TheDataTablesLoadAtStartUpWithNoErrorAndServeTheGamesLookups()
        {
            var global = new GameObject("Global");
            global.AddComponent<UserData>();
            global.AddComponent<God>();
            global.AddComponent<LevelStarSystem>();
            global.AddComponent<InitGameData>();
            Host.RunFrames(2);

            Assert.Empty(Host.Errors);
            foreach (TankKind kind in Enum.GetValues(typeof(TankKind)))
                if (kind != TankKind.Null)
                    Assert.Equal(kind, God.Instance.tankM.GetTankInfo(kind).kind);
            LevelInfo level = God.Instance.levelDataM.GetLevelInfo(LevelKind.puTongLevel, 1);
            Assert.NotNull(God.Instance.levelDataM.GetMapInfo(level.mapIndex));
            // The VIP level is set directly on the user data that VipData reads.
            UserData.Instance.mVIPInfo.vipLv = 3;
            Assert.True(VipData.getVipStaminaPlus() > 0);
        }
    }
}
