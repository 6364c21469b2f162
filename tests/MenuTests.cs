/*
 * Drives the menu through GameBuilder clicks, simulated key presses and frame runs, checking what
 * TestGame.Shown reports as on screen. It covers the splash filling its bar and loading the Game
 * scene, with a level preview built around the saved level. It covers the intro dialog, shown
 * until OK is clicked and remembered across a quit and restart. Escape must open the exit dialog
 * or close the newest dialog. Each menu button must open its dialog, which a close button hides,
 * and the tab toggles must switch both panels and images. Most tests mark the intro as seen so no
 * dialog is in the way.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 1, 2, 4, 5 and 6: the start, the intro, the back key, the menu dialogs and the menu tabs.
public class MenuTests
{
    [Fact]
    public void StartFillsTheSplashBarLoadsGameAndShowsTheSavedLevelPreview()
    {
        // The preview lists five levels from the saved one, with only the third, "5", marked as a
        // boss level.
        TestGame.Start(save => { save.m_lvId = 3; save.lvIdMax = 3; save.firtTimeBool = true; });
        var splash = TestGame.Shown<SplashLayer>();
        Assert.NotNull(splash);
        GameBuilder.RunFrames(30);
        // Thirty frames in, the bar is near half and LoadScene is still active, so loading spans
        // more frames than that.
        Assert.InRange(splash.loadSlider.value, 0.4f, 0.6f);
        Assert.Equal("LoadScene", SceneManager.GetActiveScene().name);

        Assert.True(TestGame.RunUntil(() => TestGame.Shown<MainLayer>() != null));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Null(TestGame.Shown<SplashLayer>());
        var main = TestGame.Shown<MainLayer>();
        Assert.Equal(new[] { "3", "4", "5", "6", "7" }, main.Lv_Show.Select(t => t.text));
        Assert.Equal(new[] { false, false, true, false, false }, main.Lv_boss.Select(b => b.activeSelf));
        Assert.True(UIMgr.Instance.diamondInfo.activeSelf);
        Assert.Null(TestGame.Shown<BaseDlg>());
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void IntroTypesOutOnTheFirstStartAndOkMarksItSeenForGood()
    {
        // The save is left as ToMainMenu makes it, and the intro appears.
        TestGame.ToMainMenu();
        var intro = TestGame.Shown<FirstTimeDlg>();
        Assert.NotNull(intro);
        // Click fails until the OK button can be clicked, so it is retried each frame for up to
        // 600 frames while the text types out.
        Assert.True(TestGame.RunUntil(() => GameBuilder.Click("OkBtn"), 600));
        Assert.Equal("Shoot the bricks of your colour and clear every tower!", intro.textTest.text);
        Assert.Null(TestGame.Shown<FirstTimeDlg>());
        Assert.True(AppData.Instance.firtTimeBool);

        // Quitting saves the seen flag; the new process and restart must then show no dialog
        // within 60 frames.
        App.Instance.SendMessage("OnApplicationQuit");
        TestGame.NewProcess();
        GameBuilder.Start();
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<MainLayer>() != null));
        GameBuilder.RunFrames(60);
        Assert.Null(TestGame.Shown<BaseDlg>());
    }

    [Fact]
    public void EscapeOpensTheExitDialogAndClosesTheNewestDialog()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        PressEscape();
        Assert.IsType<ExitDlg>(TestGame.Shown<BaseDlg>());
        PressEscape();
        Assert.Null(TestGame.Shown<BaseDlg>());

        // With the task dialog open, Escape closes it instead of opening the exit dialog.
        GameBuilder.Click("TaskBtn");
        PressEscape();
        Assert.Null(TestGame.Shown<BaseDlg>());
    }

    /// <summary>
    /// The key is held for one frame and released for the next, so each call is a fresh key-down
    /// rather than a held key.
    /// </summary>
    static void PressEscape()
    {
        Input.SetKey(KeyCode.Escape, true);
        StandIn.RunFrame();
        Input.SetKey(KeyCode.Escape, false);
        StandIn.RunFrame();
    }

    [Theory]
    [InlineData("TaskBtn", typeof(TaskDlg), "CloseBtn")]
    [InlineData("PlayerBtn", typeof(PlayerDlg), "GetBtn")]
    [InlineData("PlayerBtn", typeof(PlayerDlg), "ReturnBtn")]
    [InlineData("PlaneBtn", typeof(PlaneDlg), "GetBtn")]
    [InlineData("PlaneBtn", typeof(PlaneDlg), "ReturnBtn")]
    [InlineData("RankBtn", typeof(RankDlg), "CloseBtn")]
    [InlineData("DailyBtn", typeof(DailyDlg), "GetBtn")]
    [InlineData("DailyBtn", typeof(DailyDlg), "CloseBtn")]
    [InlineData("SetBtn", typeof(SetDlg), "CloseBtn")]
    public void MenuButtonsOpenTheirDialogsAndTheirButtonsCloseThem(string open, System.Type dialog, string close)
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        Assert.True(GameBuilder.Click(open));
        Assert.IsType(dialog, TestGame.Shown<BaseDlg>());
        Assert.True(GameBuilder.Click(close));
        Assert.Null(TestGame.Shown<BaseDlg>());
        // IsShowDlg must agree that no dialog is left.
        Assert.True(UIMgr.Instance.IsShowDlg() == false);
    }

    [Fact]
    public void TabTogglesShowTheirPanelAndImageAndHideTheOthers()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        var main = TestGame.Shown<MainLayer>();
        // The panel at index 1 is shown from the start; the loop ends on FireToggle so that panel
        // is revisited after the others.
        Assert.True(main.showUIs[1].activeSelf);
        foreach (var (toggle, i) in new[] { ("TaskToggle", 0), ("PlaneToggle", 2), ("RoleToggle", 3), ("FireToggle", 1) })
        {
            Assert.True(GameBuilder.Click(toggle));
            // Exactly the panel at index i is active; toHideObjs follows the same pattern.
            Assert.Equal(Enumerable.Range(0, 4).Select(j => j == i), main.showUIs.Select(p => p.activeSelf));
            Assert.Equal(Enumerable.Range(0, 4).Select(j => j == i), main.toHideObjs.Select(p => p.activeSelf));
        }
    }
}
