using System.Collections.Generic;
using UnityEngine;
using static Build;
using static GameParts;

// The map segments (MapSegment prefabs) that MapGenerator strings together, and the MapTester shows. Each lies
// along its local x axis, its ground's top at y = 0, its bounds centred on its origin, so that segments join end to
// end. Between them they hold every level piece. Ground pieces are named "Boden" (the near-miss check skips them).
public static class Segments
{
    // Makes the segment prefabs; the race's powerup spots spawn `pickup`.
    public static List<MapSegment> Make(Transform dust, GameObject pickup)
    {
        using (EngineHost.AssetScope())
        {
            var star = Star(null, "BonusStar", 0, 0);
            var trajectory = Obj("Trajectory");
            Add<LineRenderer>(trajectory);
            Add<PredictTrajectoryRender>(trajectory, ("numOfPoints", 8), ("secondsToPredict", 2f));
            var decor = new[] { Decor("Rock", 1.2f, 0.6f), Decor("Bush", 1.6f, 1f), Decor("Crystal", 0.6f, 1.4f) };

            // Hardness 0: the start and the calm stretches.
            var flat = Segment("Flat", 30, 0, 3);
            Ground(flat, -15, 15);
            Add<RandomNestedPrefab>(Obj("Decor", flat, -5, 0), ("possiblePrefabs", decor));
            PowerupSpot(flat, pickup, 6);

            var stars = Segment("Stars", 30, 0, 2);
            Ground(stars, -15, 15);
            Star(stars, "Star1", -6, 1);
            Star(stars, "Star2", 0, 3.2f);
            Star(stars, "Star3", 6, 4.5f);

            // Hardness 1: obstacles to jump and the helpers.
            var block = Segment("Block", 30, 1, 3);
            Ground(block, -15, 15);
            Obstacle(block, 4, dust);
            PowerupSpot(block, pickup, -6);

            var hourglass = Segment("Hourglass", 36, 1, 1, 3);
            Ground(hourglass, -18, 18);
            var sand = Pickup(hourglass, "Hourglass", -10);
            Add<SlowmoSpecial>(sand, ("timeDividedBy", 2f), ("activeSeconds", 2f), ("bypassResetWithNewObject", false));
            Obstacle(hourglass, 2, dust);
            Obstacle(hourglass, 10, dust);

            var predictor = Segment("Predictor", 36, 1, 1, 2);
            Ground(predictor, -18, 18);
            Add<TrajectoryPredictorSpawner>(Pickup(predictor, "Predictor", -12),
                ("prefabToSpawn", trajectory.transform), ("activeSeconds", 5f));
            Obstacle(predictor, 2, dust);
            Obstacle(predictor, 12, dust);

            var starTrail = Segment("StarTrail", 30, 1, 1, 2);
            Ground(starTrail, -15, 15);
            var spawner = Sprite(starTrail, "StarSpawner", -8, 1.5f, 0.6f, 3, ColorCategory.Color_Secondary);
            Add<BoxCollider2D>(spawner, ("isTrigger", true));
            Add<SpawnStarsSpecial>(spawner, ("starPrefab", star.transform), ("starsToSpawn", 8), ("secondsBetweenStars", 0.3f));

            // A seesaw ramp that swings up and down and throws the ball.
            var seesaw = Segment("Seesaw", 30, 1, 1);
            Ground(seesaw, -15, 15);
            var pivot = Obj("Wippe", seesaw, -2, 0);
            Add<RotateAround>(pivot, ("angle", 12f), ("useWorldSpace", false));
            Block(pivot, "Rampe", 3, -0.2f, 6, 0.4f, false);
            var sign = Sprite(pivot, "WippeSchild", 0, 1.5f, 0.5f, 0.5f, ColorCategory.Color_Secondary);
            Add<KeepRotationAndOffsetPosition>(sign);

            // Hardness 2: gaps over a catcher, speed and tricks.
            var gap = Segment("Gap", 30, 2, 2);
            Ground(gap, -15, -3);
            Ground(gap, 3, 15);
            Catcher(gap, 0, 6);
            for (int i = 0; i < 3; i++)
                Add<DelayedBlinkingSprite>(Sprite(gap, "Warning" + i, -9 + i, 2, 0.3f, 0.3f, ColorCategory.Color_Secondary), ("i", i));
            var noFear = Zone(gap, "NoFear", 0, 3, 6, 6);
            Add<ArchivementNoFearChecker>(noFear);
            Add<PlaySoundOnTriggerEnter>(noFear, ("sounds", new[] { Art.Clip("Whoosh", 0.6f) }),
                ("source", Sound(noFear, "Whoosh", 0.6f)), ("playInSeconds", 1f));
            Add<ZoomCameraOutOnEnterTrigger>(Zone(gap, "ZoomOut", -6, 3, 2, 6));

            var bridge = Segment("Bridge", 30, 2, 1);
            Ground(bridge, -15, -3);
            Ground(bridge, 3, 15);
            Catcher(bridge, 0, 6);
            var platform = Block(bridge, "BodenBruecke", 0, -5.5f, 5.8f, 1);
            var target = Obj("BridgeTarget", bridge, 0, -0.5f);
            Add<MoveOnTriggerEnter>(Zone(bridge, "BridgeTrigger", -10, 3, 1, 8), ("destination", target.transform),
                ("objectToMove", platform.transform), ("easeType", GoEaseType.ExpoInOut), ("onExit", false), ("movementTime", 0.3f));

            var crumble = Segment("Crumble", 30, 2, 1);
            Ground(crumble, -15, -4);
            Ground(crumble, 4, 15);
            Catcher(crumble, 0, 8);
            foreach (var x in new[] { -2f, 2f })
            {
                var piece = Block(crumble, "BodenBroeckel", x, -0.5f, 3.9f, 1);
                var body = Add<Rigidbody2D>(piece, ("isKinematic", true));
                Add<FallingRigidAfterCollision>(piece, ("objectToFall", body), ("onExit", true));
            }

            var accelerator = Segment("Accelerator", 36, 2, 1, 2);
            Ground(accelerator, -18, 18);
            var boost = Sprite(accelerator, "Accelerator", -10, 0.6f, 3, 1.2f, ColorCategory.Color_Secondary);
            Add<BoxCollider2D>(boost, ("isTrigger", true));
            Add<AccelerateHardSpecial>(boost, ("accelerationImpulse", 35f), ("addToCurrentVel", false));
            Add<PlaySoundOnTriggerEnter>(boost, ("sounds", new[] { Art.Clip("Zoom", 0.8f) }),
                ("source", Sound(boost, "Zoom", 0.8f)), ("playInSeconds", 0.5f));

            var portal = Segment("Portal", 36, 2, 1, 2);
            Ground(portal, -18, -6);
            Ground(portal, 6, 18);
            Catcher(portal, 0, 12);
            var exit = Obj("PortalExit", portal, 10, 1.5f);
            var gate = Sprite(portal, "PortalGate", -8.5f, 0.9f, 1.6f, 1.6f, ColorCategory.Color_Secondary);
            Add<CircleCollider2D>(gate, ("radius", 0.5f), ("isTrigger", true));
            Add<Portal>(gate, ("target", exit.transform), ("particlesToSpawn", dust));

            var stamper = Segment("Stamper", 30, 2, 1);
            Ground(stamper, -15, 15);
            var stamp = Block(stamper, "Stampfer", 2, 2.5f, 1.5f, 1.5f, false);
            Add<TranslateObject>(stamp, ("RandomStartingOffset", true), ("startOnAwake", true), ("maxDistance", 1.75f),
                ("speedFactor", 0.4f), ("useRigidBody", false));

            // Two gaps in a row, or a portal straight after a gap, are too much.
            M(gap).shouldNotComeDirectlyBefore.AddRange(new[] { M(crumble), M(portal) });
            M(crumble).shouldNotComeDirectlyBefore.Add(M(gap));
            M(portal).shouldNotComeDirectlyBefore.Add(M(gap));
            M(accelerator).shouldNotComeDirectlyBefore.Add(M(stamper));

            return new List<MapSegment> { M(flat), M(stars), M(block), M(hourglass), M(predictor), M(starTrail), M(seesaw),
                M(gap), M(bridge), M(crumble), M(accelerator), M(portal), M(stamper) };
        }
    }

