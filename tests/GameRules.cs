using System.Linq;
using UnityEngine;
using Xunit;

// The rules under the jobs: the colour stages (ColorSchemeProgression) and the tokens (TokenBank, BallInput, JumpOnTap).
public class GameRules
{
    [Fact]
    public void TheColourStagesFollowEachOtherByPointsAndStartOverAfterTheLast()
    {
        Play.Boot();
        var progression = Assets.Progression;
        var schemes = Assets.Schemes;
        // The stages start at 0, 150, 400, 750 and 1200 points; at 1800 the first comes again.
        var stages = new (float points, int stage)[] { (0, 0), (149.9f, 0), (150, 1), (399, 1), (400, 2), (1199, 3), (1200, 4),
            (1799, 4), (1800, 0), (1950, 1), (3750, 1) };
        foreach (var (points, stage) in stages) Assert.Same(schemes[stage], progression.SchemaForPoints(points));
        Assert.Equal(new[] { 1, 3, 5, 6, 7 }, new[] { 0f, 420, 1799, 1800, 2000 }.Select(p => progression.GetCompletedColors(p).Count));
        Assert.Same(schemes[1], progression.GetCompletedColors(2000)[6].schema);

        // Stages of 100 and 500 points loop at 600.
        var uneven = ScriptableObject.CreateInstance<ColorSchemeProgression>();
        Build.Set(uneven, "progressionDefinitions", new[] { new ColorSchemeProgressionDefinition { schema = schemes[0], length = 100 },
            new ColorSchemeProgressionDefinition { schema = schemes[1], length = 500 } });
        Build.Call(uneven, "OnValidate");
        Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { 50f, 250, 599, 650 }.Select(p => System.Array.IndexOf(schemes, uneven.SchemaForPoints(p))));
    }

    [Fact]
    public void OneActionAPressNoneWithoutATokenOneFreeDiveAndOnlyALandingRefills()
    {
        var game = Roll.Start();
        game.Run("wait 1");
        var body = Roll.Body;
        var bank = Roll.Ball.GetComponent<TokenBank>();

        // A press in the frame right after an action is not taken; the next one is.
        var v = body.velocity;
        game.Run("hold Space");
        game.Run("key D");
        game.Run("release Space");
        Assert.Equal(2, bank.CurrentTokens);
        Assert.True(body.velocity.x < v.x + 3);
        game.Run("key D");
        Assert.Equal(1, bank.CurrentTokens);
        Assert.True(body.velocity.x > v.x + 15);

        // Without a token there is no jump, but one dive is free until the ball lands.
        game.Run("key Space");
        Assert.Equal(0, bank.CurrentTokens);
        v = body.velocity;
        game.Run("key Space");
        Assert.True(body.velocity.y < v.y);
        game.Run("key S");
        Assert.True(body.velocity.y < v.y - 20);
        v = body.velocity;
        game.Run("key S");
        Assert.True(body.velocity.y > v.y - 1);
        game.Run("wait 1");
        Assert.Equal(3, bank.CurrentTokens);

        // Running into a wall refills nothing.
        var block = Roll.Place("Block", -2, 0.5f, 10);
        game.Run("frames 3");
        for (int i = 0; i < 3; i++) game.Run("key S");
        Assert.Equal(0, bank.CurrentTokens);
        game.Run("wait 0.6");
        Assert.Equal(2.75f, block.InverseTransformPoint(Roll.Ball.transform.position).x, 0.01f);
        Assert.Equal(0, bank.CurrentTokens);
    }
}
