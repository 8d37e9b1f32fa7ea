// The start: does the Unity player's part for the game's first scene (the logo scene, which is not in the
// repository), on the engine stand-in. It builds the scene from the game's real classes (jobs.md A1, A6):
// the persistent Global object with the systems the later scenes reach through Instance, the PublicUIManager
// root and the LogoUI object with its pieces; then it runs frames, taps Start once it shows, and ends when the
// server's config has been applied and the Main scene is requested. Run it with GAME_SERVER set to the
// server stand-in (README).
using System;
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

    // Runs the logo scene until the Main scene is requested; false if that does not happen within maxSeconds.
    public static bool Run(float maxSeconds)
    {
        string requested = null;
        Host.SceneLoader = name => requested = name;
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

    public static int Main()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
            Console.Error.WriteLine("GAME_SERVER is not set: requests go to the addresses in the code.");
        bool reached = Run(60f);
        Console.WriteLine(reached ? "Main requested: the start is done." : "Main was not requested within 60 s of game time.");
        Console.WriteLine(Host.Errors.Count + " error(s) logged.");
        return reached ? 0 : 1;
    }
}
