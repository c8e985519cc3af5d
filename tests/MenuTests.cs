/*
 * Tests for the menu screens that drive the game only through text commands such as "click Form
 * Method", "wait seconds" and "slide", run in order by Host.Execute. Each test first calls
 * Harness.Start, directly or through StartAtStartScreen, and some later use Harness.Restart to
 * check what survives a new run. Results are read from four places: the global form table in
 * Global.UIMgr.Forms, PlayerPrefs, the call log in AndroidActivity.Calls and the game singletons
 * under Global. Most tests end by asserting that Engine.Exceptions stayed empty, so an exception
 * thrown inside a form fails the test even when the visible state looks right.
 */
using System;
using UnityEngine;

/// <summary>The menu screens: the opening cartoon, the start screen and what its buttons open (share, about, options,
/// help, collection), the tip dialogs and the activity rewards.</summary>
public class MenuTests
{
    /// <summary>
    /// The exact text expected inside the WeChat share call. It is compared by string equality, so
    /// every character and punctuation mark must match.
    /// </summary>
    const string Invitation = "加入《盜寶記》的神奇世界，讓我們穿過驚險的路線，繞過敏捷的敵人，一起成爲真正的潛行者吧！";

    /// <summary>
    /// Commands run one after another, so a "wait" placed between two clicks lets tweens and
    /// delayed opens finish before the next click.
    /// </summary>
    static void Do(params string[] commands) { foreach (string c in commands) Host.Execute(c); }
    /// <summary>
    /// Returns null for a name that is not in the table. Tests use this to tell a destroyed form,
    /// which is null, from a hidden one, which is present but inactive.
    /// </summary>
    static GameObject Form(string name) { return Global.UIMgr.Forms.ContainsKey(name) ? Global.UIMgr.Forms[name] : null; }
    /// <summary>
    /// Needs both a table entry and activeInHierarchy, so a form whose parent is hidden does not
    /// count as shown.
    /// </summary>
    static bool Shown(string name) { GameObject f = Form(name); return f != null && f.activeInHierarchy; }
    /// <summary>
    /// Null when no TipsForm is open; otherwise the label text of the dialog.
    /// </summary>
    static string Tip() { TipsForm tip = Harness.Form<TipsForm>("TipsForm"); return tip == null ? null : tip.label.text; }
    /// <summary>
    /// The newest entry in the activity log. With no recorded call the index is -1 and the lookup
    /// fails.
    /// </summary>
    static string LastActivityCall() { return AndroidActivity.Calls[AndroidActivity.Calls.Count - 1]; }
    static bool[] Active<T>(T[] items, string child = null) where T : Component
    {
        // Gives one activeSelf flag per component, read either from the component itself or from
        // its named child. If that child is missing, Find returns null and the read throws. For
        // example, Active(help.NpcArray, "name") gives one flag per card.
        return Array.ConvertAll(items, c => (child == null ? c.transform : c.transform.Find(child)).gameObject.activeSelf);
    }

    /// <summary>
    /// A fresh start with the opening cartoon skipped; the half-second wait gives StartForm time to
    /// open.
    /// </summary>
    static void StartAtStartScreen()
    {
        Harness.Start();
        Do("click CartoonForm OnClickSkip", "wait 0.5");
    }

    /// <summary>A later start on saved prefs, past the cartoon.</summary>
    static void RestartWith(string key, int value)
    {
        // The pref is written before the quit so that the next run reads it.
        PlayerPrefs.SetInt(key, value);
        // Quitting comes before Restart. The quit test shows that state saved on exit is back
        // after Restart. The new run lands on the start screen, so callers issue no skip click.
        Application.Quit();
        Harness.Restart();
    }

