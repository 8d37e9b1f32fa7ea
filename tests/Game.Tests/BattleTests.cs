using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;
using State = GameingDataSystem.GameingState;

namespace Game.Tests
{
    // The battle as the game plays it: the battle scene read off its Instance users, built by
    // Host.SceneLoader when a map's scene is requested, and the prefabs it instantiates with the scripts and
    // children the code reads from them (Resources.Load keeps one placeholder per path: Prefab fills it in,
    // its scripts bare, their fields set here).
    public static class Battle
    {
        public static readonly List<string> Loads = new List<string>();

        static GameObject Child(GameObject parent, string name, params Type[] scripts)
        {
            GameObject go = Scene.Build(name, parent, scripts);
            go.SetActive(true);
            return go;
        }

        // A placeholder Scene.Fill put in a field the scene leaves empty for the code to set.
        static void Unset(Component placeholder)
        {
            placeholder.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(placeholder.gameObject);
        }

        static void Prefabs()
        {
            if (Prefab("Battle/Hero").GetComponent<Hero>() != null)
                return;
            GameObject hero = Prefab("Battle/Hero", new[] { typeof(CharacterController), typeof(RaceTank), typeof(Hero) }, false);
            hero.tag = "Hero";
            Hero h = hero.GetComponent<Hero>();
            h.hpBar = Child(hero, "hpBar", typeof(HpBar)).GetComponent<HpBar>();
            h.hpBar.hpSprite = Child(h.hpBar.gameObject, "sprite", typeof(UISprite)).GetComponent<UISprite>();
            h.bulletPoint = Child(hero, "bulletPoint").transform;
            foreach (TankKind kind in Enum.GetValues(typeof(TankKind)))
            {
                Tank tank = kind == TankKind.Null ? null : God.Instance.tankM.GetTankInfo(kind);
                for (int lv = 0; tank != null && lv <= tank.maxLv; lv++)
                    for (int star = 0; star <= tank.maxStarLv; star++)
                        Prefab("Models_Tank/" + tank.getProperty(lv, star).tankModelId, new[] { typeof(Animation) }, false);
            }
            foreach (NpcInfo info in God.Instance.npcM.npcM)
                Prefab("Models_Tank/" + info.npcModelId, new[] { typeof(Animator) }, false);
            GameObject npc = Prefab("Models_Tank/NpcNormal", new[] { typeof(NavMeshAgent), typeof(BoxCollider), typeof(NpcAI) }, false);
            npc.tag = "Npc";
            Scene.Fill(npc.GetComponent<NpcAI>(), 2);
            npc.GetComponent<NpcAI>().guardRange.AddComponent<SphereCollider>();
            Prefab("Models_bulletPrefab/Straight_Bullet", new[] { typeof(SphereCollider), typeof(Straight_Bullet) }, false).tag = "BulletStraight";
            Prefab("Battle/Hum", "text:HUDText");
            Prefab("Objects/TargetPointEffect", new[] { typeof(TargetPointEffect) }, false, "effect");
            GameObject camera = Prefab("Battle/Camera", new[] { typeof(Camera), typeof(SmoothFollow), typeof(CameraManager) }, false);
            camera.tag = "MainCamera";
            camera.GetComponent<CameraManager>().followCamera = camera.GetComponent<SmoothFollow>();
            Prefab("GUI/Panel_GameTask", new[] { typeof(BoxCollider), typeof(UIGameTask) }, false, "levelName:UILabel", "taskItro:UILabel");
            Prefab("GUI/ico", new[] { typeof(UISprite) }, false, "count:UILabel");
        }

