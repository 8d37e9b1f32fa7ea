using System;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameingDataSystem.GameingState;

namespace Game.Tests
{
    public class ModeTests : GameTest
    {
        static readonly string[] ActivityScreen = { "Panel/LightAnimation:LightAnimation", "Container_down/Image Button_Back", "Banner:UITexture",
            "prompt:UILabel", "Scroll View:UIScrollView", "Scroll View/Grid" };
        static readonly string[] ActivityItem = { "title:UILabel", "content:UILabel", "count01:UILabel", "count02:UILabel", "count03:UILabel",
            "ico01:UISprite", "ico02:UISprite", "ico03:UISprite", "priceIco:UISprite", "priceIco/cost:UILabel", "btView:BoxCollider",
            "btView/Background:UISprite", "btView/Label:UILabel" };

        // A screen's prefab carrying its script with the serialized fields filled, as NGUI instantiates it.
        static void Screen(string path, Type script, params string[] layout)
        {
            GameObject prefab = Battle.Prefab(path, new[] { script }, layout);
            Scene.Fill(prefab.GetComponents<Component>().First(script.IsInstanceOfType), 2);
        }

        // A player past normal level `passed`, with the activity list loaded, whose every scene request is
        // recorded and any battle map built with `enemies` enemy tanks (in waves, if asked).
        static void LogIn(int passed, int enemies, bool waves = false)
        {
            World.LogIn();
            ServerData.Instance.database.unLockLevel = passed + 2;
            ActiveSystem.Instance.GetActiveInfo();
            World.RunUntil(() => ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.GoldLevel) != null);
            Battle.Prepare(enemies, waves);
        }

        static void KillEveryEnemy()
        {
            Battle.HoldFire();
            while (GameingDataSystem.Instance.mNpcSurplusCount > 0)
            {
                NpcAI npc = Battle.Enemy();
                while (npc.Hp > 0)
                    Battle.Hit(npc);
            }
        }

        // Job 18, gold level: its screen's first tier starts it on the server and loads a grass map; killing
        // every enemy wins it; the result screen reports the gold to the server, which sends the tries left and
        // the drops; Continue goes back to Main.
        [Fact]
        public void AGoldLevelOpensFromItsScreenIsWonByKillingEveryEnemyAndSettlesItsGold()
        {
            LogIn(7, 1);
            Battle.Prefab("GUI/ActiveUI/ItemPrefabOfActive_F", new Type[0], ActivityItem);
            Battle.Prefab("GUI/ActiveUI/Panel_TE_ActiveUI_GoldLevel", new[] { typeof(UIActive_GoldLevel_TE) }, ActivityScreen);
            Screen("GUI/Panel_GoldOver", typeof(UIGoldLevelOver));
            GameObject screen = UIMananger.Instance.InstantiateUI(GameUI.ActiveGoldLevel);
            string uid = ServerManager.UserID;

            UICamera.Tap(screen.transform.Find("Scroll View/Grid/0/btView").gameObject);
            Assert.EndsWith("/startGoldArenaMission/" + uid + "/1/" + Battle.Md5(uid, 1), Battle.Request("/startGoldArenaMission/").Url);
            World.RunUntil(() => Battle.Loads.Count > 0);
            Assert.Contains(Battle.Loads[0], God.Instance.challengeLevelM.GetChallengeMapInfoList(ChallengeLevelType.NormalLevel, Environment_Map.CaoDi).mapInfos.Select(m => m.mapIndex));
            Assert.Equal(LevelKind.goldLevel, God.Instance.levelDataM.curKind);

            KillEveryEnemy();
            Assert.Equal(State.Overing, GameingDataSystem.Instance.mGameingState);
            int gold = GameingDataSystem.Instance.mGold;
            Assert.EndsWith("/passGoldArenaMission/" + uid + "/" + gold + "/0/" + Battle.Md5(uid, gold, 0), Battle.Request("/passGoldArenaMission/").Url);
            UIGoldLevelOver over = Battle.Panel<UIGoldLevelOver>();
            World.RunUntil(() => over.ani.activeSelf);
            Assert.Equal(2, ServerData.Instance.database.goldLevelTimes);
            Assert.Equal("完成了" + ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.GoldLevel).Info[0].title, over.descLabel.text);
            Assert.Equal(1, over.listGrid.transform.childCount);
            UICamera.Tap(over.btContinue);
            World.RunUntil(() => Battle.Loads.Contains("Main"));
            World.AssertNoException();
        }

        // Job 18, material levels: the screen's first tier starts the free mode on the server and loads its
        // scene; once every enemy is dead the result screen reports the waves cleared, and the reply sets the
        // tries left.
        [Fact]
        public void AMaterialLevelOpensFromItsScreenLoadsItsModeAndSettlesTheWavesCleared()
        {
            LogIn(10, 1, true);
            Battle.Prefab("GUI/ActiveUI/ItemPrefabOfActive_B", new Type[0], ActivityItem);
            Battle.Prefab("GUI/ActiveUI/Panel_TE_ActiveUI_TankBiXuSi", new[] { typeof(UIActive_TankBiXuSi_TE) }, ActivityScreen);
            Screen("GUI/Panel_MaterialOver", typeof(UIMaterialLevelOver));
            GameObject screen = UIMananger.Instance.InstantiateUI(GameUI.ActiveTankBiXuSi);
            string uid = ServerManager.UserID;

            UICamera.Tap(screen.transform.Find("Scroll View/Grid/0/btView").gameObject);
            Assert.EndsWith("/startArenaMission/" + uid + "/1/" + Battle.Md5(uid, 1), Battle.Request("/startArenaMission/").Url);
            World.RunUntil(() => Battle.Loads.Count > 0);
            Assert.Equal("1 Free Mode", Battle.Loads[0]);
            Assert.Equal(ActiveSystem.JingJiMode.Free, ActiveSystem.Instance.mJinJiMode);

            KillEveryEnemy();
            int waves = GameingDataSystem.Instance.mWaveCount;
            Assert.Equal(1, waves);
            Assert.EndsWith("/passArenaMission/" + uid + "/" + waves + "/0/" + Battle.Md5(uid, waves, 0), Battle.Request("/passArenaMission/").Url);
            UIMaterialLevelOver over = Battle.Panel<UIMaterialLevelOver>();
            World.RunUntil(() => over.ani.activeSelf);
            Assert.Equal(2, ActiveSystem.Instance.JingJi_TimeUsed);
            UICamera.Tap(over.btContinue);
            World.RunUntil(() => Battle.Loads.Contains("Main"));
            World.AssertNoException();
        }
    }
}
