/*
 * Tests the tank and driver screens after World.LogIn: each test builds a screen's hierarchy with
 * the Scene and Prefab helpers, taps its buttons and checks labels, prompts and the signed request
 * URLs. Replies come back in one of two ways: the host runs until the state changes, or the
 * screen's reply handler is called with a reply built by Drivers. Models, TankScreen, DriverScreen
 * and Drivers are shared set-ups. Panels are kept inactive while their components are added, so
 * each wakes only once its children exist.
 */
using System;
using System.Linq;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.EquipTests;
using static Game.Tests.Kit;

namespace Game.Tests
{
    public class TankTests : GameTest
    {
        // The tank model row UITank browses: eight model slots in the menu's Tank2DModelManager (a World.LogIn set-up).
        internal static void Models()
        {
            // Eight slots, tank0 to tank7, are made under the manager's tanks root, matching the
            // eight point sprites p0 to p7 each factory gets in TankScreen; the new array replaces
            // whatever tankList held.
            Tank2DModelManager models = Tank2DModelManager.Instance;
            models.tankList = Enumerable.Range(0, 8).Select(i => Model(models.tanks, "tank" + i)).ToArray();
            // Each slot carries a ToolsMoveTo beside its RaceTank.
            foreach (RaceTank tank in models.tankList)
                tank.gameObject.AddComponent<ToolsMoveTo>();
        }

        // A model slot (RaceTank holds no model until SetTank; the Main scene gives the models their idle clip).
        internal static RaceTank Model(GameObject root, string path)
        {
            // Layout creates the path's nodes under root first so the Find below resolves; the
            // RaceTank goes on the path's last node and is returned to the caller.
            Scene.Layout(root, path);
            return root.transform.Find(path).gameObject.AddComponent<RaceTank>();
        }

        // Star-up: UITankStar shows the star rows, level cap and material counts of the shown tank, refuses
        // while a material or the diamond price is short, then sends updateTankStar and takes the star, diamonds and
        // materials from the reply, opening the success screen.
        [Fact]
        public void TheStarUpScreenShowsTheNextStarAndRaisesItFromTheReply()
        {
            MenuSceneUIManager menu = World.LogIn(m => Models());
            GameObject screen = menu.tankStarGUI;
            // The screen is deactivated before its components are added, so UITankStar does not
            // wake and look up its children until the layout below is complete and the screen is
            // activated again.
            screen.SetActive(false);
            Scene.Add(screen, typeof(UIPanel), typeof(UITankStar));
            // A path ending in :Type gets a component of that type on its last node; Text later
            // reads the UILabel ones.
            Scene.Layout(screen, "lackOfCaiLiao/ani/BtBack", "Container_down/Image Button_Back", "ButtonShengXing", "Container_down/ButtonRule",
                "Container_down/ButtonCaiLiao", "Price:UILabel", "Label_Lv:UILabel", "Label_atk:UILabel", "Label_hp:UILabel",
                "CaiLiao/Label_sucai01", "CaiLiao/Label_sucai02", "CaiLiao/Label_sucai03", "CaiLiao/Label_sucai04");
            // Each of the four material slots gets an icon sprite and a count label, count01 to
            // count04.
            for (int i = 1; i <= 4; i++)
                Scene.Layout(screen, "CaiLiao/Sprite0" + i + ":UISprite", "CaiLiao/count0" + i + ":UILabel");
            // Three star rows are kept for checking; StarsBgNext is built but not kept.
            UIStarLevel cur = Stars(screen, "StarsCur"), next = Stars(screen, "StarsNext"), max = Stars(screen, "StarsBgCur");
            Stars(screen, "StarsBgNext");
            Model(screen, "Model/Left");
            Model(screen, "Model/Right");
            // The success screen is registered as a prefab with its button; the second call takes
            // that prefab and adds a model slot at ani/Tanks.
            Prefab("GUI/Panel_TankUpStarWin", typeof(UITankUpStarWin), "ani/Button");
            Model(Prefab("GUI/Panel_TankUpStarWin"), "ani/Tanks");

            // Star 1 at level 10 is that star's cap (10 levels a star), the state the star-up
            // applies to.
            Tank tank = God.Instance.tankM.GetTankInfo(TankKind.NaMiTK);
            tank.curStar = 1;
            tank.curLv = 10;
            // Star 1 needs US002, US006, US010, US014 (the green row), 10 of each, and 100 diamonds: tongXin is short.
            SystemCaiLiao.Instance.InitTankJinJieMaterial(JsonMapper.ToObject("{\"data\":{\"upStarMaterialList\":[[0,0,0,0],[12,10,9,10],[0,0,0,0],[0,0,0,0]]}}"));
            // Activating the screen runs its set-up over the finished layout; the short run lets
            // its frames fill the labels.
            screen.SetActive(true);
            Host.RunSeconds(0.2f);

            // Lit gives each star's sprite name: at star 1 the current row lights one star, the
            // next row two and the StarsBgCur row three.
            Assert.Equal(new[] { "Star1", "Star2", "Star2", "Star2", "Star2" }, Lit(cur));
            Assert.Equal(new[] { "Star1", "Star1", "Star2", "Star2", "Star2" }, Lit(next));
            Assert.Equal(new[] { "Star1", "Star1", "Star1", "Star2", "Star2" }, Lit(max));
            // The level cap goes from 10 at star 1 to 20 at star 2.
            Assert.Equal("[ffff00]Max Lv.[-]10[00ff00] > 20", Text(screen.transform, "Label_Lv"));
            // count01 shows the 10 held of US002 against the 10 needed; count03 shows the 9 held
            // of the third material, one short.
            Assert.Equal(new[] { "100", "(10/10)", "(9/10)" }, new[] { Text(screen.transform, "Price"), Text(screen.transform, "CaiLiao/count01"),
                Text(screen.transform, "CaiLiao/count03") });

            GameObject button = screen.transform.Find("ButtonShengXing").gameObject;
            // With the third material short, the tap opens the lackOfCaiLiao panel.
            UICamera.Tap(button);
            Assert.True(screen.transform.Find("lackOfCaiLiao").gameObject.activeSelf);

            // All four materials are now at 10 or more; turning the screen off and on makes it set
            // itself up again with the new counts.
            SystemCaiLiao.Instance.InitTankJinJieMaterial(JsonMapper.ToObject("{\"data\":{\"upStarMaterialList\":[[0,0,0,0],[12,10,10,10],[0,0,0,0],[0,0,0,0]]}}"));
            screen.SetActive(false);
            screen.SetActive(true);
            Host.RunSeconds(0.2f);
            // Diamonds are one below the 100 price, so the tap opens LackOfDiamond and sends no
            // updateTankStar.
            ServerData.Instance.database.diamondCount = 99;
            UICamera.Tap(button);
            Assert.True(PublicUIManager.Instance.LackOfDiamond.activeSelf);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("updateTankStar"));

