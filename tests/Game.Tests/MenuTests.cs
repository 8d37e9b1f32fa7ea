using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        // The main menu asks for its info and the marquee list; the mail lights the email badge, the
        // broadcast message scrolls in the notice banner, and the level button opens level select.
        [Fact]
        public void TheMainMenuShowsBadgesAndTheMarqueeAndOpensLevelSelect()
        {
            MenuSceneUIManager menu = World.LogInVeteran();
            UIMain main = menu.mainGUI.GetComponent<UIMain>();
            var roll = menu.mainGUI.transform.Find("NoticeRoll").GetComponent<NoticeRoll>();

            menu.mainGUI.SetActive(true);
            World.RunUntil(() => roll.GGLabel.text != "");

            string uid = ServerManager.UserID;
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/UserData/getRefreshUIByUserId/" + uid));
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/UserSystemData/getBrodCastMsgList/" + uid + "/" + Sign(uid)));
            Assert.True(main.tanHaoOfEmail.activeSelf);
            Assert.Equal("Welcome to the front.", roll.GGLabel.text);
            Assert.StartsWith(God.Instance.tankM.GetTankInfo().nickName, main.textRoleName.text);

            UICamera.Tap(menu.mainGUI.transform.Find("Container_down/Image Button_LevelModel").gameObject);
            Host.RunSeconds(0.2f);
            Assert.False(menu.mainGUI.activeSelf);
            Assert.True(menu.levelSelectGUI.activeSelf);
            Assert.Equal(LevelKind.puTongLevel, God.Instance.levelDataM.curKind);
            World.AssertNoException();
        }

        // The "get stronger" button opens the guide on its first tab; a tab lists SystemBianQiang's entries,
        // a locked entry only prompts, and an open one goes to its screen through UIMananger.UIGoTo.
        [Fact]
        public void TheGetStrongerGuideListsItsTabsAndGoesToTheChosenScreen()
        {
            MenuSceneUIManager menu = World.LogInVeteran();
            GameObject guide = Prefab("GUI/Panel_TE_BianQiang", "Scroll View_Desc:UIScrollView", "Scroll View_Desc/UIGrid:UIGrid",
                "Container_down/Image Button_Back");
            Scene.Add(guide, typeof(UIBianQiang));
            Prefab("GUI/ItemPrefabOfBianQiang", "Ico:UISprite", "LabelTitle:UILabel", "LabelDesc:UILabel", "Go", "lock");
            PromptPrefab();
            menu.mainGUI.SetActive(true);
            World.RunUntil(() => Host.Requests.Count(r => r.Url.Contains("getRefreshUIByUserId")) == 1);
            Host.RunSeconds(1f);

            UICamera.Tap(menu.mainGUI.transform.Find("BTS/btBianQiang").gameObject);
            Host.RunFrames(3);
            var ui = Opened("Panel_TE_BianQiang").GetComponent<UIBianQiang>();
            Transform rows = ui.transform.Find("Scroll View_Desc/UIGrid");
            Assert.Equal((GameUI.BianQiangUI, false), (UIMananger.Instance.curUI, menu.mainGUI.activeSelf));
            Assert.Equal(SystemBianQiang.Instance.tiShengZhuangJia.Count, rows.childCount);
            Assert.Equal("装备强化", rows.Find("2/LabelTitle").GetComponent<UILabel>().text);
            Assert.True(rows.Find("2/lock").gameObject.activeSelf);
            Assert.False(rows.Find("0/lock").gameObject.activeSelf);

            UICamera.Tap(ui.btWoYaoCaiLiao);
            Host.RunFrames(2);
            UICamera.Tap(rows.Find("0/Go").gameObject);
            Host.Step();
            Assert.Equal(GameUI.Panel_Prompt_AutoHide, UIMananger.Instance.curUI);
            Assert.False(menu.levelSelectGUI.activeSelf);

            UICamera.Tap(ui.btWoYaoLight);
            Host.RunFrames(2);
            Assert.Equal("活跃度", rows.Find("2/LabelTitle").GetComponent<UILabel>().text);
            UICamera.Tap(rows.Find("2/Go").gameObject);
            Host.Step();
            Assert.True(menu.activenessGUI.activeSelf);
            Assert.True(ui == null);
            World.AssertNoException();
        }

        // The notice board closes itself at once and shows the main menu; its dormant refresh builds a
        // button per notice entry from the notice config and shows the first entry's text.
        [Fact]
        public void TheNoticeBoardClosesAtOnceAndItsDormantRefreshShowsTheNotices()
        {
            MenuSceneUIManager menu = World.LogInVeteran();
            var board = menu.gongGaoGUI.GetComponent<UIGongGao>();
            menu.gongGaoGUI.SetActive(true); // as UISet.BT_GongGaoCallback and UILogin.LoginBounds do
            Assert.Equal((false, true), (menu.gongGaoGUI.activeSelf, menu.mainGUI.activeSelf));

            Prefab("GUI/ItemPrefabOfGongGaoButton", "LabelTitle:UILabel");
            Global.Instance.NoticeVersion = 0;
            Call(board, "RefreshInfo");
            Transform row = board.parantTransform.Find("0");
            Assert.Equal("Notice", row.Find("LabelTitle").GetComponent<UILabel>().text);
            Assert.True(board.fontLabel.gameObject.activeSelf && board.button.activeSelf);
            var lines = (System.Collections.Generic.List<string>)typeof(UITextList)
                .GetField("mLines", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(board.fontLabel);
            Assert.Equal(new[] { "Welcome, commander." }, lines);
            World.AssertNoException();
        }

        // The top bar's "+" buttons open the gold and lighting screens; on a fresh save, buying gold and then
        // lighting with diamonds sends the signed IAPManager request, and the server's reply sets gold, lighting,
        // diamonds and the day's remaining purchases; with ads off the lighting alert shows the paid trade's 100.
        [Fact]
        public void GoldAndLightingAreBoughtWithDiamonds()
        {
            MenuSceneUIManager menu = World.LogInVeteran();
            var account = menu.AccountGUI.GetComponent<UIAccount>();
            menu.AccountGUI.SetActive(true);
            Host.Step();
            UICamera.Tap(account.buttonAdds[0]);
            Assert.Equal(GameUI.DianJin, UIMananger.Instance.curUI);
            UICamera.Tap(account.buttonAdds[2]);
            Assert.Equal(GameUI.LightBuy, UIMananger.Instance.curUI);
            Assert.Contains("Panel_Lighting(Clone)", PublicUIManager.Instance.transform.GetChild(0).Cast<Transform>().Select(c => c.name));

            Prefab("GUI/Panel_DianJin_item", "diamondCountLabel:UILabel", "goldCountLabel:UILabel", "baoJiLabel:UILabel");
            Prefab("Panel_Alert", typeof(UIAlertView));
            Scene.Add(Prefab("AlertIconOfSmall", "count:UILabel"), typeof(UISprite));
            GameObject dianJin = Scene.Build("Panel_DianJin", null, typeof(UIDianJin));
            Scene.Layout(dianJin, "ani/panelBg/diamondIco/count:UILabel", "ani/panelBg/goldIco/count:UILabel",
                "ani/panelBg/timesLabel:UILabel", "ani/descLabel:UILabel", "ani/descLabel/buyButton", "ani/listScrollView/child:UIGrid",
                "ani/closeButton", "ani/buyButton");
            GameObject light = Scene.Build("Panel_Lighting", null, typeof(UILight));
            Scene.Layout(light, "ani/closeButton", "ani/buyButton/Label:UILabel", "ani/btGetGift", "ani/timesLabel:UILabel",
                "ani/diamondIco/count:UILabel", "ani/lightIco/count:UILabel", "ani/Label_intro:UILabel");
            dianJin.SetActive(true);
            light.SetActive(true);
            Host.Step();
            string uid = ServerManager.UserID;
            UICamera.Tap(dianJin.transform.Find("ani/buyButton").gameObject);
            World.RunUntil(() => Gold == 20000);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/IAPManager/buyGold/" + uid + "/1/" + Sign(uid + "1")));
            Assert.Equal((490, 4), (ServerData.Instance.database.diamondCount, God.Instance.buyGoldTimes.times));
            Assert.Equal("20000", account.goldLabel.text);

            Assert.Equal("兑换", light.transform.Find("ani/buyButton/Label").GetComponent<UILabel>().text);
            UICamera.Tap(light.transform.Find("ani/buyButton").gameObject);
            World.RunUntil(() => ServerData.Instance.database.lightingCount == 200);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith("/IAPManager/buyLighting/" + uid + "/1/" + Sign(uid + "1")));
            Assert.Equal((480, 4), (ServerData.Instance.database.diamondCount, God.Instance.buyLightTimes.times));
            Assert.Equal("x200", account.lightlabel.text);
            Assert.Equal("100", Menu.Alert().Bg.transform.GetChild(0).Find("count").GetComponent<UILabel>().text);
            World.AssertNoException();
        }

        // VIP perks by tier, through the vipconf table: tier 0 gets 1 of every power without reading the table,
        // a higher tier reads its row "SVip<tier>", and a power its row lacks gives 0.
        [Fact]
        public void VipPerksComeFromTheTierRowOfTheVipTable()
        {
            World.LogInVeteran();
            VIPInfo vip = UserData.Instance.mVIPInfo;
            vip.vipLv = 0;
            Assert.Equal((1f, 1f), (VipData.GetVipResetcountPlus(), VipData.GetVipChallengegoldratePlus()));
            vip.vipLv = 3;
            Assert.Equal((3f, 6f, 1f, 0f), (VipData.GetVipResetcountPlus(), VipData.GetVipMaxboxcountPlus(),
                VipData.GetVipChallengecountPlus(), VipData.GetVipThreeplacePlus()));
            Assert.Equal((3, 30, 3), (VipData.getVipStaminaPlus(), VipData.getVipGoldpointPlus(), VipData.getVipSapdangtPlus()));
            vip.vipLv = 6;
            Assert.Equal(1.5f, VipData.GetVipChallengegoldratePlus());
        }

        // ServerData.FTimeUpdate: below 100 lighting one is added when the 300 s countdown from the last one
        // reaches 0 whole seconds, and the countdown starts again; at 100 nothing is added.
        [Fact]
        public void LightingComesBackOneEvery300SecondsBelow100()
        {
            World.LogInVeteran();
            Database db = ServerData.Instance.database;
            ServerData.Instance.SetLighting(98);
            db.gameStartTime_GetLighting = Time.realtimeSinceStartup - 297.5f;
            Host.RunSeconds(1f);
            Assert.Equal(98, db.lightingCount);
            Host.RunSeconds(2f);
            Assert.Equal(99, db.lightingCount);
            Host.RunSeconds(10f);
            Assert.Equal(99, db.lightingCount);

            ServerData.Instance.SetLighting(100);
            db.gameStartTime_GetLighting = Time.realtimeSinceStartup - 400f;
            Host.RunSeconds(3f);
            Assert.Equal(100, db.lightingCount);
        }

        // NoticeRoll: the text moves left at its speed, starts over once it has passed the banner's
        // width plus its own, and SetPrompt shows a new text from the start.
        [Fact]
        public void TheMarqueeScrollsLeftWrapsAndRestartsOnANewPrompt()
        {
            var roll = Scene.Build("NoticeRoll", null, typeof(NoticeRoll)).GetComponent<NoticeRoll>();
            roll.GGLabel.transform.localPosition = new Vector3(50f, 0f, 0f);
            roll.gameObject.SetActive(true);
            roll.SetPrompt("first");
            Host.RunSeconds(1f);
            Assert.Equal(-50f, roll.GGLabel.transform.localPosition.x, 1);

            roll.SetPrompt("second");
            Assert.Equal(("second", 50f), (roll.GGLabel.text, roll.GGLabel.transform.localPosition.x));
            Host.RunSeconds(8.9f);
            Assert.Equal(-840f, roll.GGLabel.transform.localPosition.x, 1);
            Host.RunSeconds(0.3f);
            Assert.InRange(roll.GGLabel.transform.localPosition.x, 20f, 50f);
        }
    }
}
