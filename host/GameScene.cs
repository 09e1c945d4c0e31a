/*
 * Builds the game scene in code, in a fixed order. Prefabs come first, then the controllers, the
 * camera and its effects, and the tilted map with its generator. After those come the
 * single-player ball and the effects bound to it, the canvas screens and the race objects.
 * Components are wired by passing references as named values, so each referenced object must exist
 * before the component that takes it; camera effects that read the ball are added only after it.
 * Screens fills every in-game panel and returns the two buttons used for the first selection.
 * SingleOnly and RaceOnly mark what one mode keeps.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;
using static GameParts;

// "Game": one scene for a single-player run and for a race. NextGameMode decides; GameModeDepentantDestroy takes away
// what belongs to the other mode. The map lies on MapHolder, tilted downhill; the ball rolls along it to the right.
// MultiplayerManager comes last, so that every script that looks for the single-player ball in its Start finds it
// before a race puts it away.
public static class GameScene
{
    public static void Build()
    {
        FocusPoint focus;
        Transform dust;
        GameObject pickup;
        KeepItRollingPlayer racer;
        PlayerStartNameIndicator startName;
        TrackingArrow arrow;
        PlayerStatDisplay stat;
        PlayerPowerupDisplay powerupDisplay;
        // Everything made inside this scope is used below only as a prefab or as input to other
        // prefabs (playerPrefab, startNamePrefab, pointerPrefab, the stat and powerup displays);
        // the scope closes before the scene's own objects are made.
        using (EngineHost.AssetScope())
        {
            focus = GameBall.FocusPrefab();
            dust = GameBall.DustPrefab();
            pickup = GameBall.RandomPickupPrefab();
            // The racer is built like the single-player ball but at the origin and without a
            // PointsAccumulator; it serves only as PlayerSpawner's playerPrefab.
            racer = GameBall.Make("Racer", 0, 0, focus, dust);
            startName = GameBall.StartNamePrefab();
            arrow = GameBall.ArrowPrefab();
            stat = GameBall.StatPrefab();
            powerupDisplay = GameBall.PowerupDisplayPrefab();
        }
        // The segments take the dust and pickup prefabs and are made outside the scope;
        // MapGenerator receives them as mapSegments.
        var segments = Segments.Make(dust, pickup);

        var controller = Obj("GameController");
        Add<GameController>(controller);
        Add<ForceTimeScale>(controller);
        Add<SoundSpawner>(Obj("SoundSpawner"), ("defaultVolumeOverride", 1f));
        Switcher(false);
        // The accumulator exists before the ball because GameBall.Make takes it; the link back to
        // the ball is set once the ball exists.
        var points = Add<PointsAccumulator>(Obj("Points"), ("pointsPerMeter", 10));

        // The camera: follows the ball (and its focus point ahead), zooms out with speed; its effects follow the ball.
        var camera = Obj("Main Camera");
        // A z of -10 keeps the camera in front of content at z 0.
        camera.transform.localPosition = new Vector3(0, 2, -10);
        // An orthographic size of 8 shows 16 units of height, about 28 units of width at 16:9.
        Add<Camera>(camera, ("orthographicSize", 8f));
        var music = Sound(camera, "Rolling Loop", 30, true, true);
        var proCamera = Add<ProCamera2D>(camera, ("OffsetX", 2f), ("OffsetY", 2f),
            ("HorizontalFollowSmoothness", 0.15f), ("VerticalFollowSmoothness", 0.3f));
        Add<ProCamera2DForwardFocus>(camera);
        Add<ProCamera2DZoomToFitTargets>(camera);
        var distance = Add<CameraDistance>(camera);
        Add<ZoomLerp>(camera, ("factor", 2f));
        Add<SpeedBasedCustomZoom>(camera, ("maxSpeed", 60f), ("maxZoomOut", 4f), ("smoothTime", 1f));
        Add<SinglePlayerCameraOffset>(camera, ("amount", 4f));
        var bloom = Add<MobileBloomC>(camera, ("intensity", 0.05f));
        var vignette = Add<Vignetting>(camera, ("chromaticAberration", 0.5f), ("blur", 0f), ("blurSpread", 0.5f));
        Add<ApplyColorToCamera>(camera);
        var background = Obj("Background", camera);
        // As a child of the camera, the 40 by 24 quad covers that roughly 28 by 16 view, with room
        // to spare when SpeedBasedCustomZoom zooms out.
        background.transform.localScale = new Vector3(40, 24, 1);
        Add<MeshFilter>(background).mesh = Art.Quad("Background Quad");
        Add<GradientVertexBackground>(background);
        Add<ApplyBackgroundColor>(background, ("colorToTake", ColorCategory.Interface_Primary));

        // The map: a start platform and a sign; MapGenerator appends the segments.
        var holder = Obj("MapHolder");
        // A rotation of -6 about z turns the holder clockwise, so the map's right side sits lower.
        holder.transform.localRotation = Quaternion.Euler(0, 0, -6);
        Add<MapHolder>(holder);
        Block(holder, "Basis", -15, -2, 30, 4);
        var sign = Obj("StartSign", holder, -6, 2.5f);
        Add<TextMesh>(sign, ("fontSize", 40), ("characterSize", 0.1f));
        Add<MeshRenderer>(sign);
        Add<LocalizeTextMesh>(sign, ("localizationKey", "instructions/never_stop_and_so"), ("toUpperCase", true));
        Add<FitTextMeshInBounds>(sign, ("size", new Vector2(5, 1)));
        // ManualMode is false here, while the map tester sets it true; cam is the CameraDistance
        // component on the camera.
        Add<MapGenerator>(Obj("MapGenerator"), ("mapSegments", segments), ("parentToSpawnIn", holder.transform),
            ("cam", distance), ("ManualMode", false), ("adjustScaleToParent", false));

        // The single-player ball and what follows it.
        var ball = GameBall.Make("Player", 2, 0.6f, focus, dust, points);
        // This closes the loop: the ball got the accumulator when it was made, and the accumulator
        // now gets the ball.
        points.player = ball;
        // Only the single-player ball is added as a camera target in this method.
        proCamera.AddCameraTarget(ball.transform);
        // These effects are added after the ball because each takes the ball together with
        // something from the camera set-up above: bloom, the vignette or the music source.
        Add<AdjustBloomToSpeed>(camera, ("bloom", bloom), ("player", ball), ("maxSpeed", 50f),
            ("minBloom", 0.05f), ("maxBloom", 0.2f), ("smoothTime", 1f));
        Add<IncreaseChromaticAbrOnJump>(camera, ("vignette", vignette), ("rigid", ball.GetComponent<Rigidbody2D>()),
            ("player", ball), ("threshold", 3f));
        Add<PitchMusicAcordingPlayerSpeed>(camera, ("audioSource", music), ("player", ball), ("speedForMax", 12f),
            ("timeToReachTarget", 1f));
        // SingleOnly hands back the same object, so the trail is built on it directly; a race
        // takes it away.
        var dotted = SingleOnly(Obj("DottedTrail"));
        Add<ParticleSystem>(dotted, ("startLifetime", 1f));
        Add<DottedTrail>(dotted, ("target", ball.transform));
        var light = Obj("Light");
        Add<Light2D>(light);
        Add<Move2DLightWithPlayer>(light, ("player", ball), ("yDistance", 30f));
        Add<RotateSlowlyToDegreeWithTime>(light, ("targetEulersZ", 85f), ("timeUntilMax", 100f), ("startTime", 0f));

        var canvas = Obj("Canvas");
        Add<CanvasScaler>(canvas);
        Add<CanvasScalerAdjuster>(canvas, ("multiplicator", 2f));
        // Screens needs the stat and powerupDisplay prefabs from the asset scope.
        var screens = Screens(canvas, stat, powerupDisplay);

        var events = Obj("EventSystem");
        Add<EventSystem>(events);
        // defaultObject is the pause screen's Continue button and secondaryObject the game over
        // screen's Again button, both returned by Screens.
        Add<DefaultSelectedObject>(events, ("SelectOnStart", true), ("defaultObject", screens.continueButton),
            ("secondaryObject", screens.againButton));
        Add<SelectedButtonCache>(Obj("SelectedButtonCache"));

        // The race: the racers start in the slots right of the spawner. The pusher keeps the left edge of the screen
        // (PushPoint, in screen pixels); no racer falls back more than 4 units behind it (MinPoint). An arrow at the
        // screen's edge points at a racer that is off screen (the tracker's bounds are in screen pixels too).
        Add<PlayerSpawner>(RaceOnly(Obj("PlayerSpawner", (Transform)null, 0, 2)), ("playerPrefab", racer),
            ("startNamePrefab", startName), ("yDistanceBetweenPlayers", -0.16f), ("xDistanceBetweenPlayers", 1.5f));
        Add<StartingSlowdown>(RaceOnly(Obj("StartingSlowdown")), ("startingPercentage", 0.05f),
            ("waitBeforeTransition", 1f), ("transitionDuration", 2f));
        // The screen height is read once, at build time. On a 720-pixel screen the point sits at
        // (0, 360), the middle of the left edge; a later resize does not move it.
        var pushPoint = Obj("PushPoint", canvas, 0, UnityEngine.Screen.height / 2f);
        var pusher = RaceOnly(Obj("Pusher"));
        Add<Rigidbody2D>(pusher, ("isKinematic", true), ("gravityScale", 0f));
        Add<Pusher>(pusher, ("Target", pushPoint.transform), ("MinPoint", Obj("MinPoint", pusher, -4, 0).transform));
        var bounds = Obj("TrackBounds", canvas);
        // Example on a 1280 by 720 screen: Up at (640, 690), Down at (640, 30), Left at (30, 360)
        // and Right at (1250, 360), each 30 pixels in from the middle of its edge.
        float w = UnityEngine.Screen.width, h = UnityEngine.Screen.height, margin = 30;
        Add<Tracker>(RaceOnly(Obj("Tracker")),
            ("upBoundary", Obj("Up", bounds, w / 2, h - margin).transform),
            ("downBoundary", Obj("Down", bounds, w / 2, margin).transform),
            ("leftBoundary", Obj("Left", bounds, margin, h / 2).transform),
            ("rightBoundary", Obj("Right", bounds, w - margin, h / 2).transform),
            ("pointerPrefab", arrow), ("pointerContainer", Obj("Arrows", canvas).transform),
            ("trackingObjects", new List<TrackingObject>()));
        Add<MultiplayerPowerupSpawner>(Obj("MultiplayerPowerupSpawner"), ("disable", false), ("minTimeBetweenSpawns", 4f));
        var winner = RaceOnly(Obj("RaceWinner"));
        Add<CopyTransform>(winner);
        var winnerContainer = Obj("Container", winner);
        // The winner text is a label inside the container, and the container is passed on
        // separately from the text.
        Add<RaceWinnerIndicator>(winner, ("textDisplay", Label(winnerContainer, "WinnerText", "", 0, 1.5f)),
            ("container", winnerContainer));

        // The RaceWinnerIndicator must already be on winner; otherwise GetComponent would return
        // null here.
        Add<MultiplayerManager>(Obj("MultiplayerManager"), ("endTimeScaleLerpFactor", 100f),
            ("players", new List<KeepItRollingPlayer>()), ("raceWinnerIndicator", winner.GetComponent<RaceWinnerIndicator>()));
    }

    // The in-game screens. Buttons: Pause; Continue, PauseMenu; Again, Menu, Leaderboard, WatchRecord; ProBanner;
    // Upgrade, Close; RaceAgain, RaceMenu, ResetWins; FinalBack.
    static (Button continueButton, Button againButton) Screens(GameObject canvas, PlayerStatDisplay stat,
        PlayerPowerupDisplay powerupDisplay)
    {
        // Each screen component exists before its buttons, so its handlers can be wired to them as
        // they are made.
        var pause = Screen<PauseGUI>(canvas, "PauseGUI");
        Label(pause, "PauseTitle", "PAUSED");
        var continueButton = Btn(pause, "Continue", "CONTINUE", pause.HandleContinueButton);
        // Both submit and cancel are bound to Continue, so either key triggers it.
        Keys(continueButton, pause, "UISubmit", "UICancel");
        Keys(Btn(pause, "PauseMenu", "MENU", pause.HandleMenuButton), pause, "menu");
        Set(pause, "selectOnOpen", continueButton);

        // The HUD: points (with filler zeros), speed, time, the points left to the highscore, the pause button.
        var inGame = Screen<InGameGUI>(canvas, "InGameGUI", true);
        // Points, Speed and Highscore are single-only; Time is not, so it stays in a race.
        var pointsText = Label(inGame, "Points", "", 60, 680);
        // The filler and bonus labels are children of the points label and are passed next to it.
        Add<PointsGUI>(SingleOnly(pointsText.gameObject), ("maxDigits", 6), ("mainText", pointsText),
            ("FillerText", Label(pointsText.gameObject, "PointsFiller", "")), ("bonusText", Label(pointsText.gameObject, "PointsBonus", "")));
        var speed = Label(inGame, "Speed", "", 60, 640);
        Add<VelocityGUI>(SingleOnly(speed.gameObject), ("maxDigits", 4), ("mainText", speed),
            ("FillerText", Label(speed.gameObject, "SpeedFiller", "")));
        Add<TimeGUI>(Label(inGame, "Time", "", 640, 680).gameObject);
        Add<HighscoreGUI>(SingleOnly(Label(inGame, "Highscore", "", 1100, 680).gameObject));
        // The HUD's pause button calls the pause screen's handler, not one on InGameGUI.
        Btn(inGame, "Pause", "II", pause.HandlePauseButton, 1240, 680);

        var instructions = Screen<InstructionsHUD>(canvas, "Instructions");
        Set(instructions, "text", Label(instructions, "InstructionsText", ""));
        // This is assigned directly as a field, not through Set.
        instructions.gamesUntilNoInstructions = 2;
        var bonus = Label(canvas, "SpecialBonus", "", 640, 500);
        // At scale zero the label is invisible until something scales it up.
        bonus.transform.localScale = Vector3.zero;
        Add<SpecialBonusHUD>(bonus.gameObject, ("animationDuration", 2f), ("minRotation", -10f), ("maxRotation", 10f),
            ("easeType", GoEaseType.ExpoIn));
        var bonusTexts = Obj("BonusTexts", canvas);
        Add<BoringFillerSpecialBonusHUD>(bonusTexts, ("minSecondsUntilFil", 6f));
        Add<HighscoreInSightBonusHUD>(bonusTexts);

        var gameOver = Screen<GameOverGUI>(canvas, "GameOverGUI");
        // Game over is single-only; a race ends on the race finish screens below.
        SingleOnly(gameOver.gameObject);
        Label(gameOver, "GameOverTitle", "GAME OVER");
        var again = Btn(gameOver, "Again", "AGAIN", gameOver.HandleAgainButton);
        Keys(again, gameOver, "UISubmit");
        Keys(Btn(gameOver, "Menu", "MENU", gameOver.HandleMenuButton), gameOver, "UICancel");
        Btn(gameOver, "Leaderboard", "LEADERBOARD", gameOver.HandleLeaderboardButton);
        var watch = Btn(gameOver, "WatchRecord", "WATCH REPLAY", gameOver.HandleOnClickWatchRecordButton);
        Set(gameOver, "pointsLabel", Label(gameOver, "GameOverPoints", ""));
        Set(gameOver, "againButton", again.transform);
        Set(gameOver, "watchRecordButton", watch.gameObject);
        Set(gameOver, "selectOnOpen", again);

        var banner = Screen<ProBannerAd>(canvas, "ProBannerAd");
        SingleOnly(banner.gameObject);
        Btn(banner, "ProBanner", "GO PRO: NO MORE ADS", banner.HandleClick);

        var pro = Screen<ProUpgradeOverlay>(canvas, "ProUpgrade");
        ProPopup(pro);

        // The race's end: the results (a PlayerStatDisplay per racer), and the series winner's screen.
        var raceFinish = Screen<RaceFinishGUI>(canvas, "RaceFinishGUI");
        RaceOnly(raceFinish.gameObject);
        // ResetWinsButton sits on the screen's own object, and the Reset Wins button below calls
        // its Reset.
        var resetWins = Add<ResetWinsButton>(raceFinish.gameObject);
        var raceWinner = Label(raceFinish, "RaceWinnerText", "");
        var stats = Obj("Stats", raceFinish.gameObject);
        var raceAgain = Btn(raceFinish, "RaceAgain", "AGAIN", raceFinish.HandleAgainButton);
        Keys(raceAgain, raceFinish, "UISubmit");
        var raceMenu = Btn(raceFinish, "RaceMenu", "MENU", raceFinish.HandleMenuButton);
        Keys(raceMenu, raceFinish, "UICancel");
        Btn(raceFinish, "ResetWins", "RESET WINS", resetWins.Reset);
        Set(raceFinish, "playerStats", new List<PlayerStat>());
        Set(raceFinish, "winnerTextfield", raceWinner);
        // playerPrefab is the PlayerStatDisplay made in Build's asset scope; the Stats object is
        // passed as the container.
        Set(raceFinish, "playerPrefab", stat);
        Set(raceFinish, "container", stats.transform);
        Set(raceFinish, "againButton", raceAgain.gameObject);
        Set(raceFinish, "backButton", raceMenu);
        Set(raceFinish, "selectOnOpen", raceAgain);

        var final = Screen<FinalRaceWinnerGUI>(canvas, "FinalRaceWinnerGUI");
        RaceOnly(final.gameObject);
        var finalText = Label(final, "FinalWinnerText", "");
        var back = Btn(final, "FinalBack", "BACK", final.HandleBackButton);
        Keys(back, final, "UISubmit", "UICancel");
        // buttonToSelect is the race finish screen's Menu button, not this screen's Back button.
        Set(final, "buttonToSelect", raceMenu);
        Set(final, "textDisplay", finalText);
        Set(final, "selectOnOpen", back);

        // The powerup displays use the powerupDisplay prefab and go under a Displays child.
        var powerups = RaceOnly(Obj("PowerupGUI", canvas));
        Add<PowerupGUI>(powerups, ("displayPrefab", powerupDisplay), ("container", Obj("Displays", powerups).transform));
        // Only these two buttons leave the method; Build hands them to DefaultSelectedObject.
        return (continueButton, again);
    }
}