        // GameManager with its prefab fields, HeroManager with initPoint, PropsManager, InputManager,
        // BtIndex_GameScene, and one enemy spawn point 6 m ahead of the hero releasing count tanks of kind dr001,
        // on its own or, on a map fought in waves, through a NpcInitPointManager counting one wave.
        public static void BuildScene(int count, bool waves)
        {
            Prefabs();
            GameObject root = Scene.Build("GameManager", null, typeof(GameManager), typeof(HeroManager), typeof(PropsManager),
                typeof(InputManager), typeof(BtIndex_GameScene));
            GameManager gm = root.GetComponent<GameManager>();
            gm.naMiPrefab = Prefab("Battle/Hero");
            gm.prefabOfHum = Prefab("Battle/Hum");
            gm.cameCamera = Prefab("Battle/Camera");
            Unset(root.GetComponent<HeroManager>().mainHero);
            root.GetComponent<HeroManager>().mainHero = null;
            var point = Scene.Build("NpcInitPoint", null, typeof(NpcInitPoint)).GetComponent<NpcInitPoint>();
            point.transform.position = new Vector3(0, 0, 6);
            if (waves)
            {
                point.initM.waveCount = 1;
                point.initM.transform.parent = null;
            }
            else
            {
                Unset(point.initM);
                point.initM = null;
            }
            point.tanks = new[] { new NpcInitPoint.TankInfo { tankKind = NpcKind.dr001, count = count, props = new PropKind[0], xunLuoRange = 1 } };
            root.SetActive(true);
            point.gameObject.SetActive(true);
            if (waves)
                point.initM.gameObject.SetActive(true);
        }

        // Every scene the game requests is recorded; any but Main is a battle map.
        public static void Prepare(int enemies, bool waves = false)
        {
            Loads.Clear();
            Host.SceneLoader = name =>
            {
                Loads.Add(name);
                if (name != "Main")
                    BuildScene(enemies, waves);
            };
        }

        // Logs in as a player who has unlocked ten levels, starts normal level `index` as the prop panel does on
        // opening, and taps the mission intro away a second after the battle shows it: the fight is on.
        public static void EnterLevel(int index)
        {
            World.LogIn();
            ServerData.Instance.database.unLockLevel = 10;
            God.Instance.levelDataM.curKind = LevelKind.puTongLevel;
            God.Instance.levelDataM.curLevelIndex = index;
            Prepare(2);
            Scene.Build("propGUI", null, typeof(UIProp)).SetActive(true);
            World.RunUntil(() => Task() != null);
            Host.RunSeconds(1f);
            UICamera.Tap(Task());
        }

        public static GameObject Task()
        {
            UIGameTask task = Newest<UIGameTask>();
            return task == null ? null : task.gameObject;
        }

        public static NpcAI Enemy()
        {
            World.RunUntil(() => GameManager.Instance.Enemys.Count > 0);
            return GameManager.Instance.Enemys[0].GetComponent<NpcAI>();
        }

        // The fire button held down, once the fight is on and the button shows.
        public static void HoldFire()
        {
            World.RunUntil(() => GameBTManager.Instance != null && GameBTManager.Instance.buttonFire.activeInHierarchy &&
                GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing);
            GameBTManager.Instance.buttonFire.SendMessage("OnPress", true);
        }

        // The next bullet the hero fires meets the enemy: the triggers the physics engine would send to both.
        public static int Hit(NpcBasic npc)
        {
            Straight_Bullet bullet = null;
            World.RunUntil(() => (bullet = GameObject.FindGameObjectsWithTag("BulletStraight").Select(b => b.GetComponent<Straight_Bullet>())
                .FirstOrDefault(b => b.soure == EnumData.BulletSource.friendly)) != null);
            npc.gameObject.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
            bullet.gameObject.SendMessage("OnTriggerEnter", npc.GetComponent<Collider>());
            return bullet.atk;
        }

        public static WwwRequest Request(string path)
        {
            World.RunUntil(() => Host.Requests.Any(r => r.Url.Contains(path)));
            return Host.Requests.Last(r => r.Url.Contains(path));
        }
    }

    public class BattleTests : GameTest
    {
        static State Now { get { return GameingDataSystem.Instance.mGameingState; } }

