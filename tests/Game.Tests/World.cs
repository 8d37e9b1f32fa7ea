using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game as the tests find it: the server stand-in running in this process (every WWW request goes to it
    // through GAME_SERVER), the Player's logo scene run until the server's config is applied and Main is
    // requested, and the Player's Main scene, whose entry flow logs a tourist in.
    public static class World
    {
        public static readonly string RepliesDir = Path.Combine(AppContext.BaseDirectory, "replies");
        static readonly HttpListener server;

        static World()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = GameServer.Start(port, RepliesDir);
            Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        }

        // The reply the server stand-in sends for a path (e.g. "UserData/getUserGameData"), as the client reads it.
        public static string Reply(string path)
        {
            return GameServer.Envelope(File.ReadAllText(Path.Combine(RepliesDir, path + ".json")));
        }

        // Runs frames until done() or 30 s of game time.
        public static void RunUntil(Func<bool> done)
        {
            Assert.True(Host.RunUntil(done, 30f), "not reached within 30 s of game time" + string.Join("\n", Host.Errors));
        }

        // The logo scene, run to the request for Main: the persistent systems are up and the config applied.
        public static void Start()
        {
            Assert.True(Player.Run(60f), "the start did not reach the Main scene");
        }

        // The start with the Player's Main scene built when the game loads it (setUp adds the test's own panels
        // before it wakes), run until its entry flow has loaded the player: the tourist login, the zone list and
        // the recorded zone joined, the system config and the player's data.
        public static MenuSceneUIManager LogIn(Action<MenuSceneUIManager> setUp = null)
        {
            MenuSceneUIManager menu = null;
            Assert.True(Player.Run(60f, () => menu = Player.BuildMainScene(setUp)), "the start did not reach the Main scene");
            bool loaded = false;
            God.Instance.userBasicInfo += () => loaded = true;
            RunUntil(() => loaded);
            return menu;
        }

        // Logged in as a player past every tutorial and unlock notice who owns every gift pack.
        public static MenuSceneUIManager LogInVeteran(Action<MenuSceneUIManager> setUp = null)
        {
            MenuSceneUIManager menu = LogIn(setUp);
            God.Instance.user.buyed_gifts.AddRange(new[] { "gift_1", "gift_2", "gift_3", "gift_4", "gift_5", "firstGift" });
            SystemTeach.Instance.teachProgressInfo.AddRange(SysTable.Datas<SysTable.TeachConf>().Keys.Select(int.Parse)
                .Concat(Enum.GetValues(typeof(TeachStep)).Cast<int>()));
            return menu;
        }

        // Exceptions logged so far (the game logs some replies as errors on purpose).
        public static void AssertNoException()
        {
            Assert.DoesNotContain(Host.Errors, e => e.Contains("Exception"));
        }
    }

    // The small tools the test files share: signatures, forms, private calls, prefabs, screens and taps.
    public static class Kit
    {
        static readonly string Key = (string)typeof(ServerManager).GetField("key", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        // The signature ServerManager puts on a request: the lower-case hex MD5 of its signing key and the parts.
        public static string Sign(params object[] parts)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(Key + string.Concat(parts))));
        }

        // A signed request path: path, the parts joined by "/", then their signature.
        public static string Signed(string path, params object[] parts)
        {
            return path + string.Join("/", parts) + "/" + Sign(parts);
        }

        // The fields a request posted (the game posts the form's URL-encoded bytes).
        public static NameValueCollection Form(WwwRequest request)
        {
            return System.Web.HttpUtility.ParseQueryString(request.Body);
        }

        // A method of the game's code, private or not, called as the engine, a button or a reply would.
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        // Resources.Load's placeholder for path given the scripts it lacks (fields filled, unless fill is false) and the layout.
        public static GameObject Prefab(string path, params string[] layout) { return Prefab(path, new Type[0], layout); }

        public static GameObject Prefab(string path, Type script, params string[] layout) { return Prefab(path, new[] { script }, layout); }

        public static GameObject Prefab(string path, Type[] scripts, params string[] layout) { return Prefab(path, scripts, true, layout); }

        public static GameObject Prefab(string path, Type[] scripts, bool fill, params string[] layout)
        {
            var prefab = (GameObject)Resources.Load(path);
            foreach (Type script in scripts)
                if (!Array.Exists(prefab.GetComponents<Component>(), script.IsInstanceOfType))
                {
                    if (fill)
                        Scene.Add(prefab, script);
                    else
                        prefab.AddComponent(script);
                }
            Scene.Layout(prefab, layout);
            return prefab;
        }

        // The auto-hiding prompt a locked feature or a lack shows.
        public static void PromptPrefab() { Prefab("GUI/Panel_Prompt_AutoHide", typeof(UIPromptInfo_AutoHide)); }

        // The screen InstantiateUI opened last (under PublicUIManager's first child), if it holds T.
        public static T Opened<T>() where T : Component
        {
            Transform panel = PublicUIManager.Instance.transform.GetChild(0);
            return panel.childCount == 0 ? null : panel.GetChild(panel.childCount - 1).GetComponent<T>();
        }

        // The screen InstantiateUI opened from the prefab of that name.
        public static GameObject Opened(string prefab)
        {
            return PublicUIManager.Instance.transform.GetChild(0).Find(prefab + "(Clone)").gameObject;
        }

        // The newest of the screens there that holds T, or null.
        public static T Newest<T>() where T : Component
        {
            Transform panel = PublicUIManager.Instance.transform.GetChild(0);
            for (int i = panel.childCount - 1; i >= 0; i--)
            {
                T found = panel.GetChild(i).GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        // A tap on the child at path under root.
        public static void Tap(Component root, string path) { UICamera.Tap(root.transform.Find(path).gameObject); }

        public static void Tap(GameObject root, string path) { Tap(root.transform, path); }

        // The player's gold.
        public static int Gold { get { return ServerData.Instance.database.goldCount; } }
    }
}
