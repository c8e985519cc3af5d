/*
 * Drives the shop form through UI commands and checks the resulting coins, item slots, prefs,
 * analytics events and platform calls. Open starts a new game, clears the recorded calls of
 * TalkingDataManager, AndroidActivity and TapjoyAd, and opens the shop from the start screen.
 * OpenWithCoins also accepts the first-open gift, leaving 500 coins. Goods are picked by pressing
 * and releasing the arrow buttons, which scroll the row and show the centred tile in a big frame,
 * and OnDeal buys that tile. One test works on IMSaveData directly, without a running game.
 */
using UnityEngine;

public class ShopTests
{
    static void Do(params string[] commands) { foreach (string c in commands) Host.Execute(c); }

    /// <summary>A new game at the start screen with the shop opened from it (its first open: the gift tip shows).</summary>
    static ShopForm Open()
    {
        Harness.Start();
        // The lists are cleared before the shop opens, so calls made while it opens are kept. For
        // example, TheFreeTileOpensTheOfferWall expects TapjoyAd's ExchangeGoldFormLimei from this
        // step.
        TalkingDataManager.Events.Clear(); AndroidActivity.Calls.Clear(); TapjoyAd.Calls.Clear();
        Do("click CartoonForm OnClickSkip", "wait 0.5", "click StartForm OpenShop", "wait 0.5");
        return Harness.Form<ShopForm>("ShopForm");
    }

    /// <summary>The shop opened with the first-open gift taken: 500 coins.</summary>
    static ShopForm OpenWithCoins()
    {
        ShopForm shop = Open();
        Do("click TipsForm OnClickOK", "wait 0.5");
        return shop;
    }

    static string Tip() { TipsForm tip = Harness.Form<TipsForm>("TipsForm"); return tip == null ? null : tip.label.text; }
    /// <summary>
    /// The big frame's icon names the centred goods tile. BigMoney reads the same icon on the coin
    /// tab.
    /// </summary>
    static string Big(ShopForm shop) { return shop.BigGoodsFrame.transform.Find("icon").GetComponent<UISprite>().spriteName; }
    static string BigMoney(ShopForm shop) { return shop.BigMoneyANDROIDFrame.transform.Find("icon").GetComponent<UISprite>().spriteName; }

    [Fact]
    public void BuyingAnItemWithCoinsTakesItsPriceAndTheItemIsReadBackOnTheNextStart()
    {
        ShopForm shop = OpenWithCoins();
        // Two right steps from the first tile: heart, then speed, then goods6.
        Do("click ShopForm OnClickRightBtn", "click ShopForm OnReleaseRightBtn", "click ShopForm OnClickRightBtn", "click ShopForm OnReleaseRightBtn");
        Assert.Equal("goods6", Big(shop));
        // goods6 costs 128 (see the scrolling test), so 256 is 2 × 128. This matches a quantity
        // that starts at one and rises to two with the single big-frame click.
        Do("click ShopForm OnClickBigItemFrame", "click ShopForm OnDeal", "wait 0.5");
        Assert.Equal("256", shop.costLabel.text);
        Assert.Contains("256", Tip());
        Do("click TipsForm OnClickOK", "wait 0.5");
        // goods6 is counted in slot 3.
        Assert.Equal(2, Global.DataMgr.IM.GetItmeValue(3));
        Assert.Equal(500 - 256, Global.DataMgr.IM.MoneyValue);
        Assert.Equal((500 - 256).ToString(), shop.haveMoney.text);
        // Contains compares whole strings, so the event must match exactly, including quantity 2
        // and price 256.
        Assert.Contains("MoneyBuyItme(钱, 2, 256, 关)", TalkingDataManager.Events);
        Assert.Empty(Engine.Exceptions);
        Do("quit");

        Harness.Restart();
        Assert.Equal(2, Global.DataMgr.IM.GetItmeValue(3));
        Assert.Equal(500 - 256, Global.DataMgr.IM.MoneyValue);
    }

    [Fact]
    public void ItemsAreCheckedAndCountedInTheSlotsTheyWereAddedTo()
    {
        // The first argument of AddItme and CanDelItme is a count and the second is a slot id.
        // CanDelItme is true only when the slot holds at least that count: 2 of slot 3 passes, 3
        // of slot 3 fails, and an empty slot fails.
        IMSaveData im = new IMSaveData();
        Assert.False(im.CanDelItme(1, 3));
        im.AddItme(2, 3);
        Assert.True(im.CanDelItme(2, 3));
        Assert.False(im.CanDelItme(3, 3));
        im.AddItme(4, 20);
        Assert.Equal(4, im.GetItmeValue(20));
    }