        // The level starts from the prop panel, the battle scene is loaded and the fight begins once the
        // intro is tapped, with the move marker shown; the hero's bullets wear an enemy down and kill it, and a
        // burning bullet's burn wears down the home it hits; a second
        // attack boost taken while the first lasts ends with the attack as it was; the timed map is won when its
        // clock runs out, and the result screen opens.
        [Fact]
        public void ALevelStartsTheHeroShootsAnEnemyDeadAndTheTimedMapEndsInAWin()
        {
            Battle.EnterLevel(1);

            Assert.Equal(new[] { "map01" }, Battle.Loads);
            Assert.Equal(State.Gameing, Now);
            Hero hero = HeroManager.Instance.mainHero;
            Assert.Equal(God.Instance.tankM.curSelectTank, hero.tankInfo.kind);
            Assert.True(TargetPointEffect.Instance.transform.GetChild(0).gameObject.activeInHierarchy);
            NpcAI npc = Battle.Enemy();
            float full = npc.Hp;
            Battle.HoldFire();
            int atk = Battle.Hit(npc);
            Assert.True(atk > 0);
            Assert.Equal(full - atk, npc.Hp);
            while (npc.Hp > 0)
                Battle.Hit(npc);
            var skills = (Dictionary<SkillType, SkillData>)typeof(Biont).GetField("_equipSkills", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hero);
            skills[SkillType.burn] = new SkillData { type = SkillType.burn, pr = 1f, time = 2f, addval = 1f };
            Prefab("SkillEffect/effect_burn");
            NpcHome home = Scene.Build("home", null, typeof(BoxCollider), typeof(NpcHome)).GetComponent<NpcHome>();
            home.hpBar = hero.hpBar.gameObject;
            home.gameObject.SetActive(true);
            Host.RunFrames(1);
            float homeFull = home.Hp;
            int homeAtk = Battle.Hit(home);
            Host.RunSeconds(1.5f);
            Assert.Equal(homeFull - 3 * homeAtk, home.Hp);
            skills.Remove(SkillType.burn);
            GameBTManager.Instance.buttonFire.SendMessage("OnPress", false);
            Assert.False(npc.gameObject.activeSelf);
            Assert.Equal(1, GameManager.Instance.objStatistics["target105"]);
            Assert.Equal(1, LevelData.TaskRecord_TankCount);
            Assert.Equal(1, GameingDataSystem.Instance.mNpcSurplusCount);
            int baseAtk = hero.atk;
            hero.SetAtkAdd(2f, 2f);
            Host.RunSeconds(1f);
            hero.SetAtkAdd(2f, 2f);
            Host.RunSeconds(3f);
            Assert.Equal(baseAtk, hero.atk);

            Assert.True(Host.RunUntil(() => Now == State.Overing, 125f));
            Assert.InRange(GameingDataSystem.Instance.gameTime, 119f, 124f);
            World.RunUntil(() => PublicUIManager.Instance.OverGUI.activeSelf);
            Assert.Contains("/Mission/passMission/", Battle.Request("/passMission/").Url);
            World.AssertNoException();
        }

