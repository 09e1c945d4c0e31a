using System.Linq;
using SYMETRO.SaveX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The single-player run and what happens in it: the run itself, the ball's control, the level pieces, the game over,
// the pause, the achievements and the video recording (jobs 3 to 8 and 16).
public static class Roll
{
    // Boots the game and presses Start. hintsSeen: the first two runs' instructions are over (as after two runs), so
    // the HUD shows from the start.
    public static Commands Start(bool hintsSeen = true, string saveFolder = null)
    {
        var game = Play.Boot(saveFolder);
        game.Run("wait 1.5");
        if (hintsSeen) SaveFactory.SaveFile.SetInt("times_showed_instructionsv2", 2);
        game.Run("click Start");
        game.Run("frames 1");
        Assert.Equal("Game", EngineHost.SceneName);
        return game;
    }

    public static KeepItRollingPlayer Ball => Object.FindObjectOfType<KeepItRollingPlayer>();
    public static Rigidbody2D Body => Ball.GetComponent<Rigidbody2D>();
    public static float Points => PointsAccumulator.Instance.Points;

    // The ball runs into a wall: its forward speed is gone (a stall ends the run once the ball has had 3 s to roll).
    public static void Stall(Commands game)
    {
        Body.velocity = Vector2.zero;
        game.Run("frames 2");
    }

    static int placed;

    // A copy of one of the game's own segment prefabs (pooled: from the map's pool, as the map takes them), set up high above the map (and the given distance ahead) with its
    // slope, with the ball put at (x, y) on it, rolling at (vx, vy) along it, and the camera on the ball.
    public static Transform Place(string segment, float x, float y, float vx, float vy = 0, float ahead = 0, bool pooled = false)
    {
        var prefab = Object.FindObjectOfType<MapGenerator>().mapSegments.First(s => s.name == segment);
        var copy = pooled ? Object.FindObjectOfType<GameObjectPool>().requestInstance(prefab.transform) : Object.Instantiate(prefab).transform;
        copy.gameObject.SetActive(true);
        copy.position = new Vector3(Ball.transform.position.x + ahead, 100 + 40 * (++placed % 10), 0);
        copy.rotation = Object.FindObjectOfType<MapHolder>().transform.rotation;
        Ball.transform.position = copy.TransformPoint(new Vector3(x, y, 0));
        Body.velocity = copy.rotation * new Vector3(vx, vy, 0);
        var p = Ball.transform.position;
        Camera.main.transform.position = new Vector3(p.x + 2, p.y + 2, -10);
        return copy;
    }

    public static Transform Child(Transform t, string name) => t.GetComponentsInChildren<Transform>().First(c => c.name == name);

    public static int Count(string logLine) => EngineHost.LogLines.Count(l => l == logLine);
}

public class GameRun
{
    [Fact]
    public void ARunRollsOnAMapOfSegmentsScoresItsDistanceAndShowsTheHudAfterTheFirstRunsInstructions()
    {
        var game = Play.Boot();
        game.Run("wait 1.5");
        Highscore.checkAndSaveNewScore(5000);
        SaveFactory.SaveFile.SetInt("times_showed_instructionsv2", 1);
        game.Run("click Start");
        game.Run("frames 1");
        var screen = game.Run("show");
        Assert.Contains("[Instructions]\n  InstructionsText: <size=12>Instructions:</size> / Press jump to jump\n", screen);
        Assert.DoesNotContain("[InGameGUI]", screen);

        float x0 = Roll.Ball.transform.position.x;
        game.Run("wait 3");
        var ball = Roll.Ball;
        Assert.InRange(ball.Velocity.x, 8f, 20f);
        Assert.InRange(Roll.Points, 9.5f * (ball.transform.position.x - x0), 10.5f * (ball.transform.position.x - x0));
        var camera = Camera.main.transform.position;
        Assert.InRange(camera.x - ball.transform.position.x, 0f, 8f);

        // The map: segments end to end along the slope, the first ones easy, and always two screens ahead of the camera.
        var segments = Object.FindObjectsOfType<SegmentInstance>().OrderBy(s => s.transform.localPosition.x).ToList();
        Assert.Equal(0, segments[0].originalPrefab.hardness);
        for (int i = 1; i < segments.Count; i++)
            Assert.Equal(segments[i - 1].originalPrefab.totalBounds.extents.x + segments[i].originalPrefab.totalBounds.extents.x,
                segments[i].transform.localPosition.x - segments[i - 1].transform.localPosition.x, 3);
        var last = segments.Last();
        Assert.True(last.transform.position.x - last.originalPrefab.totalBounds.extents.x >= camera.x + 2 * Camera.main.orthographicSize * 2 * 16 / 9f - 1);

        // After 10 s the instructions end and count as shown twice; the HUD comes back.
        game.Run("wait 7.2");
        Assert.Equal(2, SaveFactory.SaveFile.GetInt("times_showed_instructionsv2", 0));
        game.Run("wait 4");
        screen = game.Run("show");
        int points = (int)Roll.Points;
        Assert.InRange(points, 1000, 4999);
        Assert.Contains("[InGameGUI]\n  Points: " + points + "\n  PointsFiller: 00\n", screen);
        Assert.Contains("  Speed: " + Roll.Body.velocity.x.ToString("0.0") + "\n", screen);
        Assert.Contains("  Time: 00:14\n  Highscore: Until highscore: " + (5000 - points) + "\n", screen);
        Assert.True(Object.FindObjectsOfType<SegmentInstance>().Length > segments.Count);
    }