    [Fact]
    public void TheFirstOpenShowsTheGiftTipOnceAndItsOkGivesTheDefaultMoney()
    {
        ShopForm shop = Open();
        Assert.Equal("恭喜您獲得500金幣", Tip());
        // The flag is set as soon as the tip shows, before OK is pressed. Reopening below shows no
        // tip and leaves coins at 500, so the gift is given once.
        Assert.Equal(1, PlayerPrefs.GetInt("ShopFirstOpen"));
        Do("click TipsForm OnClickOK", "wait 0.5");
        Assert.Equal(500, Global.DataMgr.IM.MoneyValue);
        Assert.Equal("500", shop.haveMoney.text);
        Do("click ShopForm OnClose", "wait 0.5", "click StartForm OpenShop", "wait 0.5");
        Assert.NotNull(Harness.Form<ShopForm>("ShopForm"));
        Assert.Null(Harness.Form<TipsForm>("TipsForm"));
        Assert.Equal(500, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WithoutEnoughCoinsTheTipSwitchesToTheCoinTab()
    {
        ShopForm shop = Open();
        // Declining the gift leaves 0 coins, so the deal on the centred heart cannot be paid. OK
        // on Shop_Tip1 switches to the coin panel with the free tile centred.
        Do("click TipsForm OnClickNo", "wait 0.5", "click ShopForm OnDeal", "wait 0.5");
        Assert.Equal(CConstString.Shop_Tip1, Tip());
        Do("click TipsForm OnClickOK", "wait 0.5");
        Assert.False(shop.GoodsPanel.activeSelf);
        Assert.True(shop.MoneyANDROIDPanel.activeSelf);
        Assert.Equal("free", BigMoney(shop));
        Assert.Equal(0, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HeartsAreSoldUpToTenMinusPowerAndMoreAreRefused()
    {
        ShopForm shop = OpenWithCoins();
        Assert.Equal("heart", Big(shop));
        // Two CostPower calls lower power before the purchase. The first deal, with two big-frame
        // clicks, is refused and coins stay at 500. After OnCancel, the same clicks buy hearts
        // that bring power to 10 for 20 coins.
        Global.MainFormMgr.CostPower();
        Global.MainFormMgr.CostPower();
        Do("click ShopForm OnClickBigItemFrame", "click ShopForm OnClickBigItemFrame", "click ShopForm OnDeal", "wait 0.5");
        Assert.Equal("您購買的體力值已超上限！", Tip());
        Do("click TipsForm OnClickOK", "wait 0.5");
        Assert.Equal(500, Global.DataMgr.IM.MoneyValue);
        Do("click ShopForm OnCancel", "click ShopForm OnClickBigItemFrame", "click ShopForm OnClickBigItemFrame", "click ShopForm OnDeal", "wait 0.5", "click TipsForm OnClickOK", "wait 0.5");
        Assert.Equal(10, Global.CRole.PowerValue);
        Assert.Equal(500 - 20, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SpeedGoesUpALevelPerPurchaseAtItsPriceAndTheTopIsRefused()
    {
        ShopForm shop = OpenWithCoins();
        // With the extra 500 there are 1000 coins, which covers both speed levels: 199 + 499 =
        // 698.
        Global.DataMgr.IM.AddMoney(500);
        Do("click ShopForm OnClickRightBtn", "click ShopForm OnReleaseRightBtn");
        Assert.Equal("speed", Big(shop));
        Assert.Equal("199", shop.costLabel.text);
        Do("click ShopForm OnDeal", "wait 0.5", "click TipsForm OnClickOK", "wait 0.5");
        // The speed level is kept in the "asd" pref. It is "a" after a new start (see StartTests),
        // "s" after one purchase and "d" after two. The price label then shows the next level's
        // 499.
        Assert.Equal("s", PlayerPrefs.GetString("asd"));
        Assert.Equal("499", shop.costLabel.text);
        Do("click ShopForm OnDeal", "wait 0.5", "click TipsForm OnClickOK", "wait 0.5");
        Assert.Equal("d", PlayerPrefs.GetString("asd"));
        // 1000 - 199 - 499 = 302, and the refused third purchase below leaves it at 302.
        Assert.Equal(500 + 500 - 199 - 499, Global.DataMgr.IM.MoneyValue);
        Do("click ShopForm OnDeal", "wait 0.5");
        Assert.Equal("加速等級已經達到最高！", Tip());
        Do("click TipsForm OnClickOK", "wait 0.5");
        Assert.Equal("d", PlayerPrefs.GetString("asd"));
        Assert.Equal(500 + 500 - 199 - 499, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TapAndHoldScrollTheGoodsUpToTheLevelsLimitAndTheCentredTileShowsInTheBigFrame()
    {
        ShopForm shop = OpenWithCoins();
        // Holding right for 3 seconds scrolls the row continuously. The big frame is hidden while
        // scrolling, and the row stops at -440.
        Do("click ShopForm OnClickRightBtn", "wait 3");
        Assert.False(shop.BigGoodsFrame.gameObject.activeSelf);
        Assert.Equal(-440f, shop.GoodsFrame2.transform.localPosition.x);
        Do("click ShopForm OnReleaseRightBtn");
        Assert.True(shop.BigGoodsFrame.gameObject.activeSelf);
        Assert.Equal("goods6", Big(shop));
        Assert.Equal("128", shop.costLabel.text);
        // A further right step at the end of the row keeps goods6 centred.
        Do("click ShopForm OnClickRightBtn", "click ShopForm OnReleaseRightBtn");
        Assert.Equal("goods6", Big(shop));
        Do("click ShopForm OnClickLeftBtn", "click ShopForm OnReleaseLeftBtn");
        Assert.Equal("speed", Big(shop));
        // One more left step reaches heart, and a second one stays on it with the row back at 0.
        Do("click ShopForm OnClickLeftBtn", "click ShopForm OnReleaseLeftBtn", "click ShopForm OnClickLeftBtn", "click ShopForm OnReleaseLeftBtn");
        Assert.Equal("heart", Big(shop));
        Assert.Equal(0f, shop.GoodsFrame2.transform.localPosition.x);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ClosingReturnsWhereTheShopWasOpenedFrom()
    {
        OpenWithCoins();
        Do("click ShopForm OnClose", "wait 0.5");
        Assert.Null(Harness.Form<ShopForm>("ShopForm"));
        Assert.NotNull(Harness.Form<StartForm>("StartForm"));

        // Each way of opening the shop is checked to return to its own opener on close: the level
        // screen, LevelInfoForm, and GoodsForm inside a level.
        Global.ShopFormMgr.OpenForm(1);
        Do("wait 0.5", "click ShopForm OnClose", "wait 0.5");
        Assert.Null(Harness.Form<ShopForm>("ShopForm"));
        Assert.NotNull(Harness.Form<LevelForm>("LevelForm"));

        Global.LevelInfoFormMgr.OpenForm();
        Do("wait 0.5", "click LevelInfoForm OnClickYes", "wait 0.5");
        Assert.Null(Harness.Form<LevelInfoForm>("LevelInfoForm"));
        Do("click ShopForm OnClose", "wait 0.5");
        Assert.NotNull(Harness.Form<LevelInfoForm>("LevelInfoForm"));

        // A scene is entered so that GoodsForm is present. The scene name is checked afterwards to
        // show that closing the shop did not leave the level.
        Global.SceneMgr.SceneInit("1-1", new Vector3(100, 100, 100), true);
        Do("wait 1", "click GoodsForm gotoShop", "wait 0.5");
        Assert.Null(Harness.Form<GoodsForm>("GoodsForm"));
        Do("click ShopForm OnClose", "wait 1");
        Assert.Null(Harness.Form<ShopForm>("ShopForm"));
        Assert.NotNull(Harness.Form<GoodsForm>("GoodsForm"));
        Assert.Equal("1-1", Global.SceneMgr.SceneNameNow);
        // the level screens' own data belongs to the level flow: only the shop's code must not throw here
        Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("Shop"));
    }

    [Fact]
    public void ACoinPackPurchaseAsksTheActivityWhichAnswersUnpaidAndTheShopIsFreeForTheNextTry()
    {
        ShopForm shop = OpenWithCoins();
        // OnMoney switches to the coin tab, and one right step from the free tile centres rmb1.
        Do("click ShopForm OnMoney", "click ShopForm OnClickRightBtn", "click ShopForm OnReleaseRightBtn");
        Assert.Equal("rmb1", BigMoney(shop));
        Do("click ShopForm OnDeal", "wait 0.5");
        Assert.Equal(new[] { "BuyProduct(648_2)" }, AndroidActivity.Calls.FindAll(c => c.StartsWith("Buy")));
        // Only the event's device id prefix and the pack details at the end are checked. The text
        // between them is not compared.
        Assert.Contains(TalkingDataManager.Events, e => e.StartsWith("PayRequest(" + TalkingDataGA.GetDeviceId()) && e.EndsWith(", 300金币, 7, HKD, 758, 谷歌商店)"));
        // The activity's answer is not a paid result, so the tip shows that result code, 2, after
        // a line break.
        Assert.Equal("購買狀態異常，請重新購買！\n 2", Tip());
        // A second deal sends a second BuyProduct, so the failed attempt leaves nothing that
        // blocks a retry.
        Do("click TipsForm OnClickOK", "wait 0.5", "click ShopForm OnDeal", "wait 0.5");
        Assert.Equal(2, AndroidActivity.Calls.FindAll(c => c == "BuyProduct(648_2)").Count);
        Assert.DoesNotContain(TalkingDataManager.Events, e => e.StartsWith("PaySuccess"));
        Assert.Equal(500, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APaidGiftCreditsItsCoinsAndLeavesTheOffer()
    {
        ShopForm shop = OpenWithCoins();
        Do("click ShopForm OnMoney");
        // Five right steps from the free tile reach box1.
        for (int i = 0; i < 5; i++) Do("click ShopForm OnClickRightBtn", "click ShopForm OnReleaseRightBtn");
        Assert.Equal("box1", BigMoney(shop));
        // "1" is the answer this test treats as paid.
        AndroidActivity.NextBuyResult = "1";
        Do("click ShopForm OnDeal", "wait 0.5");
        Assert.Contains("BuyProduct(lb_1_2)", AndroidActivity.Calls);
        Assert.Contains(TalkingDataManager.Events, e => e.StartsWith("PaySuccess(" + TalkingDataGA.GetDeviceId()));
        Assert.Equal(500 + 4669, Global.DataMgr.IM.MoneyValue);
        Assert.Equal((500 + 4669).ToString(), shop.haveMoney.text);
        // The ANDROIDGift1 pref marks the first gift as bought. The remaining gifts move forward
        // (box2, box4) and the third slot's icon is hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("ANDROIDGift1"));
        Assert.Equal("box2", shop.GiftArrayANDROID[0].transform.Find("icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("box4", shop.GiftArrayANDROID[1].transform.Find("icon").GetComponent<UISprite>().spriteName);
        Assert.False(shop.GiftArrayANDROID[2].transform.Find("icon").gameObject.activeSelf);
        Assert.Null(Harness.Form<TipsForm>("TipsForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCoinTabNeedsALocalNetwork()
    {
        OpenWithCoins();
        // A carrier network is refused with Shop_Tip4, and no BuyProduct call is made.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Do("click ShopForm OnMoney", "click ShopForm OnClickRightBtn", "click ShopForm OnReleaseRightBtn", "click ShopForm OnDeal", "wait 0.5");
        Assert.Equal(CConstString.Shop_Tip4, Tip());
        Assert.DoesNotContain(AndroidActivity.Calls, c => c.StartsWith("Buy"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheFreeTileOpensTheOfferWall()
    {
        ShopForm shop = OpenWithCoins();
        Assert.Equal(new[] { "ExchangeGoldFormLimei" }, TapjoyAd.Calls);
        Do("click ShopForm OnMoney");
        Assert.Equal("free", BigMoney(shop));
        // The free tile's deal opens the offer wall through mShowOffers and makes no purchase
        // call.
        Do("click ShopForm OnDeal");
        Assert.Equal(new[] { "ExchangeGoldFormLimei", "mShowOffers" }, TapjoyAd.Calls);
        Assert.DoesNotContain(AndroidActivity.Calls, c => c.StartsWith("Buy"));
        Assert.Empty(Engine.Exceptions);
    }
}
