using UnityEngine;
using UnityEngine.UI;
using static Build;
using static GameParts;

// The ball (the single-player one in the Game scene, and the racer prefab that PlayerSpawner clones) and the prefabs
// around it: its camera focus point, the dust of its landings, the seven powerups and their pickups.
public static class GameBall
{
    public const float Radius = 0.5f;

    // A ball at (x, y) with every component the scripts look for on it. The single-player one also carries the
    // achievement checkers and the pro reward; a racer gets its colour, name and player id from PlayerSpawner.
    public static KeepItRollingPlayer Make(string name, float x, float y, FocusPoint focusPrefab, Transform dust,
        PointsAccumulator points = null)
    {
        var go = Obj(name, (Transform)null, x, y);
        var circle = Add<CircleCollider2D>(go, ("radius", Radius));
        var body = Add<Rigidbody2D>(go, ("mass", 1f), ("gravityScale", 1f));
        var sprite = Add<SpriteRenderer>(go, ("sprite", Art.Sprite("Ball")));
        Add<ApplyColorSettingToSprite>(go, ("colorToTake", ColorCategory.Player_Primary));

        var player = Add<KeepItRollingPlayer>(go, ("ForwardFocus", go.transform));
        var input = Add<BallInput>(go, ("playerId", 0), ("maxSwipeTime", 0.5f),
            ("minXSwipeScreenPercentage", 0.2f), ("minYSwipeScreenPercentage", 0.2f));
        Add<TokenBank>(go, ("currentTokens", 3), ("maxTokens", 3));
        var jump = Add<JumpOnTap>(go, ("force", 10f), ("rigidToJump", body),
            ("jumpAudio", Sound(Obj("JumpSound", go), "Jump", 0.3f)));
        Add<BoostVelocityController>(go, ("dampeningDuration", 1f), ("attackDampeningDuration", 0.3f), ("attackRange", 6f),
            ("boostAudio", Sound(Obj("BoostSound", go), "Boost", 0.4f)));
        Add<KillIfLowSpeed>(go, ("changeFactor", 0.3f), ("minimumSpeedToKill", 5f));
        Add<MinimumVelocity>(go, ("HighestMinimumVelocity", 12f), ("HighestDistanceToReachHighestMinimumVelocity", 400f),
            ("acceleration", 30f), ("timeToKickIn", 0.5f));
        Add<ReduceSpeed>(go, ("force", 0.7f));
        Add<PowerupInventory>(go);
        Add<PlayerName>(go);
        Add<ForceColorOfChildren>(go);
        var big = TrailChild(go, "TrailBig", ColorCategory.Player_Primary);
        var small = TrailChild(go, "TrailSmall", ColorCategory.Player_Secondary);
        Add<PlayerTrail>(go, ("player", body), ("trailBig", big), ("trailSmall", small),
            ("beginSpeed", 5f), ("maxSpeed", 30f), ("maxTime", 1f), ("smoothTime", 1f));
        Add<PlayerScaler>(go);
        Add<PlayerVisibility>(go, ("renderers", new[] { sprite }));
        Add<TrackingArrowListener>(go);
        // The near-miss ring around the ball; CopyTransform keeps it on the ball should a portal move it alone.
        var ring = Obj("NearMiss", go);
        Add<CircleCollider2D>(ring, ("radius", 1.2f), ("isTrigger", true));
        Sound(ring, "Close One", 0.5f);
        Add<DetectCollidersInsideTrigger>(ring, ("realCircle", circle), ("player", player),
            ("maxVolume", 0.6f), ("maxVolumeSpeed", 60f));
        Add<CopyTransform>(ring, ("Target", go.transform));
        Add<VibrationImpactDetector>(go, ("minMagnitude", 1f), ("maxMagnitude", 10f), ("maxVibrationPower", 0.5f));
        var impact = Sound(Obj("ImpactSound", go), "Impact", 0.3f);
        Add<PlaySoundOnImpact>(go, ("sounds", new[] { Art.Clip("Impact 1", 0.3f), Art.Clip("Impact 2", 0.3f) }), ("source", impact));
        Add<SpawnParticlesOnCollission>(go, ("particlesToSpawn", dust));

        // The tokens above the ball: they shrink away as they are spent.
        var tokens = Obj("Tokens", go, 0, 0.9f);
        Add<MaintainZeroWorldRotation>(tokens);
        for (int i = 1; i <= 3; i++)
        {
            var token = Sprite(tokens, "Token" + i, (i - 2) * 0.35f, 0, 0.25f, 0.25f, ColorCategory.Player_Secondary);
            Add<PlayerTokenIndicator>(token, ("tokenNumber", i), ("easeType", GoEaseType.BackOut));
        }
        Add<FocusPointSpawner>(Obj("FocusPointSpawner", go), ("prefab", focusPrefab));
        Add<CameraForwardTarget>(Obj("ForwardTarget", go));

        if (points != null)
        {
            Add<SchweifProUpgrade>(go);
            Add<ArchivementDoubleJumpChecker>(go, ("jump", jump));
            Add<ArchivementLongJourneyBeginChecker>(go, ("points", points));
            Add<ArchivementSurvivorChecker>(go, ("points", points));
            Add<ArchivementMrSpeedyChecker>(go, ("player", player));
        }
        return player;
    }

    static TrailRenderer TrailChild(GameObject ball, string name, ColorCategory color)
    {
        var go = Obj(name, ball);
        var trail = Add<TrailRenderer>(go, ("time", 0f));
        Add<ApplyColorSettingToTrail>(go, ("colorToTake", color));
        return trail;
    }

