using System;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
    // The prefabs the shop screens load by path. Resources.Load gives a blank object here; each is given the
    // scripts and the named children its code finds, as the real prefab holds them, before the code loads it.
    public static class ShopPrefabs
    {
        static readonly string[] ShopItem = { ":UISprite", "/descLabel:UILabel", "/icon:UISprite", "/icon/conutLabel:UILabel",
            "/priceObj/priceIco:UISprite", "/priceObj/priceLabel:UILabel", "/timeBg:UISprite", "/timeBg/descLabel:UILabel",
            "/timeBg/dayLabel:UILabel", "/limitBg:UISprite", "/limitBg/descLabel:UILabel", "/limitBg/dayLabel:UILabel", "/saleOver" };

        // What every menu pop-up needs beyond the Main scene: the pack pop-up, the short prompt.
        public static void Menu()
        {
            ResetGifts();
            Prefab("GUI/Panel_IAPGift", typeof(UIIAPGift), "ani/Button_Get/Label:UILabel", "ani/Button_Close",
                "ani/Button_check", "ani/Image:UISprite");
            PromptPrefab();
        }

        // GiftManager keeps its state in statics: put them back to how the game starts them.
        public static void ResetGifts()
        {
            GiftManager.VipSwitch = true;
            GiftManager.giftToShop = false;
            GiftManager.pkgShopConfList = new System.Collections.Generic.List<PropShopConf>();
            GiftManager.pkgShopConfList_dic = new System.Collections.Generic.Dictionary<string, PropShopConf>();
            foreach (FieldInfo f in typeof(GiftManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : Activator.CreateInstance(f.FieldType));
        }

        // A screen made from a prefab, as UIMananger.InstantiateUI adds it: the script, its named children.
        public static GameObject Screen(Type script, params string[] layout)
        {
            GameObject go = Scene.Build(script.Name, PublicUIManager.Instance.transform.GetChild(0).gameObject, script);
            Scene.Layout(go, layout);
            go.SetActive(true);
            return go;
        }

        // The lottery screen (GUI/Panel_Lottery) with its twelve prize slots and its box rows.
        public static UILottery_TE Lottery()
        {
            Prefab("GUI/Panel_Lottery_item", "icon:UISprite", "getButton", "labelBg/timesLabel:UILabel");
            return Screen(typeof(UILottery_TE), new[] { "Container_down/Image Button_Back", "ButtonRefresh", "ButtonLottery/Label:UILabel",
                "ButtonLottery/keyCount/key:UISprite", "ButtonLottery/keyCount:UILabel", "tag", "LabelRefreshTime:UILabel",
                "refreshTimes:UILabel", "nextFreeRefreshLabel:UILabel", "boxListBg/boxTimeLabel:UILabel", "LabelTitle:UILabel",
                "LabelTitle/effect_changfangxingshangshuo_1.0.7" }.Concat(Enumerable.Range(0, 12).SelectMany(i => new[] {
                "Bounds/" + i + "/Sprite:UISprite", "Bounds/" + i + "/Sprite/count:UILabel", "Bounds/" + i + "/Label:UILabel" }))
                .ToArray()).GetComponent<UILottery_TE>();
        }

        // The prop shop (GameUI.Shop): its tabs, pages of four items, the top-up items and the buy dialog.
        public static void Shop()
        {
            Menu();
            Prefab("GUI/PropShopPrefab/Panel_PropItemShop", new[] { typeof(UIPropItemShop), typeof(PropShopManager) },
                new[] { "mTitleButtonScrollView/child/TitleItem_Prop", "mTitleButtonScrollView/child/TitleItem_Pkg",
                    "mTitleButtonScrollView/child/TitleItem_IAP:UIToggle", "mTitleButtonScrollView/child/TitleItem_Challenge",
                    "mItemScrollView:UIPanel", "mItemScrollView/child:UIGrid", "_scrollViewIap/child:UIGrid",
                    "mHotSaleBg/timerBg/timerLabel:UILabel" }.Concat(ShopItem.Select(n => "mHotSaleBg" + n)).ToArray());
            Prefab("GUI/PropShopPrefab/itemContainer", Enumerable.Range(0, 4).SelectMany(i => ShopItem.Select(n => "item" + i + n)).ToArray());
            Prefab("ItemPrefabOfShop_small", "icon:UISprite", "descLabel:UILabel", "tag:UILabel", "priceLabel:UILabel");
            Prefab("GUI/PropShopPrefab/Panel_BuyPropShop", typeof(UIPropItemShop_PropBuy), "mBackground/closeButton:UIButton",
                "mBackground/buyButton", "mBackground/titleLabel:UILabel", "mBackground/descLabel:UILabel",
                "mBackground/buyButton/priceIco:UISprite", "mBackground/buyButton/priceLabel:UILabel",
                "mBackground/nameLabel:UILabel", "mBackground/stars:UIStarLevel", "mBackground/icon:UISprite");
        }

        // Opens the shop as the lobby's shop button does and waits for its configuration.
        public static UIPropItemShop OpenShop()
        {
            Shop();
            UIMananger.Instance.InstantiateUI(GameUI.Shop);
            World.RunUntil(() => GiftManager.pkgShopConfList_dic.ContainsKey("gift_1"));
            Host.RunFrames(2);
            return UIPropItemShop.Instance;
        }
    }

    public class ShopTests : GameTest
    {
        static int Diamonds { get { return ServerData.Instance.database.diamondCount; } }

        static bool Sent(string path)
        {
            return Host.Requests.Any(r => r.Url.Contains(path));
        }

        // The shop's top-up tab lists the packs of the server's config; a pack goes to the Android billing
        // bridge, which never answers, so no purchase request is sent and nothing is granted.
        [Fact]
        public void ADiamondPackGoesToTheBillingBridgeAndGrantsNothing()
        {
            World.LogIn();
            UIPropItemShop shop = ShopPrefabs.OpenShop();

            UICamera.Tap(shop._btIAP);
            Host.RunFrames(2);
            Transform packs = shop._scrollViewIap.transform.Find("child");
            Assert.Equal(ShopManager.Instance.mIAPDiamond.Count, packs.childCount);
            Assert.Equal("60钻石", packs.GetChild(0).Find("descLabel").GetComponent<UILabel>().text);
            UICamera.Tap(packs.GetChild(0).gameObject);
            Host.RunSeconds(5f);

            Assert.Contains(Host.Log, l => l.Contains("currentActivity.Pay(diamond_1, 60 diamonds, 60 diamonds, 6)"));
            Assert.False(Sent("/IAPManager/"));
            Assert.Equal(500, Diamonds);
            Assert.False(UserData.Instance.mShouChouData.isBuy);
            Assert.Equal(0, UserData.Instance.mVIPInfo.vipLv);
            World.AssertNoException();
        }

        // The prop shop's tab lists the server's offers; buying one for diamonds sends its index and mirrors
        // the reply (gold, diamonds, then the bought items). A VIP offer above the player's tier is refused locally.
        [Fact]
        public void ThePropShopSellsAnOfferAndKeepsVipOffersForTheirTier()
        {
            World.LogIn();
            UIPropItemShop shop = ShopPrefabs.OpenShop();
            GameObject pkgBuy = Prefab("GUI/PropShopPrefab/Panel_BuyPkgShop", typeof(UIPropItemShop_PkgBuy),
                "mBackground/closeButton:UIButton", "mBackground/buyButton", "mBackground/titleLabel:UILabel", "mBackground/descLabel:UILabel",
                "mBackground/buyButton/priceIco:UISprite", "mBackground/buyButton/priceLabel:UILabel", "mBackground/pkgList/child:UIGrid");
            pkgBuy.GetComponent<UIPropItemShop_PkgBuy>().mUIType = UIPropItemShop_PropBuy.EnumUIPropItemShopPropType.ePkgBuyUI;
            Prefab("GUI/PropShopPrefab/Panel_BuyPkgShop_item", typeof(UISprite), "countLabel:UILabel");
            Transform pages = shop.mItemScrollView.transform.Find("child");

            UICamera.Tap(shop.mTitleButtonScrollView.transform.Find("child/TitleItem_Prop").gameObject);
            Host.RunFrames(2);
            UIPropItemShop_Item offer = pages.Find("itemContainer0/item0").GetComponent<UIPropItemShop_Item>();
            Assert.Equal("PI004", offer.mAttr.itemId);
            UICamera.Tap(offer.gameObject);
            UICamera.Tap(UIPropItemShop_PropBuy.Instance.mBackground.transform.Find("buyButton").gameObject);
            World.RunUntil(() => Gold != 10000);

            Assert.Contains(Host.Requests, r => r.Url.EndsWith(Signed("/PropShop/buyPropShopGoods/", ServerManager.UserID, "1")));
            Assert.Equal(11000, Gold);
            Assert.Equal(500, Diamonds);

            PropShopManager.Instance.exchangeUI(UIPropItemShop.EnumPropItemUI.eVIPShop);
            Host.RunFrames(2);
            UICamera.Tap(pages.Find("itemContainer0/item0").gameObject);
            UICamera.Tap(UIPropItemShop_PropBuy.Instance.mBackground.transform.Find("buyButton").gameObject);
            Host.RunSeconds(1f);
            Assert.False(Sent("/PropShop/buyVIPShopGoods/"));
            Assert.Equal("您尚未领取尊享礼包!", Newest<UIPromptInfo_AutoHide>().textInfo.text);
            World.AssertNoException();
        }

        // The score shop exchanges PVP points for its offer (the server's point count; the item mirrored)
        // and asks for its automatic refresh once six hours have passed since the last, on the game's clock.
        [Fact]
        public void TheScoreShopExchangesPointsAndRefreshesSixHoursAfterTheLast()
        {
            World.LogIn();
            ShopPrefabs.Menu();
            God.Instance.pvpInfo.bounsPoint = 300;
            GameObject shop = ShopPrefabs.Screen(typeof(UI_ScoreShop), "Container_down/Image Button_Back", "ButtonRefresh",
                "scoreValue:UILabel", "timer:UILabel", "times:UILabel", "Bounds/0/Button:BoxCollider", "Bounds/0/Button/Background:UISprite",
                "Bounds/0/ico:UISprite", "Bounds/0/LabelName:UILabel", "Bounds/0/LabelScore:UILabel");

            UICamera.Tap(shop.transform.Find("Bounds/0/1").gameObject);
            World.RunUntil(() => Gold != 10000);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith(Signed("/BounsPointShop/buyBounsPointItem/", ServerManager.UserID, 1)));
            Assert.Equal(0, God.Instance.pvpInfo.bounsPoint);
            Assert.Equal(11000, Gold);

            const long now = 1800000000;
            UserData.Instance.InitScoreInfo(JsonMapper.ToObject("{\"data\":{\"bounsShop\":{\"list\":[{\"id\":1,\"gift\":[{\"id\":\"ME001\","
                + "\"count\":1000}],\"price\":100,\"buy\":1}],\"handtimes\":2,\"timestamp\":" + (now - 6 * 3600 + 3) + "}},\"timestamp\":" + now + "}"));
            Host.RunSeconds(2f);
            Assert.False(Sent("/BounsPointShop/refreshBounsPointShop/"));
            Host.RunSeconds(2f);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith(Signed("/BounsPointShop/refreshBounsPointShop/", ServerManager.UserID)));
            World.AssertNoException();
        }

        // Entering the lobby pops one pack up (the VIP pack, not the first-charge pack over it); its buy button
        // goes to the billing bridge. When the billing SDK reports success (only this test does), the client asks the
        // server, which refuses the unpaid pack: nothing is granted. The paid reply (the test's own) to the pop-up
        // the player bought from grants that pack: its configured items, VIP 1, and the pack marked bought.
        [Fact]
        public void TheLobbysPackIsGrantedOnlyByAPaidReply()
        {
            MenuSceneUIManager menu = World.LogInVeteran();
            God.Instance.user.buyed_gifts.Clear();
            ShopPrefabs.Menu();
            GiftManager.GetGiftConf();
            World.RunUntil(() => GiftManager.pkgShopConfList_dic.ContainsKey("gift_1"));
            ActiveSystem.Instance.mActives.Add(new ActiveSystem.ActiveItemInfo(JsonMapper.ToObject("{\"activeType\":\"005\",\"frameType\":\"001\","
                + "\"name\":\"\",\"desc\":\"\",\"remark\":[],\"dayTime\":[],\"startTime\":1700000000,\"endTime\":2000000000,\"seriesDay\":\"0\","
                + "\"hot\":{\"hot\":\"0\",\"new\":\"0\"},\"index\":9,\"_id\":\"a9\",\"iconUrl\":\"\",\"bannerUrl\":\"\"}")));
            menu.mainGUI.SetActive(false);
            menu.mainGUI.SetActive(true);
            Host.RunFrames(2);
            UIIAPGift[] popups = PublicUIManager.Instance.transform.GetChild(0).Cast<Transform>().Select(t => t.GetComponent<UIIAPGift>())
                .Where(g => g != null).ToArray();
            Assert.Equal(new[] { "img_gift_vip" }, popups.Select(p => p.transform.Find("ani/Image").GetComponent<UISprite>().spriteName));

            UICamera.Tap(popups[0].transform.Find("ani/Button_Get").gameObject);
            Host.RunSeconds(2f);
            Assert.Contains(Host.Log, l => l.Contains("currentActivity.Pay(gift_1, 至尊礼包, 至尊礼包, 20)"));
            Assert.False(Sent("/IAPManager/"));

            ClickSDK.Instance.SuccessPay("gift_1");
            World.RunUntil(() => Sent("/IAPManager/buyGiftPkg/"));
            Host.RunSeconds(1f);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith(Signed("/IAPManager/buyGiftPkg/", ServerManager.UserID, "", "gift_1")));
            Assert.Equal((10000, 0), (Gold, UserData.Instance.mVIPInfo.vipLv));
            Assert.Empty(God.Instance.user.buyed_gifts);

            menu.mainGUI.SetActive(false);
            menu.mainGUI.SetActive(true);
            Host.RunFrames(2);
            UICamera.Tap(Newest<UIIAPGift>().transform.Find("ani/Button_Get").gameObject);
            JsonData paid = JsonMapper.ToObject(World.Reply("UserData/getUserGameData"));
            paid["data"]["buyGiftPkg"] = JsonMapper.ToObject("[{\"id\":\"gift_1\"}]");
            paid["data"]["openDriverSeat"] = JsonMapper.ToObject("[1,1,0,0]");
            UIIAPGift.Instance.OnBuySuccess(paid.ToJson());
            Host.RunFrames(2);
            Assert.Equal((20000, 1), (Gold, UserData.Instance.mVIPInfo.vipLv));
            Assert.Equal(new[] { "gift_1" }, God.Instance.user.buyed_gifts);
            World.AssertNoException();
        }

        // A spin asks the server for the prize, turns the wheel onto it and saves it; the prize is doubled
        // or tripled when the spin before won "double next" or "triple next".
        [Fact]
        public void ALotterySpinLandsOnTheServersPrizeAndMultipliesItAfterADoubleOrTripleBound()
        {
            World.LogIn();
            ShopPrefabs.Menu();
            UserData.Instance.mLastBound.bound = 2;
            UILottery_TE lottery = ShopPrefabs.Lottery();
            Assert.Equal("2x", lottery.transform.Find("Bounds/5/Label").GetComponent<UILabel>().text);

            UICamera.Tap(lottery.transform.Find("ButtonLottery").gameObject);
            World.RunUntil(() => Gold != 10000);

            Assert.Contains(Host.Requests, r => r.Url.Contains("/UserSystemData/getLottery/"));
            Assert.Equal(12000, Gold);
            Assert.Equal(500, Diamonds);
            Assert.Equal(string.Empty, lottery.transform.Find("Bounds/5/Label").GetComponent<UILabel>().text);

            UserData.Instance.mLastBound.bound = 3;
            UICamera.Tap(lottery.transform.Find("ButtonLottery").gameObject);
            World.RunUntil(() => Gold != 12000);
            Assert.Equal(15000, Gold);
            World.AssertNoException();
        }

        // From the treasure hub, an exploration draw (the day's free one) asks the server, plays the draw
        // and shows the item won in the middle slot; the free draw is used up.
        [Fact]
        public void AnExplorationDrawShowsTheItemWon()
        {
            UITanSuo tanSuo = null;
            UITanSuoOver over = null;
            MenuSceneUIManager menu = World.LogIn(m =>
            {
                m.tanSuoGUI.SetActive(false);
                m.tanSuoOverGUI.SetActive(false);
                tanSuo = (UITanSuo)Scene.Add(m.tanSuoGUI, typeof(UITanSuo));
                Scene.Layout(tanSuo.buttonOneTime, "Label:UILabel", "ico:UISprite");
                Scene.Add(tanSuo.tansuoXingQiu, typeof(UITanSuoINg));
                tanSuo.tansuoXingQiu.SetActive(false);
                tanSuo.tansuoXingQiu.transform.parent = m.transform; // the draw plays while the panel is hidden
                over = (UITanSuoOver)Scene.Add(m.tanSuoOverGUI, typeof(UITanSuoOver));
                for (int i = 0; i < 5; i++)
                    Scene.Layout(over.ItemsParent.gameObject, i + "/abount:UILabel", i + "/ico:UISprite", i + "/upEffect");
            });
            ShopPrefabs.Menu();
            Host.RunFrames(2);
            GameObject hub = ShopPrefabs.Screen(typeof(UIXunBao), "Item01/btJoin", "Item01/tanHao", "Item02/btJoin", "Item02/tanHao",
                "Container_down/Image Button_Back");
            Assert.True(hub.transform.Find("Item01/tanHao").gameObject.activeSelf);

            UICamera.Tap(hub.transform.Find("Item01/btJoin").gameObject);
            Assert.Equal("免费", tanSuo.buttonOneTime.transform.Find("Label").GetComponent<UILabel>().text);
            UICamera.Tap(tanSuo.buttonOneTime);
            World.RunUntil(() => menu.tanSuoOverGUI.activeSelf);

            Assert.Contains(Host.Requests, r => r.Url.EndsWith(Signed("/Discovery/discoveryOne/", ServerManager.UserID)));
            Assert.Equal(0, SystemXunBao.Instance.freeDuoBaoTimes);
            Assert.True(over.ItemsParent.Find("2").gameObject.activeSelf);
            Assert.False(over.ItemsParent.Find("0").gameObject.activeSelf);
            Assert.Equal(God.Instance.goodsInfoM.goodsInfoList["ME001"].name, over.ItemsParent.Find("2/abount").GetComponent<UILabel>().text);
            World.AssertNoException();
        }

        static string MonthCard(long start, params int[] claimed)
        {
            int[] months = new int[30];
            foreach (int day in claimed)
                months[day] = 1;
            return "{\"startTime\":" + start + ",\"endTime\":" + (start + 30 * 86400) + ",\"months\":[" + string.Join(",", months) + "]}";
        }

        // The VIP screen fills a page per tier with its number and perks. The month card: unbought, its
        // button asks the server to buy it (the Test channel's direct request, nothing paid), which refuses: nothing
        // is granted. Once paid (the test's own reply to the purchase callback) the card shows its days (claimed,
        // missed, today); today's claim asks the server, and its reply's diamonds and claimed day hide the button.
        [Fact]
        public void TheVipPagesShowTheirTiersAndTheMonthCardIsBoughtOnlyByAPaidReply()
        {
            World.LogIn();
            ShopPrefabs.Menu();
            Prefab("GUI/ItemPrefabOfVIP", new[] { "tagEnable", "Button_Get", "Button_UpGrade", "vipLv:UILabel", "nextVipInfo:UILabel",
                "LabelHas:UILabel", "powerTextScrollView:UIScrollView", "powerTextScrollView/UIGrid:UIGrid", "titleIco:UISprite", "titleLv:UISprite",
                "bar:UISprite" }.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "powerTextScrollView/UIGrid/" + i + "/ico:UISprite",
                "powerTextScrollView/UIGrid/" + i + "/text:UILabel", "bounds/" + i + "/bg:UISprite", "bounds/" + i + "/bg/count:UILabel" })).ToArray());
            GameObject vip = Scene.Build("Panel_VIP", PublicUIManager.Instance.transform.GetChild(0).gameObject, typeof(UIVIP), typeof(UIScrollView));
            Scene.Layout(vip, "ani/Button_ArrowLeft", "ani/Button_ArrowRight", "Container_down/Image Button_Back", "Scroll View:UIPanel");
            Scene.Add(vip.GetComponent<UIVIP>().parentTransform.gameObject, typeof(UIGrid));
            vip.SetActive(true);
            Transform page = vip.GetComponent<UIVIP>().parentTransform.Find("2");
            Assert.Equal(new[] { "3", "Free stamina gifts per day: 3" }, new[] { "vipLv", "powerTextScrollView/UIGrid/0/text" }
                .Select(n => page.Find(n).GetComponent<UILabel>().text));
            UIMananger.Instance.DestroyUI(vip);
            GameObject cell = Prefab("GUI/ActiveUI/cardMonth_Item", "date:UILabel", "tag", "bg:UISprite", "effect");
            cell.transform.Find("tag").gameObject.SetActive(false);
            cell.transform.Find("effect").gameObject.SetActive(false);
            Prefab("GUI/Panel_Prompt", typeof(UIPromptInfo));
            GameObject card = ShopPrefabs.Screen(typeof(UICardMonth), "Container_down/Image Button_Back", "ButtonGet/tag:UISprite", "Bounds");
            GameObject get = card.transform.Find("ButtonGet").gameObject;
            Transform days = card.transform.Find("Bounds");

            UICamera.Tap(get);
            Host.RunSeconds(12f);
            Assert.Single(Host.Requests, r => r.Url.Contains("/IAPManager/"));
            Assert.Contains(Host.Requests, r => r.Url.EndsWith(
                Signed("/IAPManager/buyMonthCard/", ServerManager.UserID, "month_card", "121212", "110")));
            Assert.Equal(-1, UserData.Instance.mMonthCard.startTime);
            Assert.Equal("CardMonth_word_1", get.transform.Find("tag").GetComponent<UISprite>().spriteName);

            const long start = 1800000000, today = start + 2 * 86400;
            JsonData paid = JsonMapper.ToObject(World.Reply("UserData/getUserGameData"));
            paid["timestamp"] = today;
            paid["data"]["monthCard"] = JsonMapper.ToObject(MonthCard(start, 0));
            ShopManager.Instance.MonthCardBuyFinish(paid.ToJson());
            Assert.Equal(30, days.childCount);
            Assert.True(days.GetChild(0).Find("tag").gameObject.activeSelf);
            Assert.Equal("CardMonth_reward_2", days.GetChild(1).Find("bg").GetComponent<UISprite>().spriteName);
            Assert.True(days.GetChild(2).Find("effect").gameObject.activeSelf);

            UICamera.Tap(get);
            World.RunUntil(() => PublicUIManager.Instance.gameObject.GetComponentInChildren<UIAlertView>() != null);
            Assert.Contains(Host.Requests, r => r.Url.EndsWith(Signed("/UserSystemData/getMonthCardReward/", ServerManager.UserID)));
            Call(card.GetComponent<UICardMonth>(), "GetFinish", "{\"ret\":\"1000\",\"data\":{\"diamondCount\":600,\"monthCard\":"
                + MonthCard(start, 0, 2) + "},\"timestamp\":" + today + "}");
            Assert.Equal(600, Diamonds);
            Assert.False(get.activeSelf);
            Assert.True(days.GetChild(2).Find("tag").gameObject.activeSelf);
            World.AssertNoException();
        }
    }
}
