using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game as the jobs find it: the server stand-in running in this process (every WWW request goes to it
    // through GAME_SERVER), the Player's logo scene run until the server's config is applied and Main is
    // requested, and a tourist logged in through the game's own login code.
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

        // Start, then the tourist login: the login reply, the zone list, the system config and the player's data.
        public static void LogIn()
        {
            Start();
            var login = Scene.Build("loginGUI", null, typeof(UILogin)).GetComponent<UILogin>();
            login.LoginFinish(Reply("GamePlayer/playerFastLogin"));
            RunUntil(() => SystemServer.Instance.selectZong != null);
            ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_Notice(), UserData.Instance.SetAllConfig);
            bool loaded = false;
            God.Instance.userBasicInfo += () => loaded = true;
            God.Instance.GetUserBasicInfo();
            RunUntil(() => loaded);
        }

        // Exceptions logged so far (the game logs some replies as errors on purpose).
        public static void AssertNoException()
        {
            Assert.DoesNotContain(Host.Errors, e => e.Contains("Exception"));
        }
    }
}
