using System.Linq;
using SYMETRO.SaveX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The race's pusher and off-screen arrow, and the run's texts, hints and drag (jobs 10 and 5).
public class GamePieces
{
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
