using System.Linq;
using SYMETRO.SaveX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The race's racers acting on each other (attack, the seven powerups, the pusher and the off-screen arrow) and the
// run's texts, hints and drag (jobs 10 and 5).
public class GamePieces
{
    // A racer's button: player 0's key on the keyboard, the others' on their joysticks.
    static void Press(Commands game, KeepItRollingPlayer racer, string action, string key)
    {
        int id = racer.GetComponent<BallInput>().PlayerId;
        game.Run(id == 0 ? "key " + key : "pad " + id + " " + action);
    }

    [Fact]
    public void RacersAttackTheOneAheadAndPickUpAndFireTheSevenPowerupsOnEveryone()
    {
        var game = Race.Start(2);
        var racers = Race.Rolling().Select(Race.Racer).ToArray();
        var (last, leader) = (racers[0], racers[2]);
        var bank = last.GetComponent<TokenBank>();

        // Attack: the leader has nobody ahead and keeps its token; the last one is thrown at the one just ahead.
        Press(game, leader, "Attack", "A");
        Assert.Equal(3, leader.GetComponent<TokenBank>().CurrentTokens);
        var v = last.Velocity;
        var aim = ((Vector2)(racers[1].transform.position - last.transform.position)).normalized;
        Press(game, last, "Attack", "A");
        Assert.Equal(2, bank.CurrentTokens);
        Assert.InRange(Vector2.Dot(last.Velocity - v, aim), 35f, 41f);
        game.Run("wait 0.5");

        // Each pickup is one of the seven; the racer that rolls into it holds its powerup until it fires it.
        var spot = Object.FindObjectsOfType<NestedPrefab>().First();
        var pickups = (GameObject[])Build.Get(((GameObject)Build.Get(spot, "prefab")).GetComponent<RandomNestedPrefab>(), "possiblePrefabs");
        var bonus = Object.FindObjectOfType<SpecialBonusHUD>().GetComponent<Text>();
        var names = new[] { "EVERYBODY BIG", "EVERYBODY HIDE", "NO TOKENS", "REFILL", "EVERYBODY SPEED UP", "EVERYBODY DOWN", "SWITCH PLACES" };
        var order = new[] { 0, 2, 3, 4, 5, 1, 6 };
        for (int k = 0; k < 7; k++)
        {
            var racer = racers[k % 3];
            var name = racer.GetComponent<PlayerName>().MyName.ToUpperInvariant();
            Object.Instantiate(pickups[order[k]]).transform.position = racer.transform.position + Vector3.up * 0.6f;
            game.Run("frames 2");
            var screen = game.Run("show");
            Assert.Contains("  DisplayName: " + name + "\n  PowerupName: " + names[k] + "\n", screen);
            Assert.Single(screen.Split('\n'), l => l.StartsWith("  PowerupName: "));

            var before = racers.Select(r => r.Velocity).ToArray();
            Press(game, racer, "FirePowerup", "F");
            var at = racers.Select(r => (Vector2)r.transform.position).ToArray();
            Assert.Equal(names[k], bonus.text);
            Assert.DoesNotContain("PowerupName", game.Run("show"));
            for (int i = 0; i < 3; i++)
            {
                var r = racers[i];
                switch (k)
                {
                    case 0: Assert.Equal(Vector3.one * 2, r.transform.localScale); break;
                    case 1: Assert.False(r.GetComponent<SpriteRenderer>().enabled); break;
                    case 2: Assert.Equal(0, r.GetComponent<TokenBank>().CurrentTokens); break;
                    case 3: Assert.Equal(3, r.GetComponent<TokenBank>().CurrentTokens); break;
                    case 4: Assert.InRange(r.Velocity.x - before[i].x, 13f, 16f); break;
                    case 5: Assert.True(r.Velocity.y < before[i].y - 20); break;
                }
            }
            if (k == 6)
            {
                // Half a second later every racer is put where another one was when it fired.
                game.Run("frames 29");
                for (int f = 0; f < 3 && Object.FindObjectOfType<EverybodySwitchPowerup>() != null; f++) game.Run("frames 1");
                var now = racers.Select(r => (Vector2)r.transform.position).ToArray();
                for (int i = 0; i < 3; i++)
                {
                    int from = Enumerable.Range(0, 3).OrderBy(j => Vector2.Distance(now[i], at[j])).First();
                    Assert.NotEqual(i, from);
                    Assert.InRange(Vector2.Distance(now[i], at[from]), 0f, 0.01f);
                }
            }
        }
    }

