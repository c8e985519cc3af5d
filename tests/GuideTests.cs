/*
 * Drives the game through the host's script lines and the engine's frame stepping to check the
 * newbie guides: the item picker's dialogs, the zoom and joystick lessons, the treasure
 * walk-through, the saved guide marks, dialog typing and tap hand-back, the guide form's wait for
 * the HUD, and the overlay carving. Each test starts a fresh game with Harness.Start, plays lines
 * with waits between them so tweens and typed text finish, then reads the guide manager's dialog
 * and forms. Most tests end by asserting that Engine.Exceptions is empty, so an error thrown
 * during any stepped frame fails the test.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideTests
{
    /// <summary>
    /// Runs each line through Host.Execute in order; the "wait" lines are what let game time pass
    /// between actions.
    /// </summary>
    static void Play(params string[] lines) { foreach (string line in lines) Host.Execute(line); }

    /// <summary>
    /// Read through the manager each time, so it can be null when no dialog exists, which the
    /// typing loop checks.
    /// </summary>
    static Dialog Dialog { get { return Global.NewbinGuideMgr.dialog; } }
    /// <summary>
    /// The dialog keeps one slot per layout, indexed by the type's value less one.
    /// </summary>
    static string Text(DialogType type) { return Dialog.label[(int)type - 1].text; }
    /// <summary>
    /// The overlay is read as a Texture2D so single pixels can be checked for a carved, transparent
    /// hole.
    /// </summary>
    static Texture2D Overlay(DialogType type) { return (Texture2D)Dialog.texture[(int)type - 1].material.mainTexture; }

    // an object that opens dialogs and keeps the ids they hand back
    class Opener : MonoBehaviour
    {
        /// <summary>
        /// Ids are appended in the order the dialogs hand them back, so a test can check both count
        /// and order.
        /// </summary>
        public List<byte> ids = new List<byte>();
        /// <summary>
        /// Reached by name through the dialog's message, which carries the id given to ShowDialog.
        /// </summary>
        void OnClickDialogReturn(byte id) { ids.Add(id); }
    }

    // a press on a layout's tap area: NGUI sends OnPress(true) to the DialogMessager on its collider
    static void Tap(DialogType type) { Dialog.collider2D[(int)type - 1].SendMessage("OnPress", true); Engine.Step(0); }

    // the first start up to the item picker of the tutorial "0-1", as a player gets there
    static void FirstRunToThePicker()
    {
        Harness.Start();
        // Skips the cartoon, starts, and opens the tutorial level; the waits give each form time
        // to appear.
        Play("click CartoonForm OnClickSkip", "wait 0.5", "click StartForm OnStart", "wait 1", "click LevelInfoForm OnStart", "wait 3");
    }

    // the picker guide's three dialogs (each tapped once its text is typed), then the guide form's zoom and joystick lessons
    static void ThroughTheLessons()
    {
        FirstRunToThePicker();
        // Five taps clear the three picker dialogs and the first two guide-form dialogs, then the
        // pinch, the touch and the joystick finish the lessons.
        Play("click Tap OnPress true", "wait 3", "click Tap OnPress true", "wait 3", "click Tap OnPress true", "wait 2",
            "click Tap OnPress true", "wait 3", "click Tap OnPress true", "wait 2", "pinch in", "wait 1", "touch 400 240", "wait 1", "joystick 1 0 2");
    }

    [Fact]
    public void PickerGuideOfTheTutorialTakesTheGiftShowsItsSlotAndStartsTheLevel()
    {
        FirstRunToThePicker();
        GoodsForm goods = Harness.Form<GoodsForm>("GoodsForm");
        Assert.Equal("點擊選擇每關贈給你的道具吧！", Text(DialogType.LeftUp));
        // only the gift takes the tap: the dialog's tap area is cut down to it
        Assert.Equal(new Vector2(90, 90), Dialog.collider2D[(int)DialogType.LeftUp - 1].size);
        // The first tap takes the gift: the first using slot's label shows and the free slot's
        // label hides.
        Play("click Tap OnPress true", "wait 3");
        Assert.True(goods.usingTool[0].label.gameObject.activeSelf);
        Assert.False(goods.freeTool.label.gameObject.activeSelf);
        Assert.Equal("這個位置就是你使用道具的地方！", Text(DialogType.LeftUp));
        Play("click Tap OnPress true", "wait 3");
        Assert.Equal("點擊GO就可以開始遊戲了。", Text(DialogType.RightUp));
        Play("click Tap OnPress true", "wait 1");
        // The third tap presses GO, which closes the picker; the gift then sits in the HUD's first
        // slot.
        Assert.Null(Harness.Form<GoodsForm>("GoodsForm"));
        Assert.Equal(goods.freeTool.toolId, Global.MainFormMgr.mainform.usingTools[0].toolId);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GuideFormUnderTheHudRunsTheZoomLessonThenTheJoystickLesson()
    {
        FirstRunToThePicker();
        Play("click Tap OnPress true", "wait 3", "click Tap OnPress true", "wait 3", "click Tap OnPress true", "wait 2");
        GuideForm01 guide = Global.NewbinGuideMgr.guideForm01;
        // The guide form is parented under the HUD's main form, so it draws with it.
        Assert.Equal(Global.MainFormMgr.mainform.transform, guide.transform.parent);
        // the HUD overlay: the joystick, 116 x 115 pixels from the corner, is cut out of the dim texture
        Assert.Equal(0f, Overlay(DialogType.MaimForm).GetPixel(116, 115).a);
        Assert.Equal(0.6f, Overlay(DialogType.MaimForm).GetPixel(116, 300).a, 3);
        Play("click Tap OnPress true", "wait 3");
        Assert.Equal("唔, 大俠,先學最基本的吧", Text(DialogType.RightUp));
        Assert.False(Global.MainFormMgr.mainform.PauseBtn.activeSelf);
        Play("click Tap OnPress true", "wait 2");
        Assert.Equal("首先,縮放螢幕看看情況。", Text(DialogType.RightUp));
        Assert.True(guide.sceneScale.activeSelf);
        Play("pinch in", "wait 2");
        // The pinch marks the zoom lesson done in the saved pref Guide2.
        Assert.Equal(1, PlayerPrefs.GetInt("Guide2"));
        Assert.Equal("點擊任何位置都可以返回。", Text(DialogType.LeftUp));
        Play("touch 400 240", "wait 2");
        guide = Global.NewbinGuideMgr.guideForm01;
        Assert.Equal("現在,按住虛擬搖桿 ,前進", Text(DialogType.RightUp));
        Assert.True(guide.easyTouchObj.activeSelf);
        Play("joystick 1 0 2");
        Assert.Null(Global.NewbinGuideMgr.guideForm01);
        Assert.False(Dialog.DialogItem[(int)DialogType.RightUp - 1].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TreasureGuideLeadsFromTheHiddenTreasurePastTheGuardToTheChestAndBackToTheExit()
    {
        ThroughTheLessons();
        Play("wait 10");
        // the role was walked onto the hidden treasure, which the dialog cuts out
        Assert.StartsWith("隱藏寶物", Text(DialogType.MiddleDown));
        // The treasure's world position becomes screen pixels; the touch below uses the same
        // point, so it lands inside the hole.
        Vector3 at = Camera.main.WorldToScreenPoint(GameObject.Find("HiddenTreasure").transform.position);
        Assert.Equal(0f, Overlay(DialogType.MiddleDown).GetPixel((int)at.x, (int)at.y).a);
        Play("touch " + (int)at.x + " " + (int)at.y, "wait 3");
        Assert.Equal("拿了隱藏寶物;還有最終目標哦;找找看!", Text(DialogType.MiddleDown));
        Play("click Tap OnPress true", "wait 4", "click Tap OnPress true", "wait 4");
        // The first NPC is the guard the dialog cuts out.
        NPCControl guard = Global.NpcMgr.npcControl[0];
        Assert.Equal("在那,等等!有人擋路了!", Text(DialogType.MiddleDown));
        Vector3 seen = Camera.main.WorldToScreenPoint(guard.transform.position);
        Assert.Equal(0f, Overlay(DialogType.MiddleDown).GetPixel((int)seen.x, (int)seen.y).a);
        Play("click Tap OnPress true", "wait 6");
        Assert.Equal("普通敵人", Dialog.norName.text);
        Play("click Tap OnPress true", "wait 3", "click Tap OnPress true", "wait 8");
        Assert.Equal("點擊你的道具扔下吧！", Text(DialogType.LeftUp));
        // The count is taken before the tap so the drop can be checked as using exactly one item.
        int count = Global.MainFormMgr.mainform.usingTools[0].toolCount;
        Play("click Tap OnPress true", "wait 8");
        Assert.Equal(count - 1, Global.MainFormMgr.mainform.usingTools[0].toolCount);
        Assert.Equal("試試加速按鈕，快點去尋找寶物吧！", Text(DialogType.LeftUp));
        Assert.True(Global.MainFormMgr.mainform.addSpeedBtn.activeSelf);
        Play("click Tap OnPress true", "wait 1");
        // The last tap hands the joystick back to the player.
        Assert.True(Global.EasyTouchFormMgr.etf.transform.Find("New joystick").gameObject.activeSelf);

        // on to the chest: its spot stops the role and the dialog points at the chest
        Play("joystick 0.66 0.75 0.8", "wait 3");
        Assert.Equal("這就是最終目標了,打開它!", Text(DialogType.MiddleDown));
        at = Camera.main.WorldToScreenPoint(GameObject.Find("Chest").transform.position);
        Assert.Equal(0f, Overlay(DialogType.MiddleDown).GetPixel((int)at.x, (int)at.y).a);
        Play("touch " + (int)at.x + " " + (int)at.y, "wait 3");
        StealForm steal = Harness.Form<StealForm>("StealForm");
        Assert.Equal("小心的移出來;別碰到邊緣;注意時間", Text(DialogType.LeftUp));
        Assert.True(Dialog.handsto.gameObject.activeSelf);
        // the chest dragged onto the goal
        steal.stealstage.chest.transform.localPosition = steal.GuideZhongdianPosition.transform.localPosition;
        Play("wait 2");
        Assert.Equal("完成任務;緊酸….", Text(DialogType.MiddleDown));
        Play("click Tap OnPress true", "wait 1");
        TreasureGuide guide = Global.NewbinGuideMgr.TreauresGuide;
        Assert.True(guide.RoadSignBackObj.activeSelf);
        // An alpha below 1 shows the first road sign fading in rather than fully drawn.
        Assert.True(guide.SignBackItem[0].GetComponent<SpriteRenderer>().color.a < 1);
        Assert.True(GameObject.Find("ExitDoor").transform.Find("door2").gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CheckGuideMarksAGuideOnceKeepsItAfterARestartAndSkipsLevelsAlreadyPassed()
    {
        Harness.Start();
        // the first start showed the opening cartoon, guide 1: the second character of its entry
        Assert.StartsWith("011020030", PlayerPrefs.GetString("Guide"));
        NewbieGuideManager guides = Global.NewbinGuideMgr;
        // Guide 1 is already flagged by the cartoon, so it returns false; guide 2 returns true
        // once, then false.
        Assert.False(guides.CheckGuide(1, ""));
        Assert.True(guides.CheckGuide(2, "2-1"));
        Assert.False(guides.CheckGuide(2, "2-1"));
        Assert.True(guides.CheckGuide(14, "24-1"));
        Assert.False(guides.CheckGuide(0, ""));
        Global.CRole.MaxLevelPass = 5;
        // With five levels passed, guide 5 for level 4-1 returns false and its flag stays 0.
        Assert.False(guides.CheckGuide(5, "4-1"));
        Assert.StartsWith("011021030040050", PlayerPrefs.GetString("Guide"));
        Assert.Equal("141", PlayerPrefs.GetString("Guide").Substring(39, 3));
        // Quitting saves the prefs, so the restart below sees the same marks.
        Application.Quit();

        Harness.Restart();
        // No cartoon form means guide 1's mark survived the restart.
        Assert.Null(Harness.Form<CartoonForm>("CartoonForm"));
        Assert.False(Global.NewbinGuideMgr.CheckGuide(2, "2-1"));
        // Guide 5, left unflagged before the quit, is granted on its first check after the
        // restart.
        Assert.True(Global.NewbinGuideMgr.CheckGuide(5, "4-1"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DialogTypesColourTagsWholeAndHandsBackOnlyADialogThatHasAMethod()
    {
        Harness.Start();
        Opener opener = new GameObject("opener").AddComponent<Opener>();
        // The text holds a colour tag so the typing can be checked mid-tag.
        Global.NewbinGuideMgr.ShowDialog(opener.gameObject, "看[ff0000]紅色[-]字", 3, DialogType.LeftUp);
        List<string> typed = new List<string>();
        // Sixty steps of 1/60 s give one second of typing; each distinct label text is kept in the
        // order seen.
        for (int i = 0; i < 60; i++) { Engine.Step(1 / 60f); if (Dialog != null && !typed.Contains(Text(DialogType.LeftUp))) typed.Add(Text(DialogType.LeftUp)); }
        // a colour tag is typed with its first letter and closed at once, so the label is always whole markup
        Assert.Contains("看[ff0000]紅[-]|", typed);
        Assert.Equal("看[ff0000]紅色[-]字", typed[typed.Count - 1]);
        Tap(DialogType.LeftUp);
        // The tap hands back id 3 and hides the layout.
        Assert.Equal(new List<byte> { 3 }, opener.ids);
        Assert.False(Dialog.DialogItem[(int)DialogType.LeftUp - 1].activeSelf);

        // without a method the tap area is off and a press only completes the text
        Global.NewbinGuideMgr.ShowDialog(opener.gameObject, "不能點我", 4, DialogType.RightUp, true, false);
        Engine.Step(0.1f);
        Assert.False(Dialog.collider2D[(int)DialogType.RightUp - 1].enabled);
        // The first press only completes the typed text; the second changes nothing, so ids stays
        // at just 3.
        Tap(DialogType.RightUp);
        Assert.Equal("不能點我", Text(DialogType.RightUp));
        Tap(DialogType.RightUp);
        Assert.Equal(new List<byte> { 3 }, opener.ids);

        // the HUD layout has no text: the first press hands it back
        Global.NewbinGuideMgr.ShowDialog(opener.gameObject, "", 1, DialogType.MaimForm);
        // With no text to complete, this one press returns id 1 after the earlier 3.
        Tap(DialogType.MaimForm);
        Assert.Equal(new List<byte> { 3, 1 }, opener.ids);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GuideFormIsRetriedUntilTheHudIsOpen()
    {
        Harness.Start();
        Global.NewbinGuideMgr.OpenNewbinGuideById(1);
        // Without the HUD open, a second of frames still leaves no guide form.
        Engine.Step(1f);
        Assert.Null(Global.NewbinGuideMgr.guideForm01);
        Global.MainFormMgr.OpenForm(new List<ToolInfo>(), true);
        // Half a second after the main form opens, the retried guide form has been made under it.
        Engine.Step(0.5f);
        Assert.Equal(Global.MainFormMgr.mainform.transform, Global.NewbinGuideMgr.guideForm01.transform.parent);
        Assert.True(Dialog.DialogItem[(int)DialogType.MaimForm - 1].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CarveCutsCirclesAndRectanglesAndPadsTheOverlayOfANarrowScreen()
    {
        Harness.Start();
        // A 2 × 2 texture of alpha 0.5; the assertions show it stretched to the overlay size.
        Texture2D dim = new Texture2D(2, 2);
        for (int i = 0; i < 4; i++) dim.SetPixel(i % 2, i / 2, new Color(0, 0, 0, 0.5f));
        Camera ui = UICamera.currentCamera;
        // The first hole leaves carveType at its default, which the assertions treat as a circle
        // of radius 10 at (100, 100).
        List<CarveInfo> holes = new List<CarveInfo> {
            new CarveInfo { widthOrRadius = 10, position = ui.ScreenToWorldPoint(new Vector3(100, 100)) },
            new CarveInfo { carveType = CarveFigureType.Rectangle, widthOrRadius = 40, height = 20, position = ui.ScreenToWorldPoint(new Vector3(400, 240)) } };
        Texture2D t = (Texture2D)Global.NewbinGuideMgr.ChangeAlphaByPixel(dim, holes).mainTexture;
        Assert.Equal(800, t.width);
        Assert.Equal(480, t.height);
        // (108, 100) is 8 from the centre, inside; (108, 108) is about 11.3 away, outside.
        Assert.Equal(0f, t.GetPixel(108, 100).a);
        Assert.Equal(0.5f, t.GetPixel(108, 108).a);
        // a rectangle's width and height are full sizes about its centre
        Assert.Equal(0f, t.GetPixel(419, 249).a);
        Assert.Equal(0.5f, t.GetPixel(420, 240).a);
        Assert.Equal(0.5f, t.GetPixel(400, 250).a);
        // the holes' positions become overlay pixels
        Assert.Equal(new Vector3(400, 240, 0), holes[1].position);

        // a screen narrower than 5:3 gets an overlay 80 wider and 60 higher, the holes moved by (40, 30)
        Screen.width = 640;
        // A new list is needed because the carve already overwrote the first holes' positions with
        // pixels.
        holes = new List<CarveInfo> { new CarveInfo { widthOrRadius = 10, position = ui.ScreenToWorldPoint(new Vector3(100, 100)) } };
        t = (Texture2D)Global.NewbinGuideMgr.ChangeAlphaByPixel(dim, holes).mainTexture;
        Assert.Equal(720, t.width);
        Assert.Equal(540, t.height);
        // At 640 wide the overlay is 720 × 540; the hole at (100, 100) moves to (140, 130), so
        // (138, 130) is clear while (100, 100) keeps its 0.5.
        Assert.Equal(0f, t.GetPixel(138, 130).a);
        Assert.Equal(0.5f, t.GetPixel(100, 100).a);
    }
}
