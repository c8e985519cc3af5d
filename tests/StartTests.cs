/*
 * Checks what a first start seeds into PlayerPrefs and shows, and that a second start opens
 * StartForm with the coins saved before quitting.
 */
using UnityEngine;

public class StartTests
{
    [Fact]
    public void FirstStartSeedsPrefsAndShowsTheCartoonThenTheNextStartShowsTheStartScreen()
    {
        Harness.Start();
        Assert.NotNull(Harness.Form<CartoonForm>("CartoonForm"));
        Assert.NotNull(Harness.Form<EasyTouchForm>("EasyTouchForm"));
        Assert.NotNull(Global.SceneMgr.loadingForm);
        Assert.Equal(0, PlayerPrefs.GetInt("MaxLevelPass"));
        Assert.Equal("a", PlayerPrefs.GetString("asd"));
        // Only the length of the seeded Guide string, 90, is checked.
        Assert.Equal(90, PlayerPrefs.GetString("Guide").Length);
        // Reading 321 back after Restart shows that coins added during the first run were saved.
        Global.DataMgr.IM.AddMoney(321);
        Harness.Form<CartoonForm>("CartoonForm").SendMessage("OnClickSkip");
        Engine.Step(0.1f);
        Application.Quit();

        Harness.Restart();
        Assert.Null(Harness.Form<CartoonForm>("CartoonForm"));
        Assert.NotNull(Harness.Form<StartForm>("StartForm"));
        Assert.Equal(321, Global.DataMgr.IM.MoneyValue);
        Assert.Empty(Engine.Exceptions);
    }
}