            // Exactly 100 diamonds is enough; the run goes on until the reply has raised the star.
            ServerData.Instance.database.diamondCount = 100;
            UICamera.Tap(button);
            World.RunUntil(() => tank.curStar == 2);

            // The URL carries the user id, the tank index (1 for NaMiTK, as 2 is ShengHuaZZ in
            // buyTank) and Sign over both.
            Assert.EndsWith("/UserTankData/updateTankStar/" + ServerManager.UserID + "/1/" + Sign(ServerManager.UserID, 1), Host.Requests.Last().Url);
            // The balance is 500, not 100 - 100 = 0, so the diamonds come from the reply; US002 is
            // likewise the reply's 0.
            Assert.Equal(500, ServerData.Instance.database.diamondCount);
            Assert.Equal(0, SystemCaiLiao.Instance.GetMaterialCount("US002"));
            // On success the star-up screen closes and UIMananger's current UI becomes the success
            // screen.
            Assert.False(screen.activeSelf);
            Assert.Equal(GameUI.TankUpStarwin, UIMananger.Instance.curUI);
            Assert.NotNull(Opened<UITankUpStarWin>());
            World.AssertNoException();
        }

        // The tank screen as its prefab lays it out, in the Main scene with the tank model row it browses.
        internal static UITank TankScreen(MenuSceneUIManager menu)
        {
            // The three panels UITank opens are deactivated before their components are added, so
            // each wakes only when opened.
            foreach (GameObject panel in new[] { menu.qiangHuaGUI, menu.advanceGUI, menu.openTankGUI })
                panel.SetActive(false);
            Scene.Add(menu.qiangHuaGUI, typeof(UIZhuangBeiQiangHua));
            Scene.Add(menu.advanceGUI, typeof(UIZhuangBeiAdvance));
            Scene.Add(menu.openTankGUI, typeof(UIOpenTank));
            GameObject ui = menu.tankGUI;
            Scene.Add(ui, typeof(UIPlayTween), typeof(BoxCollider), typeof(UITank));
            // Nodes joins a prefix, each name and a suffix. Each factory therefore gets its
            // buttons, its state label and its point sprites, for example
            // TankFactory01/Points/p3:UISprite.
            foreach (string factory in new[] { "TankFactory01/", "TankFactory02/" })
                Scene.Layout(ui, Nodes(factory, "", "ButtonLeft", "ButtonRight", "ButtonShangZhen", "Label_state:UILabel")
                    .Concat(Nodes(factory + "Points/p", ":UISprite", "0", "1", "2", "3", "4", "5", "6", "7")).ToArray());
            // Each of the four equipment buttons gets a tanHao node and a level label under its
            // icon.
            for (int i = 1; i <= 4; i++)
                Scene.Layout(ui, "equip/Image Button_0" + i + "/tanHao", "equip/Image Button_0" + i + "/equipIco/Label_level:UILabel");
            Scene.Layout(ui, Nodes("equip/Image Button_0", "/equipIco:UISprite", "1", "2", "3", "4"));
            Scene.Layout(ui, Nodes("TankFactory02/", ":UISprite", "Panel_Role01/GameObject/Sprite_role01", "Sprite_role02", "Sprite_role03",
                "Sprite_role04", "Sprite_role04Lock"));
            Scene.Layout(ui, "equip_unlock", "tankBuy/Buy/ico:UISprite", "tankBuy/Buy/price:UILabel", "tankBuy/Label_Itro:UILabel",
                "tankBuy/Label_unLockcondition:UILabel", "tankUpgrade/upgrade", "tankJinJie/jinJie", "tankJinJie/Label_curLv:UILabel",
                "dataInfo:TweenRotation", "dataInfo/cutData", "dataInfo/Info01/Label_skillIco:UISprite", "dataInfo/Info01/Sprite_biShaIco:UISprite");
            Scene.Layout(ui, Nodes("tankUpgrade/", ":UILabel", "Label_curLv", "Label_nextLv", "Label_atk/value", "Label_hp/value", "Label_gold/value",
                "Label_energy/value", "Label_energyTotal"));
            Scene.Layout(ui, Nodes("dataInfo/Info01/", ":UILabel", "Label_totalFighting", "Label_tankName", "Label_tankLevel", "Label_totalAtk",
                "Label_totalHp", "Label_moveSpeed", "Label_cannonSpeed", "Label_fireSpeed", "Label_tankTeXing", "Label_skillName", "Label_skillItro",
                "Label_bishaName", "Label_biShaItro"));
            Scene.Layout(ui, Nodes("dataInfo/Info02/", ":UILabel", "Label_paoDan", "Label_huJia", "Label_lvDai", "Label_paoTong", "Label_ranShaoAtk",
                "Label_ranShaoTime", "Label_FrozenTime", "Label_hpHui", "Label_kuangBaoTime", "Label_moveSpeed", "Label_bulletSpeed", "Label_mianShang",
                "Label_gold", "Label_baoji", "Label_ranShao", "Label_xiXue", "Label_bingDong", "Label_taoZhangShuXing"));
            Scene.Layout(ui, Nodes("Container_down/Image Button_", "", "Back", "TankQiangHua", "EquipUpgrade", "driver/lock", "Rule", "TankJinJie"));
            // The info panel's star row and its background row.
            Stars(ui, "dataInfo/Info01/Stars");
            Stars(ui, "dataInfo/Info01/Stars_bg");
            ui.transform.Find("Container_down/Image Button_driver").gameObject.AddComponent<BoxCollider>();
            ui.transform.Find("Container_down/Image Button_driver").gameObject.AddComponent<BoxCollider>();
            // UITank's short messages open this prompt prefab; Opened<UIPromptInfo_AutoHide> finds
            // it later.
            Prefab("GUI/Panel_Prompt_AutoHide", typeof(UIPromptInfo_AutoHide));
            return ui.GetComponent<UITank>();
        }