    [Fact]
    public void JumpDoubleJumpDiveAndBoostFromKeysOrSwipesCostTokensThatLandingRefillsAndASpeedFloorHolds()
    {
        var game = Roll.Start();
        game.Run("wait 1");
        var body = Roll.Body;
        var bank = Roll.Ball.GetComponent<TokenBank>();
        var indicators = Roll.Ball.GetComponentsInChildren<PlayerTokenIndicator>().Select(t => t.transform).ToList();
        Assert.Equal(3, bank.CurrentTokens);

        var v = body.velocity;
        game.Run("key Space");
        Assert.Equal(2, bank.CurrentTokens);
        Assert.True(body.velocity.y > v.y + 8);
        game.Run("frames 10");
        v = body.velocity;
        game.Run("key W");
        Assert.Equal(1, bank.CurrentTokens);
        Assert.True(body.velocity.y > v.y + 8);
        var beforeBoost = body.velocity;
        game.Run("key D");
        Assert.Equal(0, bank.CurrentTokens);
        Assert.True(body.velocity.x > beforeBoost.x + 15);
        v = body.velocity;
        game.Run("key UpArrow");
        Assert.True(body.velocity.y < v.y);
        game.Run("wait 0.6");
        Assert.All(indicators, t => Assert.Equal(Vector3.zero, t.localScale));

        // Landing refills the tokens and the indicators grow back; the boost has faded to the speed before it.
        game.Run("wait 2");
        Assert.InRange(body.velocity.x, beforeBoost.x - 2, beforeBoost.x + 2);
        Assert.Equal(3, bank.CurrentTokens);
        Assert.All(indicators, t => Assert.Equal(0.25f, t.localScale.x, 3));

        // A tap jumps, a swipe down dives, a swipe to the right boosts.
        v = body.velocity;
        game.Run("mouse down 640 360");
        game.Run("mouse up 640 360");
        Assert.Equal(2, bank.CurrentTokens);
        Assert.True(body.velocity.y > v.y + 8);
        game.Run("frames 1");
        v = body.velocity;
        game.Run("mouse down 640 600");
        game.Run("mouse move 640 400");
        Assert.Equal(1, bank.CurrentTokens);
        Assert.True(body.velocity.y < v.y - 20);
        game.Run("mouse up 640 400");
        game.Run("frames 1");
        int tokens = bank.CurrentTokens;
        v = body.velocity;
        game.Run("mouse down 300 360");
        game.Run("mouse move 600 360");
        Assert.Equal(tokens - 1, bank.CurrentTokens);
        Assert.True(body.velocity.x > v.x + 15);

        // Far along the map, a ball slower than the speed floor (12 from 400 on) is pushed up to it.
        game.Run("wait 1.2");
        Roll.Place("Flat", -14, 0.5f, 6, 0, 400);
        game.Run("wait 1.2");
        Assert.InRange(body.velocity.x, 11.5f, 14f);
    }