        // The won level is settled with the server, signed as the code signs it, with the stars earned
        // (both goals met: 3); the reply sets the player's currencies and the level's pass record; the win panel
        // shows three stars and Continue goes back to Main. A reply with drops credits them.
        [Fact]
        public void AWonLevelIsSettledSignedAndReadBackAndTheWinPanelLeadsToMain()
        {
            Battle.EnterLevel(1);
            Assert.Null(God.Instance.expBallUpdate); // the menu's account bar, gone with Main, no longer listens
            UIOver over = PublicUIManager.Instance.uiOver;
            Scene.Add(over.winGUI, typeof(UIOverSuccessForLevel));
            Scene.Layout(over.winGUI, "SpriteStar01", "SpriteStar02", "SpriteStar03", "prefect02:UILabel", "prefect02/Sprite",
                "prefect03:UILabel", "prefect03/Sprite", "material:UIGrid");
            Database db = ServerData.Instance.database;

            GameManager.Instance.GameOver(EnumData.OverKind.Win);
            WwwRequest r = Battle.Request("/passMission/");
            db.goldCount = db.diamondCount = db.lightingCount = 1;

            string uid = ServerManager.UserID;
            Assert.EndsWith("/Mission/passMission/" + uid + "/2/0/220/0/0/0/1/0/" + Sign(uid, 2, 0, 220, 0, 0, 0, 1, 0), r.Url);
            Assert.Equal("POST", r.Method);
            var form = Form(r);
            Assert.Equal(new[] { "3", "1", "0", God.Instance.user.fightValue.ToString() }, new[] { form["star"], form["taskHp"], form["costCoinNum"], form["fightValue"] });
            var win = over.winGUI.GetComponent<UIOverSuccessForLevel>();
            World.RunUntil(() => win.gameObject.activeInHierarchy);
            Assert.Equal(new[] { 10000, 500, 100, 1 }, new[] { db.goldCount, db.diamondCount, db.lightingCount, db.unLockLevel });
            Assert.Equal(1, db.passNumber[2]);
            Assert.Equal(3, God.Instance.levelDataM.GetLevelInfo().passStarLv);
            Host.RunSeconds(1f);
            Assert.True(win.transform.Find("SpriteStar03").gameObject.activeSelf);

            Call(over, "FHttpLevelModeCallback", "{\"ret\":\"1000\",\"data\":{\"dropData\":[{\"id\":\"PI010\",\"count\":2}]," +
                "\"goldCount\":12345,\"diamondCount\":7,\"lightingCount\":8,\"lastRecoverLightTime\":1700000000,\"lightDurTime\":0," +
                "\"useReviveTimes\":1,\"unLockLevel\":3,\"expBall\":4},\"timestamp\":1700000000}");
            Assert.Equal("PI010", over.dropList.Single().id);
            Assert.Equal(2, God.Instance.user.sweep);
            Assert.Equal(new[] { 12345, 7, 8, 3, 1 }, new[] { db.goldCount, db.diamondCount, db.lightingCount, db.unLockLevel, db.reviveTimes });
            Assert.Equal(4, God.Instance.user.expBallCount);
            Assert.Equal(2, db.passNumber[2]);

            UICamera.Tap(win.buttonContinue);
            Assert.False(PublicUIManager.Instance.OverGUI.activeSelf);
            World.RunUntil(() => Battle.Loads.Contains("Main"));
            World.AssertNoException();
        }

        // The level's stars: 1, +1 when the time goal (within prefectTime) or the HP goal (above prefectHp %) is
        // met, +1 more when both are; the level keeps its best count, and a loss leaves it alone. The loss's
        // panel offers the recommended fighting value and sends the player on to the tank base.
        [Fact]
        public void StarsAreOneBasePlusOneForTheTimeOrHpGoalAndOneMoreForBoth()
        {
            Battle.EnterLevel(1);
            UIOver over = PublicUIManager.Instance.uiOver;
            var fail = (UIOverFailForLevel)Scene.Add(over.failGUI, typeof(UIOverFailForLevel));
            PublicUIManager.Instance.OverGUI.SetActive(true);
            LevelInfo info = God.Instance.levelDataM.GetLevelInfo();
            Hero hero = HeroManager.Instance.mainHero;
            Func<EnumData.OverKind, float, int, string> stars = (kind, time, hp) =>
            {
                int sent = Host.Requests.Count(q => q.Url.Contains("/passMission/"));
                GameingDataSystem.Instance.gameTime = time;
                hero.hp = hp;
                over.InitData(kind);
                World.RunUntil(() => Host.Requests.Count(q => q.Url.Contains("/passMission/")) > sent);
                return Form(Host.Requests.Last(q => q.Url.Contains("/passMission/")))["star"] + info.passStarLv;
            };
            int half = (int)(hero.maxHp * info.prefectHp / 100f);

            Assert.Equal("11", stars(EnumData.OverKind.Win, info.prefectTime + 1, half));
            Assert.Equal("22", stars(EnumData.OverKind.Win, info.prefectTime, half));
            Assert.Equal("22", stars(EnumData.OverKind.Win, info.prefectTime + 1, half + 1));
            Assert.Equal("33", stars(EnumData.OverKind.Win, 10, hero.maxHp));
            Assert.Equal("13", stars(EnumData.OverKind.Win, info.prefectTime + 1, half));
            Assert.Equal("33", stars(EnumData.OverKind.Fail, 10, hero.maxHp));

            World.RunUntil(() => fail.gameObject.activeInHierarchy);
            Assert.EndsWith("推荐战力：" + info.fighting, fail.textFigth.text);
            UICamera.Tap(fail.btQiangHua);
            Assert.Equal(UIGotoType.TankBase, LevelData.goType);
            World.RunUntil(() => Battle.Loads.Contains("Main"));
            typeof(GiftManager).GetField("tankGiftWaiting", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false); // left waiting for the lobby (static)
        }

