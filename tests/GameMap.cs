/*
 * Checks the map generator by recording every segment it lays down while the ball is sent far
 * ahead. The tests then check hardness against distance, forbidden neighbours, repeat spacing and
 * pooling on that record. The second test drives the placement tester scene with key commands and
 * reads its labels from the text the show command returns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The map: MapGenerator's rules for the segments it strings together, and the designer's placement tester (job 19).
public class GameMap
{
    [Fact]
    public void TheMapGetsHarderWithDistanceKeepsForbiddenNeighboursApartWaitsBeforeRepeatsAndReusesPassedSegments()
    {
        var game = Roll.Start();
        var generator = Object.FindObjectOfType<MapGenerator>();
        var camera = Object.FindObjectOfType<CameraDistance>();
        // One entry per laid segment: the pooled instance, the prefab it came from, and the
        // camera's distance reading when it appeared.
        var spawned = new List<(SegmentInstance segment, MapSegment prefab, float distance)>();
        void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                game.Run("frames 1");
                var last = generator.LastElement;
                // Adds an entry when the last element changes. It also adds one when the same
                // pooled instance comes back more than one unit further right, which means it was
                // reused.
                if (spawned.Count == 0 || spawned[spawned.Count - 1].segment != last || last.transform.localPosition.x >
                    spawned[spawned.Count - 1].segment.transform.localPosition.x + 1)
                    spawned.Add((last, last.originalPrefab, camera.PointsRelativeToDistance));
            }
        }

        // The map fills the first two screens, then the ball flies far ahead, high above it, and the map follows.
        Frames(10);
        // The first ten frames lay only hardness 0 segments.
        Assert.All(spawned, s => Assert.Equal(0, s.prefab.hardness));
        // Lifting the ball 60 units and giving it 600 along x lets it cover a long stretch in 300
        // frames, so the distance checks below have data beyond 200.
        Roll.Body.position += new Vector2(0, 60);
        Roll.Body.velocity = new Vector2(600, 0);
        Frames(300);

        Assert.True(spawned.Count > 80);
        // Below distance 200 the hardness stays at most 1, yet 1 does appear there, and 2 must
        // appear somewhere in the record.
        Assert.All(spawned.Where(s => s.distance < 200), s => Assert.True(s.prefab.hardness <= 1));
        Assert.Contains(spawned, s => s.prefab.hardness == 1 && s.distance < 200);
        Assert.Contains(spawned, s => s.prefab.hardness == 2);
        for (int i = 1; i < spawned.Count; i++)
        {
            // The previous prefab's shouldNotComeDirectlyBefore lists the prefabs that may not
            // follow it.
            Assert.DoesNotContain(spawned[i].prefab, spawned[i - 1].prefab.shouldNotComeDirectlyBefore);
            int wait = spawned[i].prefab.SegmentsBeforRepeatable;
            // SegmentsBeforRepeatable is how many earlier entries must differ. For example, with 3
            // at i = 10, entries 7, 8 and 9 are checked.
            for (int j = System.Math.Max(0, i - wait); j < i; j++) Assert.NotSame(spawned[i].prefab, spawned[j].prefab);
        }
        // Segments left far behind go back to the pool and come again.
        Assert.True(spawned.Select(s => s.segment).Distinct().Count() < spawned.Count / 2);
    }

    [Fact]
    public void ThePlacementTesterShowsATileWithTheOneThatWouldFollowAndTheKeysChangeThem()
    {
        var game = Play.Boot();
        game.Run("wait 1.5");
        game.Run("scene MapTester");
        game.Run("frames 2");
        string[] Shown(string keys)
        {
            foreach (var key in keys.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) game.Run("key " + key);
            game.Run("frames 1");
            var screen = game.Run("show");
            // The labels start after the 8 characters of "labels:\n" and run while lines keep
            // their two-space indent.
            return screen.Substring(screen.IndexOf("labels:\n") + 8).Split('\n').TakeWhile(l => l.StartsWith("  "))
                .Select(l => l.Trim()).ToArray();
        }
        // Each result holds the base tile, the next tile's index out of 12, and the next tile's
        // name.
        Assert.Equal(new[] { "Base Tile: Flat(Clone)", "Next Tile: 0/12", "Next Tile: Flat(Clone)" }, Shown(""));
        Assert.Equal(new[] { "Base Tile: Stars(Clone)", "Next Tile: 1/12", "Next Tile: Stars(Clone)" }, Shown("RightArrow DownArrow"));
        Assert.Equal(new[] { "Base Tile: Stars(Clone)", "Next Tile: 0/12", "Next Tile: Flat(Clone)" }, Shown("Space"));
        Assert.Equal("Base Tile: Flat(Clone)", Shown("LeftArrow")[0]);

        // Behind a gap, the next tile skips the crumbling bridge and the portal, which may not follow it.
        Assert.Equal(new[] { "Base Tile: Gap(Clone)", "Next Tile: 8/12", "Next Tile: Bridge(Clone)" },
            Shown("RightArrow RightArrow RightArrow RightArrow RightArrow RightArrow RightArrow " +
                  "DownArrow DownArrow DownArrow DownArrow DownArrow DownArrow DownArrow DownArrow"));
        // DownArrow and UpArrow step the next tile from Bridge to Accelerator, on to Stamper, and
        // back.
        Assert.Equal("Next Tile: Accelerator(Clone)", Shown("DownArrow")[2]);
        Assert.Equal("Next Tile: Stamper(Clone)", Shown("DownArrow")[2]);
        Assert.Equal("Next Tile: Accelerator(Clone)", Shown("UpArrow")[2]);
        // Only the base and the next tile exist as MapSegments, sorted here from left to right.
        var tiles = Object.FindObjectsOfType<MapSegment>().OrderBy(m => m.transform.position.x).ToList();
        Assert.Equal(new[] { "Gap(Clone)", "Accelerator(Clone)" }, tiles.Select(t => t.name));
        // The third argument rounds both sides to 3 decimal places before they are compared.
        Assert.Equal(15 + 18, tiles[1].transform.position.x - tiles[0].transform.position.x, 3);
    }
}