        // Level up and open: in the tank factory (UITank) the level-up costs the level's energy cores and gold,
        // each checked before the request; the server's level comes back. Browsing to a tank not yet owned shows its
        // price; buying it at the gold price opens it at level 1 and shows UIOpenTank. A tank at its star's level cap
        // (10 a star) shows the star-up panel instead, which leads to the star-up screen.
        [Fact]
        public void TheTankFactoryLevelsUpForCoresAndGoldAndOpensATankAtItsPrice()
        {
            UITank ui = null;
            // The callback builds the model row and the tank screen during LogIn's set-up; ui is
            // captured from it.
            MenuSceneUIManager menu = World.LogIn(m => { Models(); ui = TankScreen(m); });
            ui.gameObject.SetActive(true);
            // Opening the strengthen panel shows the costs of the level-1 step.
            Tap(ui, "Container_down/Image Button_TankQiangHua");

            // At level 1 the step costs 100 gold and 10 energy cores and adds 10 attack.
            Assert.Equal("Lv.1", Text(ui, "tankUpgrade/Label_curLv"));
            Assert.Equal("100", Text(ui, "tankUpgrade/Label_gold/value"));
            Assert.Equal("10", Text(ui, "tankUpgrade/Label_energy/value"));
            Assert.Equal("+10", Text(ui, "tankUpgrade/Label_atk/value"));
            // With no cores the core check fails first and a prompt shows, before gold is looked
            // at.
            Tap(ui, "tankUpgrade/upgrade");
            Assert.Equal("能源核心不足，无法升级", Opened<UIPromptInfo_AutoHide>().textInfo.text);
            // Cores now suffice, but gold is one short of 100: LackOfGold opens and no updateTank
            // goes out.
            God.Instance.user.expBallCount = 10;
            ServerData.Instance.database.goldCount = 99;
            Tap(ui, "tankUpgrade/upgrade");
            Assert.True(PublicUIManager.Instance.LackOfGold.activeSelf);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/updateTank/"));

            // 100 gold meets the price; the run waits until the reply's level arrives.
            ServerData.Instance.database.goldCount = 100;
            Tap(ui, "tankUpgrade/upgrade");
            Tank nami = God.Instance.tankM.GetTankInfo(TankKind.NaMiTK);
            World.RunUntil(() => nami.curLv == 2);
            Assert.EndsWith("/UserTankData/updateTank/" + ServerManager.UserID + "/1/" + Sign(ServerManager.UserID, 1), Host.Requests.Last().Url);
            // Gold is the reply's 10000, not 100 - 100.
            Assert.Equal(10000, ServerData.Instance.database.goldCount);
            Assert.Equal("Lv.2", Text(ui, "tankUpgrade/Label_curLv"));
            // At level 2 the next step's gold price reads 200.
            Assert.Equal("200", Text(ui, "tankUpgrade/Label_gold/value"));

            // LackOfGold is closed so that the buy check below can be seen to open it again.
            PublicUIManager.Instance.LackOfGold.SetActive(false);
            // Browsing right shows ShengHuaZZ, which is not owned, with its 120000 gold price.
            Tap(ui, "TankFactory01/ButtonRight");
            Assert.Equal(TankKind.ShengHuaZZ, God.Instance.tankM.curShowTank);
            Assert.Equal("120000", Text(ui, "tankBuy/Buy/price"));
            // 10000 gold is short of 120000, so LackOfGold opens; gold is then set to exactly the
            // price.
            Tap(ui, "tankBuy/Buy");
            Assert.True(PublicUIManager.Instance.LackOfGold.activeSelf);
            ServerData.Instance.database.goldCount = 120000;
            Tap(ui, "tankBuy/Buy");
            Tank zhizhu = God.Instance.tankM.GetTankInfo(TankKind.ShengHuaZZ);
            World.RunUntil(() => zhizhu.curLv == 1);
            // The buy carries tank index 2 and Sign over the user id and that index.
            Assert.EndsWith("/UserTankData/buyTank/" + ServerManager.UserID + "/2/" + Sign(ServerManager.UserID, 2), Host.Requests.Last().Url);
            // UIOpenTank shows the bought tank's nickname, and the upgrade panel now reads the new
            // tank at Lv.1.
            Assert.True(menu.openTankGUI.activeSelf);
            Assert.Equal(zhizhu.nickName, UIOpenTank.Instance.tankname.text);
            Assert.Equal("Lv.1", Text(ui, "tankUpgrade/Label_curLv"));

            // NaMiTK at level 10 with star 1 is at its cap, so browsing back to it hides the
            // upgrade panel.
            nami.curLv = 10;
            nami.curStar = 1;
            Tap(ui, "TankFactory01/ButtonLeft");
            Assert.False(ui.transform.Find("tankUpgrade").gameObject.activeSelf);
            // The star-up panel's button hides the factory and opens the star-up screen.
            Tap(ui, "tankJinJie/jinJie");
            Assert.True(menu.tankStarGUI.activeSelf);
            Assert.False(ui.gameObject.activeSelf);
            World.AssertNoException();
        }

