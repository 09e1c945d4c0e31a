/*
 * Drives the booted game through its ad paths and checks them by the log lines the ad platforms
 * write, the save counters, and AdController's weighted platform list, which is read through
 * Build.Get. Prioritize writes platform priorities directly and then rebuilds the weighted list,
 * so a test can steer where a pick lands. The ordering test serves JSON from a local TCP listener
 * and points the game at it through AD_ORDERING_URL. It then boots again without that variable to
 * see the fallback. Each test boots the game and waits before it touches AdController.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SYMETRO.Ads;
using SYMETRO.Ads.AdPlatforms;
using SYMETRO.SaveX;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Job 12, the ads, and the rules they rest on: the weighted pick and the interstitial count.
public class Ads
{
    /// <summary>
    /// Counts matching lines over the whole of EngineHost.LogLines, so the last test compares the
    /// count before and after each show.
    /// </summary>
    static int Watched() => EngineHost.LogLines.Count(l => l.Contains("shown and watched"));

    /// <summary>
    /// WeightedPlatforms is not public, so it is read by name. As the expected lists in the
    /// ordering test show, it holds one entry for each priority point.
    /// </summary>
    static string[] Weighted() =>
        ((AbstractAdPlatform[])Build.Get(AdController.Instance, "WeightedPlatforms")).Select(p => p.PlatformId).ToArray();

    static void Prioritize(params (string id, int priority)[] priorities)
    {
        // Platforms that are not named keep their priority. UpdateWeightedPlatforms then rebuilds
        // the weighted list from the new values.
        foreach (var (id, priority) in priorities)
            AdController.Instance.AvailablePlatforms.Single(p => p.PlatformId == id).Priority = priority;
        AdController.Instance.UpdateWeightedPlatforms();
    }

    [Fact]
    public void ARunShowsTheBannerAndItsGameOverTakesItDownAndShowsTheInterstitialWhenDue()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        // A player with 20 games, the last 2 without an ad.
        SaveFactory.SaveFile.SetInt("played_games", 20);
        SaveFactory.SaveFile.SetInt("games_since_last_int_ad", 2);
        game.Run("click Start");
        game.Run("frames 2");
        Assert.Contains("AdMob: banner admob-banner shown at Bottom", EngineHost.LogLines);

        // Runs the game until GameIsOver turns true, with 120 as the limit, and reports whether it
        // got there.
        var over = Play.Until(game, () => GameController.Instance.GameIsOver, 120);
        Assert.True(over, "the run ended");
        Assert.Contains("AdMob: banner admob-banner destroyed", EngineHost.LogLines);
        Assert.Equal(0, Watched());
        // The interstitial is not shown at the moment of game over but within the next second of
        // game time.
        game.Run("wait 1");
        Assert.Equal(1, Watched());
        Assert.Equal(1, SaveFactory.SaveFile.GetInt("games_since_last_int_ad"));
        Assert.Equal(21, SaveFactory.SaveFile.GetInt("played_games"));

        var rewarded = new List<bool>();
        AdController.Instance.PreloadRewardedVideo();
        // The callback gets a bool, and only its first value is checked here.
        AdController.Instance.ShowRewardedAd(rewarded.Add);
        Assert.True(rewarded.First());

        // A Chartboost video watched to its end, then dismissed and closed, gives one result.
        Prioritize(("chartboost", 1), ("admob", 0), ("unity", 0), ("pro", 0));
        rewarded.Clear();
        AdController.Instance.PreloadRewardedVideo();
        AdController.Instance.ShowRewardedAd(rewarded.Add);
        // Comparing the whole list, not just its first item, checks that the callback ran exactly
        // once.
        Assert.Equal(new[] { true }, rewarded);
    }

    [Fact]
    public void TheOrderingClientTakesThePrioritiesFromItsEndpointOrWarns()
    {
        // Port 0 lets the OS pick a free port, and its number is read back from LocalEndpoint
        // below.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // admob drops to 0 and chartboost rises to 2, and the unknown id is expected to be
        // ignored. Unity and pro keep their defaults of 2 and 1, which gives the five expected
        // entries.
        Answer(listener, "{\"platforms\":[{\"platformId\":\"admob\",\"priority\":0},{\"platformId\":\"chartboost\",\"priority\":2}," +
            "{\"platformId\":\"elsewhere\",\"priority\":9}]}");
        Environment.SetEnvironmentVariable("AD_ORDERING_URL", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/order");
        try
        {
            var game = Play.Boot();
            game.Run("wait 2");
            // The order arrives over HTTP in the background, so the test waits in real time until
            // admob leaves the list.
            Play.Until(game, () => !Weighted().Contains("admob"), 5, realTime: true);
            Assert.Equal(new[] { "chartboost", "chartboost", "unity", "unity", "pro" }, Weighted());
        }
        finally
        {
            // Cleared in finally so that a failed assertion cannot leave the second boot pointed
            // at the stopped listener.
            Environment.SetEnvironmentVariable("AD_ORDERING_URL", null);
            listener.Stop();
        }

        // With no URL set, the pull fails, the warning is logged and the defaults stay: admob 3,
        // chartboost 1, unity 2, pro 1.
        var again = Play.Boot();
        again.Run("wait 2");
        Play.Until(again, () => EngineHost.LogLines.Any(l => l.StartsWith("Warning: Couldn't pull platform order")), 5, realTime: true);
        Assert.Contains(EngineHost.LogLines, l => l.StartsWith("Warning: Couldn't pull platform order"));
        Assert.Equal(new[] { "admob", "admob", "admob", "chartboost", "unity", "unity", "pro" }, Weighted());
    }

    // Answers every request with the body, as the endpoint would.
    static void Answer(TcpListener listener, string body)
    {
        // Content-Length counts UTF-8 bytes rather than characters. Connection: close matches the
        // socket being disposed after each answer.
        var response = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " +
            Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body);
        Task.Run(async () =>
        {
            try
            {
                // The loop ends when listener.Stop makes the pending accept throw, and the empty
                // catch swallows that.
                while (true)
                {
                    using var client = await listener.AcceptTcpClientAsync();
                    var stream = client.GetStream();
                    // The request is read once, up to 4096 bytes, and never parsed, so every
                    // request gets the same body.
                    await stream.ReadAsync(new byte[4096]);
                    await stream.WriteAsync(response);
                }
            }
            catch (Exception) { }
        });
    }

    [Fact]
    public void ThePickFollowsThePrioritiesAmongTheReadyPlatforms()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        // Weights 3 and 1 give AdMob three of the four entries, so about 300 of 400 picks, and 255
        // to 345 leaves room for chance. Chartboost and pro at 0 never serve.
        Prioritize(("admob", 3), ("unity", 1), ("chartboost", 0), ("pro", 0));
        var ads = AdController.Instance;
        int admob = 0, unity = 0;
        for (int i = 0; i < 400; i++)
        {
            ads.PreloadInterestial();
            ads.ShowInterestial();
            // The last log line shows which platform served this show.
            admob += EngineHost.LogLines.Last().StartsWith("AdMob: interstitial") ? 1 : 0;
            unity += EngineHost.LogLines.Last().StartsWith("UnityAds: ad shown") ? 1 : 0;
        }
        // Every one of the 400 shows must have gone to one of the two platforms.
        Assert.Equal(400, admob + unity);
        Assert.InRange(admob, 255, 345);

        // Without loading again, AdMob has at most its one loaded interstitial left: the rest goes to Unity Ads.
        int unityBefore = unity, admobBefore = admob;
        for (int i = 0; i < 20; i++)
        {
            ads.ShowInterestial();
            admob += EngineHost.LogLines.Last().StartsWith("AdMob: interstitial") ? 1 : 0;
            unity += EngineHost.LogLines.Last().StartsWith("UnityAds: ad shown") ? 1 : 0;
        }
        Assert.InRange(admob - admobBefore, 0, 1);
        Assert.Equal(20, admob - admobBefore + unity - unityBefore);
    }

    [Fact]
    public void InterstitialsComeAfterFewerGamesTheMoreGamesWerePlayed()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        // Pro at 0 drops it from the pick, and the other platforms keep their defaults.
        Prioritize(("pro", 0));
        var managed = ManagedInterstitialAdController.FindInstance();
        var withAd = new List<int>();
        for (int run = 1; run <= 21; run++)
        {
            AdController.Instance.PreloadInterestial();
            int before = Watched();
            // Each call counts as one played game, as played_games reaching 21 shows. Ads come at
            // runs 9, 14, 17, 19 and 21, which are gaps of 9, 5, 3, 2 and 2.
            managed.ShowInterestial();
            if (Watched() > before) withAd.Add(run);
        }
        Assert.Equal(new[] { 9, 14, 17, 19, 21 }, withAd);
        Assert.Equal(21, SaveFactory.SaveFile.GetInt("played_games"));
    }
}