        // The SkillCDEffect under the special-attack button: the cool-down started when the HUD opened
        // keeps the button shut until its mask has emptied; then the tap opens the tank's special attack, which
        // closes after its time, and the cool-down starts again.
        [Fact]
        public void TheSpecialAttackButtonWorksOnlyOnceItsCoolDownMaskHasEmptied()
        {
            Battle.EnterLevel(1);
            Hero hero = HeroManager.Instance.mainHero;
            Transform button = PublicUIManager.Instance.GameGUI.transform.Find(UserData.Instance.IsJoystickControl() ? "FireBts/btBiSha_02" : "btBiSha_01");
            UISprite mask = button.Find("Sprite_mask").GetComponent<UISprite>();
            GameObject label = button.Find("time").gameObject;

            Assert.InRange(mask.fillAmount, 0.9f, 1f);
            UICamera.Tap(button.gameObject);
            Assert.Equal(bishaKind.Null, hero.curBiSha);

            Assert.True(Host.RunUntil(() => mask.fillAmount == 0f, hero.bishaInfo.biShaCd));
            Host.RunSeconds(0.1f);
            Assert.False(label.activeSelf);
            Assert.InRange(GameingDataSystem.Instance.gameTime, hero.bishaInfo.biShaCd - 5f, hero.bishaInfo.biShaCd);
            UICamera.Tap(button.gameObject);
            Assert.Equal(hero.bishaInfo.bishaKind, hero.curBiSha);
            Assert.Equal(UIBasicSprite.FillDirection.Vertical, mask.fillDirection);

            Host.RunSeconds(hero.bishaInfo.biShaTime + 0.5f);
            Assert.Equal(bishaKind.Null, hero.curBiSha);
            Assert.Equal(UIBasicSprite.FillDirection.Radial360, mask.fillDirection);
            Assert.InRange(mask.fillAmount, 0.9f, 1f);
            UICamera.Tap(button.gameObject);
            Assert.Equal(bishaKind.Null, hero.curBiSha);
        }

        // A paid revive costs 2^n * 10 diamonds, n the revive count, raised before the price is taken (20, 40,
        // then 80, refused with 40 left); the free revive takes none. Each revive brings a hero back. (The
        // hero's death pauses the game before the revive screen.)
        [Fact]
        public void ARevivalCostsTwoToTheReviveCountTimesTenDiamonds()
        {
            Battle.EnterLevel(1);
            var revive = PublicUIManager.Instance.ReviveGUI.GetComponent<UIRevive>();
            Database db = ServerData.Instance.database;
            db.diamondCount = 100;
            revive.reviveButton02.text = "复活";
            GameingDataSystem.Instance.SetGameingState(State.Pauseing);
            Func<int> heroes = () => { Host.RunFrames(1); return GameObject.FindGameObjectsWithTag("Hero").Length; };

            Call(revive, "OnRevive", revive.buttonRevive);
            Assert.Equal(80, db.diamondCount);
            Assert.True(GameManager.Instance.SuperTank);
            Assert.Equal(2, heroes());
            Call(revive, "OnRevive", revive.buttonRevive);
            Assert.Equal(40, db.diamondCount);
            Call(revive, "OnRevive", revive.buttonRevive);
            Assert.Equal(40, db.diamondCount);
            Assert.Equal(3, heroes());
            Assert.Equal(3, GameingDataSystem.Instance.mReviveTime);
            revive.reviveButton02.text = "免费复活";
            Call(revive, "OnRevive", revive.buttonRevive);
            Assert.Equal(40, db.diamondCount);
            Assert.Equal(4, heroes());
        }

