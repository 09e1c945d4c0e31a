using System.Collections.Generic;
using System.Linq;
using SYMETRO.SaveX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The race: its setup in the menu, the race to its winner and the series, the race's rules, and the colour schemes
// of runs, menus and races (jobs 9, 10 and 17).
public static class Race
{
    // The names in the race setup's player list, in order.
    public static string[] Names(string screen) =>
        screen.Split('\n').Where(l => l.StartsWith("  Name: ")).Select(l => l.Substring(8)).ToArray();

    public static KeepItRollingPlayer Racer(string name) =>
        Object.FindObjectsOfType<KeepItRollingPlayer>().Single(p => p.GetComponent<PlayerName>().MyName == name);

    // From the menu's race setup with the given joysticks plugged in (and one of them unplugged again), into the race;
    // then on until a stall would end a racer (3 s of game time after the racers start, past the slow start).
    public static Commands Start(int pads, System.Action beforeMenu = null, int unplugged = 0)
    {
        var game = Play.Boot();
        game.Run("wait 1.5");
        beforeMenu?.Invoke();
        for (int i = 1; i <= pads; i++) game.Run("pad " + i + " connect");
        if (unplugged > 0) game.Run("pad " + unplugged + " disconnect");
        game.Run("click Race");
        game.Run("wait 1");
        game.Run("click Race");
        game.Run("frames 3");
        Assert.Equal("Game", EngineHost.SceneName);
        Assert.Equal(unplugged > 0 ? pads : pads + 1, Object.FindObjectsOfType<KeepItRollingPlayer>().Length);
        float start = Time.time;
        Assert.True(Play.Until(game, () => Time.time > start + 3.1f, 15));
        return game;
    }

    // The racers still rolling, the last one first.
    public static string[] Rolling() => Object.FindObjectsOfType<KeepItRollingPlayer>().Where(p => !p.DoStop)
        .OrderBy(p => p.transform.position.x).Select(p => p.GetComponent<PlayerName>().MyName).ToArray();

    // Stalled racers stop where they are (and become walls for those behind them).
    public static void Stall(params string[] names)
    {
        foreach (var name in names) Racer(name).GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}

public class GameRace
{
    [Fact]
    public void TheRaceSetupListsThePlayersWithAControllerTakesNamesColoursAndWinsAndNeedsTwoToRace()
    {
        var game = Play.Boot();
        game.Run("wait 1.5");
        game.Run("click Race");
        game.Run("wait 1");
        var screen = game.Run("show");
        Assert.Contains("[RaceSetup]", screen);
        Assert.Equal(new[] { "PLAYER 1" }, Race.Names(screen));

        // With one player, Race shows the help that asks for a second one.
        game.Run("click Race");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.Equal("Menu", EngineHost.SceneName);
        Assert.Contains("[MorePlayersHelp]\n  Title: MORE PLAYERS\n  Line1: A RACE NEEDS AT LEAST TWO PLAYERS.\n", screen);
        Assert.DoesNotContain("[RaceSetup]", screen);
        game.Run("click Continue");
        game.Run("wait 1");
        Assert.Contains("[RaceSetup]", game.Run("show"));

        game.Run("pad 1 connect");
        game.Run("pad 2 connect");
        Assert.Equal(new[] { "PLAYER 1", "PLAYER 2", "PLAYER 3" }, Race.Names(game.Run("show")));
        game.Run("pad 2 disconnect");
        Assert.Equal(new[] { "PLAYER 1", "PLAYER 2" }, Race.Names(game.Run("show")));

        // Player 1 renames, player 2 takes the next colour; both are kept.
        game.Run("key N");
        game.Run("type Alice");
        game.Run("pad 1 ChangeColor");
        Assert.Equal(new[] { "ALICE", "PLAYER 2" }, Race.Names(game.Run("show")));
        Assert.Equal("Alice", SaveFactory.SaveFile.GetString("Player0Name", ""));
        Assert.Equal(2, SaveFactory.SaveFile.GetInt("Player1Color", 0));
        var rows = Object.FindObjectsOfType<ActivePlayerDisplay>();
        Assert.Equal(Assets.PlayerSchemes[2].PlayerColor1, rows[1].GetComponentsInChildren<Image>()[1].color);

        var wins = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            wins.Add(game.Run("show").Split('\n').Single(l => l.StartsWith("  WinsNeededLabel: ")).Substring(19));
            game.Run("click WinsNeeded");
        }
        Assert.Equal(new[] { "3 WINS NEEDED", "5 WINS NEEDED", "10 WINS NEEDED", "NO WIN LIMIT" }, wins);
        Assert.Equal(3, SaveFactory.CryptedSaveFile.GetInt("goal", 0));