    static GameObject Segment(string name, float length, int hardness, int frequentness, int beforeRepeatable = 0)
    {
        var go = Obj(name);
        // The editor's outline of the bounds, gone as soon as the segment runs.
        Add<DestroyOnStart>(Obj("EditorBounds", go));
        Add<MapSegment>(go, ("totalBounds", new Bounds(Vector3.zero, new Vector3(length, 20, 0))),
            ("hardness", hardness), ("frequentness", frequentness), ("SegmentsBeforRepeatable", beforeRepeatable),
            ("shouldNotComeDirectlyBefore", new List<MapSegment>()));
        return go;
    }

    static MapSegment M(GameObject segment) => segment.GetComponent<MapSegment>();

    static void Ground(GameObject segment, float from, float to) =>
        Block(segment, "Boden", (from + to) / 2, -2, to - from, 4);

    // A block to jump over: landed on, it bounces the ball, gives 10 points and sinks; hit from the side, it stops the
    // ball. The first one seen in a game shows how to jump.
    static void Obstacle(GameObject segment, float x, Transform dust)
    {
        var go = Block(segment, "Hindernis", x, 0.75f, 1.5f, 1.5f, false);
        Add<HitOnTopCollisionController>(go, ("particlePrefab", dust));
        Add<JumpOverObstacleInstructions>(go);
    }

    static GameObject Star(GameObject segment, string name, float x, float y)
    {
        var go = Sprite(segment, name, x, y, 0.8f, 0.8f, ColorCategory.Color_Secondary);
        Add<CircleCollider2D>(go, ("radius", 0.5f), ("isTrigger", true));
        Sound(go, "Star", 0.4f);
        Add<BonusStar>(go, ("bonusPoints", 100f));
        return go;
    }

    // Something the ball rolls through and takes, at its height above the ground.
    static GameObject Pickup(GameObject segment, string name, float x)
    {
        var go = Sprite(segment, name, x, 1, 0.8f, 0.8f, ColorCategory.Color_Secondary);
        Add<CircleCollider2D>(go, ("radius", 0.6f), ("isTrigger", true));
        return go;
    }

    // In a race, a powerup pickup appears here when the spawner allows one.
    static void PowerupSpot(GameObject segment, GameObject pickup, float x) =>
        Add<NestedPrefab>(Obj("PowerupSpot", segment, x, 1.2f), ("prefab", pickup), ("manualSpawn", true));

    // Below a gap: ends the run (or the racer) that falls in.
    static void Catcher(GameObject segment, float x, float width) =>
        Add<Catcher>(Zone(segment, "Catcher", x, -9, width + 4, 2));

    static GameObject Decor(string name, float w, float h)
    {
        var go = Obj(name);
        go.transform.localScale = new Vector3(w, h, 1);
        Add<SpriteRenderer>(go, ("sprite", Art.Sprite(name)));
        Add<ApplyColorSettingToSprite>(go, ("colorToTake", ColorCategory.MAIN), ("takeWorldColor", false));
        return go;
    }
}