    [Fact]
    public void TheCartoonShowsItsPagesTapByTapThenOpensTheStartScreenOnce()
    {
        // No skip here, so the cartoon is the first form on screen.
        Harness.Start();
        CartoonForm cartoon = Harness.Form<CartoonForm>("CartoonForm");
        // The first tap hides page one and shows page two.
        Do("click CartoonForm OnClickTexture1");
        Assert.Equal(new[] { false, true }, new[] { cartoon.t1.gameObject.activeSelf, cartoon.t2.gameObject.activeSelf });
        Do("click CartoonForm OnClickTexture2");
        Assert.False(cartoon.t2.gameObject.activeSelf);
        // The third tap ends the cartoon. The wait lets StartForm open in its place.
        Do("click CartoonForm OnClickTexture3", "wait 0.5");
        Assert.False(cartoon.gameObject.activeSelf);
        Assert.True(Shown("StartForm"));
        // The third character of the saved "Guide" string becomes '1'. Together with CheckGuide(1,
        // "") returning false, this is what the test name calls opening the start screen only
        // once.
        Assert.Equal('1', PlayerPrefs.GetString("Guide")[2]);
        Assert.False(Global.NewbinGuideMgr.CheckGuide(1, ""));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheStartScreenPinsItsEdgesAndOnMoreSlidesTheTrayOutAndBack()
    {
        StartAtStartScreen();
        StartForm start = Harness.Form<StartForm>("StartForm");
        Camera ui = UICamera.currentCamera;
        // Adapt1 sits on the right edge of the viewport (x = 1) and Adapt2 on the left edge (x =
        // 0), each compared to three decimals.
        Assert.Equal(ui.ViewportToWorldPoint(new Vector3(1, 0, 0)).x, start.Adapt1.transform.position.x, 3);
        Assert.Equal(ui.ViewportToWorldPoint(Vector3.zero).x, start.Adapt2.transform.position.x, 3);
        Assert.True(start.Adapt1.transform.position.x > start.Adapt2.transform.position.x);
        // Before any click, the tray rests at the tween's from position.
        Assert.Equal(start.MoveTp.from, start.MoveTp.transform.localPosition);
        // Each OnMore toggles the tray between the tween's to and from positions.
        Do("click StartForm OnMore", "wait 0.5");
        Assert.Equal(start.MoveTp.to, start.MoveTp.transform.localPosition);
        Do("click StartForm OnMore", "wait 0.5");
        Assert.Equal(start.MoveTp.from, start.MoveTp.transform.localPosition);
        // Opening help while the tray is out also rolls the tray back.
        Do("click StartForm OnMore", "wait 0.5", "click StartForm OpenHelp", "wait 0.5");
        Assert.Equal(start.MoveTp.from, start.MoveTp.transform.localPosition);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheStartScreenButtonsOpenTheirForms()
    {
        // Each row pairs a StartForm method with the form it must open.
        string[,] buttons = { { "OpenAbout", "AboutForm" }, { "OpenExchange", "ExchangeForm" }, { "OpenSign", "SignForm" },
            { "OpenHelp", "HelpForm" }, { "OpenOption", "OptionForm" }, { "OpenShow", "ShowForm" }, { "OpenShop", "ShopForm" } };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            // Every row starts from a fresh start screen, so one form never opens on top of the
            // form from the previous row.
            StartAtStartScreen();
            Do("click StartForm " + buttons[i, 0], "wait 0.2");
            // The form name is the assert message, so a failure names the button that broke.
            Assert.True(Shown(buttons[i, 1]), buttons[i, 1]);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void StartOpensTheTutorialLevelOnTheFirstRunAndTheLevelMapLater()
    {
        StartAtStartScreen();
        // On the first run, pressing start saves GuideLevelPass as 0. The default -1 shows the key
        // had not been written before.
        Do("click StartForm OnStart", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt("GuideLevelPass", -1));
        // Level 0 is the tutorial; StartForm is removed from the table rather than hidden.
        Assert.Equal(0, Global.CRole.LevelInfo[0].PlayingLevel);
        Assert.True(Shown("LevelInfoForm"));
        Assert.Null(Form("StartForm"));

        // After a quit and restart, the same button opens the level map instead of the level info
        // form.
        Application.Quit();
        Harness.Restart();
        Do("click StartForm OnStart", "wait 0.5");
        Assert.True(Shown("LevelForm"));
        Assert.Null(Form("LevelInfoForm"));
        Assert.Null(Form("StartForm"));
    }

    [Fact]
    public void QuitAsksTheActivityToExitWhichSavesAndMoreAsksForMoreGames()
    {
        StartAtStartScreen();
        // More only logs moreGame() and does not quit the application.
        Do("click StartForm More");
        Assert.Equal("moreGame()", LastActivityCall());
        Assert.False(Application.isQuitting);
        // Money is added right before quitting, so reading 55 after the restart (0 + 55) shows
        // that the exit path saved it.
        Global.DataMgr.IM.AddMoney(55);
        Do("click StartForm Quit");
        Assert.Equal("exitGame()", LastActivityCall());
        Assert.True(Application.isQuitting);
        Harness.Restart();
        Assert.Equal(55, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SharingGivesFivePowerOnceADay()
    {
        StartAtStartScreen();
        // Power is full at 10, as the next test shows. Six costs bring it to 4, and the share
        // reward of 5 brings it to 9.
        for (int i = 0; i < 6; i++) Global.MainFormMgr.CostPower();
        Do("click StartForm OnClickWeixin", "wait 0.5");
        Assert.Equal("ShareSdkWeixin(" + Invitation + ")", LastActivityCall());
        Assert.Equal(9, Global.CRole.PowerValue);
        Assert.Equal("分享成功！恭喜您獲得5點體力！", Tip());
        // shareDay stores today's day of the month; later shares compare against it.
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("shareDay"));
        // A second share on the same day, through Sina this time, grants no power and shows the
        // daily-limit tip instead.
        Do("click TipsForm OnClickOK", "wait 0.5", "click StartForm OnClickSina", "wait 0.5");
        Assert.Equal(9, Global.CRole.PowerValue);
        Assert.Equal("分享成功！\n分享獎勵每日限領一次哦", Tip());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShareTextNamesTheLevelReachedAndAShareOnANewDayAtFullPowerEndsInOneTip()
    {
        StartAtStartScreen();
        // Both month and day are set back one day, so today counts as a new share day even across
        // a month boundary.
        DateTime yesterday = DateTime.Now.AddDays(-1);
        PlayerPrefs.SetInt("shareMonth", yesterday.Month);
        PlayerPrefs.SetInt("shareDay", yesterday.Day);
        // The restart reloads the share date and sets the highest level passed to 7, which the
        // share text then names.
        RestartWith("MaxLevelPass", 7);
        Do("click StartForm OnClickSina", "wait 0.5");
        Assert.Equal("ShareSdkSina(我已經順利闖過第7關啦;超炫酷的《盜寶記》闖關大賽;你敢來挑戰嗎？)", LastActivityCall());
        // Sharing at full power keeps power at 10, yet shareDay still moves to today.
        Assert.Equal(10, Global.CRole.PowerValue);
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("shareDay"));
        // the over-limit tip and the share tip are asked for in one frame: one dialog, the last text, closed by one OK
        Assert.Single(UnityEngine.Object.FindObjectsOfType<TipsForm>());
        Assert.Equal("分享成功！恭喜您獲得5點體力！", Tip());
        Do("click TipsForm OnClickOK", "wait 0.5");
        // One OK press leaves no TipsForm in the scene.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<TipsForm>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AboutOpensAndReturnHidesIt()
    {
        StartAtStartScreen();
        Do("click StartForm OpenAbout", "wait 0.2");
        GameObject about = Form("AboutForm");
        // The About form starts active once opened.
        Assert.True(about.activeSelf);
        Do("click AboutForm OnClickReturnBtn");
        // Return only hides the form, so the same GameObject is reused when About opens again.
        Assert.False(about.activeSelf);
        Do("click StartForm OpenAbout", "wait 0.2");
        Assert.Same(about, Form("AboutForm"));
        Assert.True(about.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void OptionsSetTheVolumesAndTheJoystickModeAndMaskTheSceneWhileOpen()
    {
        StartAtStartScreen();
        // The sound volume is saved before the form opens, so the slider shows 0.4 on open.
        PlayerPrefs.SetFloat("sound", 0.4f);
        Do("click StartForm OpenOption", "wait 0.2");
        OptionForm option = Harness.Form<OptionForm>("OptionForm");
        GameObject mask = GameObject.Find("CameraMask");
        Assert.True(mask != null && mask.activeSelf);
        Assert.Equal(0.4f, option.soundSlider.value);
        // The game stays paused for as long as the options form is open.
        Assert.True(Pause.isPause);
        // When opened from the start screen, the form shows the black backdrop and no joystick
        // form exists.
        Assert.Equal(new[] { true, false }, new[] { option.blackBg.gameObject.activeSelf, option.greyBg.gameObject.activeSelf });
        Assert.Null(Form("EasyTouchForm"));

        // Moving the music slider both saves the value and sets the volume of the Audio source.
        Do("slide OptionForm/musicSlider 0.3 OnChangeMusicVolume");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0.3f, GameObject.Find("Audio").GetComponent<AudioSource>().volume);
        // OnFix sets isEasyTouchMove to true with sprites fix_btn_1 and move_btn_2. OnMove sets it
        // to false and swaps both sprites to the other number.
        Do("click OptionForm OnFix");
        Assert.True(Global.EasyTouchFormMgr.isEasyTouchMove);
        Assert.Equal(new[] { "fix_btn_1", "move_btn_2" }, new[] { option.fix.spriteName, option.move.spriteName });
        Do("click OptionForm OnMove");
        Assert.False(Global.EasyTouchFormMgr.isEasyTouchMove);
        Assert.Equal(new[] { "fix_btn_2", "move_btn_1" }, new[] { option.fix.spriteName, option.move.spriteName });

        // Return destroys the form, unpauses the game and hides the mask. Opened from the start
        // screen, it brings back no joystick.
        Do("click OptionForm OnReturn", "wait 0.2");
        Assert.Null(Form("OptionForm"));
        Assert.False(Pause.isPause);
        Assert.False(mask.activeSelf);
        Assert.Null(Form("EasyTouchForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void OptionsOpenedInALevelShowTheGreyBackdropAndGiveTheJoystickBack()
    {
        StartAtStartScreen();
        // as MainForm.OpenOption does
        Global.OptionFormMgr.isBlack = false;
        Global.OptionFormMgr.OpenForm();
        Engine.Step(0.2f);
        OptionForm option = Harness.Form<OptionForm>("OptionForm");
        // The in-level look swaps the backdrops: grey is shown and black is hidden.
        Assert.Equal(new[] { false, true }, new[] { option.blackBg.gameObject.activeSelf, option.greyBg.gameObject.activeSelf });
        Assert.Null(Form("EasyTouchForm"));
        Do("click OptionForm OnReturn", "wait 0.2");
        // Closing options opened this way shows the joystick form with its joystick child active.
        Assert.True(Shown("EasyTouchForm"));
        Assert.True(Form("EasyTouchForm").transform.Find("New joystick").gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheShareButtonStretchesTheBarOpenAndRollsItBackUp()
    {
        StartAtStartScreen();
        StartForm start = Harness.Form<StartForm>("StartForm");
        Do("click StartForm OnClickAndroidShareBtn", "wait 1");
        // After one second the bar has stretched to 0.33 on y; a second press brings it back to 0.
        Assert.Equal(0.33f, start.AndroidBar.transform.localScale.y);
        Do("click StartForm OnClickAndroidShareBtn", "wait 1");
        Assert.Equal(0f, start.AndroidBar.transform.localScale.y);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HelpUnlocksCardsByTheLevelReachedAndPagesTheComic()
    {
        StartAtStartScreen();
        // With level 11 reached, only the first three NPC cards show a name. The fourth card shows
        // the not-unlocked text.
        RestartWith("MaxLevelPass", 11);
        Do("click StartForm OpenHelp", "wait 0.2", "click HelpForm OnClickFrame1", "wait 2");
        HelpForm help = Harness.Form<HelpForm>("HelpForm");
        // The info frame at the origin means the detail panel has slid fully in.
        Assert.Equal(Vector3.zero, help.infoframe.transform.localPosition);
        Assert.Equal(new[] { true, true, true, false, false, false }, Active(help.NpcArray, "name"));
        Assert.Equal(CConstString.Help_NoUnlock, help.NpcArray[3].transform.Find("text").GetComponent<UILabel>().text);
        Assert.Equal(CConstString.NPCName_Vidicon, help.NpcArray[2].transform.Find("name").GetComponent<UILabel>().text);
        // a card pressed while the cards are still to slide back
        Do("click HelpForm OnClickReturnBtn", "wait 0.15", "click HelpForm OnClickFrame2", "wait 2");
        Assert.Equal(Vector3.zero, help.infoframe.transform.localPosition);
        // The frame of cards has slid left past -400. For level 11, the first eight of the nine
        // item cards are unlocked.
        Assert.True(help.frame1.transform.localPosition.x < -400f);
        Assert.Equal(new[] { true, true, true, true, true, true, true, true, false }, Active(help.ItemSArray, "name"));
        Assert.False(help.NpcPanel.activeSelf);

        Do("click HelpForm OnClickReturnBtn", "wait 2", "click HelpForm OnClickFrame3", "wait 2");
        // The comic opens on page 1 with the up arrow greyed and the down arrow enabled.
        Assert.Equal("manhua_1", help.manhua.spriteName);
        Assert.Equal(new[] { false, true, true, false }, new[] { help.upBtn.gameObject.activeSelf, help.upBlack.gameObject.activeSelf, help.downBtn.gameObject.activeSelf, help.downBlack.gameObject.activeSelf });
        // Three presses stop on page 3, so the press past the last page changes nothing and the
        // down arrow turns grey.
        Do("click HelpForm OnClickDownBtn", "click HelpForm OnClickDownBtn", "click HelpForm OnClickDownBtn");
        Assert.Equal("manhua_3", help.manhua.spriteName);
        Assert.Equal(new[] { true, false }, new[] { help.downBlack.gameObject.activeSelf, help.downBtn.gameObject.activeSelf });
        // On a middle page both arrows are enabled.
        Do("click HelpForm OnClickUpBtn");
        Assert.Equal("manhua_2", help.manhua.spriteName);
        Assert.Equal(new[] { true, false, true, false }, new[] { help.upBtn.gameObject.activeSelf, help.upBlack.gameObject.activeSelf, help.downBtn.gameObject.activeSelf, help.downBlack.gameObject.activeSelf });

        // Return from the comic slides frame1 back to (86, 100) and the info frame out to -800 or
        // beyond.
        Do("click HelpForm OnClickReturnBtn", "wait 2");
        Assert.Equal(new Vector3(86f, 100f, 0), help.frame1.transform.localPosition);
        Assert.True(help.infoframe.transform.localPosition.x <= -800f);
        // A second return, with no panel open, closes the help form.
        Do("click HelpForm OnClickReturnBtn", "wait 0.2");
        Assert.Null(Form("HelpForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCreditsScrollUntilTheTopOrUntilThePlayerDragsThem()
    {
        StartAtStartScreen();
        Do("click StartForm OpenHelp", "wait 0.2", "click HelpForm OnClickFrame4", "wait 1");
        HelpForm help = Harness.Form<HelpForm>("HelpForm");
        Assert.Equal(CConstString.Help_ProductionInfo, help.ProductionInfo.text);
        float y = help.panelIntroduce.transform.localPosition.y;
        // While it scrolls, the clip offset stays the negative of the panel position, so the clip
        // window stays in place as the text moves through it.
        Assert.True(y > -690f);
        Assert.Equal(-y, help.panelIntroduce.clipOffset.y, 3);
        // After forty seconds the credits have stopped at y = 500, checked to whole units.
        Do("wait 40");
        Assert.Equal(500f, help.panelIntroduce.transform.localPosition.y, 0);
        Do("click HelpForm OnClickReturnBtn", "wait 2", "click HelpForm OnClickFrame4", "wait 1");
        // Moving the panel by hand stands for a drag. The following second shows no further
        // movement.
        help.panelIntroduce.transform.localPosition += new Vector3(0, 40f, 0);
        y = help.panelIntroduce.transform.localPosition.y;
        Do("wait 1");
        Assert.Equal(y, help.panelIntroduce.transform.localPosition.y);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCollectionLightsTheTreasuresFoundAndGreysTheOthers()
    {
        StartAtStartScreen();
        // The arguments are zero-based levels: level 2 shows up as id "3-0", and level 11 with
        // hidden item 3 as "12-4". Box 11 is labelled as level 12.
        Global.DataMgr.ModefySuccess(2);
        Global.DataMgr.ModefyHideItemData(11, 3);
        Do("click StartForm OpenShow", "wait 0.2");
        ShowForm show = Harness.Form<ShowForm>("ShowForm");
        Assert.Equal("第12關", show.boxArray[11].Find("level").GetComponent<UILabel>().text);
        Show[] items = show.GetComponentsInChildren<Show>();
        // All 150 treasures are listed. Found ones have red at 255 and the rest are tinted to 60.
        Assert.Equal(150, items.Length);
        foreach (Show item in items)
        {
            Color32 c = item.GetComponent<UISprite>().color;
            Assert.Equal(item.id == "3-0" || item.id == "12-4" ? 255 : 60, c.r);
        }
        // Closing the collection destroys it and leaves the start screen shown.
        Do("click ShowForm OnClose", "wait 0.2");
        Assert.Null(Form("ShowForm"));
        Assert.True(Shown("StartForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ATipSendsTheChosenAnswerToItsOpenerEvenInAPausedGameAndTheItemTipShowsItsItems()
    {
        StartAtStartScreen();
        GameObject start = Form("StartForm");
        // A zero time scale with isStop set stands for a paused game. A one-second step still
        // brings the dialog to full scale.
        Time.timeScale = 0;
        Pause.isStop = true;
        // The arguments are the opener, the text, the two-button flag, the OK label and method,
        // and the No label and method.
        Global.TipsFormMgr.OpenForm(start, "?", true, "好", "OpenAbout", "不", "OpenHelp");
        Engine.Step(1f);
        TipsForm tip = Harness.Form<TipsForm>("TipsForm");
        Assert.Equal(Vector3.one, tip.formObj.transform.localScale);
        Assert.Equal(new[] { false, true }, new[] { tip.singleBtn.activeSelf, tip.doubleBtn.activeSelf });
        Assert.Equal(new[] { "?", "好", "不" }, new[] { tip.label.text, tip.BtnOk[1].text, tip.BtnNo.text });
        // No calls OpenHelp on the opener, so help opens and About does not.
        Do("click TipsForm OnClickNo", "wait 0.3");
        // Time is restored before the asserts, so the later steps run at normal speed.
        Time.timeScale = 1;
        Pause.isStop = false;
        Assert.Null(Form("TipsForm"));
        Assert.True(Shown("HelpForm"));
        Assert.False(Shown("AboutForm"));

        // Passing false selects the single-button layout, whose OK runs OpenAbout.
        Global.TipsFormMgr.OpenForm(start, "!", false, "好", "OpenAbout", "不", "OpenHelp");
        Do("wait 0.3");
        Assert.Equal(new[] { true, false }, new[] { Harness.Form<TipsForm>("TipsForm").singleBtn.activeSelf, Harness.Form<TipsForm>("TipsForm").doubleBtn.activeSelf });
        Do("click TipsForm OnClickOK", "wait 0.3");
        Assert.True(Shown("AboutForm"));

        // Two goods fill the first two of four slots. The second layout is moved to y = -20, and
        // OK then runs OpenShow on the opener.
        Global.TipsFormMgr.OpenGoodsForm(start, new[] { "goods4", "gold2" }, new[] { "x1", "x300" }, "OpenShow");
        Do("wait 0.3");
        tip = Harness.Form<TipsForm>("TipsForm");
        Assert.Equal(new[] { false, true }, new[] { tip.mObject1.activeSelf, tip.mObject2.activeSelf });
        Assert.Equal(new[] { true, true, false, false }, Array.ConvertAll(tip.goodsItem, g => g.activeSelf));
        Assert.Equal(new[] { "gold2", "x300" }, new[] { tip.spGoods[1].spriteName, tip.stName[1].text });
        Assert.Equal(new Vector3(0, -20f, 0), tip.mObject2.transform.localPosition);
        Do("click TipsForm OnClickOK", "wait 0.3");
        Assert.True(Shown("ShowForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ActivityRewardsGrantWhatTheyShowAndOkOpensTheQueuedOne()
    {
        StartAtStartScreen();
        // With level 4 as the highest passed, winning level 5 opens an activity reward.
        RestartWith("MaxLevelPass", 4);
        // level 5 won: what TriggarObject.Export does at the exit
        Global.SceneMgr.SceneNameNow = "5-1";
        Global.CRole.LevelInfo[0].PlayingLevel = 5;
        Global.WinFormMgr.OpenForm();
        Engine.Step(0.3f);
        ActivityTipsForm form = Harness.Form<ActivityTipsForm>("ActivityTipsForm");
        // The single-item layout grants 100 money as soon as it opens.
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(form.ItemKind, k => k.activeSelf));
        Assert.Equal(new[] { "100", "money", "tip2" }, new[] { form.OneLabel.text, form.OneSprite.spriteName, form.OneSprite2.spriteName });
        Assert.Equal(100, Global.DataMgr.IM.MoneyValue);

        // the win screen queues a star reward while one is open
        Global.TipsFormMgr.BothActivityId = 5;
        // OK with argument 0 opens the queued reward and clears BothActivityId to 0. Its two
        // items, a flower and 100 money, raise money to 200.
        Do("click ActivityTipsForm OnClickOk 0", "wait 0.3");
        form = Harness.Form<ActivityTipsForm>("ActivityTipsForm");
        Assert.Equal(0, Global.TipsFormMgr.BothActivityId);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(form.ItemKind, k => k.activeSelf));
        Assert.Equal(new[] { "flower", "tip1", "1", "money", "100" }, new[] { form.TwoSprite[0].spriteName, form.TwoSprite2[0].spriteName, form.TwoLabel[0].text, form.TwoSprite[1].spriteName, form.TwoLabel[1].text });
        Assert.Equal(200, Global.DataMgr.IM.MoneyValue);
        Assert.Equal(1, Global.DataMgr.IM.GetItmeValue((int)ToolsID.flower));
        // With nothing queued, OK closes the form.
        Do("click ActivityTipsForm OnClickOk 0", "wait 0.3");
        Assert.Null(Form("ActivityTipsForm"));

        // Activity 6 uses the three-item layout. It adds 200 money (200 to 400) and leaves two
        // each of box3 and money3.
        Global.TipsFormMgr.OpenActivityForm(6);
        Engine.Step(0.3f);
        form = Harness.Form<ActivityTipsForm>("ActivityTipsForm");
        Assert.Equal(new[] { "box3", "money3", "money" }, Array.ConvertAll(form.ThreeSprite, s => s.spriteName));
        Assert.Equal(400, Global.DataMgr.IM.MoneyValue);
        Assert.Equal(new[] { 2, 2 }, new[] { Global.DataMgr.IM.GetItmeValue((int)ToolsID.box3), Global.DataMgr.IM.GetItmeValue((int)ToolsID.money3) });
        Assert.Empty(Engine.Exceptions);
    }
}
