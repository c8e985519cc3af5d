/*
 * Drives the game through Host.Execute command strings ("click Form Method args", "wait seconds",
 * "joystick ...", "quit") as a player would, then checks forms, labels, PlayerPrefs and the Global
 * managers. Each test begins with Harness.Start, which resets statics and gives PlayerPrefs a new
 * temporary folder. Tests that need stored progress set PlayerPrefs and then call Harness.Restart,
 * which keeps the folder but drops the in-memory values and reads the file again, so only what was
 * saved survives; Application.Quit saves. The helpers build the common paths: the map, entering
 * level 1, a guard and an exit edited into the 1-1 room prefab before it loads, and a win on the
 * spot. Each test ends by checking that Engine.Exceptions is empty.
 */
using System;
using UnityEngine;

/// <summary>The level flow: stamina, the level map, level info, the item picker, a room's loading, the HUD, pause,
/// win and fail, driven as a player does through the host's commands.</summary>
public class LevelTests
{
    /// <summary>
    /// The commands run one after another, so a wait placed after a click is what gives the form or
    /// scene it opens time to appear before the next click.
    /// </summary>
    static void Run(params string[] commands) { foreach (string c in commands) Host.Execute(c); }

    /// <summary>A new game to the level map: the first start goes through the tutorial's level info, back to the map.</summary>
    static void ToMap()
    {
        Harness.Start();
        // The tutorial's level info is left through OnReturn, so the test reaches the map without
        // entering a level; the stamina test reads 10 / 10 right after.
        Run("click CartoonForm OnClickSkip", "click StartForm OnStart", "wait 0.2", "click LevelInfoForm OnReturn", "wait 0.2");
    }

    /// <summary>From the map into level 1: level info, the picker (with the picks given), GO.</summary>
    static void IntoLevel1(params string[] picks)
    {
        // The final 2-second wait covers the room's loading, which the floor test sees still
        // showing 0.1 s after start and gone 1.5 s later.
        Run("click LevelForm OnClickStart 1", "wait 0.2", "click LevelInfoForm OnStart", "wait 0.2");
        Run(picks);
        Run("click GoodsForm OnStart", "wait 2");
    }

    /// <summary>
    /// Host.Find gives null for a form that is not open, and reading .transform on it then throws,
    /// failing the test at this call.
    /// </summary>
    static T Child<T>(string form, string path) where T : Component { return Host.Find(form).transform.Find(path).GetComponent<T>(); }

    /// <summary>
    /// The cell goes through the game's own GridToCoordinateXY, so expected positions are computed
    /// the way the game places things and can be compared with exact equality.
    /// </summary>
    static Vector2 Cell(float j, float i) { return Global.CNPCMgr.GridToCoordinateXY(new Vector2(j, i)); }

    /// <summary>Puts into room 1-1 what the room would hold: a guard standing at cell (8, 1), facing cell (7, 1).</summary>
    static void GuardInRoom()
    {
        // The prefab object itself is edited before IntoLevel1 runs, which is how the guard ends
        // up in room 1-1 when the level loads.
        GameObject room = (GameObject)Resources.Load("Prefabs/Map/1-1");
        GameObject npc = (GameObject)Resources.Load("Prefabs/Npc/NPC");
        npc.transform.parent = room.transform;
        npc.transform.localPosition = Cell(8, 1);
        // the prefab's tween waits for the patrol to play it
        npc.GetComponents<TweenPosition>()[0].enabled = false;
        NPCControl guard = npc.GetComponents<NPCControl>()[0];
        guard.npcTypeInfo.pathGather.AddRange(new[] { Cell(8, 1), Cell(7, 1), Cell(7, 1) });
    }

    /// <summary>The level's exit, as a room holds it, at a place under the given parent.</summary>
    static void Exit(Transform parent, Vector2 at)
    {
        GameObject exit = new GameObject("Exit");
        exit.transform.parent = parent;
        exit.transform.localPosition = at;
        exit.AddComponent<MapEnterance>().eventType = MapEnterance.type.出口;
        exit.AddComponent<TriggarObject>();
        exit.AddComponent<BoxCollider2D>().isTrigger = true;
    }