        game.Run("click Help");
        game.Run("wait 1");
        Assert.Contains("[RaceHelp]\n  Title: HOW TO RACE\n", game.Run("show"));
        game.Run("click Continue");
        game.Run("wait 1");
        game.Run("click Back");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.Contains("[MainMenu]", screen);
        Assert.DoesNotContain("[RaceSetup]", screen);

        // The race starts a series; back in the menu its wins show, and Reset ends it.
        game.Run("click Race");
        game.Run("wait 1");
        game.Run("click Race");
        game.Run("frames 1");
        Assert.Equal("Game", EngineHost.SceneName);
        Assert.True(NextGameMode.Instance.Multiplayer);

        // The slow start: 1 s at 5 % speed, then up to full speed in 2 s, held by a pause.
        game.Run("wait 2");
        Assert.InRange(Time.timeScale, 0.3f, 0.7f);
        game.Run("click Pause");
        game.Run("wait 2");
        game.Run("click Continue");
        Assert.InRange(Time.timeScale, 0.3f, 0.7f);
        game.Run("wait 1.1");
        Assert.Equal(1f, Time.timeScale);
        game.Run("click Pause");
        game.Run("click PauseMenu");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.Contains("  CurrentGoal: 3 WINS NEEDED\n", screen);
        Assert.Equal(2, screen.Split('\n').Count(l => l == "  Wins: 0 WINS"));
        Assert.Contains("buttons: ResetWins, Race, Help, Back", screen);
        game.Run("click ResetWins");
        screen = game.Run("show");
        Assert.DoesNotContain("  Wins: ", screen);
        Assert.Contains("buttons: WinsNeeded, Race, Help, Back", screen);
        Assert.False(SaveFactory.CryptedSaveFile.HasKey("HasGame"));
    }

