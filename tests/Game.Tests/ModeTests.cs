using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;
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
            GameObject prefab = Prefab(path, new[] { script }, false, layout);
            Scene.Fill(prefab.GetComponents<Component>().First(script.IsInstanceOfType), 2);
        }

        // A player past normal level `passed`, with the activity list loaded, whose every scene request is
        // recorded and any battle map built with `enemies` enemy tanks (in waves, if asked).
        static void LogIn(int passed, int enemies, bool waves = false)
        {
            World.LogIn();
            ServerData.Instance.database.unLockLevel = passed + 2;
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

        // Gold level: its screen's first tier starts it on the server and loads a grass map; killing
        // every enemy wins it; the result screen reports the gold to the server, which sends the tries left and
        // the drops; Continue goes back to Main.
        [Fact]
        public void AGoldLevelOpensFromItsScreenIsWonByKillingEveryEnemyAndSettlesItsGold()
        {
            LogIn(7, 1);
            Prefab("GUI/ActiveUI/ItemPrefabOfActive_F", ActivityItem);
            Prefab("GUI/ActiveUI/Panel_TE_ActiveUI_GoldLevel", new[] { typeof(UIActive_GoldLevel_TE) }, false, ActivityScreen);
            Screen("GUI/Panel_GoldOver", typeof(UIGoldLevelOver));
            GameObject screen = UIMananger.Instance.InstantiateUI(GameUI.ActiveGoldLevel);
            string uid = ServerManager.UserID;

            UICamera.Tap(screen.transform.Find("Scroll View/Grid/0/btView").gameObject);
            Assert.EndsWith("/startGoldArenaMission/" + uid + "/1/" + Sign(uid, 1), Battle.Request("/startGoldArenaMission/").Url);
            World.RunUntil(() => Battle.Loads.Count > 0);
            Assert.Contains(Battle.Loads[0], God.Instance.challengeLevelM.GetChallengeMapInfoList(ChallengeLevelType.NormalLevel, Environment_Map.CaoDi).mapInfos.Select(m => m.mapIndex));
            Assert.Equal(LevelKind.goldLevel, God.Instance.levelDataM.curKind);

            KillEveryEnemy();
            Assert.Equal(State.Overing, GameingDataSystem.Instance.mGameingState);
            int gold = GameingDataSystem.Instance.mGold;
            Assert.EndsWith("/passGoldArenaMission/" + uid + "/" + gold + "/0/" + Sign(uid, gold, 0), Battle.Request("/passGoldArenaMission/").Url);
            UIGoldLevelOver over = Newest<UIGoldLevelOver>();
            World.RunUntil(() => over.ani.activeSelf);
            Assert.Equal(2, ServerData.Instance.database.goldLevelTimes);
            Assert.Equal("完成了" + ActiveSystem.Instance.GetActiveItemInfo(ActiveSystem.ActiveType.GoldLevel).Info[0].title, over.descLabel.text);
            Assert.Equal(1, over.listGrid.transform.childCount);
            UICamera.Tap(over.btContinue);
            World.RunUntil(() => Battle.Loads.Contains("Main"));
            World.AssertNoException();
        }

        // Material levels: the screen's first tier starts the free mode on the server and loads its
        // scene; once every enemy is dead the result screen reports the waves cleared, and the reply sets the
        // tries left.
        [Fact]
        public void AMaterialLevelOpensFromItsScreenLoadsItsModeAndSettlesTheWavesCleared()
        {
            LogIn(10, 1, true);
            Prefab("GUI/ActiveUI/ItemPrefabOfActive_B", ActivityItem);
            Prefab("GUI/ActiveUI/Panel_TE_ActiveUI_TankBiXuSi", new[] { typeof(UIActive_TankBiXuSi_TE) }, false, ActivityScreen);
            Screen("GUI/Panel_MaterialOver", typeof(UIMaterialLevelOver));
            GameObject screen = UIMananger.Instance.InstantiateUI(GameUI.ActiveTankBiXuSi);
            string uid = ServerManager.UserID;

            UICamera.Tap(screen.transform.Find("Scroll View/Grid/0/btView").gameObject);
            Assert.EndsWith("/startArenaMission/" + uid + "/1/" + Sign(uid, 1), Battle.Request("/startArenaMission/").Url);
            World.RunUntil(() => Battle.Loads.Count > 0);
            Assert.Equal("1 Free Mode", Battle.Loads[0]);
            Assert.Equal(ActiveSystem.JingJiMode.Free, ActiveSystem.Instance.mJinJiMode);

            KillEveryEnemy();
            int waves = GameingDataSystem.Instance.mWaveCount;
            Assert.Equal(1, waves);
            Assert.EndsWith("/passArenaMission/" + uid + "/" + waves + "/0/" + Sign(uid, waves, 0), Battle.Request("/passArenaMission/").Url);
            UIMaterialLevelOver over = Newest<UIMaterialLevelOver>();
            World.RunUntil(() => over.ani.activeSelf);
            Assert.Equal(2, ActiveSystem.Instance.JingJi_TimeUsed);
            UICamera.Tap(over.btContinue);
            World.RunUntil(() => Battle.Loads.Contains("Main"));
            World.AssertNoException();
        }

        // Endless mode: the challenge map asks the server for the run's level grid and marks the current
        // level; the run loads its map (as the helper list's start does); clearing it moves on to the next map;
        // quitting from the pause screen ends the run, settles it (signed) and uploads the score to the rank,
        // then the score panel shows the best score (a refused settlement opens it too) and Continue goes back to Main.
        [Fact]
        public void AnEndlessRunMovesFromMapToMapAndSettlesItsScoreAndRank()
        {
            LogIn(6, 1);
            foreach (string item in new[] { "ico_level", "point", "ico_tag", "mask", "ico_baoXiang" })
                Prefab("GUI/Challenge/" + item, new[] { typeof(UISprite), typeof(TweenPosition) }, false, "name:UILabel");
            Screen("GUI/Challenge/Panel_ChallengeLevel", typeof(UIChallengeLevel), "Panel_levelList/List:BoxCollider", "buttons/Button_fanhui",
                "buttons/Button_guize", "buttons/Button_chuzheng", "Panel/Button_rule", "Panel/LightAnimation:LightAnimation", "Background/Label:UILabel",
                "centerPoint", "downPoint");
            Screen("GUI/Panel_InfiniteSettle", typeof(UIInfiniteSettleM), "Container_box/ButtonContinue", "Container_settle/ButtonContinue",
                "Container_settle/scoreOfMax:UILabel", "Container_settle/score:UILabel", "Container_settle/scoreOfAdd:UILabel",
                "Container_settle/bestScores:UIPlayTween", "Container_settle/material:UIGrid", "Container_box/boxs:UIGrid", "Container_box/material:UIGrid");
            Prefab("GUI/Panel_InfiniteSettle", "Container_box:UIInfiniteSettle_box", "Container_settle:UIInfiniteSettle_settle");
            ChallengeLevelInfoM endless = God.Instance.challengeLevelM;
            string uid = ServerManager.UserID;

            GameObject map = UIMananger.Instance.InstantiateUI(GameUI.ChallengeLevel);
            Assert.EndsWith("/startInfiteMission/" + uid + "/" + Sign(uid), Battle.Request("/startInfiteMission/").Url);
            World.RunUntil(() => endless.levelInfos.Count > 0);
            Assert.Equal(LevelKind.infiniteLevel, God.Instance.levelDataM.curKind);
            Host.RunSeconds(1f);
            Transform list = map.transform.Find("Panel_levelList/List");
            Assert.Contains(Enumerable.Range(0, list.childCount), i => list.GetChild(i).GetComponent<UISprite>().spriteName == "biaozhi_huang");

            string first = endless.GetLevelName();
            Call(Scene.Build("listGUI", null, typeof(UIList)).GetComponent<UIList>(), "OnLightAnimationCallback");
            World.RunUntil(() => Battle.Loads.Count == 1);
            Assert.Equal(first, Battle.Loads[0]);
            KillEveryEnemy();
            World.RunUntil(() => Battle.Loads.Count == 2);
            Assert.Equal(new Vector2(1, 0), endless.curLevelIndex);
            int score = GameingDataSystem.Instance.mScore;
            Assert.True(score > 0);

            World.RunUntil(() => GameingDataSystem.Instance.mGameingState == State.Gameing && PublicUIManager.Instance.GameGUI.activeSelf);
            UICamera.Tap(PublicUIManager.Instance.GameGUI.transform.Find("ButtonPause").gameObject);
            UICamera.Tap(PublicUIManager.Instance.PauseGUI.GetComponent<UIPause>().buttonQuit);
            WwwRequest end = Battle.Request("/passInfiteMission/");
            Assert.EndsWith("/passInfiteMission/" + uid + "/0/" + score + "/1/1/0/0/0/" + Sign(uid, 0, score, 1, 1, 0, 0, 0), end.Url);
            Assert.Equal("1", Form(end)["taskTank1"]);
            string upload = Form(Battle.Request("/uploadScoreToRank/"))["uploadData"];
            Assert.Equal(score, (int)LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(upload)))["score"]);
            UIInfiniteSettleM settle = Newest<UIInfiniteSettleM>();
            GameObject panel = settle.transform.Find("Container_settle").gameObject;
            Call(settle, "FHttpInfiniteCallback", "{\"ret\":\"-1\"}");
            Assert.True(panel.activeSelf);
            World.RunUntil(() => panel.activeSelf);
            Assert.Equal(score, ServerData.Instance.database.maxScore);
            UICamera.Tap(panel.transform.Find("ButtonContinue").gameObject);
            World.RunUntil(() => Battle.Loads.Contains("Main"));
            Assert.Empty(endless.levelInfos);
            World.AssertNoException();
        }

        // PVP: the lobby offers the gold tier free while a free entry is left; joining it opens the
        // matching screen, which asks the server for a rival a few seconds later, shows it and loads one of the
        // four arenas. The result screen (which no code opens) reports the outcome it is told, a win here, and
        // shows the points gained; the reply sets the PVP record; Continue goes back to Main. A loss reports a loss.
        [Fact]
        public void PvpMatchesARivalLoadsAnArenaAndTheResultCreditsItsPoints()
        {
            LogIn(25, 1);
            string[] tiers = { "Item_Gold", "Item_Diamond", "Item_SuperDiamond" };
            Prefab("GUI/PVPUI/Panel_TE_PVPUI", new[] { typeof(PVPMainUI) }, false, tiers.SelectMany(t => new[] { t + "/label01:UILabel", t + "/BT_Join/Label:UILabel" })
                .Concat(new[] { "Container_down/Image Button_Back", "Button_ScoreShop", "Button_rule", "Label_Info:UILabel" }).ToArray());
            Prefab("GUI/PVPUI/Panel_TE_PVPMatching", new[] { typeof(PVPMatching) }, false, "rightInfo:TweenPosition", "finAni", "pvpLeft:UISprite",
                "Label_TankNameLeft:UILabel", "IcoLeft:UISprite", "Label_LeftInfo:UILabel", "rightInfo/pvpRight:UISprite", "rightInfo/Label_TankNameRight:UILabel",
                "rightInfo/IcoRight:UISprite", "rightInfo/Label_RightInfo:UILabel", "BT_cancel");
            Prefab("GUI/PVPUI/Panel_TE_PVPOver", new[] { typeof(UIPanel), typeof(PVPOver) }, false, "ani/ButtonContinue", "ani/IcoTitle:UISprite",
                "ani/SpriteTag01:UISprite", "ani/SpriteTag02:UISprite", "ani/icoLeft:UISprite", "ani/icoRight:UISprite", "ani/Label_mName:UILabel",
                "ani/Label_itName:UILabel", "ani/TitleBg", "ani/materialIco/points:UISprite", "ani/materialIco/points/Label:UILabel",
                "ani/materialIco/money:UISprite", "ani/materialIco/money/Label:UILabel");
            PVPIInfo pvp = God.Instance.pvpInfo;
            string uid = ServerManager.UserID;

            GameObject lobby = UIMananger.Instance.InstantiateUI(GameUI.PvpMain);
            Assert.Equal("免费", lobby.transform.Find("Item_Gold/BT_Join/Label").GetComponent<UILabel>().text);
            UICamera.Tap(lobby.transform.Find("Item_Gold/BT_Join").gameObject);
            Assert.Equal(1, pvp.pvpLevelIndex);
            Assert.NotNull(Newest<PVPMatching>());
            Host.RunSeconds(2.9f);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/startPVP/"));
            Assert.EndsWith("/startPVP/" + uid + "/1/" + Sign(uid, 1), Battle.Request("/startPVP/").Url);
            World.RunUntil(() => Battle.Loads.Count > 0);
            Assert.Equal(new object[] { "Rival", 100 }, new object[] { pvp.pvpRival.userName, pvp.pvpRival.fight });
            Assert.Contains(Battle.Loads[0], new[] { "PVP_1", "PVP_2", "PVP_3", "PVP_4" });

            GameObject result = UIMananger.Instance.InstantiateUI(GameUI.PvpStatistics);
            PVPOver.Instance.Win();
            Assert.EndsWith("/passPVP/" + uid + "/1/" + Sign(uid, 1), Battle.Request("/passPVP/").Url);
            GameObject continueButton = result.transform.Find("ani/ButtonContinue").gameObject;
            World.RunUntil(() => pvp.totalTimes == 1);
            Assert.False(continueButton.activeSelf);
            Host.RunSeconds(2.5f);
            Assert.True(continueButton.activeSelf);
            Assert.Equal("10", result.transform.Find("ani/materialIco/points/Label").GetComponent<UILabel>().text);
            Assert.False(result.transform.Find("ani/materialIco/money").gameObject.activeSelf);
            Assert.Equal(new[] { 1, 1, 0, 10 }, new[] { pvp.totalTimes, pvp.winTimes, pvp.freeTimes, pvp.bounsPoint });
            UICamera.Tap(continueButton);
            World.RunUntil(() => Battle.Loads.Contains("Main"));

            UIMananger.Instance.InstantiateUI(GameUI.PvpStatistics);
            PVPOver.Instance.Fail();
            Assert.EndsWith("/passPVP/" + uid + "/0/" + Sign(uid, 0), Battle.Request("/passPVP/" + uid + "/0/").Url);
            World.AssertNoException();
        }
    }
}