    [Fact]
    public void AStarABlockLandedOnAndTheHourglassGiveTheirBonusesHintsAndSlowMotion()
    {
        var game = Roll.Start();
        game.Run("wait 0.5");
        var bonuses = new System.Collections.Generic.List<float>();
        PointsAccumulator.Instance.OnAddedBonusPoints += bonuses.Add;

        // Landed on from above, a block gives 10 points, bounces the ball up and sinks away.
        var obstacle = Roll.Place("Block", 3.8f, 2.2f, 4, -3).GetComponentInChildren<HitOnTopCollisionController>().transform;
        game.Run("frames 10");
        Assert.Equal(new[] { 10f }, bonuses);
        Assert.True(Roll.Body.velocity.y > 2);
        Assert.Contains("  PointsBonus: + 10\n", game.Run("show"));
        game.Run("wait 0.6");
        Assert.Equal(-0.25f, obstacle.localPosition.y, 2);

        // A star gives 100 points; the first star seen shows its hint, once for good.
        Roll.Place("Stars", -8, 0.5f, 10);
        game.Run("frames 20");
        Assert.Equal(new[] { 10f, 100f }, bonuses);
        Assert.Contains("InstructionsText: <size=12>Instructions:</size> / Collect the star for bonus points\n", game.Run("show"));
        Assert.Equal(1, SaveFactory.SaveFile.GetInt("showed_star_instructions", 0));

        // The hourglass halves the game's speed for 2 s of game time, and shows its hint; a pause keeps the slow motion.
        var glass = Roll.Place("Hourglass", -13, 0.5f, 10, pooled: true);
        game.Run("frames 20");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.01f, Time.fixedDeltaTime, 4);
        Assert.Contains("/ The hourglass slows time down\n", game.Run("show"));
        game.Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        game.Run("wait 1");
        game.Run("key Escape");
        Assert.Equal(0.5f, Time.timeScale);
        Roll.Place("Flat", -14, 0.5f, 10);
        game.Run("wait 3.5");
        Assert.Equal(0.5f, Time.timeScale);
        game.Run("wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime, 4);

        // Back in the map's pool and taken again, the same hourglass slows time again.
        Object.FindObjectOfType<GameObjectPool>().addInstanceToPool(glass);
        Assert.Same(glass, Roll.Place("Hourglass", -13, 0.5f, 10, pooled: true));
        game.Run("frames 20");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(GameController.Instance.isGameOver());
    }

    [Fact]
    public void ThePortalTheAcceleratorThePredictorTheStarTrailAndMovingAndFallingPlatformsAct()
    {
        var game = Roll.Start();
        game.Run("wait 0.5");

        var portal = Roll.Place("Portal", -11, 0.5f, 10);
        game.Run("frames 15");
        Assert.InRange(Vector2.Distance(Roll.Ball.transform.position, Roll.Child(portal, "PortalExit").position), 0f, 1.5f);

        Roll.Place("Accelerator", -13, 0.5f, 10);
        game.Run("frames 10");
        Assert.InRange(Roll.Body.velocity.x, 33f, 36f);

        var predictor = Roll.Place("Predictor", -14, 0.5f, 10);
        game.Run("frames 20");
        var line = Object.FindObjectOfType<PredictTrajectoryRender>().GetComponent<LineRenderer>();
        Assert.Equal(8, line.positionCount);
        var expected = Roll.Body.position + Roll.Body.velocity * 0.25f;
        Assert.InRange(Vector2.Distance(line.GetPosition(0), expected), 0f, 0.3f);
        // Touched again, the pickup gives a second predictor; each goes 5 s after its own touch (checked at the end).
        Roll.Ball.transform.position = predictor.TransformPoint(new Vector3(-14, 0.5f, 0));
        game.Run("frames 20");
        Assert.Equal(2, Object.FindObjectsOfType<PredictTrajectoryRender>().Length);

        // The star trail puts stars ahead of the ball.
        int stars = Object.FindObjectsOfType<BonusStar>().Length;
        Roll.Place("StarTrail", -10, 0.5f, 10);
        game.Run("frames 20");
        var spawned = Object.FindObjectsOfType<BonusStar>().Skip(stars).ToList();
        Assert.NotEmpty(spawned);
        Assert.All(spawned, star => Assert.True(star.transform.position.x > Roll.Ball.transform.position.x));

        var bridge = Roll.Place("Bridge", -12, 0.5f, 10);
        game.Run("wait 0.5");
        Assert.Equal(-0.5f, Roll.Child(bridge, "BodenBruecke").localPosition.y, 1);

        // A crumbling piece falls once the ball has rolled off it, the next one not while the ball is on it.
        var pieces = Roll.Place("Crumble", -3.5f, 0.5f, 10).GetComponentsInChildren<Rigidbody2D>();
        game.Run("wait 0.6");
        Assert.True(pieces[0].transform.localPosition.y < -0.6f);
        Assert.True(pieces[1].isKinematic);

        game.Run("wait 4");
        Assert.Empty(Object.FindObjectsOfType<PredictTrajectoryRender>());
    }