    /// <summary>Wins where the role stands: the chest is stolen (the steal game gives this) and the exit is here.</summary>
    static WinForm WinHere()
    {
        // The role's position is used as the exit's local position under MainObject/GameObject,
        // and the half-second wait lets the game see the role at the exit with the treasure flag
        // already set.
        Exit(GameObject.Find("MainObject/GameObject").transform, Global.RoleMgr.RoleModel.transform.position);
        Global.RoleMgr.isGetFinalTreasure = true;
        Run("wait 0.5");
        return Harness.Form<WinForm>("WinForm");
    }

    /// <summary>Lets the clock pass the next full minute when fewer than 5 seconds of this one are left, so that a
    /// stored time and the game's reading of it fall in the same minute.</summary>
    static void AwayFromMinuteEnd() { while (DateTime.Now.Second >= 55) System.Threading.Thread.Sleep(500); }

    /// <summary>
    /// Only month, day, hour and minute are stored, with no seconds and no year, which is why
    /// callers first wait out the end of a minute and the stamina test rebuilds the date with the
    /// current year.
    /// </summary>
    static void StorePowerFull(DateTime t)
    {
        PlayerPrefs.SetInt("powerMonth", t.Month); PlayerPrefs.SetInt("powerDay", t.Day);
        PlayerPrefs.SetInt("powerHour", t.Hour); PlayerPrefs.SetInt("powerMinute", t.Minute);
    }

