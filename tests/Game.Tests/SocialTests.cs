/*
 * Drives the game's social and menu screens (mail, ranking and friend requests, daily tasks,
 * activeness tiers, achievements and the activity centre) in a logged-in Main scene and checks
 * what they show, what they send to the server and what they save locally. The static Menu class
 * sets up the scene and gives the tests shared lookups for the newest alert, parsed JSON and the
 * latest matching request. Each test first attaches the scripts and child layout its panel needs
 * inside the LogIn callback, so they exist before the scene's frames run. Then it drives the panel
 * by taps or by calling reply handlers directly, and waits on observable state before asserting.
 * Server replies and the request log come from the shared World and Host helpers, so a test reads
 * requests only after the action that sends them.
 */
using System;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    // The Main scene the social and settings tests run in, and what their checks read.
    static class Menu
    {
        // Logged in, with the Main scene shown: every panel hidden (as the scene saves them), the tutorial button
        // indexes and the reward alert's prefabs; panels get their scripts (and layout) from attach.
        public static MenuSceneUIManager LogIn(Action<MenuSceneUIManager> attach = null)
        {
            MenuSceneUIManager menu = World.LogIn(m =>
            {
                Scene.Add(m.gameObject, typeof(BtIndex_MenuScene), typeof(BtIndex_GameScene));
                // Only public fields holding a GameObject are hidden: for fields of any other type
                // the `as` cast yields null and the `?.` skips them.
                foreach (FieldInfo f in typeof(MenuSceneUIManager).GetFields())
                    (f.GetValue(m) as GameObject)?.SetActive(false);
                // The callback runs after the panels are hidden, so a test may show a panel here
                // or leave it hidden for a later tap to open.
                attach?.Invoke(m);
            });
            Prefab("Panel_Alert", "buttonCancel/Label:UILabel", "buttonEnterLeft/Label:UILabel", "buttonEnterMid/Label:UILabel");
            // Two frames pass before the menu is returned, so the scene's startup runs before any
            // test step.
            Host.RunFrames(2);
            return menu;
        }

        // The newest alert under PublicUIManager.
        public static UIAlertView Alert()
        {
            Transform ui = PublicUIManager.Instance.transform;
            // The search runs from the last child down because a newly opened alert is appended
            // after older ones.
            for (int i = ui.childCount - 1; i >= 0; i--)
                if (ui.GetChild(i).GetComponent<UIAlertView>() is UIAlertView alert && alert)
                    return alert;
            // Null when no alert is open; several tests wait on this turning non-null and one
            // asserts it stays null.
            return null;
        }

        public static JsonData Json(string text)
        {
            return JsonMapper.ToObject(text);
        }

        /// <summary>
        /// Matches by substring, so a short path such as "/Rank/" picks the newest of any request
        /// under it; null when nothing matched yet, which lets a wait loop poll it.
        /// </summary>
        public static WwwRequest Last(string path)
        {
            return Host.Requests.LastOrDefault(r => r.Url.Contains(path));
        }
    }

    /// <summary>
    /// Each test starts from its own login; none relies on another test's panels or requests.
    /// </summary>
    public class SocialTests : GameTest
    {

        // The system tab lists the mail from the main-info reply, the private and request tabs theirs; the
        // panel reopens on the system tab, whichever was left; tapping the system mail opens the alert with its attachment; confirming deletes the mail on the server
        // and saves the attachment (1000 gold).
        [Fact]
        public void AMailIsOpenedItsAttachmentClaimedAndTheMailDeleted()
        {
            MenuSceneUIManager menu = Menu.LogIn(m =>
            {
                // The scroll view is attached before UIEmail, next to it on the same panel.
                Scene.Add(m.emailGUI, typeof(UIScrollView), typeof(UIEmail));
                Scene.Layout(m.emailGUI, "bt_System:UIToggle", "bt_Private:UIToggle", "bt_firends:UIToggle", "listParent:UIGrid");
                // NGUI treats toggles sharing a non-zero group as a radio set, so selecting one
                // tab clears the other two.
                foreach (string tab in new[] { "bt_System", "bt_Private", "bt_firends" })
                    m.emailGUI.transform.Find(tab).GetComponent<UIToggle>().group = 1;
            });
            Prefab("ItemPrefabOfEmail", "title:UILabel", "content:UILabel", "time:UILabel", "ButtonLingQu");
            JsonData info = Menu.Json(World.Reply("UserData/getRefreshUIByUserId"));
            // The reply already carries one system mail; one private mail and one friend request
            // are added so that every tab lists exactly one row.
            info["data"]["mailList"].Add(Menu.Json("{\"_id\":\"mail2\",\"fromUserId\":\"u2\",\"messageTitle\":\"Hi\",\"messageTheme\":\"Hi\",\"timestamp\":1700000000}"));
            info["data"]["freindAddMsg"].Add(Menu.Json("{\"_id\":\"req1\",\"fromUserId\":\"u3\",\"msgContent\":\"Be my wingman\",\"timestamp\":1700000000}"));
            // Both setters read the same modified reply, which keeps the mail list and the friend
            // requests consistent.
            ServerData.Instance.SetEmailInfo(info);
            ServerData.Instance.SetFirendAddEmail(info);
            int gold = Gold;

            menu.emailGUI.SetActive(true);
            Host.RunSeconds(0.5f);
            UIEmail email = menu.emailGUI.GetComponent<UIEmail>();
            // System is tapped last, so the list is back on the system tab when the loop ends.
            foreach (var (tab, text) in new[] { (email.bt_Private, "Hi"), (email.bt_firends, "Be my wingman"), (email.bt_System, "Welcome") })
            {
                UICamera.Tap(tab);
                Host.RunFrames(1);
                Assert.Equal(1, email.listParent.transform.childCount);
                Assert.Equal(text, email.listParent.transform.GetChild(0).Find("content").GetComponent<UILabel>().text);
            }
            // Private is selected just before closing, so the system tab seen on reopening cannot
            // be left over from the loop.
            UICamera.Tap(email.bt_Private);
            Host.RunFrames(1);
            UICamera.Tap(email.buttonBack);
            menu.emailGUI.SetActive(true);
            Host.RunSeconds(0.5f);
            Transform row = email.listParent.transform.GetChild(0);
            Assert.Equal("Welcome", row.Find("title").GetComponent<UILabel>().text);
            Assert.True(email.tanHao_System.activeSelf);
            // The row's button is named by its index in the list, here 0, as the achievement rows
            // are.
            UICamera.Tap(row.Find("0").gameObject);
            UIAlertView alert = Menu.Alert();
            Assert.Equal("Welcome, commander.", alert.abountLabel.text);
            UICamera.Tap(alert.buttonEnterMid);
            // The wait ends only once the 1000 gold from the attachment is saved, so the request
            // checks below read a finished claim.
            World.RunUntil(() => Gold == gold + 1000);

            string uid = ServerManager.UserID;
            // The signature covers the mail id followed by the user id; the achievement claim
            // signs the same two kinds of value in the opposite order.
            Assert.EndsWith("/GameMail/removeMailById/mail1/" + uid + "/" + Sign("mail1" + uid), Menu.Last("removeMailById").Url);
            Assert.Equal(0, ServerData.Instance.database.emailInfo.Count);
            World.AssertNoException();
        }

        // The power ranking from the server (the player's own row carries the server's rank and is
        // selected, its tank shown), then a friend request by nickname and the server's answers to it.
        [Fact]
        public void TheRankingListsThePlayersAndAFriendRequestIsSentByName()
        {
            MenuSceneUIManager menu = Menu.LogIn(m =>
            {
                var list = (UIList)Scene.Add(m.listGUI, typeof(UIList));
                Scene.Layout(m.listGUI, "LightAnimation:LightAnimation", "TankInfo", "rankList:UIGrid",
                    "buttonRankList:UIToggle", "buttonRankList/Label_title:UILabel", "buttonFirendsList:UIToggle", "buttonFirendsList/Label_title:UILabel");
                // One tank per TankKind, in Enum.GetValues order, which the ranking check reads
                // back by casting a kind to int.
                list.tanks = Enum.GetValues(typeof(TankKind)).Cast<TankKind>().Select(k => new GameObject("tank" + k).AddComponent<RaceTank>()).ToArray();
                // Four equipment icons, each a UISprite built as a child of the ranking panel.
                list.zhuangBeiIco = Enumerable.Range(0, 4).Select(i => (UISprite)Scene.Add(Scene.Build("equip" + i, m.listGUI), typeof(UISprite))).ToArray();
                Scene.Add(m.yaoqingFirendGUI, typeof(UIAddFirend));
            });
            Prefab("ItemPrefabOfList", "Score_ll:UILabel", "Score_ll/title:UILabel", "Buy", "bt_AddFriend", "Sprite_levelIco_ll:UISprite",
                "rank_ll:UILabel", "light_ll", "duiHao", "lightTime_ll:UILabel", "name_ll:UILabel", "Sprite_tankIco_ll:UISprite", "tankLevel:UILabel", "background:UISprite");
            // The model id comes from NaMiTK's property at (1, 0), so the prefab is registered
            // under the exact path the tank display loads.
            string model = God.Instance.tankM.GetTankInfo(TankKind.NaMiTK).getProperty(1, 0).tankModelId;
            Prefab("Models_Tank/" + model, typeof(Animation));

            menu.listGUI.SetActive(true);
            UIList.Instance.SetShow(UIList.ListShowGUI.RankWorldGUI);
            // The wait ends when exactly one row is listed, the player's own.
            World.RunUntil(() => menu.listGUI.GetComponent<UIList>().rankList.transform.childCount == 1);

            // Last("/Rank/") returns the newest request of any rank kind, so this confirms that
            // the world ranking asked for fight value.
            Assert.Contains("/Rank/getFightValueRank/", Menu.Last("/Rank/").Url);
            Transform row = UIList.Instance.rankList.transform.GetChild(0);
            Assert.Equal("Commander", row.Find("name_ll").GetComponent<UILabel>().text);
            Assert.Equal("100", row.Find("Score_ll").GetComponent<UILabel>().text);
            Assert.Equal("1", row.Find("rank_ll").GetComponent<UILabel>().text);
            Assert.Equal("Ranking_Info2", row.Find("background").GetComponent<UISprite>().spriteName);
            Transform tank = UIList.Instance.tanks[(int)TankKind.NaMiTK].transform;
            // Unity names an instantiated copy after its prefab with "(Clone)" appended, which is
            // how the shown model is found among the tank's children.
            Assert.Contains(Enumerable.Range(0, tank.childCount), i => tank.GetChild(i).name == model + "(Clone)");

            UIList.Instance.SetShow(UIList.ListShowGUI.FriendGUI);
            UICamera.Tap(UIList.Instance.btAddFirend);
            var add = menu.yaoqingFirendGUI.GetComponent<UIAddFirend>();
            add.nickName.value = "Wingman";
            UICamera.Tap(add.bt_YaoQing);
            UILabel prompt = UIFriendlyPrompt.Instance.prompt;
            // The wait holds until the success prompt appears, which also proves the request was
            // answered.
            World.RunUntil(() => prompt.text == "您的邀请已经发出，请耐心等待！");
            Assert.Equal("friendName=Wingman", Menu.Last("/UserFriend/addFriendByNameToSendMsg/").Body);
            // The two error replies go straight to the panel's handler, with no new request, and
            // each must replace the prompt text.
            Call(add, "OHTTP_AddFriend", "{\"ret\":\"-1019\",\"data\":{}}");
            Assert.Equal("该用户不存在！请重新输入！", prompt.text);
            Call(add, "OHTTP_AddFriend", "{\"ret\":\"-1022\",\"data\":{}}");
            Assert.Equal("不能添加自己为好友！", prompt.text);
            World.AssertNoException();
        }

        // After the start, the main menu's task button opens the panel, which shows the server's task in
        // progress; once the server reports it finished it is claimed: its reward is saved and the panel shows the
        // next task from the reply.
        [Fact]
        public void TheServersDailyTaskIsShownAndOnceFinishedClaimed()
        {
            // The canned task reply is copied with its progress raised from 2 to 5, the task's
            // target; if the reply lacked the literal "times":2 the copy would be unchanged and
            // the (5/5) check would fail.
            string finished = World.Reply("UserTask/getUserTask").Replace("\"times\":2", "\"times\":5");
            MenuSceneUIManager menu = Player.Play(60f, m =>
            {
                Scene.Add(m.taskGUI, typeof(UITaskGUI));
                Scene.Layout(m.taskGUI, "bt_Get/Label:UILabel");
                // The panel starts hidden so the task button's tap is what shows it.
                m.taskGUI.SetActive(false);
            });
            int gold = Gold;

            Tap(menu.mainGUI, "BTS/btTask");
            Assert.True(menu.taskGUI.activeSelf);
            var task = menu.taskGUI.GetComponent<UITaskGUI>();
            Assert.StartsWith("Kill 5 tanks", task.la_Target.text);
            Assert.EndsWith("(2/5)", task.la_Target.text);
            Assert.Equal("前往", task.bt_Get.transform.Find("Label").GetComponent<UILabel>().text);
            // The panel is closed before the finished reply arrives and is reopened by the button,
            // so the new progress is read on the next opening.
            menu.taskGUI.SetActive(false);
            Call(God.Instance, "FHttpCurrentTask", finished); // the server's reply once the task is done
            Tap(menu.mainGUI, "BTS/btTask");
            Assert.EndsWith("(5/5)", task.la_Target.text);
            UICamera.Tap(task.bt_Get);
            // The next task's text only appears after the claim is answered, so the gold check
            // below sees the saved reward.
            World.RunUntil(() => task.la_Target.text == "Pass a level");

            Assert.Equal(gold + 500, Gold);
            Assert.Equal("前往", task.bt_Get.transform.Find("Label").GetComponent<UILabel>().text);
            World.AssertNoException();
        }

        /// <summary>
        /// Opens the activeness panel with eight task labels and five stars, one star per reward
        /// tier.
        /// </summary>
        static MenuSceneUIManager OpenActiveness()
        {
            MenuSceneUIManager menu = Menu.LogIn(m =>
            {
                var ui = (UIActiveness)Scene.Add(m.activenessGUI, typeof(UIActiveness));
                Scene.Layout(m.activenessGUI, "background:UISprite", "Go");
                ui.taskAbount = Enumerable.Range(0, 8).Select(i => (UILabel)Scene.Add(Scene.Build("task" + i, m.activenessGUI), typeof(UILabel))).ToArray();
                ui.stars = Enumerable.Range(0, 5).Select(i => Scene.Build("star" + i, m.activenessGUI)).ToArray();
            });
            menu.activenessGUI.SetActive(true);
            return menu;
        }

        // With 20 points (the login data) the first reward is offered; claiming it saves activity1's
        // reward from the config (1000 gold) and the next tier waits for 40 points.
        [Fact]
        public void TheFirstActivenessRewardIsClaimedAt20Points()
        {
            // The login data gives 20 points and no claims yet, so the first tier is claimable at
            // once.
            var ui = OpenActiveness().activenessGUI.GetComponent<UIActiveness>();
            int gold = Gold;
            Assert.Equal("20", ui.title.text);
            Assert.True(ui.objLingQuBounds.activeSelf);

            // The claim callback is called directly rather than through a button.
            Call(ui, "OnLingQuCallback");
            World.RunUntil(() => Menu.Alert() != null);

            Assert.Contains("/UserSystemData/getActivitiesReward/", Menu.Last("getActivitiesReward").Url);
            Assert.Equal(gold + 1000, Gold);
            Assert.Equal(1, ModelActiveness.Instance.mGetTimes);
            Assert.True(ui.objWeiWanCheng.activeSelf);
            Assert.False(ui.objLingQuBounds.activeSelf);
            // The label now shows the second tier's reward.
            Assert.Equal("2000", ui.boundCount.text);
            World.AssertNoException();
        }

        // Rule: a reward tier opens every 20 points (one star per 20), and after five claims only "tomorrow" shows.
        [Fact]
        public void ActivenessTiersOpenEvery20Points()
        {
            var ui = OpenActiveness().activenessGUI.GetComponent<UIActiveness>();
            // Rebuilds the model from a reply where only the first of eight tasks has non-zero
            // times, so points alone sets the progress, then refreshes the panel.
            Action<int, int> set = (getTimes, points) =>
            {
                string tasks = string.Join(",", Enumerable.Range(0, 8).Select(i =>
                    "{\"name\":\"t" + i + "\",\"times\":" + (i == 0 ? points : 0) + ",\"count\":99,\"activeNum\":1}"));
                ModelActiveness.Instance.Init(Menu.Json("{\"data\":{\"activityTask\":{\"getTimes\":" + getTimes + ",\"count\":5,\"task\":[" + tasks + "]}}}"));
                ui.OnGetInfo();
            };

            set(1, 39);
            Assert.False(ModelActiveness.Instance.IsActivness());
            Assert.True(ui.objWeiWanCheng.activeSelf);
            Assert.Equal(new[] { true, false, false, false, false }, ui.stars.Select(s => s.activeSelf));
            set(1, 40);
            Assert.True(ModelActiveness.Instance.IsActivness());
            Assert.True(ui.objLingQuBounds.activeSelf);
            Assert.Equal(2, ui.stars.Count(s => s.activeSelf));
            Assert.Equal("2000", ui.boundCount.text);
            set(5, 100);
            Assert.True(ui.objMingRiLingQu.activeSelf);
            Assert.False(ui.objLingQuBounds.activeSelf);
            Assert.Equal("5000", ui.boundCount.text);
        }

        // The achievements screen as UIMain.BtChengJiuCallback instantiates it.
        static UIChengJiu OpenAchievements()
        {
            Menu.LogIn();
            Prefab("GUI/Panel_TE_ChengJiu", typeof(UIChengJiu), "Scroll View_Desc:UIScrollView", "Scroll View_Desc/UIGrid:UIGrid",
                "Container_down/Image Button_Back", "btTiaoZhanLevel/tanHao", "btYongWangZhiQian/tanHao", "btTiShengEquip/tanHao",
                "btTiShengZhuangJia/tanHao", "btDriver/tanHao");
            Prefab("GUI/ItemPrefabOfChengJiu01", "Ico:UISprite", "LabelTitle:UILabel", "LabelDesc:UILabel", "IcoBound:UISprite",
                "textBoundCount:UILabel", "progress:UILabel", "Go/Label:UILabel", "Go/bg", "Go/go", "lock");
            Prefab("GUI/Panel_Prompt", typeof(UIPromptInfo));
            var ui = UIMananger.Instance.InstantiateUI(GameUI.ChengJiuUI).GetComponent<UIChengJiu>();
            // The screen fills its list after the progress arrives, so the wait holds until at
            // least one row is listed.
            World.RunUntil(() => Rows(ui).Length > 0);
            return ui;
        }

        /// <summary>
        /// Only visible children whose names lack Unity's "(Clone)" suffix count as rows, so
        /// freshly instantiated copies still under the default name are left out.
        /// </summary>
        static Transform[] Rows(UIChengJiu ui)
        {
            Transform grid = ui.transform.Find("Scroll View_Desc/UIGrid");
            return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(r => r.gameObject.activeSelf && !r.name.EndsWith("(Clone)")).ToArray();
        }

        // The progress from the server shows the level achievements, the finished first one claimable;
        // claiming it saves its reward (1000 gold) and the row leaves the list.
        [Fact]
        public void AFinishedAchievementIsClaimed()
        {
            UIChengJiu ui = OpenAchievements();
            int gold = Gold;
            Transform[] rows = Rows(ui);
            Assert.Equal(new[] { "First level", "First elite level", "First hell level", "Endless" },
                rows.Select(r => r.Find("LabelTitle").GetComponent<UILabel>().text));
            // The row's button is named by its index in the list, 0 for the first row.
            Assert.Equal("领奖", rows[0].Find("0/Label").GetComponent<UILabel>().text);
            Assert.Equal("完成度：100%", rows[0].Find("progress").GetComponent<UILabel>().text);
            Assert.True(ui.btTiaoZhanLevel.transform.Find("tanHao").gameObject.activeSelf);

            UICamera.Tap(rows[0].Find("0").gameObject);
            World.RunUntil(() => Menu.Alert() != null);

            string uid = ServerManager.UserID;
            // The signature covers the user id followed by the achievement id, the reverse of the
            // mail deletion's order.
            Assert.EndsWith("/Accomplishment/getUserAccomplishmentByUserId/" + uid + "/cj1/" + Sign(uid + "cj1"),
                Menu.Last("getUserAccomplishmentByUserId").Url);
            Assert.Equal(gold + 1000, Gold);
            // The claimed row leaves the list, four rows becoming three, and the category's alert
            // mark clears.
            World.RunUntil(() => Rows(ui).Length == 3);
            Assert.False(ui.btTiaoZhanLevel.transform.Find("tanHao").gameObject.activeSelf);
            World.AssertNoException();
        }

        // Rule: a claim the server refuses (-3017 not done, -3016 already claimed) shows ServerManager's prompt
        // and grants nothing, though the local progress said done.
        [Fact]
        public void RefusedAchievementClaimsShowTheirPromptAndGrantNothing()
        {
            UIChengJiu ui = OpenAchievements();
            // Both achievements report times equal to count, so locally they look finished and
            // claimable.
            SystemChengJiu.Instance.SetProgress(Menu.Json("{\"data\":{\"accomplishment\":["
                + "{\"id\":\"cj7\",\"typeId\":\"upTank\",\"index\":1,\"times\":1,\"count\":1,\"timestamp\":-1},"
                + "{\"id\":\"cj8\",\"typeId\":\"upStar\",\"index\":1,\"times\":1,\"count\":1,\"timestamp\":-1}]}}"));
            int gold = Gold;
            // The category tab reloads the list, and the wait holds until its three rows are
            // shown.
            UICamera.Tap(ui.btTiShengZhuangJia);
            World.RunUntil(() => Rows(ui).Length == 3);
            Transform[] rows = Rows(ui);

            // Each pair is a row index (also the name of that row's button) and the prompt text
            // expected for it.
            foreach (var (row, prompt) in new[] { (1, "成就未达成"), (2, "成就已领取") })
            {
                UICamera.Tap(rows[row].Find(row.ToString()).gameObject);
                // The prompt is looked for under PublicUIManager's first child.
                World.RunUntil(() => PublicUIManager.Instance.transform.GetChild(0).gameObject.GetComponentInChildren<UIPromptInfo>() != null);
                UIPromptInfo info = PublicUIManager.Instance.transform.GetChild(0).gameObject.GetComponentInChildren<UIPromptInfo>();
                Assert.Equal(prompt, info.textInfo.text);
                // The prompt is confirmed and a frame runs before the next row is tapped.
                UICamera.Tap(info.btAffirm);
                Host.RunFrames(1);
            }
            // Neither refused claim changed the gold or opened a reward alert.
            Assert.Equal(gold, Gold);
            Assert.Null(Menu.Alert());
            World.AssertNoException();
        }

        // The activity centre as UIMain.OnActiveCallback opens it lists the running events from the server
        // (the level events stay out); the daily lighting is claimed in place through ActiveSystem.GetActiveGift, once; an
        // event's screen counts down to its end on the server clock (here 2 days 30 minutes, a day after its start).
        [Fact]
        public void TheActivityCentreListsTheEventsAndTheDailyLightingIsClaimed()
        {
            Menu.LogIn();
            ActiveSystem.Instance.GetActiveInfo(); // as UILogin.InitBasicInfo does once the zone is chosen
            // The info request is answered asynchronously; the wait holds until the three events
            // from the canned reply are stored.
            World.RunUntil(() => ActiveSystem.Instance.mActives.Count == 3);
            Prefab("GUI/ActiveUI/Panel_TE_ActiveUI", typeof(UIActive_TE), "Container_down/Image Button_Back", "Scroll View:UIScrollView", "Scroll View/Grid:UIGrid");
            Prefab("GUI/ActiveUI/ItemPrefabOfActive", "title:UILabel", "content:UILabel", "time:UILabel", "ico:UITexture", "new", "hot", "tanHao",
                "btView:BoxCollider", "btView/Background:UISprite", "btView/Label:UILabel");
            int lighting = ServerData.Instance.database.lightingCount;

            GameObject centre = UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter);
            centre.GetComponent<UIActive_TE>().Init(false);
            Host.RunFrames(2);
            Transform grid = centre.transform.Find("Scroll View/Grid");
            // Of the three stored events only one is listed.
            Assert.Equal(1, grid.childCount);
            Transform row = grid.GetChild(0);
            Assert.Equal("Daily lighting", row.Find("title").GetComponent<UILabel>().text);
            Assert.StartsWith("剩余时间：", row.Find("time").GetComponent<UILabel>().text);
            Assert.Equal("领取", row.Find("btView/Label").GetComponent<UILabel>().text);

            UICamera.Tap(row.Find("btView").gameObject);
            World.RunUntil(() => Menu.Alert() != null);

            string uid = ServerManager.UserID;
            // The URL carries the user id, 3 and act3, and signs their concatenation in that same
            // order.
            Assert.EndsWith("/Activity/getUserActivityGift/" + uid + "/3/act3/" + Sign(uid + "3" + "act3"),
                Menu.Last("getUserActivityGift").Url);
            // The claim adds 20 to the lighting count, and the button turns to its claimed sprite
            // in the same row.
            Assert.Equal(lighting + 20, ServerData.Instance.database.lightingCount);
            Assert.Equal("yilingquduihao", row.Find("btView/Background").GetComponent<UISprite>().spriteName);
            // A second tap sends getUserActiveComplete instead of a second gift request, so
            // exactly one gift request exists.
            UICamera.Tap(row.Find("btView").gameObject);
            World.RunUntil(() => Menu.Last("getUserActiveComplete") != null);
            Assert.Single(Host.Requests, r => r.Url.Contains("getUserActivityGift"));

            // Start is 86400 s (one day) before server time and end is 174600 s after: 174600 = 2
            // × 86400 + 1800, that is 2 days 30 minutes left.
            ActiveSystem.Instance.mActives.Add(new ActiveSystem.ActiveItemInfo(Menu.Json("{\"activeType\":\"015\",\"frameType\":\"001\","
                + "\"name\":\"\",\"desc\":\"\",\"remark\":[],\"dayTime\":[],\"startTime\":" + (ActiveSystem.Instance.serverTime - 86400)
                + ",\"endTime\":" + (ActiveSystem.Instance.serverTime + 174600) + ",\"seriesDay\":\"0\","
                + "\"hot\":{\"hot\":\"0\",\"new\":\"0\"},\"index\":9,\"_id\":\"a9\",\"iconUrl\":\"\",\"bannerUrl\":\"\"}")));
            GameObject friends = ShopPrefabs.Screen(typeof(UIActive_AddFriends_TE), "Container_down/Image Button_Back", "Banner:UITexture",
                "time:UILabel", "Scroll View:UIScrollView", "Scroll View/Grid:UIGrid");
            // The pattern accepts 00:29:xx as well as 00:30:00 because a second may pass between
            // adding the event and reading the label.
            Assert.Matches("^距离活动结束还有：02天 00:(29:[0-5][0-9]|30:00)$", friends.transform.Find("time").GetComponent<UILabel>().text);
            World.AssertNoException();
        }

        // Rule: ActiveSystem keeps only the events whose start has passed and whose end has not, hangs each task
        // on its parent, and a daily window (HHMM, server time +8 h) includes its start and excludes its end.
        [Fact]
        public void OnlyRunningEventsAreKeptAndDailyWindowsExcludeTheirEnd()
        {
            World.LogIn();
            // A fixed server time makes both the event bounds and the HHMM windows below exact.
            const long now = 1700000000; // 06:13 in the server's time zone
            Func<string, long, long, string> ev = (index, start, end) => "{\"_id\":\"e" + index + "\",\"index\":" + index
                + ",\"activeType\":\"007\",\"frameType\":\"002\",\"name\":\"e" + index + "\",\"desc\":\"\",\"remark\":[],\"dayTime\":[],"
                + "\"startTime\":" + start + ",\"endTime\":" + end + ",\"seriesDay\":\"0\",\"hot\":{\"hot\":\"0\",\"new\":\"0\"},\"iconUrl\":\"\",\"bannerUrl\":\"\"}";
            string task = "{\"aId\":\"t1\",\"index\":0,\"parentId\":\"2\",\"name\":\"t\",\"desc\":\"\",\"remark\":[],\"achieveCount\":1,\"missionType\":\"001\"}";
            // Three events around now (starting in 60 s, running from 60 s ago to 60 s ahead,
            // ended 60 s ago) plus one task whose parentId "2" matches the running event's index.
            Call(ActiveSystem.Instance, "HTTP_GetActiveCallback", "{\"ret\":\"1000\",\"timestamp\":" + now + ",\"data\":["
                + ev("1", now + 60, now + 3600) + "," + ev("2", now - 60, now + 60) + "," + ev("3", now - 3600, now - 60) + "," + task + "]}");

            ActiveSystem.ActiveItemInfo running = Assert.Single(ActiveSystem.Instance.mActives);
            Assert.Equal("e2", running.id);
            // The task is hung on event e2 and is the only entry there, flagged as a level task.
            Assert.True(Assert.Single(running.Info).isLevelTask);
            Func<int, int, bool> window = (start, end) =>
                ActiveSystem.Instance.IsActiveTime(Menu.Json("[{\"startTime\":" + start + ",\"endTime\":" + end + "}]"));
            // At 06:13 a window from 613 to 700 is open because the start is included.
            Assert.True(window(613, 700));
            // A window ending at 613 is already closed at 06:13, and one starting at 614 has not
            // opened.
            Assert.False(window(500, 613));
            Assert.False(window(614, 2400));
            // At 06:13 only the first window (600 to 1200) is current, so only light1's flag
            // counts.
            JsonData twoWindows = Menu.Json("[{\"startTime\":600,\"endTime\":1200},{\"startTime\":1200,\"endTime\":2400}]");
            ServerData.Instance.database.dailyGetLight = Menu.Json("{\"light1\":0,\"light2\":1}");
            // light1 at 0 means the current window's lighting is still unclaimed; light2 does not
            // matter.
            Assert.True(ActiveSystem.Instance.IsLightingWeiLingQu(twoWindows));
            ServerData.Instance.database.dailyGetLight = Menu.Json("{\"light1\":1,\"light2\":0}");
            // With light1 at 1 the result is false even though light2 is 0, since the second
            // window has not started.
            Assert.False(ActiveSystem.Instance.IsLightingWeiLingQu(twoWindows));
        }
    }
}