    // The camera's point ahead of the ball (FocusPointSpawner makes one per ball).
    public static FocusPoint FocusPrefab()
    {
        var go = Obj("FocusPoint");
        var focus = Obj("Focus", go);
        return Add<FocusPoint>(go, ("focus", focus.transform), ("baseXDistance", 4f), ("xMultiple", 0.15f),
            ("yMultiple", 0.3f), ("lerpFactor", 3f));
    }

    // A puff of particles in the world's colour (landings, blocks hit on top, portals).
    public static Transform DustPrefab()
    {
        var go = Obj("Dust");
        Add<ParticleSystem>(go, ("startLifetime", 0.5f));
        var lerp = Add<LerpParticleSystemStartColor>(go);
        Add<ApplyColorSettingToParticleSystem>(go, ("sys", lerp), ("colorToTake", ColorCategory.MAIN));
        return go.transform;
    }

    // The seven powerups, as their prefabs (the pickups clone one for the player who takes it).
    public static AbstractPowerup[] Powerups()
    {
        return new AbstractPowerup[]
        {
            Powerup<EverybodyBigPowerup>("Big", "powerups/everybody_big", ("targetSizeMultiple", 2f), ("duration", 5f)),
            Powerup<EverybodyDownPowerup>("Down", "powerups/everybody_down"),
            Powerup<EverybodyHidePowerup>("Hide", "powerups/everybody_hide", ("duration", 3f)),
            Powerup<EverybodyNoTokens>("NoTokens", "powerups/everybody_no_tokens"),
            Powerup<EverybodyRefillPowerup>("Refill", "powerups/everybody_refill"),
            Powerup<EverybodySpeedupPowerup>("Speedup", "powerups/everybody_speedup", ("power", 15f)),
            Powerup<EverybodySwitchPowerup>("Switch", "powerups/everybody_switch", ("switchSound", VariableSound("Switch", 0.5f))),
        };
    }

    static T Powerup<T>(string name, string key, params (string, object)[] fields) where T : AbstractPowerup
    {
        var p = Add<T>(Obj(name + "Powerup"), ("powerupName", key), ("icon", Art.Sprite(name + " Icon")),
            ("soundOnUse", VariableSound(name + " Sound", 0.5f)));
        foreach (var (f, v) in fields) Set(p, f, v);
        return p;
    }

    // What a race's powerup spot spawns: one of the seven pickups, at random.
    public static GameObject RandomPickupPrefab()
    {
        var powerups = Powerups();
        var pickups = new GameObject[powerups.Length];
        for (int i = 0; i < powerups.Length; i++)
        {
            var go = Obj("Pickup" + powerups[i].name.Replace("Powerup", ""));
            go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            var sprite = Add<SpriteRenderer>(go);
            Add<CircleCollider2D>(go, ("radius", 0.6f), ("isTrigger", true));
            Sound(go, "Collect", 0.4f);
            Add<CollectablePowerup>(go, ("RewardPowerupPrefab", powerups[i]), ("spriteRenderer", sprite));
            pickups[i] = go;
        }
        var random = Obj("RandomPickup");
        Add<RandomNestedPrefab>(random, ("possiblePrefabs", pickups));
        return random;
    }

    // A racer's entry in the PowerupGUI.
    public static PlayerPowerupDisplay PowerupDisplayPrefab()
    {
        var go = Obj("PowerupDisplay");
        var background = Add<Image>(Obj("DisplayBackground", go));
        var name = Label(go, "DisplayName", "");
        var container = Obj("PowerupContainer", go);
        var icon = Add<Image>(Obj("PowerupIcon", container));
        var powerupName = Label(container, "PowerupName", "");
        return Add<PlayerPowerupDisplay>(go, ("playerNameText", name), ("background", background),
            ("powerupContainer", container), ("powerupIcon", icon), ("powerupNameText", powerupName));
    }

    // The name shown over a racer at the start.
    public static PlayerStartNameIndicator StartNamePrefab()
    {
        var go = Obj("StartName");
        Add<CopyTransform>(go);
        var background = Add<Image>(Obj("StartNameBackground", go, 0, 1.2f));
        var text = Label(go, "StartNameText", "", 0, 1.2f);
        return Add<PlayerStartNameIndicator>(go, ("textDisplay", text), ("background", background), ("displayTime", 2f));
    }

    // The arrow at the screen's edge that points at an off-screen racer and counts down.
    public static TrackingArrow ArrowPrefab()
    {
        var go = Obj("TrackingArrow");
        var icon = Add<Image>(go);
        var background = Add<Image>(Obj("ArrowBackground", go));
        var upright = Obj("Upright", go);
        var text = Label(upright, "Countdown", "");
        return Add<TrackingArrow>(go, ("icon", icon), ("background", background), ("textField", text),
            ("reverseRotationTransform", upright.transform));
    }

    // A row of the race results.
    public static PlayerStatDisplay StatPrefab()
    {
        var go = Obj("PlayerStat");
        var colors = new[] { Add<Image>(Obj("StatColor", go)), Add<Image>(Obj("StatStripe", go)) };
        return Add<PlayerStatDisplay>(go, ("nameText", Label(go, "StatName", "")), ("timeText", Label(go, "StatTime", "")),
            ("winsText", Label(go, "StatWins", "")), ("colorBackgrounds", colors));
    }
}
