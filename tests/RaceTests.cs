/*
 * Runs whole races through the built scene and checks the results. Every horse gets a distinct
 * place, the player's line is highlighted, the winnings are the stake times the place multiplier,
 * and the camera ends on the chosen horse. Rules checks the multiplier tables, ordinal suffixes
 * and track layout directly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Presses the colour's button, runs the race to its end and returns that colour's horse.
    /// </summary>
    static Horse Run(Game game, string colour)
    {
        Assert.True(Scenes.Press(game, colour));
        Scenes.RunRace(game);
        return game.HorsesInfo.Single(info => info.HorseScripts.Name == colour).HorseScripts;
    }

    [Fact]
    public void RacePlacesEveryHorseAndPaysTheStakeTimesThePlaceMultiplier()
    {
        Game game = Scenes.BuildRace(null);
        Horse player = Run(game, "Green");

        string[] places = game.FinishText.Take(6).Select(text => text.text).ToArray();
        // Strips the lime highlight and keeps the first word, so each line must begin with its
        // ordinal, from "1st" to "6th".
        Assert.Equal(new[] { "1st", "2nd", "3rd", "4th", "5th", "6th" }, places.Select(place => place.Replace("<color=lime>", "").Split(' ')[0]));
        Assert.Equal(Scenes.Colours.OrderBy(name => name), places.Select(place => place.Split(' ')[1].Replace("</color>", "")).OrderBy(name => name));
        Assert.Equal("<color=lime>" + player.Place + game.getOrdinalSuffix(player.Place) + " Green</color>", places[player.Place - 1]);
        // A plain race stakes 10. The table is indexed by place, with index 0 unused; for example,
        // 2nd place gives 10 * 5 = 50.
        Assert.Equal((10 * new[] { 0, 10, 5, 2, 1, 1, 1 }[player.Place]).ToString(), game.FinishText[6].text);
        Assert.True(game.youWinText.activeSelf && game.buttoncollect.activeSelf);
        Assert.False(game.ButtonHorseOff.activeSelf);
        Assert.Equal(1, game.StartRaceAudio.plays);
        Assert.Equal(player.transform.position.x, Camera.main.transform.position.x);
        Assert.Equal(6, GUI.boxes.Count);
        Assert.All(GUI.boxes, box => Assert.Equal(467.93f, box.rect.x, 0.01f));

        game.Back();
        Assert.Equal("BrilliantBingoScene", SceneManager.loadedScene);
    }

    [Fact]
    public void BetGameStakesAndStoresTheCoinsAndPaysNothingFromFourthPlace()
    {
        Game game = Scenes.BuildRace(25);
        Horse player = Run(game, "Red");

        // In a bet game 4th to 6th place pay nothing; for example, 1st place with a stake of 25
        // gives 250, which is also stored as the coins.
        float wins = 25 * new[] { 0, 10, 5, 2, 0, 0, 0 }[player.Place];
        Assert.Equal(wins.ToString(), game.FinishText[6].text);
        Assert.Equal(wins, new BetScore().getCoins());
    }

    [Fact]
    public void Rules()
    {
        Game game = Scenes.BuildRace(null);
        Assert.Equal(new[] { 10, 5, 2, 1, 1 }, new[] { 1, 2, 3, 4, 6 }.Select(game.CheckMiltiplier));
        BetScore.isBetGame = true;
        Assert.Equal(new[] { 10, 5, 2, 0, 0 }, new[] { 1, 2, 3, 4, 6 }.Select(game.CheckMiltiplier));

        // 11, 12 and 13 take "th", while 21 takes "st".
        Assert.Equal(new[] { "st", "nd", "rd", "th", "th", "th", "th", "st" }, new[] { 1, 2, 3, 4, 11, 12, 13, 21 }.Select(game.getOrdinalSuffix));

        TrackManager track = GameObject.Find("Track").GetComponent<TrackManager>();
        Assert.Equal(30, track.TrackWidth);
        Assert.Equal(new[] { 0f, 10f, 20f }, Enumerable.Range(0, 3).Select(i => track.transform.GetChild(i).localPosition.x));
    }
}
