// The start: does the Unity player's part for the game's scenes (the logo scene and Main, which are not in the
// repository), on the engine stand-in. It builds the logo scene from the game's real classes:
// the persistent Global object with the systems the later scenes reach through Instance, the PublicUIManager
// root and the LogoUI object with its pieces; then it runs frames and taps Start once it shows. When the game
// loads Main it builds that scene, whose entry flow logs in; it taps the day's reward where it
// shows and ends once the main menu is up, printing what it shows. Run it with GAME_SERVER set to the server
// stand-in (README).
using System;
using System.Linq;
using UnityEngine;

public static class Player
{
    // The persistent systems: components of the Global object, kept by Global's DontDestroyOnLoad.
    public static readonly Type[] GlobalSystems =
    {
        typeof(Global), typeof(ServerManager), typeof(ServerData), typeof(SystemServer), typeof(God), typeof(UIMananger),
        typeof(UserData), typeof(AudioManager), typeof(ShopManager), typeof(SystemVIP), typeof(SystemChengJiu),
        typeof(ActiveSystem), typeof(ClickSDK), typeof(SDKMananger), typeof(IOSSDKManager), typeof(UmengManager),
        typeof(AndroidCallUnity), typeof(m_TalkingData), typeof(UMengData), typeof(LeapSDKMananger),
        typeof(GameingDataSystem), typeof(SkillSystem), typeof(HelpSystem), typeof(SystemRole), typeof(ModelEquip),
        typeof(SystemCaiLiao), typeof(SystemXunBao), typeof(ModelActiveness), typeof(LevelStarSystem), typeof(SystemList),
        typeof(SystemTeach), typeof(SystemBianQiang), typeof(TankActiveSystem), typeof(WeatherSystem),
        typeof(GameDataManager), typeof(InitGameData), typeof(UIBanner),
    };

