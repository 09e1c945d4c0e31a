using UnityEngine;
using static Build;
using static GameParts;

// "MapTester": the designer's preview. MapPlacementTester shows a segment and the one that would follow it, side by
// side, from the MapGenerator's list (the Game's segments); the arrow keys and space change them, labels name them.
// No camera: nothing is drawn here, and a camera would wake the in-game hints, which need the Game's HUD.
public static class MapTesterScene
{
    public static void Build()
    {
        Transform dust;
        GameObject pickup;
        using (EngineHost.AssetScope())
        {
            dust = GameBall.DustPrefab();
            pickup = GameBall.RandomPickupPrefab();
        }
        var segments = Segments.Make(dust, pickup);

        // The segments' colour appliers need a switcher; the best colour is enough here.
        Switcher(true);
        var holder = Obj("MapHolder");
        Add<MapHolder>(holder);
        var tester = Obj("MapTester");
        Add<MapGenerator>(tester, ("mapSegments", segments), ("parentToSpawnIn", holder.transform), ("ManualMode", true));
        Add<MapPlacementTester>(tester, ("spawnInFront", true), ("MainSegmentIndex", 0), ("NextSegmentIndex", 0),
            ("TriggerAllOnSpawn", true), ("skipAlreadyBlacklistedTiles", true));
    }
}
