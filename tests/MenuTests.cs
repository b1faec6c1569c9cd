/*
 * Checks the main menu and stage select by clicking buttons on a fresh host and reading the screen
 * that Screen cuts from the last "scene " line.
 */
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void PlayOpensTheStageSelect()
    {
        Assert.StartsWith("scene Select", Screen("click Button_Play"));
    }

    [Fact]
    public void SettingsShowsTheScoreWithAClick()
    {
        Select.p1score = Select.p2score = 0;
        // Do keeps the whole output, so the "sound click" line printed before the screen is not
        // cut away.
        string output = Do("click toSettings");
        Assert.Contains("sound click", output);
        Assert.Contains("text Canvas/Psettings/scores: 蓝方 0 : 0 红方", output);
        Assert.DoesNotContain("Psettings", Screen("click toSettings"));
    }

    [Fact]
    public void ResetScoreClearsTheScore()
    {
        Select.p1score = 3;
        Select.p2score = 1;
        Assert.Contains("蓝方 3 : 1 红方", Screen("click toSettings"));
        Assert.Contains("蓝方 0 : 0 红方", Screen("click Breloadscore"));
        Assert.Equal((0, 0), (Select.p1score, Select.p2score));
    }

    [Fact]
    public void AboutOpensAndCloses()
    {
        Assert.Contains("image Canvas/Pabout", Screen("click toAbout"));
        Assert.DoesNotContain("Pabout", Screen("click toAbout"));
    }

    /// <summary>
    /// Runs once for each stage button.
    /// </summary>
    [Theory]
    [InlineData("m1", "Game1")]
    [InlineData("m2", "Game2")]
    [InlineData("m3", "Game3")]
    public void StageButtonsOpenTheirStage(string button, string stage)
    {
        Assert.StartsWith("scene " + stage, Screen("click Button_Play", "click " + button));
    }

    [Fact]
    public void RandomOpensOneOfTheStages()
    {
        // The anchors pin exactly one of the three stage scenes as the first line.
        Assert.Matches("^scene Game[123]\n", Screen("click Button_Play", "click mr"));
        Assert.True(Select.israndomgame);
    }

    [Fact]
    public void QuickMatchOpensGame1()
    {
        Assert.StartsWith("scene Game1", Screen("click Button_Play", "click mf"));
        Assert.True(Select.isquickgame);
    }

    [Fact]
    public void ToMenuReturnsToTheMainMenu()
    {
        Assert.StartsWith("scene MainMenu", Screen("click Button_Play", "click toMenu"));
    }

    [Fact]
    public void ExitEndsTheRun()
    {
        // Quitting stops the host after that frame, so Command prints no screen.
        Do("click Button_Exit");
        Assert.False(host.Running);
    }

    [Fact]
    public void AHiddenButtonIsNotFoundAndTheRunGoesOn()
    {
        // Find only sees objects active in the hierarchy, so the score button under the closed
        // settings panel is not found; the host still prints the screen and keeps running.
        Assert.Contains("no active button Breloadscore", Do("click Breloadscore"));
        Assert.StartsWith("scene Select", Screen("click Button_Play"));
    }
}