    [Fact]
    public void TheBallsTrailGrowsWithItsSpeedAndShrinksAgainWhenItSlows()
    {
        var game = Roll.Start();
        var trail = Roll.Ball.GetComponent<PlayerTrail>();
        Roll.Place("Flat", -14, 0.5f, 35);
        game.Run("wait 1");
        float fast = trail.trailSmall.time;
        Assert.InRange(fast, 0.3f, 1f);
        Roll.Body.velocity = Roll.Body.velocity.normalized * 4;
        game.Run("wait 0.5");
        Assert.InRange(trail.trailSmall.time, 0f, fast * 0.75f);
    }

    [Fact]
    public void AStallOrAFallIntoTheCatcherEndsTheRunWithItsScoreSavedPostedAndShown()
    {
        var game = Roll.Start();
        game.Run("wait 3.2");
        Roll.Stall(game);
        int best = (int)Roll.Points;
        long speed = (long)Roll.Ball.getMaxXSpeed();
        game.Run("wait 1");
        var screen = game.Run("show");
        Assert.Contains("[GameOverGUI]\n  GameOverTitle: GAME OVER\n", screen);
        Assert.Contains("  GameOverPoints: " + best + "\n", screen);
        Assert.Contains("buttons: Again, Menu, Leaderboard, WatchRecord\n", screen);
        Assert.DoesNotContain("[InGameGUI]", screen);
        Assert.Equal(best, Highscore.getHighscore());
        Assert.Equal(new[] { ("YOUR_GPLAY_LEADERBOARD_POINTS_ID", (long)best), ("YOUR_GPLAY_LEADERBOARD_VELOCITY_ID", speed) },
            Social.ReportedScores);

        // Again: the next run falls into a gap's catcher.
        game.Run("click Again");
        game.Run("wait 0.5");
        Assert.Equal(0, (int)GameController.Instance.getSecondsRunning());
        Roll.Place("Gap", 0, -5, 0, -10);
        game.Run("frames 20");
        Assert.True(GameController.Instance.isGameOver());
        int points = (int)Roll.Points;
        Assert.True(points < best);
        Assert.Contains("  GameOverPoints: " + points + "\n", game.Run("show"));
        Assert.Equal(best, Highscore.getHighscore());
        Assert.Equal(4, Social.ReportedScores.Count);

        game.Run("click Leaderboard");
        Assert.Contains("Social leaderboards: 4 scores reported", EngineHost.LogLines);
        game.Run("click Menu");
        game.Run("wait 1");
        Assert.Equal("Menu", EngineHost.SceneName);
        Assert.Contains("  Score: " + best + "\n", game.Run("show"));
        // The song from the start plays on: songs change only each minute.
        Assert.Single(EngineHost.LogLines, l => l.StartsWith("AudioSource.Play Song"));

        // The highscore is on disk: a new start of the game shows it.
        game = Play.Boot(Play.SaveFolder);
        game.Run("wait 1.5");
        Assert.Contains("  Score: " + best + "\n", game.Run("show"));
    }