        // A GameDriver reply (or the driver part of the player's data): seats by driver id, daily ups left, and each
        // driver's level, star and chips.
        internal static JsonData Drivers(int[] seats, int upTimes, params int[][] drivers)
        {
            var data = new JsonData();
            // The seat array goes through JSON text and back to become a JsonData array; {1, 2, 0,
            // 0} puts driver 1 in seat 1 and driver 2 in seat 2.
            data["driverSeat"] = JsonMapper.ToObject(JsonMapper.ToJson(seats));
            data["upTimes"] = upTimes;
            data["dropTimes"] = 0;
            // Six driver entries are always written, and those not passed get level 0, star 0 and
            // 0 chips. For example, {3, 1, 0} passed first gives driver1 = 3, driver1_star = 1 and
            // driver1_chips = 0.
            for (int i = 1; i <= 6; i++)
            {
                int[] d = i <= drivers.Length ? drivers[i - 1] : new[] { 0, 0, 0 };
                data["driver" + i] = d[0];
                data["driver" + i + "_star"] = d[1];
                data["driver" + i + "_chips"] = d[2];
            }
            // The wrapper's fixed balances, 10000 gold and 490 diamonds, are what the tests read
            // back after a handler takes this reply.
            return JsonMapper.ToObject("{\"ret\":\"1000\",\"data\":{\"goldCount\":10000,\"diamondCount\":490,\"driverData\":" + data.ToJson() + "}}");
        }

