using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    public class SettingsTests : GameTest
    {
        // The settings panel shown (after the server's gift-code switch, if cdKey).
        static MenuSceneUIManager OpenSettings(bool cdKey = false)
        {
            MenuSceneUIManager menu = Menu.LogIn(m =>
            {
                if (cdKey) // the reply to the switch UILogin.InitBasicInfo asks for on joining the zone
                    Call(UILogin.Instance, "FHttpOpenCDKey", World.Reply("ServiceConf/getModelConf/YOUR_APP_ID/exCodeSwitch"));
                Scene.Add(m.setGUI, typeof(UISet));
                Scene.Layout(m.setGUI, "Child/Button_CDkey", "btUserCenter/Label:UILabel", "buttonMusic:UIToggle", "buttonSound:UIToggle");
                Scene.Add(m.cdKeyGUI, typeof(CDKey));
            });
            menu.setGUI.SetActive(true);
            return menu;
        }

        // The server's switch shows the gift-code button; a code is sent and its gifts saved (1000 gold);
        // a refused code shows the failure panel.
        [Fact]
        public void AGiftCodeIsExchangedAndARefusedOneShowsTheFailurePanel()
        {
            MenuSceneUIManager menu = OpenSettings(true);
            int gold = Gold;

            UICamera.Tap(menu.setGUI.transform.Find("Child/Button_CDkey").gameObject);
            var key = menu.cdKeyGUI.GetComponent<CDKey>();
            Assert.True(menu.cdKeyGUI.activeSelf);
            key.lipinma.value = "TANK2024";
            UICamera.Tap(key.buttonConfirm);
            World.RunUntil(() => Menu.Alert() != null);

            WwwRequest sent = Menu.Last("/ServiceConf/exchangeCode/");
            Assert.EndsWith("/ServiceConf/exchangeCode/" + ServerManager.UserID, sent.Url);
            Assert.Equal("exchangeCode=TANK2024", sent.Body);
            Assert.Equal(gold + 1000, Gold);
            Call(key, "OpenCDKey", "{\"ret\":\"-1\",\"data\":{}}");
            Assert.True(menu.liPinOver.activeSelf);
            World.AssertNoException();
        }

        // The music and sound switches (saved in save.xml), the background music that
        // follows them, silent sounds while sound is off, graphics quality and the control mode.
        [Fact]
        public void TheSwitchesAreSavedAndTheMusicAndSoundsFollowThem()
        {
            MenuSceneUIManager menu = OpenSettings();
            var set = menu.setGUI.GetComponent<UISet>();
            AudioSource bg = AudioManager.Instance.GetComponent<AudioSource>();
            AudioClip clip = AudioManager.Instance.clipGame01;
            Assert.True(set.buttonMusic.GetComponent<UIToggle>().startsActive);

            UICamera.Tap(set.buttonMusic);
            Assert.False(bg.isPlaying);
            Assert.False(new DataAccess().DataReadBool("music", true));
            AudioManager.Instance.PlayBG(clip);
            Assert.Same(clip, bg.clip);
            Assert.False(bg.isPlaying);
            UICamera.Tap(set.buttonMusic);
            Assert.True(bg.isPlaying);
            Assert.Same(clip, bg.clip);

            var toggle = (MusicSet)Scene.Add(Scene.Build("MusicToggle", menu.setGUI), typeof(MusicSet));
            toggle.gameObject.SetActive(true);
            Assert.Equal("button_setting_up", toggle.bg.spriteName);
            UICamera.Tap(toggle.gameObject);
            Assert.Equal("button_setting_down", toggle.bg.spriteName);
            Assert.False(Global.Instance.Music);
            Assert.False(bg.isPlaying);
            UICamera.Tap(set.buttonMusic);

            UICamera.Tap(set.buttonSound);
            Assert.False(Global.Instance.Sound);
            Assert.Equal(0f, AudioManager.Instance.Play(clip, set.transform).volume);
            UICamera.Tap(set.buttonSound);
            Assert.Equal(1f, AudioManager.Instance.Play(clip, set.transform).volume);

            GameObject panels = Scene.Build("Panels", null);
            foreach (Type cut in new[] { typeof(UIQualityCut), typeof(UIControlCut) })
            {
                GameObject panel = Scene.Build(cut.Name, panels, cut);
                Scene.Layout(panel, "ToggleTouch:UIToggle", "ToggleJoystick:UIToggle");
                panel.SetActive(true);
            }
            panels.SetActive(true);
            UICamera.Tap(panels.transform.Find("UIQualityCut/ToggleJoystick").gameObject);
            UICamera.Tap(panels.transform.Find("UIControlCut/ToggleJoystick").gameObject);
            Assert.Equal(GameQuality.low, Global.Instance.gameQuality);
            Assert.Equal("joystick", UserData.Instance.controlModel);
            Assert.Equal("joystick", new DataAccess().DataReadString("controlModel"));
            Assert.Contains("TalkingData operationType(joystick)", Host.Log);
            World.AssertNoException();
        }

        // Rule (DataAccess): a value reads back as written; one edited in save.xml without its MD5 reads as
        // nothing (0 / empty), and a key never written reads its default.
        [Fact]
        public void ASaveEditedBehindTheGamesBackIsNotBelieved()
        {
            var data = new DataAccess();
            data.DataWrite("userScoreForList", 120);
            data.DataWrite("userName", "pilot");
            Assert.Equal(120, new DataAccess().DataReadInt("userScoreForList"));

            string path = Path.Combine(SaveDir, "save.xml");
            var doc = new XmlDocument();
            doc.Load(path);
            ((XmlElement)doc.SelectSingleNode("root/userScoreForList")).SetAttribute("userScoreForList", "99999");
            ((XmlElement)doc.SelectSingleNode("root/userName")).SetAttribute("userName", "admin");
            doc.Save(path);

            var reread = new DataAccess();
            Assert.Equal(0, reread.DataReadInt("userScoreForList", 5));
            Assert.Equal("", reread.DataReadString("userName", "guest"));
            Assert.True(reread.DataReadBool("music", true));
            Assert.Equal(-1, reread.DataReadInt("noticeVersion", -1));
        }

        // Rule (GameDataManager): the data is saved as XML and loaded back on this device; a save file
        // from another device is ignored and the defaults kept.
        [Fact]
        public void TheGameDataIsSavedAndLoadedBackOnlyOnTheSameDevice()
        {
            var first = new GameObject("Data").AddComponent<GameDataManager>();
            string file = Path.Combine(SaveDir, "tankyWarData.dat");
            Assert.True(File.Exists(file));
            first.gameData.day_get_light_ads = 17;
            first.Save();

            var second = new GameObject("Data2").AddComponent<GameDataManager>();
            Assert.Equal(17, second.gameData.day_get_light_ads);
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, second.gameData.key);

            File.WriteAllText(file, File.ReadAllText(file).Replace(SystemInfo.deviceUniqueIdentifier, "other-device"));
            var third = new GameObject("Data3").AddComponent<GameDataManager>();
            Assert.Equal(0, third.gameData.day_get_light_ads);
            Assert.Same(third, GameDataManager.Instance);
        }

        // The device's Back button opens the quit dialog; No closes it, Yes quits.
        [Fact]
        public void BackOpensTheQuitDialogAndYesQuits()
        {
            MenuSceneUIManager menu = Menu.LogIn(m => Scene.Add(m.quitGUI, typeof(UIQuit)));
            var quit = menu.quitGUI.GetComponent<UIQuit>();

            Host.PressKey(KeyCode.Escape);
            Host.RunFrames(1);
            Assert.True(menu.quitGUI.activeSelf);
            Assert.False(quit.tanks.activeSelf);
            UICamera.Tap(quit.buttonNo);
            Assert.False(menu.quitGUI.activeSelf);
            Assert.False(Host.QuitRequested);

            Host.PressKey(KeyCode.Escape);
            Host.RunFrames(1);
            UICamera.Tap(quit.buttonYes);
            Assert.True(Host.QuitRequested);
            World.AssertNoException();
        }

        // In the main menu the first tutorial step (9, from TeachConf) is shown by UITeach_TE and
        // reported; a tap on the overlay ends it and the game runs again.
        [Fact]
        public void TheFirstTutorialStepIsShownAndATapEndsIt()
        {
            Menu.LogIn();
            GameObject teach = PublicUIManager.Instance.teachGUI;

            Assert.True(SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_main));
            Host.RunSeconds(0.5f);
            Assert.True(teach.activeSelf);
            Assert.Equal("Welcome, commander. Your first tank is ready.", UITeach_TE.Instance.SayLabel.text);
            Assert.Equal(GameingDataSystem.GameingState.Pauseing, GameingDataSystem.Instance.mGameingState);
            Assert.Contains("TalkingData teachStep(0)", Host.Log);

            UICamera.Tap(teach);
            Assert.False(teach.activeSelf);
            Assert.Equal(GameingDataSystem.GameingState.Gameing, GameingDataSystem.Instance.mGameingState);
            World.AssertNoException();
        }

        // Rule (tutorial chain): finished steps come from the player data's teachStep; a forced step N opens only
        // after N-1 (9 opens first), in the scene its first entry names, lowest first; each reports itself with
        // UserData/updateTeachStep/uid/step/md5(salt+uid+step).
        [Fact]
        public void TutorialStepsOpenInChainAndAreReportedSigned()
        {
            Menu.LogIn();
            SystemTeach teach = SystemTeach.Instance;
            Func<int, string> report = step => "/UserData/updateTeachStep/" + ServerManager.UserID + "/" + step + "/"
                + Encoders.Md5Sum("TEACH_TOKEN_SALT_PLACEHOLDER" + ServerManager.UserID + step);

            Assert.False(teach.ShowTeach(enGameSceneID.k_scene_game_challenge));
            Assert.True(teach.ShowTeach(enGameSceneID.k_scene_main));
            Assert.False(teach.ShowTeach(enGameSceneID.k_scene_main));
            Assert.True(teach.ShowTeach(enGameSceneID.k_scene_game_challenge));
            Assert.True(teach.ShowTeach(enGameSceneID.k_scene_main));
            Assert.Equal(new[] { 9, 10, 11 }, teach.teachProgressInfo);
            Host.RunFrames(2);
            Assert.Equal(new[] { report(9), report(10), report(11) },
                Host.Requests.Where(r => r.Url.Contains("/updateTeachStep/")).Select(r => r.Url.Substring(r.Url.IndexOf("/UserData/"))));

            teach.InitTeachFinishInfo(Menu.Json("{\"data\":{\"teachStep\":[9,10,11,12,13]}}"));
            Assert.False(teach.FinishTeach(TeachStep.CiBaoTa));
            Assert.True(teach.ShowTeach(enGameSceneID.k_scene_game_challenge));
            Assert.Equal(TeachStep.CiBaoTa, (TeachStep)teach.teachProgressInfo.Last());
            Assert.False(teach.ShowTeach(enGameSceneID.k_scene_email));
        }

        // A material's tooltip shows its name and icon from GoodsIDInfo, and its "collect" button goes to
        // level select; a box's tooltip shows its eight possible rewards, each with a tooltip of its own.
        [Fact]
        public void ItemAndBoxTooltipsShowTheirGoods()
        {
            MenuSceneUIManager menu = Menu.LogIn();
            GameObject about = Prefab("EquipAbount", "ani/ButtonGet/Label:UILabel", "ani/Stars:UIStarLevel", "ani/SpriteIco:UISprite",
                "ani/Name:UILabel", "ani/Skill:UILabel", "ani/intro:UILabel");
            Prefab("BoxAbount", "ani/Image Button_Close", "ani/Name:UILabel", "ani/intro:UILabel");
            Prefab("BoxAbount", Enumerable.Range(0, 8).Select(i => "ani/bounds/" + i + ":UISprite").ToArray());
            GameObject icons = Scene.Build("Icons", menu.advanceGUI);
            Scene.Layout(icons, "material:UISprite", "box:UISprite");
            icons.SetActive(true);
            menu.advanceGUI.SetActive(true);
            Camera camera = Tank2DModelManager.Instance.tankCamera;

            UISpritePromptInfo.Get(icons.transform.Find("material").gameObject).SetInfo("EM002");
            UICamera.Tap(icons.transform.Find("material").gameObject);
            Transform popup = LastPopup("EquipAbount");
            Assert.Equal("Green Iron", popup.Find("ani/Name").GetComponent<UILabel>().text);
            Assert.Equal("EM002", popup.Find("ani/SpriteIco").GetComponent<UISprite>().spriteName);
            Assert.Equal("Equipment advance material.\n\n", popup.Find("ani/Skill").GetComponent<UILabel>().text);
            Assert.False(camera.enabled);
            UICamera.Tap(popup.Find("ani/ButtonGet").gameObject);
            Host.RunFrames(1);
            Assert.True(menu.levelSelectGUI.activeSelf);
            Assert.False(menu.advanceGUI.activeSelf);
            Assert.Equal(LevelKind.puTongLevel, God.Instance.levelDataM.curKind);
            Assert.True(camera.enabled);

            menu.advanceGUI.SetActive(true);
            UISpriteBoxInfo.Get(icons.transform.Find("box").gameObject).SetInfo(1);
            UICamera.Tap(icons.transform.Find("box").gameObject);
            Transform bounds = LastPopup("BoxAbount").Find("ani/bounds");
            Assert.Equal("EQA001", bounds.GetChild(0).GetComponent<UISprite>().spriteName);
            UICamera.Tap(bounds.GetChild(0).gameObject);
            Assert.StartsWith("White Cannon A[00ff00]Lv.1/", LastPopup("EquipAbount").Find("ani/Name").GetComponent<UILabel>().text);
            World.AssertNoException();
        }

        static Transform LastPopup(string prefab)
        {
            Transform ui = PublicUIManager.Instance.transform;
            return Enumerable.Range(0, ui.childCount).Select(ui.GetChild).Last(t => t.name == prefab + "(Clone)");
        }

        // What the game sends to the ad and analytics stand-ins: Umeng started with the channel, tank
        // events on a level change only, ads off on the default channel, a reward video asked for where ads are on
        // (it never pays out), no interstitial while ads are off, and the iOS ad calls skipped on Android.
        [Fact]
        public void TheGameReportsToAnalyticsAndAsksForAdsThatNeverPayOut()
        {
            World.LogIn();
            Assert.Contains("Umeng.Analytics.StartWithAppKeyAndChannelId(YOUR_UMENG_APP_KEY, HUAV)", Host.Log);

            ServerData.Instance.SetTankLevel(TankKind.ShengHuaZZ, 1);
            ServerData.Instance.SetTankLevel(TankKind.NaMiTK, 2);
            ServerData.Instance.SetTankLevel(TankKind.NaMiTK, 2);
            Assert.Equal(new[] { "Umeng.Analytics.Event(openTank_ShengHuaZZ)", "Umeng.Analytics.Event(upgradeTank_NaMiTK)" },
                Host.Log.Where(l => l.StartsWith("Umeng.Analytics.Event(")));

            bool rewarded = false;
            Assert.False(ClickSDK.ADS_ACTIVE); // HUAV has no ads
            ClickSDK.ADS_ACTIVE = true; // as ClickSDK.Awake sets it on OPPO, VIVO and TongYong
            AndroidCallUnity.Instance.event_reward_vide_callback = () => rewarded = true;
            AndroidCallUnity.Instance.ShowRewardVideo(2, "激励视频_体力");
            Host.RunSeconds(5f);
            Assert.Contains(Host.Log, l => l.Contains(".showRewardVideo(2, 激励视频_体力)"));
            Assert.False(rewarded);
            ClickSDK.ADS_ACTIVE = false;
            AndroidCallUnity.Instance.ShowInteractionAD(1, "插屏_体力");
            Assert.DoesNotContain(Host.Log, l => l.Contains("showInteractionAD"));

            MIXAdapter.ShowMIX("app_launch");
            MIXAdapter.DismissMIX();
            World.AssertNoException();
        }
    }
}
