/*
 * Checks the dice screen end to end. A tap inside the area throws two dice, shows their total,
 * plays each sound once and lets Back pass the total to the coins. A tap outside, or a second tap,
 * throws nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene and one clock, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DiceTests
{
    [Fact]
    public void TapInsideThrowsTwoDiceAndBackHandsTheTotalOn()
    {
        AppDemo app = Scenes.BuildDice();
        Scenes.Tap(240, 400);

        int total = int.Parse(app.scoreText.text);
        Assert.InRange(total, 2, 12);
        Assert.True(app.endText.activeSelf);
        Assert.False(app.startText.activeSelf);
        Assert.Equal(1, app.RollAudio.plays);
        Assert.Equal(1, app.WinAudio.plays);
        // Once the dice are thrown, no start button box is drawn.
        Assert.Empty(GUI.boxes);

        app.Back();
        Assert.Equal(total, MemoryScore.coins);
        Assert.Equal(-9.81f, Physics.gravity.y);
        Assert.Equal("BrilliantBingoScene", SceneManager.loadedScene);
    }

    [Fact]
    public void TapOutsideOrSecondTapThrowsNothing()
    {
        AppDemo app = Scenes.BuildDice();
        // The screen grows after Start has already laid out the screen at 480x800.
        Screen.width = 960;
        Screen.height = 1600;
        Scenes.Tap(10, 10);

        Assert.Equal(0, app.RollAudio.plays);
        Assert.False(app.endText.activeSelf);
        Rect startButton = Assert.Single(GUI.boxes).rect;
        Assert.Equal((120f, 720f, 720f), (startButton.x, startButton.y, startButton.width));

        // Inside the game area that Start laid out on the 480x800 screen.
        Scenes.Tap(240, 1200);
        string score = app.scoreText.text;
        // A second tap inside the area neither throws again nor changes the score.
        Scenes.Tap(240, 1200);
        Assert.Equal(1, app.RollAudio.plays);
        Assert.Equal(score, app.scoreText.text);
    }
}
