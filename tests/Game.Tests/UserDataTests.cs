using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    // The rules of UserData (feature unlocks, control mode, login reward, lottery and shop clocks, lottery reward
    // flags) and GiftManager (which pack shows when; the packs read from the prop-shop reply).
    public class UserDataTests : GameTest
    {
        static JsonData Data(string json)
        {
            return JsonMapper.ToObject("{\"ret\":\"1000\",\"data\":" + json + ",\"timestamp\":1800000000}");
        }

        // The pack pop-ups opened since the last call (their artwork), closed again.
        static string Popped()
        {
            Transform panel = PublicUIManager.Instance.transform.GetChild(0);
            var shown = new List<string>();
            foreach (Transform child in panel)
            {
                if (child.GetComponent<UIIAPGift>() != null)
                {
                    shown.Add(child.Find("ani/Image").GetComponent<UISprite>().spriteName);
                    Tap(child, "ani/Button_Close");
                }
            }
            Host.Step();
            return string.Join(",", shown);
        }

        // A feature opens once the normal level its prompt names is passed, that is once the level after it is open;
        // asked to, a shut feature shows its prompt. The growth fund opens at a fight value of 1200: below, its
        // purchase sends nothing and shows why.
        [Fact]
        public void FeaturesUnlockByLevelsPassedAndTheGrowthFundByFightValue()
        {
            World.LogIn();
            ShopPrefabs.Menu();
            UserData user = UserData.Instance;
            Database db = ServerData.Instance.database;
            var levels = new Dictionary<GongNengType, int> { { GongNengType.XingJiDuoBao, 5 }, { GongNengType.EndlessLevel, 6 },
                { GongNengType.GoldLevel01, 7 }, { GongNengType.EilteLevel, 10 }, { GongNengType.GoldLevel02, 15 },
                { GongNengType.Driver, 20 }, { GongNengType.PKMode, 25 }, { GongNengType.MaterialLevel03, 30 } };
            foreach (var pair in levels)
            {
                db.unLockLevel = pair.Value + 1;
                Assert.False(user.UnlockGongNeng(pair.Key), pair.Key + " opened before level " + pair.Value + " was passed");
                db.unLockLevel = pair.Value + 2;
                Assert.True(user.UnlockGongNeng(pair.Key), pair.Key + " shut after level " + pair.Value + " was passed");
            }
            Assert.Null(Newest<UIPromptInfo_AutoHide>());
            db.unLockLevel = 7;
            Assert.False(user.UnlockGongNeng(GongNengType.EndlessLevel, true));
            Assert.Equal("通关普通副本第6关后开启！", Newest<UIPromptInfo_AutoHide>().textInfo.text);

            user.fightValueOfServer = 1199;
            ShopManager.Instance.PayFightFund(null);
            Host.RunSeconds(1f);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/IAPManager/"));
            Assert.Equal("战力不足1200，无法购买成长基金", Newest<UIPromptInfo_AutoHide>().textInfo.text);
            user.fightValueOfServer = 1200;
            Assert.True(user.UnlockGongNeng(GongNengType.FightFund));
            World.AssertNoException();
        }

        // The control mode: the joystick (and with it the fire button) until the player picks touch; a pick is saved
        // and read back at the next start.
        [Fact]
        public void TheControlModeFollowsThePlayersPick()
        {
            World.Start();
            UserData user = UserData.Instance;
            Assert.True(user.IsJoystickControl() && user.IsButtonATK());

            user.controlModel = user.controlType[0];
            Assert.False(user.IsJoystickControl() || user.IsButtonATK());
            Assert.Equal("touch", new DataAccess().DataReadString("controlModel"));
            Assert.Equal("touch", Global.Instance.controlModel); // what the next start reads
            user.controlModel = user.controlType[1];
            Assert.True(user.IsJoystickControl() && user.IsButtonATK());
        }

        // The daily login reward list: the normal seven days, or the opening-event list for a player the basic info
        // marks for it; no list at all when the chosen one is empty.
        [Fact]
        public void TheLoginRewardListFollowsTheOpeningEventFlag()
        {
            World.Start();
            UserData user = UserData.Instance;
            Assert.Same(user.LoginBoundInfo, user.LoginBound());
            Assert.Equal(7, user.LoginBound().Count);

            user.SetLingQuKaiFuActive(Data("{\"lingQuKaiFu\":1}"));
            Assert.Same(user.LoginKaiFu, user.LoginBound());
            Assert.Equal("ME002", user.LoginBound()[0].id);
            user.LoginKaiFu.Clear();
            Assert.Null(user.LoginBound());
            user.SetLingQuKaiFuActive(Data("{\"lingQuKaiFu\":0}"));
            Assert.Same(user.LoginBoundInfo, user.LoginBound());
        }

        // The lottery's clock: the server time at game start is the reply's time less the seconds run when it came,
        // and the seconds run since are added back. A free spin waits 3601 s after the last (freeCD); the prizes
        // refresh 6 h after their last refresh, when the open lottery screen asks the server once.
        [Fact]
        public void TheLotteryClockCountsFromTheServerTimeAtStart()
        {
            World.LogIn();
            ShopPrefabs.Menu();
            Host.RunSeconds(10f);
            const long now = 1800000000;
            JsonData reply = JsonMapper.ToObject(World.Reply("UserData/getUserGameData"));
            reply["timestamp"] = now;
            reply["data"]["lottery"]["lastTime"] = now - 3599;
            reply["data"]["lottery"]["freeRefreshTime"] = now - 6 * 3600 + 5;
            UserData.Instance.InitLotteryInfo(reply);
            LotteryInfo lottery = UserData.Instance.mLotteryInfo;
            ShopPrefabs.Lottery();

            Assert.True(lottery.freeCD);
            Host.RunSeconds(3f);
            Assert.False(lottery.freeCD);
            Assert.DoesNotContain(Host.Requests, r => r.Url.Contains("/UserSystemData/refreshLottery/"));
            Host.RunSeconds(3f);
            World.RunUntil(() => lottery.freeRefreshTime == 2000000000);
            Assert.Single(Host.Requests, r => r.Url.EndsWith(Signed("/UserSystemData/refreshLottery/", ServerManager.UserID)));
            World.AssertNoException();
        }

        // What the last spin won for the next one (free, double, triple) and, once the next spin's reply is read,
        // whether the spin just made was doubled.
        [Fact]
        public void TheLotteryRewardFlagsFollowTheSpins()
        {
            var bound = new LastBound();
            bound.Init(Data("{\"lastBound\":1}"));
            Assert.True(bound.IsFree() && !bound.IsDoubleBound() && !bound.IsSanBeiBound());
            Assert.Equal("下次抽奖免费", bound.LastAbount());
            bound.Init(Data("{\"lastBound\":2}"));
            Assert.True(bound.IsDoubleBound() && !bound.IsFree() && !bound.IsDoubleBound_Last());
            bound.Init(Data("{\"lastBound\":3}"));
            Assert.True(bound.IsSanBeiBound() && bound.IsDoubleBound_Last());
            Assert.Equal("下次抽奖奖励三倍", bound.LastAbount());
            bound.Init(Data("{\"lastBound\":0}"));
            Assert.False(bound.IsFree() || bound.IsDoubleBound() || bound.IsSanBeiBound() || bound.IsDoubleBound_Last());
            Assert.Equal("命运抽奖", bound.LastAbount());
        }

        // Which pack pops up: only packs the server configures and the player has not bought, and none while one is
        // open; the VIP pack for a player without VIP while VIP is on; the tank pack once a battle asked for it, in the lobby; the material
        // pack once per star-up screen; the gold pack once per screen; the first-charge pack while its activity runs,
        // unless it was bought and its tank is owned.
        [Fact]
        public void APackShowsOnlyForThePlayersState()
        {
            World.LogIn();
            ShopPrefabs.Menu();
            GiftManager.GetGiftConf();
            World.RunUntil(() => GiftManager.pkgShopConfList_dic.ContainsKey("gift_1"));

            GiftManager.ShowVipGift();
            GiftManager.ShowVipGift();
            Assert.Equal("img_gift_vip", Popped());
            UserData.Instance.mVIPInfo.vipLv = 1;
            GiftManager.ShowVipGift();
            UserData.Instance.mVIPInfo.vipLv = 0;
            GiftManager.VipSwitch = false;
            GiftManager.ShowVipGift();
            GiftManager.VipSwitch = true;
            God.Instance.user.buyed_gifts.Add("gift_1");
            GiftManager.ShowVipGift();
            Assert.Equal("", Popped());

            Assert.False(GiftManager.ShowTankGift(false));
            Assert.False(GiftManager.ShowTankGift(true));
            Assert.Equal("", Popped());
            Assert.True(GiftManager.ShowTankGift(false));
            Assert.False(GiftManager.ShowTankGift(false));
            Assert.Equal("img_gift_tank", Popped());

            GiftManager.ShowTankMaterialGift(false);
            Assert.True(GiftManager.ShowTankMaterialGift());
            Assert.Equal("img_gift_material", Popped());
            Assert.False(GiftManager.ShowTankMaterialGift());
            GiftManager.ShowTankMaterialGift(false);
            Assert.True(GiftManager.ShowTankMaterialGift());
            Assert.Equal("img_gift_material", Popped());

            GiftManager.ShowMoneyGift(0);
            Assert.Equal("img_gift_gold", Popped());
            GiftManager.ShowMoneyGift(0);
            GiftManager.ShowMoneyGift(1);
            Assert.Equal("img_gift_gold", Popped());
            GiftManager.pkgShopConfList_dic.Remove("gift_3");
            GiftManager.ShowMoneyGift(2);
            Assert.Equal("", Popped());

            GiftManager.ShowFirstGift();
            Assert.Equal("", Popped());
            ActiveSystem.Instance.mActives.Add(new ActiveSystem.ActiveItemInfo(JsonMapper.ToObject("{\"activeType\":\"005\","
                + "\"frameType\":\"001\",\"name\":\"\",\"desc\":\"\",\"remark\":[],\"dayTime\":[],\"startTime\":1700000000,"
                + "\"endTime\":2000000000,\"seriesDay\":\"0\",\"hot\":{\"hot\":\"0\",\"new\":\"0\"},\"index\":9,\"_id\":\"a9\","
                + "\"iconUrl\":\"\",\"bannerUrl\":\"\"}")));
            GiftManager.ShowFirstGift();
            Assert.Equal("img_gift_firstBuy", Popped());
            UserData.Instance.mShouChouData.isBuy = true;
            GiftManager.ShowFirstGift();
            Assert.Equal("img_gift_firstBuy", Popped());
            ServerData.Instance.SetTankLevel(TankKind.HunDunZZ, 1);
            GiftManager.ShowFirstGift();
            Assert.Equal("", Popped());
            World.AssertNoException();
        }

        // The packs of a prop-shop reply: id, item, the item's name and text from the goods table, price and gifts;
        // a reply with an error keeps the packs held.
        [Fact]
        public void ThePacksAreReadFromThePropShopReplyAndKeptOnAnError()
        {
            World.Start();
            ShopPrefabs.ResetGifts();
            GiftManager.OnPropShopConfCallback(World.Reply("PropShop/getPropShopUI"));

            Assert.Equal(new[] { "gift_1", "gift_2", "gift_3", "gift_4", "gift_5", "firstGift" }, GiftManager.pkgShopConfList.Select(c => c.index));
            PropShopConf pack = GiftManager.pkgShopConfList_dic["gift_2"];
            GoodsInfo goods = God.Instance.goodsInfoM.goodsInfoList["PK002"];
            Assert.Equal("PK002", pack.itemId);
            Assert.Equal(goods.name, pack.name);
            Assert.Equal(goods.goodsIntro, pack.desc);
            Assert.Equal(30, pack.price);
            Assert.Equal("A", pack.priceType);
            Assert.Equal("ME001", pack.gift.Single().id);
            Assert.Equal(10000, pack.gift.Single().count);

            GiftManager.OnPropShopConfCallback("{\"ret\":\"-1\",\"data\":{},\"timestamp\":1800000000}");
            Assert.Equal(6, GiftManager.pkgShopConfList.Count);
            Assert.Same(pack, GiftManager.pkgShopConfList_dic["gift_2"]);
        }
    }
}