    [Fact]
    public void ARacerLeftBehindIsPushedToTheEdgeAndItsArrowCountsDownAndKillsIt()
    {
        var game = Race.Start(2);
        var last = Race.Racer(Race.Rolling()[0]);
        var edge = Roll.Child(Object.FindObjectOfType<Pusher>().transform, "MinPoint");
        var arrows = (Transform)Build.Get(Object.FindObjectOfType<Tracker>(), "pointerContainer");

        // Held behind the left edge of the screen: the pusher puts it back on its line, off screen.
        for (int f = 0; f < 60 * 7.2f && !last.DoStop; f++)
        {
            var p = last.transform.position;
            last.transform.position = new Vector3(edge.position.x - 3, p.y, p.z);
            game.Run("frames 1");
            if (f == 0)
            {
                Assert.InRange(last.transform.position.x - edge.position.x, 0f, 0.6f);
                Assert.Equal("7", arrows.GetComponentInChildren<TrackingArrow>().GetComponentInChildren<Text>().text);
            }
            if (f == 180)
            {
                Assert.Equal("4", arrows.GetComponentInChildren<TrackingArrow>().GetComponentInChildren<Text>().text);
                Assert.Equal(3, (int)Build.Get(last, "multiplayerBoost"));
            }
        }
        game.Run("frames 2");
        Assert.True(last.DoStop);
        Assert.Equal(2, Race.Rolling().Length);
        Assert.Equal(2, arrows.childCount);
    }

    [Fact]
    public void TheRunShowsTheObstacleHintNearMissFillerAndHighscoreTextsAndTheBallIsDragged()
    {
        var game = Roll.Start();
        Highscore.checkAndSaveNewScore(5000);
        game.Run("scene Game");
        var bonus = Object.FindObjectOfType<SpecialBonusHUD>().GetComponent<Text>();

        // The first obstacle seen shows how to jump, once for good; the hint goes after 3 s.
        Roll.Place("Block", 6, 0.5f, 10);
        game.Run("frames 2");
        Assert.Contains("  InstructionsText: <size=12>Instructions:</size> / Jump over the obstacle\n", game.Run("show"));
        Assert.Equal(1, SaveFactory.SaveFile.GetInt("showed_jumpover_instructions", 0));
        Roll.Place("Flat", -14, 0.5f, 10);
        game.Run("wait 3.6");
        Assert.DoesNotContain("InstructionsText", game.Run("show"));

        // Flying just over an obstacle without touching it is a near miss.
        Roll.Place("Block", 1.5f, 2.6f, 20, 1);
        game.Run("frames 15");
        Assert.Contains(bonus.text, new[] { "Close one!", "That was close!", "Phew!" });
        Roll.Place("Flat", -14, 0.5f, 10);

        // 6 s without a jump bring a filler text.
        Assert.True(Play.Until(game, () => new[] { "Keep rolling!", "Nice and steady", "Still going" }.Contains(bonus.text), 3));
        PointsAccumulator.Instance.addBonusPoints(4000);
        game.Run("frames 1");
        Assert.Contains("1000", bonus.text);
        PointsAccumulator.Instance.addBonusPoints(1000);
        game.Run("frames 1");
        Assert.Contains(bonus.text, new[] { "New highscore!", "Best run ever!", "You beat your record!" });

        // In the air the ball is slowed by the drag and the pull towards the slope.
        var body = Roll.Body;
        Roll.Ball.transform.position += Vector3.up * 60;
        body.velocity = new Vector2(20, 0);
        game.Run("wait 0.5");
        Assert.InRange(body.velocity.x, 19.25f, 19.4f);
    }
}
