/*
 * Builds the menu scene in code. First come a time-scale reset and the lasting services, then the
 * camera, background, event system and canvas. Six screen components are then created empty so
 * they can be handed to one another before their buttons and labels are filled in. BestScoreBar
 * and PlayerList make prefabs inside an asset scope and pass them to the displays that use them.
 * Help fills a help screen and points it at its next screen. The default selection is added last,
 * once the start and race buttons exist.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SYMETRO.Ads;
using SYMETRO.Ads.AdPlatforms;
using static Build;
using static GameParts;

// "Menu": the menu screens and the services that stay from here on. The services come first, so that their
// singletons are set up (and kept) before the screens look for them; the ones that stay guard themselves against the
// copy that a second load of this scene brings (AdController, SocialManager, MrRollerShopBackend and ProController
// destroy the copy's object, the GameObjectSingletons the copy's component).
public static class MenuScene
{
    public static void Build()
    {
        // A race ends at time scale 0 and the hourglass slows time: the menu starts at normal speed again.
        Add<ForceTimeScale>(Obj("ForceTimeScale"));
        Services();

        Switcher(true);
        var cam = Obj("Main Camera");
        // Unlike the game's camera, this one gets no orthographic size, follow or zoom components.
        cam.transform.localPosition = new Vector3(0, 0, -10);
        Add<Camera>(cam);
        Add<ApplyColorToCamera>(cam);
        var background = Obj("Background");
        // The background is neither parented to the camera nor scaled, unlike the game's.
        Add<MeshFilter>(background).mesh = Art.Quad("Background Quad");
        Add<GradientVertexBackground>(background);
        Add<ApplyBackgroundColor>(background, ("colorToTake", ColorCategory.Interface_Primary));

        var events = Obj("EventSystem");
        Add<EventSystem>(events);
        Add<SelectedButtonCache>(Obj("SelectedButtonCache"));
        Add<FirstMenuDecider>(Obj("FirstMenuDecider"));

        var canvas = Obj("Canvas");
        Add<CanvasScaler>(canvas);
        // No multiplicator is given here, while the game's canvas passes 2.
        Add<CanvasScalerAdjuster>(canvas);

        // The screens are created first so that setup can receive raceHelp and morePlayers, and
        // the help screens can receive setup, before any of them is filled.
        var main = Add<MainMenuGUI>(Obj("MainMenu", canvas));
        var credits = Add<CreditsGUI>(Obj("Credits", canvas));
        var setup = Add<MultiplayerSetupGUI>(Obj("RaceSetup", canvas));
        var raceHelp = Add<HelpGUI>(Obj("RaceHelp", canvas));
        var morePlayers = Add<HelpGUI>(Obj("MorePlayersHelp", canvas));
        var pro = Add<ProUpgradeOverlay>(Obj("ProUpgrade", canvas));

        // Main menu.
        var start = Btn(main, "Start", "START", main.HandleStartButton);
        Keys(start, main, "UISubmit");
        Keys(Btn(main, "Race", "RACE", main.HandleRaceButton), main, "menu");
        Btn(main, "Credits", "CREDITS", main.HandleCreditsButton);
        Btn(main, "Leaderboard", "LEADERBOARD", main.HandleLeaderboardButton);
        // Wired to the kept SocialManager: the copy this scene brings on a later load removes itself.
        Btn(main, "Achievements", "ACHIEVEMENTS", () => SocialManager.Instance.showArchivements());
        var restore = Btn(main, "Restore", "RESTORE PURCHASES", main.HandleRestoreButton);
        var video = Obj("Video", main.gameObject);
        var toggle = Add<Toggle>(video);
        // The toggle passes its new value straight to the main menu's handler.
        toggle.onValueChanged.AddListener(on => main.HandleRecordingToggle(on));
        var videoOn = Label(video, "VideoOn", "RECORD VIDEO");
        var videoOff = Label(video, "VideoOff", "");
        // The button gets no text and no handler: its SoundOn and SoundOff labels become
        // SoundButton's images, and the click calls ToggleSound.
        var sound = Btn(main, "Sound", null);
        var soundButton = Add<SoundButton>(sound.gameObject,
            ("onImage", Label(sound, "SoundOn", "SOUND ON").gameObject),
            ("offImage", Label(sound, "SoundOff", "SOUND OFF").gameObject));
        sound.onClick.AddListener(() => soundButton.ToggleSound());
        var proButton = Btn(main, "Pro", "GO PRO");
        var cacheThis = Add<CacheThisButton>(proButton.gameObject);
        var proMenuButton = Add<ProMenuButton>(proButton.gameObject);
        // UnityEvent listeners run in the order they are added, so the button is cached before
        // HandleClick runs.
        proButton.onClick.AddListener(() => cacheThis.CacheMe());
        proButton.onClick.AddListener(() => proMenuButton.HandleClick());
        BestScoreBar(main.gameObject);
        Add<VersionNumberDisplay>(Label(main, "Version", "").gameObject);
        Set(main, "restoreInAppButton", restore.gameObject);
        Set(main, "videoEnabledText", videoOn);
        Set(main, "videoDisabledText", videoOff);
        Set(main, "videoToggle", toggle);
        Set(main, "selectOnOpen", start);

        // Credits.
        Label(credits, "Title", "CREDITS");
        Label(credits, "Music", "MUSIC BY PLAYONLOOP.COM, LICENSED UNDER CC BY 3.0");
        var back = Btn(credits, "Back", "BACK", credits.HandleBackButton);
        Keys(back, credits, "UICancel");
        Btn(credits, "CC3", "CC BY 3.0", credits.HandleCC3);
        Btn(credits, "PlayOnLoop", "PLAYONLOOP.COM", credits.HandlePlayOnLoop);
        Btn(credits, "SYMETRO", "STUDIO", credits.HandleSYMETRO);
        Set(credits, "selectOnOpen", back);

        // Race setup.
        Label(setup, "Title", "RACE");
        Label(setup, "Hint", "PLUG IN A CONTROLLER TO JOIN. CHANGE YOUR NAME OR COLOUR WITH YOUR BUTTONS.");
        PlayerList(setup.gameObject);
        // The label starts empty; WinsNeededButton writes into the button's own Text, found with
        // GetComponentInChildren, and uses the values 0, 3, 5 and 10.
        var wins = Btn(setup, "WinsNeeded", "");
        var winsNeeded = Add<WinsNeededButton>(wins.gameObject,
            ("possibleWinsNeeded", new[] { 0, 3, 5, 10 }),
            ("textField", wins.GetComponentInChildren<Text>()));
        wins.onClick.AddListener(() => winsNeeded.HandlePress());
        var reset = Btn(setup, "ResetWins", "RESET WINS");
        var resetWins = Add<ResetWinsButton>(reset.gameObject);
        reset.onClick.AddListener(() => resetWins.Reset());
        var goal = Label(setup, "CurrentGoal", "");
        Add<DisplayCurrentMultiplayerGoal>(goal.gameObject, ("textField", goal));
        var race = Btn(setup, "Race", "RACE!", setup.HandleRaceButton);
        Keys(race, setup, "UISubmit");
        Btn(setup, "Help", "HELP", setup.HandleHelpButton);
        Keys(Btn(setup, "Back", "BACK", setup.HandleBackButton), setup, "UICancel");
        var nameInput = Obj("NameInput", setup.gameObject);
        var field = Add<InputField>(nameInput);
        var nameInputField = Add<NameInputField>(nameInput);
        // The input field passes its text to NameInputField when editing ends.
        field.onEndEdit.AddListener(text => nameInputField.FinishTextInput(text));
        Set(setup, "winsNeededButton", wins.gameObject);
        Set(setup, "resetButton", reset.gameObject);
        Set(setup, "firstHelpScreen", raceHelp);
        Set(setup, "morePlayersHelpScreen", morePlayers);
        Set(setup, "selectOnOpen", race);

        // The two help screens, hidden until asked for; both lead back to the race setup.
        Help(raceHelp, setup, "HOW TO RACE",
            "EVERYBODY ROLLS AT ONCE: JUMP, DIVE AND BOOST TO STAY AHEAD.",
            "WHOEVER FALLS OFF THE SCREEN IS OUT. PICK UP POWERUPS AND USE THEM ON THE OTHERS.",
            "THE LAST ONE ROLLING WINS THE ROUND.");
        Help(morePlayers, setup, "MORE PLAYERS",
            "A RACE NEEDS AT LEAST TWO PLAYERS.",
            "PLUG IN A CONTROLLER FOR EACH MORE PLAYER.");

        // The pro upgrade popup (it hides itself at start).
        ProPopup(pro);

        // Added to the same EventSystem object created above, only now that the start and race
        // buttons exist.
        Add<DefaultSelectedObject>(events, ("SelectOnStart", true), ("defaultObject", start), ("secondaryObject", race));
    }

    // The services that stay: ads, sign-in, shop, pro, analytics, players, input.
    static void Services()
    {
        var ads = Obj("AdController");
        Add<AdController>(ads, ("adPlatforms", Assets.AdPlatforms));
        Add<ManagedInterstitialAdController>(ads,
            ("defaultGamesBetweenInterAds", 10), ("minGamesBetweenInterAds", 2), ("startUpsUntilMinGamesBetweenInterAds", 20));
        // The URL comes from the AD_ORDERING_URL variable and is empty when it is unset.
        Add<UpdatePlatformOrderingClient>(ads, ("endpointUrl", Scenes.AdOrderingUrl));

        var social = Obj("SocialManager");
        Add<SocialManager>(social);
        // The adapter sits on the same object as SocialManager.
        Add<KeepItRollingSocialAdapter>(social);
        Add<MrRollerShopBackend>(Obj("ShopBackend"));
        Add<ProController>(Obj("ProController"));
        Add<TrackingInit>(Obj("TrackingInit"));
        Add<ActivePlayerManager>(Obj("ActivePlayerManager"),
            ("defaultColors", Assets.PlayerSchemes), ("defaultPlayerColor", new[] { 0, 1, 2, 3 }));
        Add<InputStateManager>(Obj("InputStateManager"));

        Add<SetFramerate>(Obj("Framerate"), ("frameRate", 60));
    }

    // The best-score bar: a bubble per colour stage the highscore reached, the last one with the score.
    static void BestScoreBar(GameObject parent)
    {
        // Both bubbles are made in the asset scope and are used only as BestScoreBar's prefabs.
        ScoreBubble colorBubble, bestBubble;
        using (EngineHost.AssetScope())
        {
            colorBubble = Bubble("ColorBubble", false);
            bestBubble = Bubble("BestBubble", true);
        }
        var bar = Obj("BestScoreBar", parent);
        var container = Obj("Bubbles", bar);
        // The one colour bubble serves as cap, end cap and plain bubble.
        Add<BestScoreBar>(bar,
            ("colorBubbleCap", colorBubble), ("colorBubbleEndCap", colorBubble),
            ("colorBubblePrefab", colorBubble), ("bestBubblePrefab", bestBubble),
            ("barSizeMultiple", 0.5f), ("colorProgression", Assets.Progression),
            ("container", container.transform));
    }

    static ScoreBubble Bubble(string name, bool withScore)
    {
        var go = Obj(name);
        var main = Add<Image>(Obj("Main", go));
        var secondary = Add<Image>(Obj("Secondary", go));
        // Only the best bubble gets a Score label; the colour bubble passes null as scoreText.
        var score = withScore ? Label(go, "Score", "") : null;
        // The LayoutElement is added to the bubble's root object and passed in with its images.
        return Add<ScoreBubble>(go, ("mainColorImage", main), ("secondaryColorImage", secondary),
            ("layoutElement", Add<LayoutElement>(go)), ("scoreText", score));
    }

    // The players that can race: a row per player (the ActivePlayerDisplay prefab) below the title.
    static void PlayerList(GameObject parent)
    {
        ActivePlayerDisplay row;
        GameObject joinHint;
        using (EngineHost.AssetScope())
        {
            // The row and the join hint are prefabs for ActivePlayersDisplay; the row's two
            // coloured images go in one array.
            var go = Obj("PlayerRow");
            var light = Add<Image>(Obj("LightBackground", go));
            var color1 = Add<Image>(Obj("ColorBackground", go));
            var color2 = Add<Image>(Obj("ColorStripe", go));
            var name = Label(go, "Name", "");
            var number = Label(go, "Number", "");
            var winsContainer = Obj("WinsContainer", go);
            var wins = Label(winsContainer, "Wins", "");
            row = Add<ActivePlayerDisplay>(go, ("nameText", name), ("playerIdText", number), ("playerWinsText", wins),
                ("playerWinsContainer", winsContainer), ("lightBackground", light), ("colorBackgrounds", new[] { color1, color2 }));
            joinHint = Obj("JoinHint");
            Label(joinHint, "JoinHintText", "+ PLUG IN A CONTROLLER");
        }
        var players = Obj("Players", parent);
        var container = Obj("PlayerList", players);
        var title = Label(container, "PlayersTitle", "PLAYERS");
        // The title is passed in dontDestroyTitles, and the join hint is passed as something to
        // spawn after the rows.
        Add<ActivePlayersDisplay>(players, ("container", container.transform), ("dontDestroyTitles", new[] { title.transform }),
            ("prefab", row), ("AdditionalThingsToSpawnAfter", new[] { joinHint }));
    }

    static void Help(HelpGUI screen, AbstractGUIScreen next, string title, params string[] lines)
    {
        // At scale zero the screen stays hidden until it is opened.
        screen.transform.localScale = Vector3.zero;
        Label(screen, "Title", title);
        // Lines are numbered from 1, so three lines give Line1, Line2 and Line3.
        for (int i = 0; i < lines.Length; i++) Label(screen, "Line" + (i + 1), lines[i]);
        var go = Btn(screen, "Continue", "CONTINUE", screen.HandleContinueButton);
        Keys(go, screen, "UISubmit", "UICancel");
        // Continue, on either key, leads to next; both help screens pass the race setup here.
        Set(screen, "nextScreen", next);
        Set(screen, "selectOnOpen", go);
    }
}