    [Fact]
    public void TheLastRacerRollingWinsTheResultsCountTheWinsAndTheSeriesWinnerResetsThem()
    {
        // A series to 3 wins in which both players have won twice: player 1 at the keyboard and player 3 at joystick 2,
        // joystick 1 unplugged.
        var game = Race.Start(2, () =>
        {
            MultiplayerSavedRoundManager.Instance.HasACurrentSavedGame = true;
            ActivePlayerManager.SaveWins(0, 2);
            ActivePlayerManager.SaveWins(2, 2);
        }, 1);
        game.Run("pad 2 Jump");
        Assert.Equal(2, Race.Racer("Player 3").GetComponent<TokenBank>().CurrentTokens);
        Assert.Equal(3, Race.Racer("Player 1").GetComponent<TokenBank>().CurrentTokens);
        var (loser, winner) = (Race.Rolling()[0], Race.Rolling()[1]);
        Race.Stall(loser);
        game.Run("frames 3");
        Assert.Equal(0.25f, Time.timeScale);
        (loser, winner) = (loser.ToUpperInvariant(), winner.ToUpperInvariant());
        Assert.Contains("  WinnerText: " + winner + " HAS WON THIS ROUND!\n", game.Run("show"));

        // Then the results, and at once the series winner's screen; the wins are reset. The camera has zoomed out to 10.
        game.Run("wait 4.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.InRange(Camera.main.orthographicSize, 9.5f, 10f);
        var screen = game.Run("show");
        Assert.Contains("[FinalRaceWinnerGUI]\n  FinalWinnerText: " + winner + " HAS WON!\n", screen);
        Assert.DoesNotContain("[RaceFinishGUI]", screen);
        Assert.False(SaveFactory.CryptedSaveFile.HasKey("0_Wins") || SaveFactory.CryptedSaveFile.HasKey("2_Wins"));
        Assert.False(MultiplayerSavedRoundManager.Instance.HasACurrentSavedGame);

        game.Run("click FinalBack");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.Contains("[RaceFinishGUI]\n  RaceWinnerText: " + winner + " HAS WON THIS ROUND!\n", screen);
        int died = (int)GameController.Instance.getSecondsRunning();
        Assert.Contains("  StatName: " + winner + "\n  StatTime: WIN\n  StatWins: 3 WINS\n" +
            "  StatName: " + loser + "\n  StatTime: 00:0" + died + "\n  StatWins: 2 WINS\n", screen);
        Assert.DoesNotContain("RaceAgain", screen);
        game.Run("click RaceMenu");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.Contains("[RaceSetup]", screen);
        Assert.Contains("buttons: WinsNeeded, Race", screen);
    }

    [Fact]
    public void RacersOutOneByOneOrAtOnceLeaveOneWinnerAndWithNoWinLimitTheWinsJustCount()
    {
        // A series with no win limit in which each player has won 9 times.
        var game = Race.Start(2, () =>
        {
            MultiplayerSavedRoundManager.Instance.HasACurrentSavedGame = true;
            MultiplayerSavedRoundManager.Instance.Goal = 0;
            for (int i = 0; i < 3; i++) ActivePlayerManager.SaveWins(i, 9);
        });
        var names = Race.Rolling();
        Race.Stall(names[0]);
        game.Run("frames 2");
        int first = (int)GameController.Instance.getSecondsRunning();
        game.Run("wait 1.2");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(names.Skip(1), Race.Rolling());

        // The last two stall in the same step: one of them is out, the other wins.
        Race.Stall(names[1], names[2]);
        game.Run("frames 3");
        Assert.Equal(0.25f, Time.timeScale);
        names = names.Select(n => n.ToUpperInvariant()).ToArray();
        var text = game.Run("show").Split('\n').Single(l => l.StartsWith("  WinnerText: "));
        var (winner, loser) = text.Contains(names[1]) ? (names[1], names[2]) : (names[2], names[1]);
        Assert.Equal("  WinnerText: " + winner + " HAS WON THIS ROUND!", text);

        // A second zoom takes over from the finish's zoom to 10.
        Camera.main.GetComponent<ZoomLerp>().LerpToZoom(6);
        game.Run("wait 4.5");
        Assert.InRange(Camera.main.orthographicSize, 6f, 7f);
        var screen = game.Run("show");
        int last = (int)GameController.Instance.getSecondsRunning();
        Assert.Contains("[RaceFinishGUI]\n  RaceWinnerText: " + winner + " HAS WON THIS ROUND!\n", screen);
        Assert.Contains("  StatName: " + winner + "\n  StatTime: WIN\n  StatWins: 10 WINS\n" +
            "  StatName: " + loser + "\n  StatTime: 00:0" + last + "\n  StatWins: 9 WINS\n" +
            "  StatName: " + names[0] + "\n  StatTime: 00:0" + first + "\n  StatWins: 9 WINS\n", screen);
        Assert.DoesNotContain("[FinalRaceWinnerGUI]", screen);
        Assert.Contains("RaceAgain, RaceMenu, ResetWins", screen);
        Assert.Equal(new[] { 9, 9, 10 }, Enumerable.Range(0, 3).Select(ActivePlayerManager.GetWins).OrderBy(w => w));
    }

    [Fact]
    public void TheColoursFollowThePointsTheMenuShowsTheBestOnesAndRacersKeepTheirPlayersColours()
    {
        var game = Play.Boot();
        var schemes = Assets.Schemes;
        game.Run("wait 1.5");
        Highscore.checkAndSaveNewScore(420);
        SaveFactory.SaveFile.SetInt("times_showed_instructionsv2", 2);
        game.Run("scene Menu");
        game.Run("frames 2");
        Assert.Equal(schemes[2].Color2, Camera.main.backgroundColor);

        game.Run("click Start");
        game.Run("frames 2");
        var ground = Object.FindObjectOfType<SegmentInstance>().GetComponentInChildren<SpriteRenderer>();
        var ball = Roll.Ball.GetComponent<SpriteRenderer>();
        var points = Object.FindObjectOfType<PointsGUI>().GetComponent<Text>();
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(schemes[i].Color1, Assets.WorldMaterial.color);
            Assert.Equal(schemes[i].Color1, ground.color);
            Assert.Equal(schemes[i].Color2, Camera.main.backgroundColor);
            Assert.Equal(schemes[i].PlayerColor1, ball.color);
            Assert.Equal(schemes[i].ThemedInterfaceText, points.color);
            PointsAccumulator.Instance.addBonusPoints(150);
            game.Run("frames 2");
        }

        // A race takes one of the schemes whatever the points; each racer has its player's colour.
        game.Run("pad 1 connect");
        game.Run("click Pause");
        game.Run("click PauseMenu");
        game.Run("wait 1");
        game.Run("click Race");
        game.Run("wait 1");
        game.Run("click Race");
        game.Run("frames 3");
        Assert.True(NextGameMode.Instance.Multiplayer);
        var scheme = ColorSchemeSwitcher.Instance.LastScheme;
        Assert.Contains(scheme, schemes);
        Assert.Equal(scheme.Color2, Camera.main.backgroundColor);
        PointsAccumulator.Instance.addBonusPoints(1000);
        game.Run("frames 2");
        Assert.Same(scheme, ColorSchemeSwitcher.Instance.LastScheme);
        Assert.Equal(Assets.PlayerSchemes[0].PlayerColor1, Race.Racer("Player 1").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Assets.PlayerSchemes[1].PlayerColor1, Race.Racer("Player 2").GetComponent<SpriteRenderer>().color);
    }
}