        // The fight value the tank screens show and report: 2 x attack + health, where attack and health add the shown
        // tank's level row, the fitted equipment once the equipment system is open (level 5 passed), and the drivers
        // once they are open (level 20 passed): the main driver in full, the others at 30 %. A value above the
        // recorded best (when there is one) is sent as the selected tank's new fight value.
        [Fact]
        public void TheFightValueAddsEquipmentAndDriversOnceOpenAndReportsANewBest()
        {
            World.LogIn();
            // At login only the shown tank's level row counts: 100 attack and 1000 health give 2 x
            // 100 + 1000 = 1200.
            Assert.Equal(100 * 2 + 1000, God.Instance.user.fightValue);

            // EQA001 is the item the report later names as the cannon.
            ServerData.Instance.SetEquipList(JsonMapper.ToObject(EquipTests.Lists(EquipTests.Item("c1", "EQA001", 1, 2, 100, 10, true),
                EquipTests.Item("a1", "EQA002", 1, 1, 0, 10, true) + "," + EquipTests.Item("a2", "EQG006", 2, 1, 0, 10, false), 10000)));
            // Driver 1 (level 3, star 1) is in seat 1 as the main driver; driver 2 (level 1, star
            // 1) is in seat 2.
            SystemRole.Instance.InitData(Drivers(new[] { 1, 2, 0, 0 }, 5, new[] { 3, 1, 0 }, new[] { 1, 1, 0 }));
            // With the unlock level as LogIn leaves it, neither the equipment nor the drivers
            // count yet.
            Assert.Equal(1200, God.Instance.user.fightValue);
            // Level 7 is past 5, so the equipment adds 30 attack and 250 health: 130 x 2 + 1250 =
            // 1510, with the drivers still adding nothing.
            ServerData.Instance.database.unLockLevel = 7;
            Assert.Equal((100 + 30) * 2 + 1000 + 250, God.Instance.user.fightValue);
            // Level 22 is past 20. The main driver adds 35 and 350 in full, and the other adds 25
            // and 250 at 30 %, truncated to 7 and 75. That gives attack 172, health 1675 and a
            // value of 344 + 1675 = 2019.
            ServerData.Instance.database.unLockLevel = 22;
            int atk = 100 + 30 + 35 + (int)(25 * 0.3f), hp = 1000 + 250 + 350 + (int)(250 * 0.3f);
            Assert.Equal(atk * 2 + hp, God.Instance.user.fightValue);
            // No best is recorded yet, so none of these values is reported.
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/selectTank/"));

            // Showing ShengHuaZZ swaps the base 100 and 1000 for that tank's own attack and health
            // but keeps the equipment and driver additions; even with a recorded best of 1 nothing
            // is reported while it is shown.
            God.Instance.tankM.curShowTank = TankKind.ShengHuaZZ;
            ServerData.Instance.database.histroyFighting = 1;
            Tank shown = God.Instance.tankM.GetTankInfo(TankKind.ShengHuaZZ);
            Assert.Equal((shown.GetATK() + atk - 100) * 2 + shown.GetHp() + hp - 1000, God.Instance.user.fightValue);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/selectTank/"));
            // Back on NaMiTK, 2019 beats the recorded best of 1 and a selectTank report goes out.
            God.Instance.tankM.curShowTank = TankKind.NaMiTK;
            Assert.Equal(atk * 2 + hp, God.Instance.user.fightValue);
            WwwRequest report = Host.Requests.Last();
            // The path carries the user id, tank index 1, the value and Sign over all three.
            Assert.EndsWith("/UserTankData/selectTank/" + ServerManager.UserID + "/1/" + (atk * 2 + hp) + "/" + Sign(ServerManager.UserID, 1, atk * 2 + hp), report.Url);
            // The uploadData form field holds Base64 of UTF-8 JSON with the value and the fitted
            // items.
            JsonData upload = JsonMapper.ToObject(Encoding.UTF8.GetString(Convert.FromBase64String(Form(report)["uploadData"])));
            Assert.Equal(atk * 2 + hp, (int)upload["fightValue"]);
            Assert.Equal("EQA001", upload["cannon"]["emailId"].ToString());
            // The run goes on until the reply has set the recorded best to 0.
            World.RunUntil(() => ServerData.Instance.database.histroyFighting == 0);
            World.AssertNoException();
        }

