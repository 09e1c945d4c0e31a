/*
 * Drives the menu scene through the Play helpers and the Commands text interface, then checks the
 * listed screen, the engine's scene name, its log lines and live objects. Each test boots a fresh
 * engine on an empty save folder and waits for the splash to give way to the menu. Tests that
 * check what outlives a start boot again with Play.SaveFolder, so the next start reads the saves
 * the last one wrote. The README test instead feeds the session printed in the README to
 * Program.Main through redirected console streams.
 */
using System.IO;
using System.Linq;
using SYMETRO.Ads;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Jobs 1, 2, 14 and 21: the start, the credits, the sound toggle and the menus' keys.
public class Menu
{
    [Fact]
    public void StartShowsTheMenuBehindTheSplashWithTheBestScoreAndTheServices()
    {
        // This first boot only makes an empty save folder, so the score can be written into it
        // before the start that is checked.
        Play.Boot();
        Highscore.checkAndSaveNewScore(1850);
        // Starting again on the same folder makes the menu show a best score it read back from the
        // saves at start-up.
        var game = Play.Boot(Play.SaveFolder);
        // Half a second in, the splash is still up; one more second, 1.5 in all, has reached the
        // menu.
        game.Run("wait 0.5");
        Assert.Equal("Splash", EngineHost.SceneName);
        game.Run("wait 1");
        var screen = game.Run("show");
        Assert.Equal("Menu", EngineHost.SceneName);
        Assert.Contains("[MainMenu]\n", screen);
        Assert.DoesNotContain("[RaceSetup]", screen);
        Assert.Contains("Version: v " + Application.version + "\n", screen);
        Assert.Contains("SoundOn: SOUND ON\n", screen);
        // 1850 points went once through the five stages (150 to 600 points long, 1800 in all) into the first one again:
        // five colour bubbles as long as their stages (at half a unit a point), then the best one with the score.
        var bubbles = Object.FindObjectsOfType<ScoreBubble>();
        Assert.Equal(Enumerable.Repeat("ColorBubble(Clone)", 5).Append("BestBubble(Clone)"), bubbles.Select(b => b.name));
        // Each width is half its stage length, so the stages are 150, 250, 350, 450 and 600
        // points, 1800 in all; 1850 fills them once and leaves 50 in the first stage again.
        Assert.Equal(new[] { 75f, 125f, 175f, 225f, 300f }, bubbles.Take(5).Select(b => b.GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth));
        Assert.Contains("Score: 1850\n", screen);

        // The list holds each platform once per weight, so the seven slots give admob three
        // chances in seven, unity two, and chartboost and pro one each.
        var weighted = (SYMETRO.Ads.AdPlatforms.AbstractAdPlatform[])Build.Get(AdController.Instance, "WeightedPlatforms");
        Assert.Equal(new[] { "admob", "admob", "admob", "chartboost", "unity", "unity", "pro" }, weighted.Select(p => p.PlatformId));
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(StoreStandIn.TestPrice, ProController.Instance.getPriceForPro());
        // The services' start-up calls are checked only through the lines the engine logged for
        // them.
        Assert.Contains("Facebook: FB.Init", EngineHost.LogLines);
        Assert.Contains("Firebase: SetAnalyticsCollectionEnabled(True)", EngineHost.LogLines);
        Assert.Contains(EngineHost.LogLines, l => l.StartsWith("AudioSource.Play Song"));

        // Back from a race, the menu opens on the race setup; the services that stay are not doubled.
        GameObjectSingleton<NextGameMode>.Instance.Multiplayer = true;
        // Reloading Menu with Multiplayer set plays the return from a race; the two frames let the
        // scene's start-up code run before the screen is read.
        game.Run("scene Menu");
        game.Run("frames 2");
        screen = game.Run("show");
        Assert.Contains("[RaceSetup]", screen);
        Assert.DoesNotContain("[MainMenu]", screen);
        // Exactly one of each controller must remain after the reload; a second copy would mean
        // the services were created again.
        Assert.Single(Object.FindObjectsOfType<AdController>());
        Assert.Single(Object.FindObjectsOfType<ProController>());
        // An exception the engine recorded anywhere in the test fails it here.
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CreditsOpenTheirLinksAndGoBackByTheirButtonOrEscape()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        // Escape on the main menu must leave it open, as the next check shows.
        game.Run("key Escape");
        Assert.Contains("[MainMenu]", game.Run("show"));
        game.Run("click Credits");
        game.Run("wait 1");
        var screen = game.Run("show");
        Assert.Contains("[Credits]\n", screen);
        Assert.DoesNotContain("[MainMenu]", screen);

        game.Run("click CC3");
        game.Run("click PlayOnLoop");
        game.Run("click SYMETRO");
        // The links open in click order; only OpenURL lines are compared, so other log output does
        // not matter.
        Assert.Equal(new[] { "OpenURL http://creativecommons.org/licenses/by/3.0/", "OpenURL http://www.playonloop.com",
            "OpenURL http://www.studio-site.example" }, EngineHost.LogLines.Where(l => l.StartsWith("OpenURL")));

        game.Run("click Back");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.Contains("[MainMenu]", screen);
        Assert.DoesNotContain("[Credits]", screen);

        game.Run("click Credits");
        game.Run("wait 1");
        game.Run("key Escape");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.Contains("[MainMenu]", screen);
        Assert.DoesNotContain("[Credits]", screen);

        // Back while the credits still open: they close for good.
        game.Run("click Credits");
        // Ten frames fall inside the credits' opening, so Back lands while they still animate; the
        // longer wait covers their close.
        game.Run("frames 10");
        game.Run("click Back");
        game.Run("wait 1.5");
        screen = game.Run("show");
        Assert.Contains("[MainMenu]", screen);
        Assert.DoesNotContain("[Credits]", screen);
    }

