/*
 * Covers the music player, sign-in with its social screens, text lookup with the self-shrinking
 * sign, and the rotation and transform helpers. The music and sign-in tests boot the game and read
 * audio sources, log lines and the screen; the text test calls Loca before booting. The last two
 * tests call the helpers directly, the final one on a bare GameObject after EngineHost.Reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 15, 18, 20 and 22: the music, sign-in and its screens, the translations, the helpers.
public class Services
{
    [Fact]
    public void SongsChangeWithoutRepeatsAndCrossFadeAChosenSongPlaysAndThePitchFollowsTheBall()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        var sources = MusicPlayer.Instance.GetComponentsInChildren<AudioSource>();
        // Outside a cross-fade only one source is audible, so Single fails if two overlap or none
        // plays.
        string Playing() => sources.Single(s => s.volume > 0).clip.name;
        var songs = new List<string> { Playing() };
        for (int i = 0; i < 3; i++)
        {
            // Three waits of sixty game seconds give four songs, each compared with the one
            // before.
            game.Run("wait 60");
            songs.Add(Playing());
        }
        for (int i = 1; i < songs.Count; i++) Assert.NotEqual(songs[i - 1], songs[i]);
        // Full music volume is 0.3, compared to three decimal places.
        Assert.Equal(0.3f, sources.Max(s => s.volume), 3);

        SongChanger.Instance.RandomizeSong();
        game.Run("frames 15");
        // Fifteen frames into the cross-fade every source sits between silent and full, so both
        // songs are heard; thirty frames later the fade has ended on a new song.
        Assert.All(sources, s => Assert.InRange(s.volume, 0.01f, 0.29f));
        game.Run("frames 30");
        Assert.NotEqual(songs.Last(), Playing());
        Assert.Equal(0.3f, sources.Max(s => s.volume), 3);

        var chosen = Object.FindObjectOfType<ApplySelectedMusic>();
        var song = Assets.Songs[1];
        int plays = EngineHost.LogLines.Count;
        chosen.applySelectedMusic(song);
        // A second call with the same clip must not restart it: only one Play line for that song
        // follows.
        chosen.applySelectedMusic(song);
        Assert.Equal(song, chosen.GetComponent<AudioSource>().clip);
        Assert.True(chosen.GetComponent<AudioSource>().isPlaying);
        Assert.Single(EngineHost.LogLines.Skip(plays), "AudioSource.Play " + song.name);

        game.Run("click Start");
        var pitch = Object.FindObjectOfType<PitchMusicAcordingPlayerSpeed>();
        game.Run("wait 1");
        // The pitch follows the ball's speed, so one second into the run it lies between 0.05 and
        // 1.
        Assert.InRange(pitch.audioSource.pitch, 0.05f, 1f);
    }

    [Fact]
    public void SignInThenTheLeaderboardAndAchievementsScreensShowWhatWasReported()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("PlayGames: Activate", EngineHost.LogLines);
        // The score and achievement are reported before the screens open, so the screens' log
        // lines list them.
        KeepItRollingSocialAdapter.Instance.postPointHighscore(321);
        KeepItRollingSocialAdapter.Instance.unlockArchivement(KeepItRollingSocialAdapter.iosNofear);

        game.Run("click Leaderboard");
        Assert.Contains("Social leaderboards: 1 scores reported", EngineHost.LogLines);
        Assert.Contains("  YOUR_GPLAY_LEADERBOARD_POINTS_ID: 321", EngineHost.LogLines);
        game.Run("click Achievements");
        Assert.Contains("  YOUR_GPLAY_ACHIEVEMENT_NOFEAR_ID: 100%", EngineHost.LogLines);
    }

    [Fact]
    public void TextsAreTranslatedMissingOnesShowTheirKeyAndTheSignShrinksItsTextToFit()
    {
        Assert.Equal("Loading", Loca.Get("loading"));
        // A missing key comes back with a leading '!', so untranslated texts show up by their key.
        Assert.Equal("!menu/not_there", Loca.Get("menu/not_there"));
        var game = Play.Boot();
        game.Run("wait 2");
        game.Run("click Start");
        game.Run("frames 2");
        Assert.Contains("StartSign: " + Loca.Get("instructions/never_stop_and_so").ToUpper() + "\n", game.Run("show"));

        var sign = Object.FindObjectOfType<FitTextMeshInBounds>();
        var text = sign.GetComponent<TextMesh>();
        var bounds = sign.GetComponent<Renderer>().bounds.size;
        // The start sign already fits: its font size is at most 39 and its rendered bounds lie
        // within sign.size.
        Assert.InRange(text.fontSize, 1, 39);
        Assert.True(bounds.x <= sign.size.x && bounds.y <= sign.size.y);
        int size = text.fontSize;
        text.text += " AND ON!";
        game.Run("frames 1");
        // The longer text makes the next frame pick a strictly smaller size that still fits the
        // width.
        Assert.InRange(text.fontSize, 1, size - 1);
        Assert.True(sign.GetComponent<Renderer>().bounds.size.x <= sign.size.x);

        // With no room at all, the text stops at size 1.
        sign.size = Vector2.zero;
        text.text += "!";
        game.Run("frames 1");
        Assert.Equal(1, text.fontSize);
    }

    [Fact]
    public void RotationMathMeasuresClockwiseFromUpAndGivesTheVectorBack()
    {
        var origin = new Vector3(1, 1, 0);
        float angle = RotationMath.RotationBetweenPoints(origin, new Vector3(4, 5, 0));
        // From (1,1) to (4,5) is a step of 3 across and 4 up; clockwise from up, atan2(3,4) is
        // about 36.87 degrees.
        Assert.Equal(36.87f, angle, 2);
        // A step of -3 on x with none on y points straight left, 270 degrees clockwise from up.
        Assert.Equal(270f, RotationMath.RotationBetweenPoints(origin, new Vector3(-2, 1, 0)), 3);
        // With the third argument true, z takes the place of y: a step of -3 on z points straight
        // down, 180 degrees.
        Assert.Equal(180f, RotationMath.RotationBetweenPoints(origin, new Vector3(1, 1, -3), true), 3);
        var v = RotationMath.VectorFromAngle(angle, 2);
        // sin 36.87° is 0.6 and cos 36.87° is 0.8; with the second argument 2 the test expects
        // half of each, (0.3, 0.4).
        Assert.Equal(0.3f, v.x, 3);
        Assert.Equal(0.4f, v.y, 3);
        Assert.Equal(0.4f, RotationMath.VectorFromAngle(angle, 2, true).z, 3);
        // 720 degrees wraps to 0.
        Assert.Equal(0f, RotationMath.ClampRotation360(720));
    }

    [Fact]
    public void UnscaledTransformsMoveAndTurnButDoNotStretch()
    {
        // Reset gives an empty engine, as this test does not boot the game.
        EngineHost.Reset();
        var t = new GameObject("Turned").transform;
        t.position = new Vector3(2, 1, 0);
        t.rotation = Quaternion.Euler(0, 0, 90);
        t.localScale = new Vector3(3, 3, 3);
        // Turned 90 degrees about z, local (1,0,0) points along +y and, unscaled, lands at
        // (2,1)+(0,1) = (2,2); scale 3 would have put it at (2,4).
        var world = t.TransformPointUnscaled(new Vector3(1, 0, 0));
        Assert.Equal(2f, world.x, 4);
        Assert.Equal(2f, world.y, 4);
        // The inverse takes (2,2) back to local (1,0), again ignoring the scale.
        var back = t.InverseTransformPointUnscaled(world);
        Assert.Equal(1f, back.x, 4);
        Assert.Equal(0f, back.y, 4);
    }
}