        // The driver screen (prefab Panel_JueSe) as UIMananger would open it, with the children UIRole finds.
        internal static UIRole DriverScreen()
        {
            // Build names the object Panel_JueSe, attaches UIRole and parents it under the first
            // child of PublicUIManager's transform.
            GameObject ui = Scene.Build("Panel_JueSe", PublicUIManager.Instance.transform.GetChild(0).gameObject, typeof(UIRole));
            Scene.Layout(ui, "Container_down/Image Button_Back", "Container_down/Button_rule", "ButtonLeft", "ButtonRight", "TankInfo/dataInfo/cutData",
                "TankInfo/dataInfo:TweenRotation", "TankInfo/dataInfo/Info01/arrow", "TankInfo/dataInfo/Info02", "TankInfo/jueSeData/Button",
                "TankInfo/jueSeData/bar:UISprite", "TankInfo/jueSeData/ico:UISprite", "TankInfo/ButtonUp/Sprite:UISprite", "TankFactory/jueseIcos/Sprite:UISprite");
            Scene.Layout(ui, Nodes("TankInfo/", ":UILabel", "name", "name/level", "jueSeData/name", "jueSeData/bar/count", "ButtonUp/Label", "ButtonUp/price",
                "prompt", "promptUP"));
            Scene.Layout(ui, Nodes("TankFactory/totalInfo/", "/curValue:UILabel", "scores", "hp", "atk"));
            Scene.Layout(ui, Nodes("TankInfo/dataInfo/Info01/", ":UILabel", "skill/curValue", "scoreAdd/curValue", "scoreAdd/nextValue", "hp/curValue",
                "hp/nextValue", "atk/curValue", "atk/nextValue", "skillIntro/curValue", "role/curValue"));
            // Four equipment slots, each with a collider to tap, a lock, a label and an icon
            // sprite.
            for (int i = 1; i <= 4; i++)
                Scene.Layout(ui, "TankFactory/ZhuangBeiLan/Image Button_0" + i + ":BoxCollider", "TankFactory/ZhuangBeiLan/Image Button_0" + i + "/lock",
                    "TankFactory/ZhuangBeiLan/Image Button_0" + i + "/Label_0" + i, "TankFactory/ZhuangBeiLan/Image Button_0" + i + "/ico/Sprite_ico0" + i + ":UISprite");
            Stars(ui, "TankInfo/Stars");
            Stars(ui, "TankInfo/Stars_bg");
            return ui.GetComponent<UIRole>();
        }