    [Fact]
    public void TheReadmeSessionAsPrintedPlaysARunAndARace()
    {
        Play.Boot();
        var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "README.md"))) dir = dir.Parent;
        var readme = File.ReadAllText(Path.Combine(dir.FullName, "README.md"));
        // The session is the text between the first <<'EOF' marker and the indented EOF line after
        // it; Replace strips four spaces after each line break, so those lines run as typed
        // commands.
        var session = readme.Split("<<'EOF'\n")[1].Split("\n    EOF\n")[0].Replace("\n    ", "\n");
        // The real console streams are kept so the finally block puts them back even if Main
        // throws; later tests would otherwise read and write the session's streams.
        var (stdin, stdout, output) = (System.Console.In, System.Console.Out, new StringWriter());
        System.Console.SetIn(new StringReader(session));
        System.Console.SetOut(output);
        try { Program.Main(); }
        finally { System.Console.SetIn(stdin); System.Console.SetOut(stdout); }
        Assert.Contains("  GameOverPoints: ", output.ToString());
        Assert.Contains("  RaceWinnerText: PLAYER 1 HAS WON THIS ROUND!", output.ToString());
        Assert.DoesNotContain("no button", output.ToString());
    }

    [Fact]
    public void TheSoundSettingIsKeptAcrossStarts()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        game.Run("click Sound");
        // The toggle mutes by pausing the global AudioListener, which the next checks read after
        // each start.
        Assert.True(AudioListener.pause);
        Assert.Contains("SoundOff: SOUND OFF\n", game.Run("show"));
        game.Run("quit");

        // The second start on the same folder must come up muted, so the setting lives in the
        // saves.
        game = Play.Boot(Play.SaveFolder);
        game.Run("wait 2");
        Assert.True(AudioListener.pause);
        Assert.Contains("SoundOff: SOUND OFF\n", game.Run("show"));
        // Turning sound on again is kept as well: the third start has sound on, with no quit in
        // between.
        game.Run("click Sound");

        game = Play.Boot(Play.SaveFolder);
        game.Run("wait 2");
        Assert.False(AudioListener.pause);
        Assert.Contains("SoundOn: SOUND ON\n", game.Run("show"));
    }

    [Fact]
    public void MenuKeysPressTheirButtonsArrowsReselectAndTheCachedButtonIsRestored()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        Assert.Contains("selected: Start\n", game.Run("show"));

        game.Run("key M");
        game.Run("wait 1");
        Assert.Contains("[RaceSetup]", game.Run("show"));
        game.Run("key Backspace");
        game.Run("wait 1");
        var screen = game.Run("show");
        Assert.Contains("[MainMenu]", screen);
        Assert.DoesNotContain("[RaceSetup]", screen);

        // Opening the pro popup moves the selection to Upgrade; closing it by Backspace must
        // restore Pro, the button selected before it opened.
        game.Run("click Pro");
        game.Run("wait 1");
        Assert.Contains("selected: Upgrade\n", game.Run("show"));
        game.Run("key Backspace");
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.DoesNotContain("[ProUpgrade]", screen);
        Assert.Contains("selected: Pro\n", screen);

        // Credits and Return in one frame: the Start button that closing the menu turned off is not pressed by its key.
        Object.FindObjectOfType<MainMenuGUI>().HandleCreditsButton();
        // Return goes in the same frame as the credits call; had the switched-off Start reacted,
        // the scene would be Game instead of Menu.
        game.Run("key Return");
        game.Run("wait 1");
        Assert.Equal("Menu", EngineHost.SceneName);
        Assert.Contains("[Credits]", game.Run("show"));
        game.Run("key Escape");
        game.Run("wait 1");

        // A mouse press on no button clears the selection; an arrow key selects the menu's default again.
        game.Run("mouse down 640 700");
        game.Run("mouse up 640 700");
        Assert.DoesNotContain("selected:", game.Run("show"));
        game.Run("key DownArrow");
        Assert.Contains("selected: Start\n", game.Run("show"));

        // With Start selected again, Return presses it and two frames load the Game scene.
        game.Run("key Return");
        game.Run("frames 2");
        Assert.Equal("Game", EngineHost.SceneName);
    }
}