        // The battle and account counters are kept DES-encrypted and decoded on each read: values (negative too)
        // come back, the stored text is not the number; gold events carry the new total; an enemy leaving the
        // field takes one from those left, however many the change.
        [Fact]
        public void CountersAreHeldEncryptedAndTheGoldEventCarriesTheTotal()
        {
            var global = new GameObject("Global");
            global.AddComponent<SkillSystem>();
            GameingDataSystem g = global.AddComponent<GameingDataSystem>();
            global.AddComponent<ServerData>();
            Host.RunFrames(1);

            string secret = g.Encrypt(1234);
            Assert.DoesNotContain("1234", secret);
            Assert.Equal(1234, g.DeCodeToInt(secret));
            Assert.Equal(-7, g.DeCodeToInt(g.Encrypt(-7)));
            g.ResetData();
            var totals = new List<int>();
            g.goldEvent += totals.Add;
            g.AddGoldCount(30);
            g.AddGoldCount(-50);
            Assert.Equal(new[] { 30, -20 }, totals);
            g.AddScore(15);
            g.AddScore(5);
            Assert.Equal(new[] { -20, 20 }, new[] { g.mGold, g.mScore });
            g.SetNpcSurplusCount(3);
            g.AddNpcAppearCount(2);
            g.AddNpcAppearCount(-2);
            Assert.Equal(new[] { 0, 2, 3 }, new[] { g.mNpcAppearCount, g.mNpcSurplusCount, g.mNpcTotalCount });

            Database db = ServerData.Instance.database;
            db.goldCount = 777;
            db.diamondCount = -3;
            Assert.Equal(new[] { 777, -3 }, new[] { db.goldCount, db.diamondCount });
            string stored = (string)typeof(Database).GetField("__goldCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(db);
            Assert.NotEqual("777", stored);
            Assert.Equal(777, g.DeCodeToInt(stored));
        }

        // SaveBoundsObjects credits each reward by its item id (gold, diamonds, medals, PVP points, challenge
        // coins, lighting, keys, sweep and search tickets, exp balls) and finishes at once; a tank already owned keeps
        // its level; equipment makes it reload the warehouse list first.
        [Fact]
        public void RewardsAreCreditedByItemIdAndEquipmentReloadsTheWarehouse()
        {
            World.LogIn();
            Database db = ServerData.Instance.database;
            User user = God.Instance.user;
            Func<int[]> counts = () => new[] { db.goldCount, db.diamondCount, db.medalCount, God.Instance.pvpInfo.bounsPoint, user.challengeCoin,
                db.lightingCount, db.keyOfChouJiang, user.sweep, user.searchSweep, user.expBallCount };
            int[] before = counts();
            string done = null;

            ServerData.Instance.SaveBoundsObjectsNormal(JsonMapper.ToObject("[{\"id\":\"ME001\",\"count\":1},{\"id\":\"ME002\",\"count\":2}," +
                "{\"id\":\"ME003\",\"count\":3},{\"id\":\"ME004\",\"count\":4},{\"id\":\"ME005\",\"count\":5},{\"id\":\"PI004\",\"count\":6}," +
                "{\"id\":\"PI005\",\"count\":7},{\"id\":\"PI010\",\"count\":8},{\"id\":\"PI011\",\"count\":9},{\"id\":\"PI012\",\"count\":10}]"), t => done = t);

            Assert.Equal("", done);
            Assert.Equal(Enumerable.Range(1, 10), counts().Zip(before, (a, b) => a - b));
            God.Instance.tankM.GetTankInfo(TankKind.NaMiTK).curLv = 10;
            ServerData.Instance.SaveBoundsObjects("TK003", 1, null);
            Assert.Equal(10, God.Instance.tankM.GetTankInfo(TankKind.NaMiTK).curLv);
            int sent = Host.Requests.Count;
            done = null;
            ServerData.Instance.SaveBoundsObjects(JsonMapper.ToObject("[{\"attachType\":\"EQA001\",\"attachCount\":1}]"), t => done = t);
            Assert.Null(done);
            World.RunUntil(() => done != null);
            Assert.Contains(Host.Requests.Skip(sent), q => q.Url.Contains("/UserData/getWareHouse/"));
        }
    }
}