    [Fact]
    public void ThePauseButtonEscapeOrTheAppGoingAwayStopTimeUntilContinueOrTheMenu()
    {
        var game = Roll.Start();
        game.Run("wait 0.5");
        game.Run("click Pause");
        Assert.Equal(0f, Time.timeScale);
        var x = Roll.Ball.transform.position.x;
        game.Run("wait 1");
        Assert.Equal(x, Roll.Ball.transform.position.x);
        var screen = game.Run("show");
        Assert.Contains("[PauseGUI]\n  PauseTitle: PAUSED\n", screen);
        Assert.Contains("buttons: Continue, PauseMenu", screen);
        game.Run("click Continue");
        Assert.Equal(1f, Time.timeScale);
        game.Run("wait 0.6");
        Assert.DoesNotContain("[PauseGUI]", game.Run("show"));

        game.Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        game.Run("wait 1");
        game.Run("key Escape");
        Assert.Equal(1f, Time.timeScale);
        game.Run("wait 0.6");

        game.Run("pause-app");
        game.Run("resume-app");
        game.Run("frames 1");
        Assert.Equal(0f, Time.timeScale);
        game.Run("wait 1");
        game.Run("click PauseMenu");
        game.Run("frames 1");
        Assert.Equal("Menu", EngineHost.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DoubleJumpPointsSpeedAndNoFearAchievementsAreEachReportedOnce()
    {
        var game = Roll.Start();
        game.Run("wait 0.5");
        for (int i = 0; i < 2; i++)
        {
            game.Run("key Space");
            game.Run("frames 5");
            game.Run("key Space");
            game.Run("wait 1.5");
        }
        Assert.Equal(new[] { "YOUR_GPLAY_ACHIEVEMENT_DOUBLEJUMP_ID" }, Social.ReportedProgress.Select(p => p.id));

        PointsAccumulator.Instance.addBonusPoints(590);
        game.Run("frames 2");
        Assert.Single(Social.ReportedProgress, p => p.id == "YOUR_GPLAY_ACHIEVEMENT_LONGJOURNEYBEGIN_ID");
        PointsAccumulator.Instance.addBonusPoints(1500);
        game.Run("frames 2");
        Assert.Single(Social.ReportedProgress, p => p.id == "YOUR_GPLAY_ACHIEVEMENT_SURVIVOR_ID");

        // Through a gap's "no fear" zone twice, then faster than 50.
        for (int i = 0; i < 2; i++)
        {
            Roll.Place("Gap", -1, 3, 10);
            game.Run("frames 20");
        }
        for (int i = 0; i < 2; i++)
        {
            Roll.Place("Flat", -14, 0.5f, 55);
            game.Run("frames 5");
        }
        Assert.Equal(new[] { "DOUBLEJUMP", "LONGJOURNEYBEGIN", "SURVIVOR", "NOFEAR", "SPEEDY" },
            Social.ReportedProgress.Select(p => p.id.Replace("YOUR_GPLAY_ACHIEVEMENT_", "").Replace("_ID", "")));
        Assert.All(Social.ReportedProgress, p => Assert.Equal(100.0, p.progress));
    }

    [Fact]
    public void WithTheMenuToggleOnARunIsRecordedAndCanBeWatchedAfterTheGameOver()
    {
        var game = Play.Boot();
        game.Run("wait 1.5");
        SaveFactory.SaveFile.SetInt("times_showed_instructionsv2", 2);
        Assert.Contains("toggles: Video on\n", game.Run("show"));
        game.Run("click Video");
        var screen = game.Run("show");
        Assert.Contains("toggles: Video off\n", screen);
        Assert.Contains("  VideoOff: Video recording disabled\n", screen);
        game.Run("click Start");
        game.Run("frames 2");
        Assert.Equal("Game", EngineHost.SceneName);
        Assert.Equal(0, Roll.Count("Everyplay: StartRecording"));
        game.Run("click Pause");
        game.Run("click PauseMenu");
        game.Run("wait 1");

        // Back in the menu, the toggle is on again.
        Assert.Contains("toggles: Video on\n", game.Run("show"));
        game.Run("click Start");
        game.Run("frames 2");
        Assert.Equal(1, Roll.Count("Everyplay: StartRecording"));
        game.Run("wait 3.2");
        Roll.Stall(game);
        int points = (int)Roll.Points;
        Assert.Contains("Everyplay: SetMetadata points = " + points, EngineHost.LogLines);
        Assert.Equal("Everyplay: StopRecording", EngineHost.LogLines.Last(l => l.StartsWith("Everyplay")));
        game.Run("wait 1");
        Assert.Contains("buttons: Again, Menu, Leaderboard, WatchRecord\n", game.Run("show"));
        game.Run("click WatchRecord");
        Assert.Equal("Everyplay: PlayLastRecording", EngineHost.LogLines.Last(l => l.StartsWith("Everyplay")));
    }
}
