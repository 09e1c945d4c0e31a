using System.Linq;
using UnityEngine;

// Blank placeholder art: the scenes need sprites, sounds and materials to point at, not pictures or noise.
public static class Art
{
    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    // A silent clip that lasts the given seconds.
    public static AudioClip Clip(string name, float seconds)
    {
        const int frequency = 44100;
        return AudioClip.Create(name, Mathf.Max(1, (int)(seconds * frequency)), 1, frequency, false);
    }

    public static Material Material(string name, Color color)
    {
        return new Material { name = name, color = color };
    }

    // A quad, as the background's MeshFilter holds in the saved scene.
    public static Mesh Quad(string name) => new Mesh { name = name };
}

// Assets that the Menu and Game scenes share, as the project's asset folder holds them once: the colour schemes,
// their progression, the world materials and the songs. Made on first use after each engine reset.
public static class Assets
{
    static ColorSchema[] schemes, playerSchemes;
    static ColorSchemeProgression progression;
    static Material world, worldLine, otherWorld;
    static AudioClip[] songs;
    static SYMETRO.Ads.AdPlatforms.AbstractAdPlatform[] adPlatforms;

    static Assets()
    {
        EngineHost.Resetting += () =>
        {
            schemes = playerSchemes = null;
            progression = null;
            world = worldLine = otherWorld = null;
            songs = null;
            adPlatforms = null;
        };
    }

    // The world's colour stages, in the order the points reach them (also the race schemes).
    public static ColorSchema[] Schemes => schemes ??= new[]
    {
        //                  background 1  background 2  colour 1      colour 2      interface bg  interface text player 1     player 2
        Scheme("Sunrise",   0xFFE9B0,     0xFFB27A,     0x5B3A29,     0xE8744F,     0x5B3A29,     0xFFF4DC,      0xE8744F,    0xFFFFFF),
        Scheme("Ocean",     0xB8E6F2,     0x5FB4D9,     0x123B5C,     0x2E86C1,     0x123B5C,     0xE6F7FC,      0xF4D03F,    0xFFFFFF),
        Scheme("Forest",    0xCDEBC0,     0x7FBF6A,     0x1E4D2B,     0x3A8F4B,     0x1E4D2B,     0xEEF9E8,      0xE74C3C,    0xFFFFFF),
        Scheme("Dusk",      0xD7BDE2,     0x8E5EA2,     0x2C1A3A,     0x6C3483,     0x2C1A3A,     0xF5EEF8,      0xF5B041,    0xFFFFFF),
        Scheme("Night",     0x34495E,     0x17202A,     0xECF0F1,     0x5D6D7E,     0xECF0F1,     0x17202A,      0x48C9B0,    0x17202A),
    };

    // The stage lengths in points; a stage starts where the one before it ends.
    public static readonly float[] StageLengths = { 150, 250, 350, 450, 600 };

    public static ColorSchemeProgression Progression
    {
        get
        {
            if (progression != null) return progression;
            progression = ScriptableObject.CreateInstance<ColorSchemeProgression>();
            progression.name = "Color Progression";
            Build.Set(progression, "progressionDefinitions", Schemes.Select((s, i) =>
                new ColorSchemeProgressionDefinition { schema = s, length = StageLengths[i] }).ToArray());
            // The editor runs OnValidate when the asset is edited: it fills in the start points and the loop length.
            Build.Call(progression, "OnValidate");
            return progression;
        }
    }

    // The players' colours: red, blue, green, yellow (ActivePlayerManager's defaultColors).
    public static ColorSchema[] PlayerSchemes => playerSchemes ??= new[]
    {
        Scheme("Player Red",    0xC0392B, 0xF5B7B1, 0x641E16, 0xE74C3C, 0xC0392B, 0xFFFFFF, 0xE74C3C, 0xFADBD8),
        Scheme("Player Blue",   0x2471A3, 0xAED6F1, 0x154360, 0x3498DB, 0x2471A3, 0xFFFFFF, 0x3498DB, 0xD6EAF8),
        Scheme("Player Green",  0x1E8449, 0xABEBC6, 0x0B5345, 0x2ECC71, 0x1E8449, 0xFFFFFF, 0x2ECC71, 0xD5F5E3),
        Scheme("Player Yellow", 0xB7950B, 0xF9E79F, 0x7D6608, 0xF1C40F, 0xB7950B, 0xFFFFFF, 0xF1C40F, 0xFCF3CF),
    };

    public static Material WorldMaterial => world ??= Art.Material("World", Color.white);
    public static Material WorldLineMaterial => worldLine ??= Art.Material("World Line", Color.white);
    public static Material OtherWorldMaterial => otherWorld ??= Art.Material("Other World", Color.white);

    public static AudioClip[] Songs => songs ??= new[]
    {
        Art.Clip("Song Rolling", 95), Art.Clip("Song Racing", 110), Art.Clip("Song Chill", 120),
    };

    // The ad platforms' settings assets, with their priorities (the weights of AdController's pick).
    public static SYMETRO.Ads.AdPlatforms.AbstractAdPlatform[] AdPlatforms => adPlatforms ??= new SYMETRO.Ads.AdPlatforms.AbstractAdPlatform[]
    {
        Platform<SYMETRO.Ads.AdPlatforms.AdMobAdPlatform>("AdMob Settings", 3,
            ("androidAdUnitId", "admob-banner"), ("iosAdUnitId", "admob-banner"),
            ("androidInterestialUnitId", "admob-interstitial"), ("iosInterestialUnitId", "admob-interstitial"),
            ("androidRewardedAdUnitId", "admob-rewarded"), ("iosRewardedAdUnitId", "admob-rewarded"),
            ("testDevices", new string[0])),
        Platform<SYMETRO.Ads.AdPlatforms.ChartboostPlatform>("Chartboost Settings", 1),
        Platform<SYMETRO.Ads.AdPlatforms.UnityAdPlatform>("Unity Ads Settings", 2,
            ("gameIdAndroid", "unity-ads-game"), ("gameIdIOS", "unity-ads-game"), ("testAds", false)),
        Platform<ProAdPlatform>("Pro Ads Settings", 1, ("countsToUseProAd", 3)),
    };

    static T Platform<T>(string name, int priority, params (string, object)[] fields) where T : SYMETRO.Ads.AdPlatforms.AbstractAdPlatform
    {
        var p = ScriptableObject.CreateInstance<T>();
        p.name = name;
        p.Priority = priority;
        foreach (var (f, v) in fields) Build.Set(p, f, v);
        return p;
    }

    static ColorSchema Scheme(string name, params int[] rgb)
    {
        var s = ScriptableObject.CreateInstance<ColorSchema>();
        s.name = name;
        string[] fields = { "backgroundColor1", "backgroundColor2", "color1", "color2", "themedInterfaceBackground",
            "themedInterfaceText", "playerColor1", "playerColor2" };
        for (int i = 0; i < fields.Length; i++) Build.Set(s, fields[i], Rgb(rgb[i]));
        return s;
    }

    public static Color Rgb(int rgb) => new Color(((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f, 1);
}