        // Drivers: UIRole shows the main driver at its level cap (20 a star) ready to star up, and the next
        // driver's level-up priced in diamonds while the day's ups are few; the level-up goes out as updateDriver and
        // the reply's driver data and balances are taken; with no ups left nothing is sent. UIDriverWarehouse lists
        // the owned drivers not in the chosen seat and seats the one picked (setDriverSeat). A locked driver, as the
        // server sends it, is unlocked (openDriver) with the chips the screen asks for.
        [Fact]
        public void TheDriverScreenLevelsADriverUpAndTheWarehouseSeatsOne()
        {
            World.LogIn(m => Models());
            // Level 22 is past the driver threshold, so drivers are open.
            ServerData.Instance.database.unLockLevel = 22;
            // Driver 1 sits in seat 1 at level 20, star 1, with 30 chips; driver 2 is at level 3,
            // star 1; upTimes is 5.
            SystemRole.Instance.InitData(Drivers(new[] { 1, 0, 0, 0 }, 5, new[] { 20, 1, 30 }, new[] { 3, 1, 0 }));
            UIRole ui = DriverScreen();
            ui.gameObject.SetActive(true);

            // Level 20 of a cap of 20 at star 1 (20 levels a star), so the star-up button shows
            // and the level-up button is hidden.
            Assert.Equal("Lv.20/20", Text(ui, "TankInfo/name/level"));
            Assert.Equal("等级已满，可进阶", Text(ui, "TankInfo/prompt"));
            Assert.True(ui.transform.Find("TankInfo/jueSeData/Button").gameObject.activeSelf);
            Assert.False(ui.transform.Find("TankInfo/ButtonUp").gameObject.activeSelf);
            Assert.Equal("1400", Text(ui, "TankInfo/dataInfo/Info01/hp/nextValue"));
            Assert.Equal(new[] { "Star1", "Star2", "Star2", "Star2", "Star2" }, Lit(ui.transform.Find("TankInfo/Stars").GetComponent<UIStarLevel>()));

            // Browsing right shows driver 2 at level 3; with upTimes 5 its level-up costs 10
            // diamonds.
            Tap(ui, "ButtonRight");
            Assert.Equal("Lv.3/20", Text(ui, "TankInfo/name/level"));
            Assert.Equal("10", Text(ui, "TankInfo/ButtonUp/price"));
            Assert.Equal("resources_diamond", ui.transform.Find("TankInfo/ButtonUp/Sprite").GetComponent<UISprite>().spriteName);
            // The tap sends updateDriver for driver 2; its reply is then handed straight to
            // UIRole's FHttpRole rather than awaited.
            Tap(ui, "TankInfo/ButtonUp");
            Assert.EndsWith("/GameDriver/updateDriver/" + ServerManager.UserID + "/2/" + Sign(ServerManager.UserID, 2), Host.Requests.Last().Url);
            // The reply raises driver 2 to level 4 and sets upTimes to 0; the 490 diamonds are
            // Drivers' fixed balance.
            Call(ui, "FHttpRole", Drivers(new[] { 1, 0, 0, 0 }, 0, new[] { 20, 1, 30 }, new[] { 4, 1, 0 }).ToJson());
            Assert.Equal("Lv.4/20", Text(ui, "TankInfo/name/level"));
            Assert.Equal(490, ServerData.Instance.database.diamondCount);
            int sent = Host.Requests.Count;
            // With upTimes 0 the tap opens lacekOfUpTimes and the request count stays the same.
            Tap(ui, "TankInfo/ButtonUp");
            Assert.True(MenuSceneUIManager.Instance.lacekOfUpTimes.activeSelf);
            Assert.Equal(sent, Host.Requests.Count);

            // Each warehouse row is built from this item prefab, with its own star row.
            GameObject item = Prefab("ItemPrefabOfDriverWarehouse", "LabelName_warehouse:UILabel", "LabelAbout_warehouse:UILabel", "Ico/SpriteIco:UISprite", "ButtonState");
            Stars(item, "Stars");
            GameObject house = Scene.Build("Panel_DriverWarehouse", PublicUIManager.Instance.transform.GetChild(0).gameObject, typeof(UIDriverWarehouse));
            Scene.Layout(house, "Container_down/Image Button_Back", "Scroll View:UIScrollView", "Scroll View/Grid:UIGrid");
            house.SetActive(true);
            // InitShow(2) lists for seat 2, which holds no owned driver's id, so both owned
            // drivers appear: driver 1 first, then driver 2 at star 1.
            house.GetComponent<UIDriverWarehouse>().InitShow(2);
            Transform grid = house.transform.Find("Scroll View/Grid");
            Assert.Equal(2, grid.childCount);
            Assert.StartsWith("奎恩 Lv.20", Text(grid.GetChild(0), "LabelName_warehouse"));
            Assert.Equal(new[] { "Star1", "Star2", "Star2", "Star2", "Star2" }, Lit(grid.GetChild(1).Find("Stars").GetComponent<UIStarLevel>()));
            // Picking driver 2's row sends setDriverSeat with seat 2 and driver 2, signed over
            // both.
            Tap(grid.GetChild(1), "1");
            Assert.EndsWith("/GameDriver/setDriverSeat/" + ServerManager.UserID + "/2/2/" + Sign(ServerManager.UserID, 2, 2), Host.Requests.Last().Url);
            // The reply with seats {1, 2, 0, 0} puts MrB in Driver02 and returns the current UI to
            // the driver screen.
            Call(house.GetComponent<UIDriverWarehouse>(), "FHttpChuZhan", Drivers(new[] { 1, 2, 0, 0 }, 0, new[] { 20, 1, 30 }, new[] { 4, 1, 0 }).ToJson());
            Assert.Equal(RoleIndex.MrB, SystemRole.Instance.Driver02);
            Assert.Equal(GameUI.Driver, UIMananger.Instance.curUI);

            // The driver data is replaced by the world's own GameDriver reply, and MrC is given 12
            // chips.
            SystemRole.Instance.InitData(JsonMapper.ToObject(World.Reply("GameDriver")));
            SystemRole.Instance.SetChipCount(RoleIndex.MrC, 12);
            // Browsing right reaches the locked MrC, whose count reads 12 held against 10 needed;
            // the tap sends openDriver with index 3.
            Tap(ui, "ButtonRight");
            Assert.Equal("(12/10)", Text(ui, "TankInfo/jueSeData/bar/count"));
            Tap(ui, "TankInfo/ButtonUp");
            Assert.EndsWith(Signed("/GameDriver/openDriver/", ServerManager.UserID, 3), Host.Requests.Last().Url);
            World.AssertNoException();
        }