    [Fact]
    public void StaminaIsSpentOnALevelComesBackEveryTwelveMinutesAndAfterARestart()
    {
        AwayFromMinuteEnd();
        ToMap();
        Assert.Equal("10 / 10", Child<UILabel>("LevelForm", "PowerForm/power").text);
        IntoLevel1();
        Assert.Equal(9, Global.CRole.PowerValue);
        // With one point spent the full time lies 12 minutes ahead, truncated to the minute: at
        // 10:30:20 it is stored as 10:42, 11.67 minutes away, inside the 11 to 12 range checked.
        DateTime full = new DateTime(DateTime.Now.Year, PlayerPrefs.GetInt("powerMonth"), PlayerPrefs.GetInt("powerDay"), PlayerPrefs.GetInt("powerHour"), PlayerPrefs.GetInt("powerMinute"), 0);
        Assert.InRange((full - DateTime.Now).TotalMinutes, 11, 12);
        // Pausing and returning leaves the level for the map, whose stamina panel then shows 9 /
        // 10 and a countdown beginning at 11 minutes.
        Run("click MainForm OnPause", "click PauseForm OnReTurn", "wait 1");
        Assert.Equal("9 / 10", Child<UILabel>("LevelForm", "PowerForm/power").text);
        Assert.StartsWith("11:", Child<UILabel>("LevelForm", "PowerForm/time").text);
        // Game time since the point was spent: 0.2 + 0.2 + 2 + 1 + 715 = 718.4 s, still under 720
        // s (12 minutes), so 9 / 10; 5 s more makes 723.4 s and the point is back.
        Run("wait 715");
        Assert.Equal("9 / 10", Child<UILabel>("LevelForm", "PowerForm/power").text);
        Run("wait 5");
        Assert.Equal("10 / 10", Child<UILabel>("LevelForm", "PowerForm/power").text);
        Assert.Equal("00:00", Child<UILabel>("LevelForm", "PowerForm/time").text);

        // full 25 minutes from now: 3 points are missing and the next comes in 1 minute
        AwayFromMinuteEnd();
        StorePowerFull(DateTime.Now.AddMinutes(25));
        // Quit saves the stored full time to the file, which Restart reads back; without it the
        // values just set would be lost.
        Application.Quit();
        Harness.Restart();
        Run("click StartForm OnStart", "wait 1.5");
        Assert.Equal(7, Global.CRole.PowerValue);
        Assert.Equal("7 / 10", Child<UILabel>("LevelForm", "PowerForm/power").text);
        Assert.StartsWith("00:5", Child<UILabel>("LevelForm", "PowerForm/time").text);
        // The shop opened from the map records retureId 1, where the one opened from level info
        // with no stamina records 3.
        Run("click PowerForm AddPower", "wait 0.2");
        Assert.NotNull(Harness.Form<ShopForm>("ShopForm"));
        Assert.Equal(1, Global.ShopFormMgr.retureId);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheMapOpensPassedLevelsAndTheNextOneWalksToALevelAndGatesLevelTenOnStars()
    {
        Harness.Start();
        // The first two stars (indexes 0 and 1) of levels 1 to 9 and the third of level 9 give 9 ×
        // 2 + 1 = 19, one short of the 20 that the tip asks for level 10.
        for (int level = 1; level <= 9; level++) { Global.DataMgr.ModefyStar(level - 1, 0, 1); Global.DataMgr.ModefyStar(level - 1, 1, 1); }
        Global.DataMgr.ModefyStar(8, 2, 1);
        PlayerPrefs.SetInt("MaxLevelPass", 9);
        PlayerPrefs.SetInt("GuideLevelPass", 0);
        // Quit saves the progress set above, so after Restart the map is built from the stored
        // values.
        Run("click CartoonForm OnClickSkip", "quit");
        Harness.Restart();
        Run("click StartForm OnStart", "wait 0.2");
        LevelForm map = Harness.Form<LevelForm>("LevelForm");
        Assert.True(map.LevelBtnArray[10].gameObject.activeSelf);
        Assert.False(map.LevelBtnArray[11].gameObject.activeSelf);
        Assert.True(map.HouseArray[8].gameObject.activeSelf);
        Assert.False(map.HouseArray[9].gameObject.activeSelf);
        Assert.False(map.NopassBtnArray[9].gameObject.activeSelf);
        Assert.True(map.NopassBtnArray[10].gameObject.activeSelf);
        Assert.True(map.StarArray[8].gameObject.activeSelf);
        Assert.False(map.StarArray[9].gameObject.activeSelf);
        // Only level 9 got a third star, so Sprite3 shows in its row (index 8) and not in level
        // 1's (index 0).
        Assert.False(map.StarArray[0].transform.Find("Sprite3").gameObject.activeSelf);
        Assert.True(map.StarArray[8].transform.Find("Sprite3").gameObject.activeSelf);
        Assert.Equal(19, Global.CRole.PlayerStarTotal);

        // The marker redman_wait moves to the clicked level's button and is off button 0; the
        // 1-second wait gives it time.
        Run("click LevelForm OnLevelClick 5", "wait 1");
        Assert.True(map.LevelBtnArray[5].transform.Find("redman_wait").gameObject.activeSelf);
        Assert.False(map.LevelBtnArray[0].transform.Find("redman_wait").gameObject.activeSelf);

        // At 19 stars level 10 stays closed: a tip opens and no level info.
        Run("click LevelForm OnClickStart 10", "wait 0.2");
        Assert.Equal("集齊20顆星星，立即開啓關卡！\n星星：19/20", Harness.Form<TipsForm>("TipsForm").label.text);
        Assert.Null(Harness.Form<LevelInfoForm>("LevelInfoForm"));
        // Level 9 is passed and open, so its level info replaces the map and PlayingLevel becomes
        // 9; all three star sprites read star1 for its three stars.
        Run("click TipsForm OnClickOK", "click LevelForm OnClickStart 9", "wait 0.2");
        Assert.Null(Harness.Form<LevelForm>("LevelForm"));
        LevelInfoForm info = Harness.Form<LevelInfoForm>("LevelInfoForm");
        Assert.Equal(9, Global.CRole.LevelInfo[0].PlayingLevel);
        Assert.Equal(new[] { "star1", "star1", "star1" }, new[] { info.star1.spriteName, info.star2.spriteName, info.star3.spriteName });
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LevelInfoShowsTheLevelAndWithNoStaminaOffersTheShop()
    {
        AwayFromMinuteEnd();
        Harness.Start();
        PlayerPrefs.SetInt("MaxLevelPass", 3);
        PlayerPrefs.SetInt("GuideLevelPass", 0);
        PlayerPrefs.SetInt("Score3", 23456);
        // Full 120 minutes away means 120 / 12 = 10 points missing, so PowerValue is 0 after the
        // restart.
        StorePowerFull(DateTime.Now.AddMinutes(120));
        Run("click CartoonForm OnClickSkip", "quit");
        Harness.Restart();
        Assert.Equal(0, Global.CRole.PowerValue);
        Run("click StartForm OnStart", "wait 0.2", "click LevelForm OnClickStart 3", "wait 0.2");
        LevelInfoForm info = Harness.Form<LevelInfoForm>("LevelInfoForm");
        Assert.Equal(CConstString.Str_LevelTitle[3], info.title.text);
        Assert.Equal(CConstString.Str_LevelInfo[3], info.info.text);
        Assert.Equal("ITEM03-00", info.goal.spriteName);
        // The best score stored under Score3 is shown as level 3's score.
        Assert.Equal("23456", info.score.text);
        Assert.Equal("item_3", info.give.spriteName);
        Assert.Equal(new[] { "item_1", "item_2", "item_4" }, new[] { info.Award1.spriteName, info.Award2.spriteName, info.Award3.spriteName });

        // With no stamina, start shows the buy-power tip and no scene loads, so SceneNameNow stays
        // empty; OK then closes level info and opens the shop.
        Run("click LevelInfoForm OnStart", "wait 0.2");
        Assert.Equal(CConstString.Shop_BuyPower, Harness.Form<TipsForm>("TipsForm").label.text);
        Assert.Equal("", Global.SceneMgr.SceneNameNow);
        Run("click TipsForm OnClickOK", "wait 0.2");
        Assert.NotNull(Harness.Form<ShopForm>("ShopForm"));
        Assert.Equal(3, Global.ShopFormMgr.retureId);
        Assert.Null(Harness.Form<LevelInfoForm>("LevelInfoForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ThePickerFillsTwoSlotsEmptiesOneOffersTheShopForANoneAndStartsWithTheChoice()
    {
        ToMap();
        // AddItme takes the count first: two bones, one box1 and one money1.
        Global.DataMgr.IM.AddItme(2, ToolsID.bone);
        Global.DataMgr.IM.AddItme(1, ToolsID.box1);
        Global.DataMgr.IM.AddItme(1, ToolsID.money1);
        // with level 1 passed, items up to level 2's are offered: the box is, the bone (level 13's) is not
        Global.CRole.MaxLevelPass = 1;
        Run("click LevelForm OnClickStart 1", "wait 0.2", "click LevelInfoForm OnStart", "wait 0.2");
        GoodsForm picker = Harness.Form<GoodsForm>("GoodsForm");
        // toolsInfo runs one below the item numbers clicked: index 8 is item 9, the bone, hidden
        // as not yet offered; index 3 is item 4, the box; index 1 is item 2, of which none were
        // added.
        Assert.False(picker.toolsInfo[8].label.gameObject.activeSelf);
        Assert.True(picker.toolsInfo[3].label.gameObject.activeSelf);
        Assert.False(picker.toolsInfo[1].label.gameObject.activeSelf);
        Assert.Equal("item_3", picker.freeTool.sprite.spriteName);

        // the gift fills one slot only, and the empty slot gives nothing back
        Run("click GoodsForm OnClickItem 10", "click GoodsForm OnClickItem 10", "click GoodsForm OnClickBorder 1");
        Assert.Equal("item_3", picker.usingTool[0].sprite.spriteName);
        Assert.False(picker.usingTool[1].label.gameObject.activeSelf);
        Assert.False(picker.freeTool.label.gameObject.activeSelf);
        // With both slots full the click on item 4 adds nothing, so slot 1 keeps money1 and the
        // box's label stays.
        Run("click GoodsForm OnClickItem 1", "click GoodsForm OnClickItem 4");
        Assert.Equal("item_1", picker.usingTool[1].sprite.spriteName);
        Assert.True(picker.toolsInfo[3].label.gameObject.activeSelf);
        // Emptying slot 1 returns money1 to the list, so its label shows again, and frees the slot
        // for the box.
        Run("click GoodsForm OnClickBorder 1", "click GoodsForm OnClickItem 4");
        Assert.True(picker.toolsInfo[0].label.gameObject.activeSelf);
        Assert.Equal(ToolsID.box1, picker.usingTool[1].toolId);

        // Item 2 is not owned, so clicking it offers the shop; No keeps the picker open and GO
        // starts with the free money3 in slot 0 (not bought) and the box in slot 1.
        Run("click GoodsForm OnClickItem 2", "wait 0.2");
        Assert.Equal(CConstString.Shop_Goto, Harness.Form<TipsForm>("TipsForm").label.text);
        Run("click TipsForm OnClickNo", "click GoodsForm OnStart", "wait 0.2");
        MainForm hud = Harness.Form<MainForm>("MainForm");
        Assert.Equal(new[] { ToolsID.money3, ToolsID.box1 }, new[] { hud.usingTools[0].toolId, hud.usingTools[1].toolId });
        Assert.Equal(new[] { "item_3", "item_4" }, new[] { hud.usingTools[0].sprite.spriteName, hud.usingTools[1].sprite.spriteName });
        Assert.Equal(new[] { false, true }, new[] { hud.usingTools[0].isBought, hud.usingTools[1].isBought });
        Assert.Null(Harness.Form<GoodsForm>("GoodsForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ALevelDrawsItsFloorPlacesTheRoleEndsTheLoadingAndRunsTheClock()
    {
        ToMap();
        Run("click LevelForm OnClickStart 1", "wait 0.2", "click LevelInfoForm OnStart", "wait 0.1");
        Assert.True(Global.SceneMgr.loadingForm.LoadingView.activeSelf);
        Run("wait 1.5");
        Assert.False(Global.SceneMgr.loadingForm.LoadingView.activeSelf);
        Transform floor = GameObject.Find("MainObject/BG").transform;
        // Room 1-1 is 10 by 8 cells, so there are 80 floor tiles, one per cell, both under BG and
        // in the scene's floor list.
        Assert.Equal(80, floor.childCount);
        Assert.Equal(80, Global.SceneMgr.scened.floor.Count);
        Assert.Equal(new ushort[] { 10, 8 }, Global.SceneMgr.currMapData.Size);
        // CreateFloor picks the corner and edge tiles by place: cell (0, 0) is tile 3, the last cell (9, 7) tile 7
        foreach (Transform tile in floor)
        {
            Vector2 xy = tile.GetComponent<FloorXY>().XY;
            if (xy == Vector2.zero) Assert.Equal("tile3(Clone)", tile.name);
            if (xy == new Vector2(9, 7)) Assert.Equal("tile7(Clone)", tile.name);
        }
        // The first coordinate runs 0 to 9 for a width of 10, so 10 lies outside and (9, 7), the
        // last cell, inside.
        Assert.True(Global.SceneMgr.isOutMap(new Vector2(10, 0)) && !Global.SceneMgr.isOutMap(new Vector2(9, 7)));
        // The role is placed at cell (1, 1), and the same point is kept as roleFirstPosition.
        Assert.Equal(Cell(1, 1), (Vector2)Global.RoleMgr.RoleModel.transform.position);
        Assert.Equal((Vector3)Cell(1, 1), Global.SceneMgr.roleFirstPosition);
        Assert.Equal(6.3f, CameraData.mapWidth, 3);

        Run("click GoodsForm OnStart", "wait 65");
        MainForm hud = Harness.Form<MainForm>("MainForm");
        // About 65 s after GO the clock reads 1:05, so the digit sprites read here, child 2 and
        // child 1, are 1 and 0.
        Assert.Equal("1:0", hud.time.child[2].spriteName + ":" + hud.time.child[1].spriteName);
        Assert.NotNull(Harness.Form<EasyTouchForm>("EasyTouchForm"));

        // the HUD: a hidden treasure found flies to the bag; sprinting drains the bar; options and steal open
        GameObject treasure = new GameObject("Treasure");
        // A treasure made by hand with aim 1-2 is shown in bag slot 1 as sprite ITEM01-02 and
        // counted in HideGoodsInLevel[1] after its 2-second effect.
        treasure.AddComponent<MapEnterance>().eventType = MapEnterance.type.隐藏物品;
        treasure.AddComponent<TriggarObject>().aim = "1-2";
        Global.SceneMgr.addHideItemEff(treasure.GetComponent<TriggarObject>());
        Run("wait 2", "click MainForm OpenBags False");
        Assert.True(hud.HidBags.activeSelf);
        Assert.Equal("ITEM01-02", hud.HidSprite[1].spriteName);
        Assert.Equal(1, Global.CRole.HideGoodsInLevel[1]);
        // Holding the sprint button while the joystick moves the role drains the power bar below
        // full.
        Run("click MainForm OnPressAdd True", "joystick 1 0 1");
        Assert.True(hud.spPower.fillAmount < 1f);
        Run("click MainForm OpenOption", "wait 0.2");
        Assert.NotNull(Harness.Form<OptionForm>("OptionForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PauseStopsTheClockAndContinuesRestartsForFreeOrReturnsToTheMap()
    {
        ToMap();
        IntoLevel1();
        Run("click MainForm OnPause", "wait 0.1");
        // Read after the pause, so with timeScale at 0 the 3-second wait must leave the count
        // unchanged.
        int seconds = Global.RoleMgr.seconds;
        Run("wait 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(seconds, Global.RoleMgr.seconds);
        Assert.Null(Harness.Form<EasyTouchForm>("EasyTouchForm"));
        Run("click PauseForm OnContinue", "wait 3");
        Assert.Equal(1f, Time.timeScale);
        // Three seconds after Continue the count must have grown by at least 2, which allows for
        // where it stood within its second.
        Assert.True(Global.RoleMgr.seconds >= seconds + 2);
        Assert.NotNull(Harness.Form<EasyTouchForm>("EasyTouchForm"));

        // Restart from pause goes back to the picker without spending stamina: PowerValue stays at
        // the 9 left by entering.
        Run("click MainForm OnPause", "click PauseForm OnReStart", "wait 1");
        Assert.NotNull(Harness.Form<GoodsForm>("GoodsForm"));
        Assert.Equal(9, Global.CRole.PowerValue);
        // Returning to the map removes the room: the HUD, every floor tile and the role are gone,
        // and timeScale is 1 again.
        Run("click GoodsForm OnStart", "wait 2", "click MainForm OnPause", "click PauseForm OnReTurn", "wait 0.2");
        Assert.NotNull(Harness.Form<LevelForm>("LevelForm"));
        Assert.Null(Harness.Form<MainForm>("MainForm"));
        Assert.Equal(0, GameObject.Find("MainObject/BG").transform.childCount);
        Assert.Null(Global.RoleMgr.RoleModel);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheExitWithTheTreasureWinsScoresStarsAndProgressThenNextStartsLevelTwoFree()
    {
        ToMap();
        GuardInRoom();
        // The exit sits at cell (3, 1) of the room prefab, two cells from the role's start at (1,
        // 1).
        Exit(((GameObject)Resources.Load("Prefabs/Map/1-1")).transform, Cell(3, 1));
        IntoLevel1();
        // the chest was stolen (the steal game gives this)
        Global.RoleMgr.isGetFinalTreasure = true;
        // PlayerPrefs key "1" holds level 1's deaths, as a catch raises it to 1 in the last test;
        // 2 is stored here to see it reported with the win and reset.
        PlayerPrefs.SetInt("1", 2);
        Run("joystick -1 1 0.8");
        WinForm win = Harness.Form<WinForm>("WinForm");
        Assert.NotNull(win);
        int s = Global.RoleMgr.seconds;
        // The expected score, traced for s = 1: (10000 + 59 × 10) × 1.5 = 15885, then 15885 + 8000
        // + 3000 + 250 = 27135; PassTime's "00:0" + s holds only for s below 10.
        int total = (int)((10000 + (60 - s) * 10) * 1.5f) + 8000 + 6 * 500 + 250;
        Assert.Equal(1, PlayerPrefs.GetInt("MaxLevelPass"));
        Assert.Equal(total, PlayerPrefs.GetInt("Score1"));
        Assert.Equal("011020", PlayerPrefs.GetString("NpcPassedCount").Substring(0, 6));
        Assert.EndsWith("001", PlayerPrefs.GetString("NpcPassedCount"));
        // A plain win gives level 1 its first two stars, so the total is 2.
        Assert.Equal(new[] { 1, 1, 0 }, Global.DataMgr.GetSavedData().LData[0].Star);
        Assert.Equal(2, Global.CRole.PlayerStarTotal);
        // Right after the win the score label does not yet show the total; 2 seconds later it
        // does.
        Assert.NotEqual(total.ToString(), win.PassScore.text);
        Run("wait 2");
        Assert.Equal(total.ToString(), win.PassScore.text);
        Assert.Equal("00:0" + s, win.PassTime.text);
        // the level's two deaths are reported with the win, and the count starts again
        Assert.Contains("NotifPassLevelInfo(2, 2, 1-1关, " + s + ")", TalkingDataManager.Events);
        Assert.Equal(0, PlayerPrefs.GetInt("1"));

        // Next goes through level info to level 2, which loads scene 2-1 while PowerValue stays 9.
        Run("click WinForm OnNext", "wait 2.7");
        Assert.Equal(2, Global.CRole.LevelInfo[0].PlayingLevel);
        Run("click LevelInfoForm OnStart", "wait 0.2");
        Assert.Equal("2-1", Global.SceneMgr.SceneNameNow);
        Assert.Equal(9, Global.CRole.PowerValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WinningTheTutorialPassesNoLevelAndMarksNoNpcs()
    {
        Harness.Start();
        // The tutorial is started from level info and passes three dialogs in the picker; the
        // 3-second wait lets scene 0-1 load.
        Run("click CartoonForm OnClickSkip", "click StartForm OnStart", "wait 0.2", "click LevelInfoForm OnStart", "wait 1",
            "click GoodsForm OnClickDialogReturn 1", "click GoodsForm OnClickDialogReturn 2", "click GoodsForm OnClickDialogReturn 3", "wait 3");
        Assert.Equal("0-1", Global.SceneMgr.SceneNameNow);
        string npcs = PlayerPrefs.GetString("NpcPassedCount");
        // Winning the tutorial leaves MaxLevelPass at 0 and NpcPassedCount as it was read before
        // the win.
        Assert.NotNull(WinHere());
        Assert.Equal(0, PlayerPrefs.GetInt("MaxLevelPass"));
        Assert.Equal(npcs, PlayerPrefs.GetString("NpcPassedCount"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RestartingAWinWithNoStaminaOffersTheShopAndItsOkOpensIt()
    {
        ToMap();
        IntoLevel1();
        WinHere();
        // Stamina is emptied after the win, so Restart offers the shop; OK opens it and closes the
        // win form.
        Global.CRole.PowerValue = 0;
        Run("click WinForm OnReStart", "wait 0.2", "click TipsForm OnClickOK", "wait 0.5");
        Assert.NotNull(Harness.Form<ShopForm>("ShopForm"));
        Assert.Null(Harness.Form<WinForm>("WinForm"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WinsGiveTheActivityRewardsOnPassingLevelsFiveAndFifteenAndOnReachingTwentyAndFortyFiveStars()
    {
        Harness.Start();
        // Three stars each for levels 1 to 4 and for level 6 (index 5); winning level 5 with two
        // stars makes the first total 12 + 2 = 14.
        for (int k = 0; k < 3; k++)
        {
            for (int level = 1; level <= 4; level++) Global.DataMgr.ModefyStar(level - 1, k, 1);
            Global.DataMgr.ModefyStar(5, k, 1);
        }
        PlayerPrefs.SetInt("MaxLevelPass", 4);
        PlayerPrefs.SetInt("GuideLevelPass", 0);
        Run("click CartoonForm OnClickSkip", "quit");
        Harness.Restart();
        int gold = Global.DataMgr.IM.MoneyValue;
        Run("click StartForm OnStart", "wait 0.2", "click LevelForm OnClickStart 5", "wait 0.2", "click LevelInfoForm OnStart", "wait 0.5", "click GoodsForm OnStart", "wait 0.5");
        WinHere();
        // Passing level 5 gives 100 gold, and at 14 stars Activity4 is still unset.
        Assert.Equal(gold + 100, Global.DataMgr.IM.MoneyValue);
        Assert.Equal(14, Global.CRole.PlayerStarTotal);
        Assert.False(PlayerPrefs.HasKey("Activity4"));

        // level 7 with its four treasures found: three stars bring the total (levels 1-7, level 6 before) to 20
        Run("click ActivityTipsForm OnClickOk 0", "click WinForm OnReTurn", "wait 0.2", "click LevelForm OnClickStart 7", "wait 0.2",
            "click LevelInfoForm OnStart", "wait 0.5", "click GoodsForm OnStart", "wait 0.5");
        Global.RoleMgr.TreasureEvaluate = 4;
        WinHere();
        Assert.Equal(20, Global.CRole.PlayerStarTotal);
        Assert.Equal(1, PlayerPrefs.GetInt("Activity4"));
        // Reaching 20 stars adds 50 more gold (150 − 100) and one box3, and sets Activity4 to 1.
        Assert.Equal(gold + 150, Global.DataMgr.IM.MoneyValue);
        Assert.Equal(1, Global.DataMgr.IM.GetItmeValue((int)ToolsID.box3));

        // level 15 passed with all 45 stars (levels 5-14 given three): its reward shows first, the star reward waits
        // for its OK, both are granted
        for (int k = 0; k < 3; k++)
            for (int level = 5; level <= 14; level++) Global.DataMgr.ModefyStar(level - 1, k, 1);
        // With stars for levels 1 to 14 stored, winning level 15 with three makes 15 × 3 = 45.
        PlayerPrefs.SetInt("MaxLevelPass", 14);
        Run("click ActivityTipsForm OnClickOk 0", "quit");
        Harness.Restart();
        Run("click StartForm OnStart", "wait 0.2", "click LevelForm OnClickStart 15", "wait 0.2", "click LevelInfoForm OnStart", "wait 0.5", "click GoodsForm OnStart", "wait 0.5");
        Global.RoleMgr.TreasureEvaluate = 4;
        WinHere();
        Assert.Equal(45, Global.CRole.PlayerStarTotal);
        Assert.Contains("第15關", Harness.Form<ActivityTipsForm>("ActivityTipsForm").label.text);
        // Before any OK the gold has risen by 200 (350 − 150) for level 15; the OK then adds the
        // star reward's 100 and one flower.
        Assert.Equal(gold + 350, Global.DataMgr.IM.MoneyValue);
        int flowers = Global.DataMgr.IM.GetItmeValue((int)ToolsID.flower);
        Run("click ActivityTipsForm OnClickOk 0", "wait 0.3");
        Assert.Contains("45顆星星", Harness.Form<ActivityTipsForm>("ActivityTipsForm").label.text);
        Assert.Equal(gold + 450, Global.DataMgr.IM.MoneyValue);
        Assert.Equal(flowers + 1, Global.DataMgr.IM.GetItmeValue((int)ToolsID.flower));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACatchFailsContinueRevivesWithTheItemsBackAndRestartWithNoStaminaOffersTheShop()
    {
        ToMap();
        GuardInRoom();
        // Two bones are added, and item 9 in the picker is the bone.
        Global.DataMgr.IM.AddItme(2, ToolsID.bone);
        // bones are offered from level 13 on
        Global.CRole.MaxLevelPass = 12;
        IntoLevel1("click GoodsForm OnClickItem 9");
        MainForm hud = Harness.Form<MainForm>("MainForm");
        // Using slot 0 spends one bone: the HUD label reads 1 and the bag holds one.
        Run("click MainForm UseTools 0", "wait 1");
        Assert.Equal("1", hud.usingTools[0].label.text);
        Assert.Equal(1, Global.DataMgr.IM.GetItmeValue(9));

        // The joystick walk ends in a catch: the fail form opens, level 1's death count becomes 1
        // and time stops.
        Run("joystick -0.87 0.5 3");
        FailedTipsForm fail = Harness.Form<FailedTipsForm>("FailedTipsForm");
        Assert.NotNull(fail);
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.Equal(0f, Time.timeScale);
        // Continue revives in the same room at the start cell (1, 1) and gives the used bone back:
        // label and bag read 2 again.
        Run("click FailedTipsForm OnContinue", "wait 1.5");
        Assert.Null(Harness.Form<FailedTipsForm>("FailedTipsForm"));
        Assert.Equal("1-1", Global.SceneMgr.SceneNameNow);
        Assert.Equal(Cell(1, 1), (Vector2)Global.RoleMgr.RoleModel.transform.position);
        Assert.Equal("2", hud.usingTools[0].label.text);
        Assert.Equal(2, Global.DataMgr.IM.GetItmeValue(9));
        Assert.NotNull(Harness.Form<EasyTouchForm>("EasyTouchForm"));

        // A second catch raises the count to 2; with stamina emptied, Restart offers the shop, and
        // No returns to the map with the role removed.
        Run("joystick -0.87 0.5 3");
        Assert.Equal(2, PlayerPrefs.GetInt("1"));
        Global.CRole.PowerValue = 0;
        Run("click FailedTipsForm OnReStart", "wait 0.2");
        Assert.Equal(CConstString.Shop_BuyPower, Harness.Form<TipsForm>("TipsForm").label.text);
        Run("click TipsForm OnClickNo", "wait 0.2");
        Assert.NotNull(Harness.Form<LevelForm>("LevelForm"));
        Assert.Null(Global.RoleMgr.RoleModel);
        Assert.Empty(Engine.Exceptions);
    }
}
