/*
 * Checks the main menu through the Play helper's text commands. Each test loads scene 0, clicks
 * UIManger or Scenemanager methods, sets fields and advances time. It then asserts on panels,
 * labels, captured output and the static Difficulty values handed to the match scenes. All tests
 * share one engine world, with its statics and PlayerPrefs, so each sets the state it depends on
 * before loading.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void SplashHidesAfterFiveSecondsOnTheFirstMenuLoadOnly()
    {
        // Writes UIManger's private static started field through reflection, since static values
        // persist from earlier tests in the same run.
        typeof(UIManger).GetField("started", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        // At 4.9 seconds the splash is still up; the extra 0.2 seconds below crosses the
        // five-second mark at 5.1.
        string log = Output("load 0", "wait 4.9");
        var ui = Find<UIManger>();
        Assert.Contains("Analytics: screen MainMenu", log);
        Assert.True(ui.splashPanel.activeSelf && ui.mainPanel.activeSelf && !ui.ModePanel.activeSelf);
        Do("wait 0.2");
        Assert.False(ui.splashPanel.activeSelf);
        // A second load of the menu must not show the splash again, even right after loading.
        Do("load 0", "wait 0.1");
        Assert.False(Find<UIManger>().splashPanel.activeSelf);
    }

    [Fact]
    public void DifficultySliderSetsLevelAndLabel()
    {
        Do("load 0");
        var ui = Find<UIManger>();
        // Each tuple holds a slider value, the label it should show and the level it should store.
        foreach (var (value, label, level) in new[] { (3, "Hard", 3), (1, "Easy", 1), (2, "Normal", 2) })
        {
            Do($"set Slider value {value}", "click UIManger SetDiffuculty");
            Assert.Equal((label, level), (ui.dText.text, Difficulty.level));
        }
        // Value 4 is outside the 1 to 3 cases above and is expected to fall back to Normal, level
        // 2.
        Do("set Slider value 4", "click UIManger SetDiffuculty");
        Assert.Equal(("Normal", 2), (ui.dText.text, Difficulty.level));
    }

    [Theory]
    [InlineData("5", 5)]
    [InlineData("0", 2)]
    public void GoalsInputSetsGoalsOrTwo(string text, int goals)
    {
        Do("load 0");
        // The text is written straight into the field before the click, so SetRounds reads it from
        // there.
        Find<UIManger>().roundsText.text = text;
        Do("click UIManger SetRounds");
        Assert.Equal(goals, Difficulty.goals);
    }

    [Fact]
    public void LockedCarShowsTheNoticeAndTheWonCarGoesToTheMatch()
    {
        // With Won set to 1, the test expects car index 2 to be refused and index 1 to be
        // accepted.
        PlayerPrefs.SetInt("Won", 1);
        Difficulty.CarIndex = 0;
        Do("load 0", "set RCCCarChange activeObjectIdx 2", "click UIManger ToModeSelect", "wait 1.5");
        var ui = Find<UIManger>();
        // After 1.5 seconds the notice is fully opaque and the menu has not moved on; three
        // seconds later it has faded below 0.05.
        Assert.Equal(1, ui.WinTornametsImage.color.a);
        Assert.True(ui.mainPanel.activeSelf && !ui.ModePanel.activeSelf);
        Do("wait 3");
        Assert.True(ui.WinTornametsImage.color.a < 0.05f);
        Do("set RCCCarChange activeObjectIdx 1", "click UIManger ToModeSelect");
        Assert.True(!ui.mainPanel.activeSelf && ui.ModePanel.activeSelf);
        Assert.Equal(1, Difficulty.CarIndex);
    }

    [Fact]
    public void ModePanelsSwitchAndTournamentTwoUnlocksAfterTournamentOne()
    {
        Do("load 0", "click Scenemanager QuickMatchSetup");
        var scenes = Find<Scenemanager>();
        Assert.True(scenes.QuickMatchPanel.activeSelf && !scenes.ModeSelection.activeSelf && !scenes.tornamentSelectionPanel.activeSelf);
        Do("click Scenemanager ModeSelect");
        Assert.True(!scenes.QuickMatchPanel.activeSelf && scenes.ModeSelection.activeSelf);
        PlayerPrefs.SetInt("Won", 0);
        // The button state is checked again after each click, so the test clicks TornamentSelct
        // again after changing Won.
        Do("click Scenemanager TornamentSelct");
        Assert.True(scenes.tornamentSelectionPanel.activeSelf && !scenes.ModeSelection.activeSelf);
        Assert.False(scenes.tornament2.interactable);
        PlayerPrefs.SetInt("Won", 1);
        Do("click Scenemanager TornamentSelct");
        Assert.True(scenes.tornament2.interactable);
    }

    [Fact]
    public void QuickMatchAndRestartLoadSceneOneAfterAnAdAndMenuLoadsSceneZero()
    {
        // Tournament values are set first to show that PlayGame resets them to quick-match values,
        // false and 1.
        Difficulty.tornament = true;
        Difficulty.matches = 3;
        Do("load 0", "click Scenemanager PlayGame");
        Assert.True(Find<Scenemanager>().loading.activeSelf);
        Assert.Contains("Ad: interstitial shown", Output("wait 0.6"));
        Assert.Equal(("QuickMatch", false, 1), (SceneManager.GetActiveScene().name, Difficulty.tornament, Difficulty.matches));
        // The time scale a finished match leaves; the new match resets it, so it is set again.
        var game = Find<GameManger>();
        Time.timeScale = 0.04f;
        Assert.Contains("Ad: interstitial shown", Output("click Scenemanager Restart", "wait 0.6"));
        // A different GameManger instance shows the match scene was really reloaded.
        Assert.NotSame(game, Find<GameManger>());
        Time.timeScale = 0.04f;
        Do("click Scenemanager MainMenu", "wait 0.6");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TournamentStartAndRestartLoadSceneTwoWithItsGoalsAndMatches()
    {
        // Goals of 7 must be replaced by tournament 2's own value of 2.
        Difficulty.goals = 7;
        Do("load 0", "click Scenemanager PlayTonament 2", "wait 0.6");
        Assert.Equal(("Tournament", 2, 2, 2, true), (SceneManager.GetActiveScene().name, Difficulty.goals,
            Difficulty.matches, Difficulty.tornamentId, Difficulty.tornament));
        // Changing goals and matches before the restart shows that RestartTornament reapplies 2
        // and 2 rather than keeping the current values.
        Difficulty.goals = 9;
        Difficulty.matches = 1;
        var game = Find<GameManger>();
        Time.timeScale = 0.04f;
        Do("click Scenemanager RestartTornament", "wait 0.6");
        Assert.NotSame(game, Find<GameManger>());
        Assert.Equal(("Tournament", 2, 2, 2), (SceneManager.GetActiveScene().name, Difficulty.goals, Difficulty.matches, Difficulty.tornamentId));
    }
}
