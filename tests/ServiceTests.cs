/*
 * Exercises daily sign-in and code exchange end to end through the game's forms, driven by text
 * commands sent to Host.Execute. The constructor starts GameService.Server on a port the OS picks,
 * with a fresh JSON state file, and points http_proxy at it before any test body runs. Dispose
 * stops the server and clears the variable. Each test reaches the start screen, drives forms
 * through the helpers, and reads results from form fields, the TipsForm label and
 * Global.DataMgr.IM. Some tests restart the game to check that results were saved, and others
 * write the state file to give the service prior history.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>Daily sign-in and code exchange over real HTTP: each test starts the game-service stand-in on a free
/// loopback port with a new state file, and points http_proxy at it, as ./play does.</summary>
public class ServiceTests : IDisposable
{
    /// <summary>
    /// Owned by this instance: it is started in the constructor and stopped in Dispose.
    /// </summary>
    readonly GameService.Server service = new GameService.Server();
    /// <summary>
    /// A GUID file name under one shared temp folder keeps state files from different instances
    /// apart. The folder itself is created in the constructor.
    /// </summary>
    readonly string state = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N") + ".json");

    public ServiceTests()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(state));
        // Port 0 lets the OS choose a free port, so service.Port is only meaningful after Start
        // and must be read on the next line.
        service.Start(0, state);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + service.Port);
    }

    public void Dispose()
    {
        service.Stop();
        // Clearing the variable keeps later code from sending requests to the stopped server.
        Environment.SetEnvironmentVariable("http_proxy", null);
    }

    /// <summary>
    /// Commands run in the order given, one at a time.
    /// </summary>
    static void Do(params string[] commands) { foreach (string c in commands) Host.Execute(c); }
    /// <summary>
    /// Returns null when no TipsForm is open, so an assertion can tell "no tip" apart from a tip
    /// with different text.
    /// </summary>
    static string Tip() { TipsForm tip = Harness.Form<TipsForm>("TipsForm"); return tip == null ? null : tip.label.text; }

    static SignForm OpenSign()
    {
        Do("click StartForm OpenSign", "wait 0.5");
        return Harness.Form<SignForm>("SignForm");
    }

    static void Exchange(string code)
    {
        // The keyboard button comes before "type" so the code is entered into the form, and the
        // ensure button submits it. The trailing wait comes before callers read the resulting tip.
        Do("click StartForm OpenExchange", "wait 0.5", "click ExchangeForm OnClickKeyboard", "type " + code, "click ExchangeForm OnClickEnsure", "wait 0.5");
    }

    static void StartAtStartScreen()
    {
        Harness.Start();
        // A first start shows the cartoon (see StartTests), so skipping it is what reaches
        // StartForm.
        Do("click CartoonForm OnClickSkip", "wait 0.5");
    }

    [Fact]
    public void SigningInShowsTheDayRewardsAndTheClaimAddsTheDayCoinsOnce()
    {
        StartAtStartScreen();
        SignForm sign = OpenSign();
        // One label per day for seven days. Day 1's 100 is the amount the claim below must add.
        Assert.Equal(new[] { "100", "150", "200", "250", "300", "400", "500" }, Array.ConvertAll(sign.NumArray, l => l.text));
        Assert.True(sign.GetSign.gameObject.activeSelf);
        Do("click SignForm OnClickItem", "wait 0.5");
        Assert.Equal(string.Format(CConstString.SignTips2, 100), Tip());
        Do("click TipsForm OnClickOK", "wait 0.5");
        // The claim started from zero coins, so exactly day 1's 100 was added.
        Assert.Equal(100, Global.DataMgr.IM.MoneyValue);
        Assert.Null(Harness.Form<SignForm>("SignForm"));

        // The same day: shown as signed on day 1, and a second claim is refused by the service
        sign = OpenSign();
        // Once the claim is made, the claim button is hidden and day 1's ball state marks it as
        // signed.
        Assert.False(sign.GetSign.gameObject.activeSelf);
        Assert.True(sign.BigBallArray[0].gameObject.activeSelf);
        Assert.False(sign.SmallBallArray[0].gameObject.activeSelf);
        Do("click SignForm OnClickItem", "wait 0.5");
        Assert.Equal(CConstString.SignTips3, Tip());
        Do("click TipsForm OnClickOK", "click SignForm OnClickReturn", "wait 0.5");
        // Still 100, so the refused second claim added nothing.
        Assert.Equal(100, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
        Do("quit");

        // Restart reloads saved data, so 100 here shows the coins were stored and not only held in
        // memory.
        Harness.Restart();
        Assert.Equal(100, Global.DataMgr.IM.MoneyValue);
    }

    [Fact]
    public void WithTheServiceDownNothingIsGivenAndTheLastFailedRequestsTipShows()
    {
        // Binding port 0 and then stopping the listener yields a loopback port that nothing is
        // listening on, so requests fail instead of being answered.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        // This replaces the constructor's proxy for this test only, and Dispose clears it
        // afterwards.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        StartAtStartScreen();
        SignForm sign = OpenSign();
        // GetSignGiftInfo shows the network tip; SignIn fails in the same frame and its server tip replaces it
        Assert.StartsWith(CConstString.SignTips3, Tip());
        // No reward data arrived, so day 1's label keeps its empty text.
        Assert.Equal("", sign.NumArray[0].text);
        Do("click TipsForm OnClickOK", "wait 0.5");
        Assert.Null(Harness.Form<TipsForm>("TipsForm"));
        Assert.Equal(0, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AValidCodeAddsItsItemsToTheSlotsThatTheShopAndThePickerReadAndTheSameCodeIsThenUsed()
    {
        StartAtStartScreen();
        // The tip's icons and counts are compared pairwise by index: goods1 x2, goods2 x2, goods5
        // x1, goods3 x1.
        Exchange("PROPS15201500003c0ffee00deadbeef");
        TipsForm tip = Harness.Form<TipsForm>("TipsForm");
        Assert.Equal(new[] { "goods1", "goods2", "goods5", "goods3" }, Array.ConvertAll(tip.spGoods, s => s.spriteName));
        Assert.Equal(new[] { "x2", "x2", "x1", "x1" }, Array.ConvertAll(tip.stName, l => l.text));
        Do("click TipsForm OnClickOK", "wait 0.5");
        Assert.Null(Harness.Form<ExchangeForm>("ExchangeForm"));
        // Ids as the shop adds them (flower 7, bone 9) and the item picker reads them (GetItmeValue 1..9)
        Assert.Equal(2, Global.DataMgr.IM.GetItmeValue(9));
        Assert.Equal(1, Global.DataMgr.IM.GetItmeValue(7));
        // ToolsID values convert to the same slot ids that GetItmeValue reads.
        Assert.Equal(2, Global.DataMgr.IM.GetItmeValue((int)ToolsID.tuding));
        Assert.Equal(1, Global.DataMgr.IM.GetItmeValue((int)ToolsID.drug));

        // The same code submitted again is refused with ExchangeTips6, and the counts after the
        // restart below are unchanged by it.
        Exchange("PROPS15201500003c0ffee00deadbeef");
        Assert.Equal(CConstString.ExchangeTips6, Tip());
        Do("click TipsForm OnClickOK", "click ExchangeForm OnClickCanCel", "wait 0.5", "quit");
        Assert.Empty(Engine.Exceptions);

        Harness.Restart();
        Assert.Equal(2, Global.DataMgr.IM.GetItmeValue(9));
        Assert.Equal(1, Global.DataMgr.IM.GetItmeValue(7));
    }

    [Fact]
    public void ACodeUsedOnAnotherDeviceIsUsedAndAnotherCodeOfAGiftThisDeviceRedeemedIsRefused()
    {
        StartAtStartScreen();
        // The state file is written while the service is running. It records this code as used by
        // a different device id, so the exchange is refused with ExchangeTips6.
        File.WriteAllText(state, "{\"Used\":{\"WELCOME201500001a1b2c3d4e5f6a7b8\":\"another-device\"}}");
        Exchange("WELCOME201500001a1b2c3d4e5f6a7b8");
        Assert.Equal(CConstString.ExchangeTips6, Tip());
        Do("click TipsForm OnClickOK", "click ExchangeForm OnClickCanCel", "wait 0.5");

        // This records an earlier code as used by this device's own id. The different code below
        // is then refused with ExchangeTips5 and gives no coins.
        File.WriteAllText(state, "{\"Used\":{\"WELCOME201500001a1b2c3d4e5f6a7b8\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}}");
        Exchange("WELCOME2015000029f8e7d6c5b4a3f2e");
        Assert.Equal(CConstString.ExchangeTips5, Tip());
        Assert.Equal(0, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AMalformedCodeIsRefusedByTheFormsOwnCheck()
    {
        StartAtStartScreen();
        // Each input differs from a well-formed code in one way: it is too short, has a non-hex
        // character, has a lowercase prefix, or has uppercase hex digits. Each is expected to get
        // ExchangeTips2.
        foreach (string code in new[] { "WELCOME2015", "WELCOME20150000Xa1b2c3d4e5f6a7b8", "welcome201500001a1b2c3d4e5f6a7b8", "WELCOME201500001A1B2C3D4E5F6A7B8" })
        {
            Exchange(code);
            Assert.Equal(CConstString.ExchangeTips2, Tip());
            Do("click TipsForm OnClickOK", "click ExchangeForm OnClickCanCel", "wait 0.5");
        }
        Assert.Empty(Engine.Exceptions);
    }
}
