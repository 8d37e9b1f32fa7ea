using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    public class LevelTests : GameTest
    {
        // The level select panel with a map of the given levels: each button named by its level holds the
        // clickable child of the same name, its path, lock, icon and tag; the panel's tween, spring and
        // highlight pieces carry their scripts.
        static UILevelSelect LevelSelect(MenuSceneUIManager menu, params int[] levels)
        {
            GameObject panel = menu.levelSelectGUI;
            var select = (UILevelSelect)Scene.Add(panel, typeof(UILevelSelect));
            Scene.Layout(panel, "Panel_arrow/GameObject/ButtonLeft", "Panel_arrow/GameObject/ButtonRight", "map/levels");
            Transform map = panel.transform.Find("map/levels");
            foreach (int level in levels)
                Scene.Layout(map.gameObject, level + "/" + level, level + "/path:UISprite", level + "/lock:UISprite", level + "/BackgroundLv:UISprite", level + "/tag");
            select.levelButtons = levels.Select(l => map.Find(l.ToString()).gameObject).ToArray();
            select.levelLock = levels.Select(l => map.Find(l + "/lock").GetComponent<UISprite>()).ToArray();
            select.levelPath = levels.Select(l => map.Find(l + "/path").GetComponent<UISprite>()).ToArray();
            select.levelTag = levels.Select(l => map.Find(l + "/tag").gameObject).ToArray();
            Scene.Add(select._panel, typeof(UIScrollView), typeof(UIPlayTween));
            foreach (GameObject bg in new[] { select.bgPuTong, select.bgJingYing, select.bgDiYu })
                Scene.Add(bg, typeof(UIPlayTween));
            Scene.Add(select.down, typeof(UIWidget));
            var ring = (LevelSelectedAnimation)Scene.Add(select.checkedIco, typeof(LevelSelectedAnimation));
            ring.elects = Enumerable.Range(0, 3).Select(i => (UISprite)Scene.Add(Scene.Build("ring" + i, select.checkedIco), typeof(UISprite))).ToArray();
            Prefab("GUI/Challenge/point", typeof(UISprite));
            Prefab("StarsOfLevelSelect", typeof(UIStarLevel));
            return select;
        }

        // The level detail prefab, with the children LevelAbount finds.
        static void LevelDetailPrefab()
        {
            GameObject detail = Prefab("GUI/Panel_LevelAbout", "ani/buttonStart", "ani/buttonSaoDang", "ani/buttonAdd",
                "ani/Image Button_Close", "ani/title_puTong:UILabel", "ani/title_jingYing:UILabel", "ani/title_diYu:UILabel",
                "ani/Times:UILabel", "ani/Lighting:UILabel", "ani/fight:UILabel", "ani/Label_levelTarget:UILabel",
                "ani/star02Target:UILabel", "ani/star03Target:UILabel", "ani/LightAnimation:LightAnimation", "ani/dropMaterials");
            Scene.Add(detail, typeof(LevelAbount));
            detail.transform.Find("ani/LightAnimation").gameObject.SetActive(false);
        }

        // Level select opens on the newest open level; a level past the star gate opens the lack-of-stars
        // prompt with its diamond price, whose purchase (paid in diamonds) the server's reply grants; a locked
        // level does nothing; an open level opens its detail, whose start plays the light sweep and shows the prop
        // screen; the tutorial level 0 starts so at once.
        [Fact]
        public void LevelSelectOpensTheDetailOfAnOpenLevelAndGatesOneByStars()
        {
            MenuSceneUIManager menu = World.LogInVeteran(m =>
            {
                Scene.Add(m.lackOfStarGUI, typeof(UILackOfStar));
                Scene.Layout(m.lackOfStarGUI, "ani/Label_title:UILabel", "ani/Label_startCount:UILabel", "ani/Buttons/Image Button_Close",
                    "ani/ButtonBuy/LabelPrice:UILabel");
                m.lackOfStarGUI.SetActive(false);
            });
            ServerData.Instance.database.unLockLevel = 17;
            UILevelSelect select = LevelSelect(menu, 0, 1, 16, 17);
            LevelDetailPrefab();
            God.Instance.levelDataM.curKind = LevelKind.puTongLevel;
            menu.levelSelectGUI.SetActive(true);
            Host.RunSeconds(1f);
            Assert.Equal(("0", 16), (select.la_Stars.text, God.Instance.levelDataM.curLevelIndex));

            GameObject map = menu.levelSelectGUI.transform.Find("map/levels").gameObject;
            Tap(map, "16/16");
            Assert.True(menu.lackOfStarGUI.activeSelf);
            Assert.Equal("1500", menu.lackOfStarGUI.transform.Find("ani/ButtonBuy/LabelPrice").GetComponent<UILabel>().text);
            Tap(menu.lackOfStarGUI, "ani/ButtonBuy");
            Assert.True(PublicUIManager.Instance.LackOfDiamond.activeSelf);
            ServerData.Instance.SetDiamond(2000);
            Tap(menu.lackOfStarGUI, "ani/ButtonBuy");
            World.RunUntil(() => !menu.lackOfStarGUI.activeSelf);
            string uid = ServerManager.UserID;
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/IAPManager/buyUnLockLevel/" + uid + "/16/50/0/" + Sign(uid + "16500")));
            Assert.Equal((true, 500, false), (LevelStarSystem.Instance.IsBuy("16"), ServerData.Instance.database.diamondCount, menu.lackOfStarGUI.activeSelf));
            Tap(map, "17/17");
            Assert.False(menu.lackOfStarGUI.activeSelf);
            Assert.NotEqual(GameUI.levelAbount, UIMananger.Instance.curUI);

            Tap(map, "1/1");
            Host.Step();
            GameObject detail = Opened("Panel_LevelAbout");
            Assert.Equal(1, God.Instance.levelDataM.curLevelIndex);
            Assert.Equal("普通副本1 Level 1", detail.transform.Find("ani/title_puTong").GetComponent<UILabel>().text);
            Assert.Equal("5", detail.transform.Find("ani/Lighting").GetComponent<UILabel>().text);
            Tap(detail, "ani/buttonStart");
            Host.RunSeconds(1.5f);
            Assert.Equal((false, true), (menu.levelSelectGUI.activeSelf, menu.propGUI.activeSelf));
            Assert.True(detail == null);

            menu.propGUI.SetActive(false);
            menu.levelSelectGUI.SetActive(true);
            Host.RunSeconds(1f);
            Tap(map, "0/0");
            Host.RunSeconds(1.5f);
            Assert.Equal((false, true), (menu.levelSelectGUI.activeSelf, menu.propGUI.activeSelf));
            World.AssertNoException();
        }

        // Level unlocking and star gates (LevelStarSystem): normal levels open up to the server's unLockLevel,
        // elite and hell levels up to the first one not yet passed; a pass (SetLevelPassData) opens the next
        // elite level and uses one of its 3 daily tries; a gated level needs the total stars of all modes or a
        // purchase the server confirmed.
        [Fact]
        public void LevelsOpenByPassesAndStarGatesOpenByStarsOrAPurchase()
        {
            World.LogInVeteran();
            LevelStarSystem gates = LevelStarSystem.Instance;
            LevelDataM levels = God.Instance.levelDataM;
            ServerData.Instance.database.unLockLevel = 30;
            Assert.Equal((30, 2, 2), (gates.Unlocklevel(LevelKind.puTongLevel), gates.Unlocklevel(LevelKind.jingYingLevel),
                gates.Unlocklevel(LevelKind.diYuLevel)));

            levels.curKind = LevelKind.jingYingLevel;
            levels.curLevelIndex = 1;
            Assert.Equal(3, LevelData.OwnPassNumber());
            ServerData.Instance.SetLevelPassData();
            Assert.Equal((3, 2), (gates.Unlocklevel(LevelKind.jingYingLevel), LevelData.OwnPassNumber()));
            ServerData.Instance.SetLevelPassData();
            ServerData.Instance.SetLevelPassData();
            ServerData.Instance.SetLevelPassData();
            Assert.Equal((3, 0), (gates.Unlocklevel(LevelKind.jingYingLevel), LevelData.OwnPassNumber()));

            levels.curKind = LevelKind.puTongLevel;
            Assert.Equal((true, false), (gates.LackOfStars(16), gates.LackOfStars(15)));
            for (int i = 1; i <= 16; i++)
                levels.levelData_puTong[i].passStarLv = 3;
            Assert.Equal(48, gates.GetTotalStarCount());
            Assert.True(gates.LackOfStars(16));
            levels.levelData_jingYing[0].passStarLv = 2;
            Assert.Equal((false, true), (gates.LackOfStars(16), gates.LackOfStars(26)));
            levels.curKind = LevelKind.diYuLevel;
            Assert.Equal((true, 113), (gates.LackOfStars(3), gates.LackOfStarsInfo(3).stars));

            Assert.False(gates.IsBuy("26"));
            gates.SetBuyLevelInfo(JsonMapper.ToObject("{\"ret\":\"1000\",\"data\":{\"buyUnlockLevel\":[{\"id\":26},{\"id\":36}]}}"));
            Assert.Equal((true, true, false), (gates.IsBuy("26"), gates.IsBuy("36"), gates.IsBuy("46")));
        }

        // Sweeping needs 3 stars, tickets and (for ten at once) VIP; a sweep sends the signed request
        // and the reply's drops, tickets, gold and lighting are applied and listed; a refused one gives the sweep
        // buttons back. Resetting an elite level's tries is limited by VIP tier; a reset sends the signed request,
        // and the reply gives the tries back and keeps the stars.
        [Fact]
        public void SweepAndResetNeedStarsTicketsAndVipAndApplyTheReply()
        {
            MenuSceneUIManager menu = World.LogInVeteran();
            PromptPrefab();
            LevelDetailPrefab();
            Scene.Add(Prefab("GUI/Panel_SaoDang", "ani/closeButton", "ani/sweepOneButton", "ani/sweepTenButton/Label:UILabel",
                "ani/titleLabel:UILabel", "ani/descLabel/text", "ani/descLabel/vip/btGet", "ani/giftListScrollView:UIScrollView,UIPanel",
                "ani/giftListScrollView/child:UIGrid"), typeof(UISaoDang));
            Prefab("GUI/Panel_SaoDang_item", "iconList", "titleBg/titleLabel:UILabel");
            Scene.Add(Prefab("GUI/ico", "count:UILabel"), typeof(UISprite));
            Scene.Add(Prefab("GUI/Panel_ChongZhi", "ani/closeButton", "ani/buyButton", "ani/btGetGift", "ani/timesLabel:UILabel",
                "ani/Label_intro:UILabel", "ani/diamondIco/countLabel:UILabel"), typeof(UIResetLevelTimes));
            LevelDataM levels = God.Instance.levelDataM;
            Database db = ServerData.Instance.database;
            string uid = ServerManager.UserID;
            levels.curKind = LevelKind.puTongLevel;
            levels.curLevelIndex = 1;
            levels.levelData_puTong[1].passStarLv = 2;
            GameObject detail = UIMananger.Instance.InstantiateUI(GameUI.levelAbount);
            Host.Step();

            Tap(detail, "ani/buttonSaoDang");
            Assert.Equal(GameUI.Panel_Prompt_AutoHide, UIMananger.Instance.curUI);
            levels.levelData_puTong[1].passStarLv = 3;
            Tap(detail, "ani/buttonSaoDang");
            Host.Step();
            GameObject sweep = Opened("Panel_SaoDang");
            God.Instance.user.sweep = 0;
            Tap(sweep, "ani/sweepOneButton");
            God.Instance.user.sweep = 3;
            Tap(sweep, "ani/sweepTenButton");
            Host.RunSeconds(1f);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("oneKeySweepMission"));

            ServerData.Instance.SetGold(0);
            ServerData.Instance.SetLighting(60);
            Tap(sweep, "ani/sweepOneButton");
            Host.RunSeconds(3f);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/Mission/oneKeySweepMission/" + uid + "/0/2/1/" + Sign(uid + "021")));
            Assert.Equal((0, 10000, 100), (God.Instance.user.sweep, db.goldCount, db.lightingCount));
            Assert.Equal("扫荡完成", sweep.transform.Find("ani/titleLabel").GetComponent<UILabel>().text);
            Transform row = sweep.transform.Find("ani/giftListScrollView/child/item0");
            Assert.Equal(("第 1 战", "100"), (row.Find("titleBg/titleLabel").GetComponent<UILabel>().text,
                row.Find("iconList").GetChild(0).Find("count").GetComponent<UILabel>().text));
            Call(sweep.GetComponent<UISaoDang>(), "showSweepButton", false);
            sweep.GetComponent<UISaoDang>().responseServerCallBack("{\"ret\":\"-3003\",\"data\":{}}");
            Host.RunFrames(2);
            Assert.True(sweep.transform.Find("ani/sweepOneButton").gameObject.activeSelf); // a refused sweep gives the buttons back

            levels.curKind = LevelKind.jingYingLevel;
            levels.curLevelIndex = 1;
            detail.GetComponent<LevelAbount>().OnEnable();
            ServerData.Instance.SetDiamond(1000);
            db.elitePassNumber[0] = 3; // the day's three tries used
            Tap(detail, "ani/buttonAdd");
            Host.Step();
            GameObject reset = Opened("Panel_ChongZhi");
            Assert.Equal("[02ff2e](可重置次数 1/1)[-]", reset.transform.Find("ani/timesLabel").GetComponent<UILabel>().text);
            Tap(reset, "ani/buyButton");
            Host.RunSeconds(2f);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/Mission/resetMissionTimes/" + uid + "/1/2/" + Sign(uid + "12")));
            Assert.Equal((500, 3, 3), (db.diamondCount, LevelData.OwnPassNumber(), levels.levelData_puTong[1].passStarLv));
            Assert.True(reset == null);

            levels.levelData_jingYing[0].resetMissionTimes = 1;
            reset = UIMananger.Instance.InstantiateUI(GameUI.ResetLevelTimes);
            Host.Step();
            Assert.Equal((false, true), (reset.transform.Find("ani/buyButton").gameObject.activeSelf, reset.transform.Find("ani/btGetGift").gameObject.activeSelf));
            UserData.Instance.mVIPInfo.vipLv = 3;
            reset = UIMananger.Instance.InstantiateUI(GameUI.ResetLevelTimes);
            Host.Step();
            Assert.Equal("[02ff2e](可重置次数 2/3)[-]", reset.transform.Find("ani/timesLabel").GetComponent<UILabel>().text);
            World.AssertNoException();
        }

        // The pause button freezes time and shows the level's task; continue resumes the battle; quit
        // ends it as a loss and opens the result screen. The revive screen ends the run as a loss at once
        // (its paid revive is never offered).
        [Fact]
        public void PauseFreezesAndResumesOrQuitsAndTheReviveScreenEndsTheRun()
        {
            World.LogInVeteran();
            LevelDataM levels = God.Instance.levelDataM;
            levels.curKind = LevelKind.puTongLevel;
            levels.curLevelIndex = 1;
            PublicUIManager ui = PublicUIManager.Instance;
            GameManager battle = NewBattle();
            ui.GameGUI.SetActive(true);
            Host.Step();

            Tap(ui.GameGUI, "ButtonPause");
            Assert.Equal((true, 0f, GameingDataSystem.GameingState.Pauseing), (ui.PauseGUI.activeSelf, Time.timeScale, GameingDataSystem.Instance.mGameingState));
            Assert.Equal(levels.GetMapInfo().taskIntro, ui.PauseGUI.GetComponent<UIPause>().task.text);
            UICamera.Tap(ui.PauseGUI.GetComponent<UIPause>().buttonContinue);
            Assert.Equal((false, true, 1f, GameingDataSystem.GameingState.Gameing), (ui.PauseGUI.activeSelf, ui.GameGUI.activeSelf, Time.timeScale,
                GameingDataSystem.Instance.mGameingState));

            Tap(ui.GameGUI, "ButtonPause");
            UICamera.Tap(ui.PauseGUI.GetComponent<UIPause>().buttonQuit);
            Host.RunSeconds(1f);
            Assert.Equal((false, false, true, GameingDataSystem.GameingState.Overing), (ui.PauseGUI.activeSelf, ui.GameGUI.activeSelf,
                ui.OverGUI.activeSelf, GameingDataSystem.Instance.mGameingState));

            ui.OverGUI.SetActive(false);
            Object.Destroy(battle.gameObject);
            Host.Step();
            NewBattle();
            int diamonds = ServerData.Instance.database.diamondCount;
            ui.ReviveGUI.SetActive(true); // as Hero does when the hero dies
            Host.RunSeconds(1f);
            Assert.Equal((false, true, diamonds), (ui.ReviveGUI.activeSelf, ui.OverGUI.activeSelf, ServerData.Instance.database.diamondCount));
            World.AssertNoException();
            GiftManager.ShowTankGift(false); // the lobby takes the tank pack a loss leaves waiting (static), bought here
        }

        // The battle scene's managers mid-battle: GameManager's Start (camera, hero, bomber) has run, and
        // HeroManager holds the hero with its tank's special attack (the hero's own set-up is the battle tests').
        static GameManager NewBattle()
        {
            var go = new GameObject("GameManager");
            var hero = Scene.Build("Hero", null, typeof(Hero)).GetComponent<Hero>();
            hero.bishaInfo = God.Instance.tankM.GetTankInfo(God.Instance.tankM.curSelectTank).bishaInfo;
            go.AddComponent<HeroManager>().mainHero = hero;
            var manager = go.AddComponent<GameManager>();
            manager.enabled = false;
            GameingDataSystem.Instance.ResetData(); // as UIProp.StartGame does before the level loads
            GameingDataSystem.Instance.StartGame();
            return manager;
        }
    }
}