    // The logo scene: camera, Global, PublicUIManager, LogoUI. Returns the Start button.
    public static GameObject BuildLogoScene()
    {
        GameObject camera = Scene.Build("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        GameObject global = Scene.Build("Global", null, GlobalSystems);
        GameObject ui = BuildPublicUI();

        GameObject logo = Scene.Build("LogoUI", null, typeof(LogoUI));
        LogoUI logoUI = logo.GetComponent<LogoUI>();
        logoUI.companyLogo.transform.parent = Scene.Build("Camera", logo, typeof(Camera)).transform;
        logoUI.companyLogo.transform.parent.gameObject.SetActive(true);
        logoUI.storyAnimation.SetActive(false);
        Scene.Add(logoUI.storyAnimation, typeof(UIAnimation));
        logoUI.logoTank.targetObjects = new GameObject[7];
        logoUI.logoTank.targetPoints = new Transform[7];
        for (int i = 0; i < 7; i++)
        {
            logoUI.logoTank.targetObjects[i] = Scene.Build("part" + i, logoUI.logoTank.gameObject);
            logoUI.logoTank.targetObjects[i].SetActive(true);
            logoUI.logoTank.targetPoints[i] = Scene.Build("point" + i, logoUI.logoTank.gameObject).transform;
        }
        logoUI.LoadUI.SetActive(false);

        foreach (GameObject root in new[] { camera, global, ui, logo })
            root.SetActive(true);
        return logoUI.buttonStart;
    }

    // The persistent UI root: child 0 is the panel screens are added to; the panels its fields name carry their
    // scripts, with the children they find by name, and start hidden (the battle HUD, GameGUI, included: its
    // OnEnable reads the battle's hero).
    public static GameObject BuildPublicUI()
    {
        GameObject ui = Scene.Build("PublicUIManager", null);
        Scene.Build("Panel", ui, typeof(UIPanel)).SetActive(true);
        Scene.Build("HUDRoot", ui, typeof(HUDRoot)).SetActive(true);
        var pub = (PublicUIManager)Scene.Add(ui, typeof(PublicUIManager));
        pub.uiOver.gameObject.SetActive(false); // set by Start from OverGUI, empty in the scene
        UnityEngine.Object.Destroy(pub.uiOver.gameObject);
        pub.uiOver = null;
        Panel(pub.GUIPrompt, typeof(UIFriendlyPrompt));
        Panel(pub.GUIInputBan, typeof(M_UIInputBan));
        Panel(pub.GUINetworking, typeof(UINetworking));
        Panel(pub.GUIGameLoad, typeof(Loading));
        Panel(pub.DialogGUI, typeof(UISay));
        Panel(pub.TeachSayGUIingame, typeof(UITeachSayingame));
        Panel(pub.OverGUI, typeof(UIOver));
        Panel(pub.PauseGUI, typeof(UIPause));
        Panel(pub.ReviveGUI, typeof(UIRevive));
        Panel(pub.LackOfDiamond, typeof(UILackOfDiamond));
        Panel(pub.LackOfGold, typeof(UIGoldBuZu));
        Scene.Layout(pub.LackOfGold, "ani/buyButton", "ani/Label:UILabel");
        Panel(pub.teachGUI, typeof(UIPanel), typeof(UITeach_TE));
        Panel(pub.Warning, typeof(UIWarning));
        Panel(pub.GameGUI, typeof(GameBTManager), typeof(UIGame));
        UIGame game = pub.GameGUI.GetComponent<UIGame>();
        Scene.Layout(pub.GameGUI, "Boxs", "Background", "ButtonPause", "LabelScores:UILabel", "LabelScores/score2:UILabel",
            "LabelGolds:UILabel", "taskInfo/LevelName:UILabel", "taskInfo/levelTask:UILabel", "taskInfo/levelTask/count:UILabel",
            "taskInfo/title:UILabel", "taskInfo/Effect_UI:ParticleSystem", "PropPrompt/hpBack", "PropPrompt/timeStop",
            "PropPrompt/xunZhang", "PropPrompt/tieQiao", "PropPrompt/baoHuZhao", "PropPrompt/lianjiman", "PropPrompt/skillman",
            "PropPrompt/bishaman", "FireBts/ButtonFire/fireBar:UISprite", "FireBts/fireScrap:UISprite,TweenAlpha",
            "FireBts/skillScrap:UISprite,TweenAlpha", "skillBar:UISprite,UIPlayTween,TweenScale", "FireBts/btSkill_02/skillBar:UISprite");
        foreach (string button in new[] { "btSkill_01", "FireBts/btSkill_02", "btBiSha_01", "FireBts/btBiSha_02", "btHelp" })
            Scene.Layout(pub.GameGUI, button + "/time:UILabel", button + "/Sprite_ico:UISprite", button + "/Sprite_mask:UISprite");
        Scene.Layout(game.endlessTime, "time:UILabel", "npc:UILabel");
        game.infiniteUI.SetActive(false);
        Scene.Add(game.infiniteUI, typeof(UIInfiniteStartPrompt));
        foreach (GameObject button in new[] { game.lianJI.btLianJI01, game.lianJI.btLianJI02 })
        {
            Scene.Layout(button, "bar:UISprite");
            Scene.Add(button, typeof(BoxCollider));
        }
        UITeachSayingame teachSay = pub.TeachSayGUIingame.GetComponent<UITeachSayingame>();
        teachSay.posObj = new[] { Scene.Build("pos0", pub.TeachSayGUIingame), Scene.Build("pos1", pub.TeachSayGUIingame) };
        return ui;
    }

    static void Panel(GameObject panel, params Type[] scripts)
    {
        panel.SetActive(false);
        Scene.Add(panel, scripts);
    }

    // The Main scene: the tank preview and MenuSceneUIManager, its panels blank placeholders
    // but for the scripts and named children the entry flow passes through: the login notice, UILogin, the
    // daily reward (UILoginBounds with its seven days' labels and icons), the account bar (UIAccount), the
    // notice board (UIGongGao), the main menu (UIMain with its buttons and the NoticeRoll banner), and the
    // prefabs the flow loads (the zone select, the reward alert, the tank models). setUp adds the caller's own
    // panels before the scene wakes.
    public static MenuSceneUIManager BuildMainScene(Action<MenuSceneUIManager> setUp = null)
    {
        GameObject models = Scene.Build("UIModelRoot", null);
        Scene.Build("TankModels", models, typeof(Tank2DModelManager)).SetActive(true);
        models.SetActive(true);
        foreach (TankProperty property in God.Instance.tankM.tankInfoList.SelectMany(t => t.propertyList))
            Prefab("Models_Tank/" + property.tankModelId, typeof(Animation));
        Prefab("GUI/Panel_ServerSelect", typeof(UIServerSelect), "ani/Button_JoinGame", "ani/Button_Back", "ani/abount:UILabel");
        Prefab("Panel_Alert", typeof(UIAlertView));
        Prefab("AlertIconOfSmall", typeof(UISprite), "count:UILabel");

        var menu = Scene.Build("Main", null, typeof(MenuSceneUIManager)).GetComponent<MenuSceneUIManager>();
        var teach = (UITeachSay)Scene.Add(menu.TeachSayGUI, typeof(UITeachSay));
        teach.posObj = new[] { Scene.Build("pos0", menu.TeachSayGUI) };
        Panel(menu.loginNoticeGUI, typeof(UILoginNotice));
        Panel(menu.loginGUI, typeof(UILogin));
        Panel(menu.loginBoundsGUI, typeof(UILoginBounds));
        Scene.Layout(menu.loginBoundsGUI, Enumerable.Range(0, 7).SelectMany(i => new[] { "day" + i + ":UILabel", "ico" + i + ":UISprite" }).ToArray());
        var bounds = menu.loginBoundsGUI.GetComponent<UILoginBounds>();
        bounds.boundAbouts = Enumerable.Range(0, 7).Select(i => menu.loginBoundsGUI.transform.Find("day" + i).GetComponent<UILabel>()).ToArray();
        bounds.boundIco = Enumerable.Range(0, 7).Select(i => menu.loginBoundsGUI.transform.Find("ico" + i).GetComponent<UISprite>()).ToArray();
        Panel(menu.AccountGUI, typeof(UIAccount));
        Scene.Layout(menu.AccountGUI, "ButtonAdd01", "ButtonAdd02", "ButtonAdd03");
        menu.AccountGUI.GetComponent<UIAccount>().buttonAdds = new[] { "ButtonAdd01", "ButtonAdd02", "ButtonAdd03" }
            .Select(n => menu.AccountGUI.transform.Find(n).gameObject).ToArray();
        Panel(menu.gongGaoGUI, typeof(UIGongGao), typeof(UIScrollView));
        Scene.Add(menu.gongGaoGUI.GetComponent<UIGongGao>().parantTransform.gameObject, typeof(UIGrid));
        Panel(menu.mainGUI, typeof(UIMain));
        Scene.Layout(menu.mainGUI, "BTS/btEmail", "BTS/btActiveness", "BTS/btSet", "BTS/btTanSuo/lock", "BTS/btFriends",
            "BTS/btActive", "BTS/btGift", "BTS/btVIP", "BTS/btShouChong", "BTS/btList", "BTS/btChengJiu", "BTS/btBianQiang",
            "BTS/btShop", "BTS/btTask", "Container_down/Image Button_TankBase/tanHao", "Container_down/Image Button_Pilot/lock",
            "Container_down/Image Button_Pilot/tanHao", "Container_down/Image Button_LevelModel",
            "Container_down/Image Button_InfiniteModel/lock", "Container_down/BT_PVP/lock", "NoticeRoll:NoticeRoll");
        setUp?.Invoke(menu);
        menu.TeachSayGUI.SetActive(false); // hidden in the scene, so the manager's Awake wakes them
        menu.AccountGUI.SetActive(false);
        menu.gameObject.SetActive(true);
        return menu;
    }

    // Resources.Load's placeholder for path given the script the prefab holds and the named children it has.
    static void Prefab(string path, Type script, params string[] layout)
    {
        var prefab = (GameObject)Resources.Load(path);
        if (!Array.Exists(prefab.GetComponents<Component>(), script.IsInstanceOfType))
            Scene.Add(prefab, script);
        Scene.Layout(prefab, layout);
    }

    // Runs the logo scene until the Main scene is requested; false if that does not happen within maxSeconds.
    // When the game loads Main, loadMain (if given) builds it.
    public static bool Run(float maxSeconds, Action loadMain = null)
    {
        string requested = null;
        Host.SceneLoader = name =>
        {
            requested = name;
            if (name == "Main")
                loadMain?.Invoke();
        };
        GameObject start = BuildLogoScene();
        bool tapped = false;
        return Host.RunUntil(() =>
        {
            if (!tapped && start.activeInHierarchy)
            {
                UICamera.Tap(start);
                tapped = true;
            }
            return requested == "Main";
        }, maxSeconds);
    }

    // The start as a player goes: the logo scene, then the Main scene built when the game loads it, whose entry
    // flow runs on its own (the tourist login, the recorded zone joined, the player's data loaded), the day's
    // reward claimed with a tap where it shows, until the main menu is up. Null if that is not reached within
    // maxSeconds of game time. setUp (if given) adds panels to Main before it wakes, as BuildMainScene's does.
    public static MenuSceneUIManager Play(float maxSeconds, Action<MenuSceneUIManager> setUp = null)
    {
        MenuSceneUIManager menu = null;
        float begin = Time.realtimeSinceStartup;
        if (!Run(maxSeconds, () => menu = BuildMainScene(setUp)))
            return null;
        GameObject claim = menu.loginBoundsGUI.GetComponent<UILoginBounds>().buttonLingQu;
        bool tapped = false;
        bool up = Host.RunUntil(() =>
        {
            if (!tapped && claim.activeInHierarchy)
            {
                UICamera.Tap(claim);
                tapped = true;
            }
            return menu.mainGUI.activeInHierarchy;
        }, maxSeconds - (Time.realtimeSinceStartup - begin));
        return up ? menu : null;
    }

    public static int Main()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
            Console.Error.WriteLine("GAME_SERVER is not set: requests go to the addresses in the code.");
        MenuSceneUIManager menu = Play(60f);
        if (menu != null)
        {
            UIAccount account = menu.AccountGUI.GetComponent<UIAccount>();
            Console.WriteLine("The main menu is up: " + account._labName.text + ", gold " + account.goldLabel.text
                + ", diamonds " + account.diamondLabel.text + ", lighting " + account.lightlabel.text + ".");
        }
        else
            Console.WriteLine("The main menu was not reached within 60 s of game time.");
        Console.WriteLine(Host.Errors.Count + " error(s) logged.");
        return menu != null ? 0 : 1;
    }
}