        // Driver star-up and prices: the star-up needs the chips of the next star (30 for star 2); UIRoleStar shows one
        // star more and the cap 20 levels higher, and sends updateDriverStar; the reply's data is taken and the success
        // screen opens. Level-ups cost diamonds while the day's ups are at most 10 (35 with VIP), gold above that.
        [Fact]
        public void TheDriverStarUpNeedsTheNextStarsChipsAndUpsTurnToGold()
        {
            MenuSceneUIManager menu = World.LogIn(m => Models());
            ServerData.Instance.database.unLockLevel = 22;
            // Driver 1 is at its level-20 cap with 29 chips, one short of the 30 that star 2
            // needs; upTimes is 11.
            SystemRole.Instance.InitData(Drivers(new[] { 1, 0, 0, 0 }, 11, new[] { 20, 1, 29 }, new[] { 3, 1, 0 }));
            UIRole ui = DriverScreen();
            ui.gameObject.SetActive(true);
            // 29 chips fall short, so lackOfChipGUI opens instead of the star-up screen.
            Tap(ui, "TankInfo/jueSeData/Button");
            Assert.True(menu.lackOfChipGUI.activeSelf);

            // With 30 chips the star-up screen, registered as a prefab below, can open.
            SystemRole.Instance.SetChipCount(RoleIndex.MrA, 30);
            GameObject prefab = Prefab("GUI/RoleUI/Panel_RoleStar", typeof(UIRoleStar), "Container_down/Image Button_Back", "Container_down/Image Button_ShengXing",
                "Model/Left/Left:UISprite", "Model/Right/Right:UISprite", "Price:UILabel", "Price/Sprite:UISprite");
            // The left and right info columns each get the same labels and two star rows.
            foreach (string side in new[] { "TankInfo/lefttInfo/", "TankInfo/rightInfo/" })
            {
                Scene.Layout(prefab, Nodes(side, ":UILabel", "fighting_left", "fighting_right", "name", "name/level", "ATKValue/attack", "HpValue/hp",
                    "moveSpeedValue/speed", "bulletSpeedValue/bulletSpeed", "skill"));
                Stars(prefab, side + "Stars");
                Stars(prefab, side + "StarsBg");
            }
            // This is the success screen prefab that FHttpShengXing opens.
            Prefab("GUI/Panel_RoleUpStarWin", typeof(UIRoleUpStarWin), "ani/Panel_ico/Ico:UISprite", "ani/Button");
            Tap(ui, "TankInfo/jueSeData/Button");
            UIRoleStar star = Opened<UIRoleStar>();
            // The right column previews star 2: a cap of 20 + 20 = 40 at level 20, with two lit
            // stars.
            Assert.Equal("Lv.20/40", Text(star, "TankInfo/rightInfo/name/level"));
            Assert.Equal(new[] { "Star1", "Star1", "Star2", "Star2", "Star2" }, Lit(star.transform.Find("TankInfo/rightInfo/Stars").GetComponent<UIStarLevel>()));
            // Price reads the chips held against those needed, 30/30.
            Assert.EndsWith("30/30", Text(star, "Price"));
            Tap(star, "Container_down/Image Button_ShengXing");
            Assert.EndsWith("/GameDriver/updateDriverStar/" + ServerManager.UserID + "/1/" + Sign(ServerManager.UserID, 1), Host.Requests.Last().Url);
            // The reply sets driver 1 to star 2 with 0 chips.
            Call(star, "FHttpShengXing", Drivers(new[] { 1, 0, 0, 0 }, 11, new[] { 20, 2, 0 }, new[] { 3, 1, 0 }).ToJson());
            Assert.Equal(2, SystemRole.Instance.GetStarLv(RoleIndex.MrA));
            Assert.Equal(GameUI.DriverUpStarWin, UIMananger.Instance.curUI);

            // RefreshShow re-reads the driver data; browsing right shows driver 2, and with
            // upTimes 11, above 10, its level-up costs 2500 gold.
            ui.RefreshShow();
            Tap(ui, "ButtonRight");
            Assert.Equal(new[] { "2500", "resources_Gold" }, new[] { Text(ui, "TankInfo/ButtonUp/price"), ui.transform.Find("TankInfo/ButtonUp/Sprite").GetComponent<UISprite>().spriteName });
            // Gold one short of 2500 opens LackOfGold, and no updateDriver goes out.
            ServerData.Instance.database.goldCount = 2499;
            Tap(ui, "TankInfo/ButtonUp");
            Assert.True(PublicUIManager.Instance.LackOfGold.activeSelf);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/updateDriver/"));
            // VIP level 1 raises the diamond limit to 35, so with upTimes 11 the price is back to
            // 10 diamonds.
            UserData.Instance.mVIPInfo.vipLv = 1;
            ui.RefreshShow();
            Assert.Equal("10", Text(ui, "TankInfo/ButtonUp/price"));
            World.AssertNoException();
        }
    }
}
