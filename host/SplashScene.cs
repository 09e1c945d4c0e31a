using UnityEngine;
using UnityEngine.UI;
using SYMETRO.SaveX;
using static Build;

// "Splash", the first scene: the studio's logo, the loading screen's TransitionManager (no Animator, so a transition
// acts at once) and LoadMenu, which loads "Menu" after its delay. What stays for the whole run and has no guard of
// its own against a second copy lives here, since this scene is loaded once.
public static class SplashScene
{
    public static void Build()
    {
        Add<Camera>(Obj("Main Camera"));
        Add<TransitionManager>(Obj("TransitionManager"));

        var canvas = Obj("Splash");
        Add<CanvasScaler>(canvas);
        Add<Image>(Obj("Logo", canvas), ("sprite", Art.Sprite("Logo")));
        Add<LoadMenu>(Obj("LoadMenu"), ("delay", 1f));
        Add<SetApplicationFramerate>(Obj("ApplicationFramerate"));

        // The settings: the world's materials and the background music to choose from (ApplySelectedMusic plays the
        // chosen one).
        var settings = Obj("Settings");
        Add<SettingsController>(settings,
            ("scheme", Assets.Schemes[0]),
            ("worldMaterial", Assets.WorldMaterial),
            ("otherWorldMaterial", Assets.OtherWorldMaterial),
            ("worldMaterialsToColor", new[] { Assets.WorldMaterial }),
            ("otherMaterialToColor", new[] { Assets.OtherWorldMaterial }),
            ("colors", new[] { "world" }),
            ("backgroundMusicNames", System.Array.ConvertAll(Assets.Songs, s => s.name)),
            ("backgroundMusics", Assets.Songs));
        Add<AudioSource>(settings, ("loop", true), ("playOnAwake", false));
        Add<ApplySelectedMusic>(settings);

        // The music that changes every minute, and the save file's batch saver and closer: neither has a guard of
        // its own against the copy a second load would add.
        Add<SongChanger>(Obj("SongChanger"), ("songs", Assets.Songs), ("SongsToPlayPeforeRepeatable", 1), ("songDuration", 60f));
        var save = Obj("SaveX");
        Add<SaveAndCloseFileSystemOnDestroy>(save);
        Add<BatchSaver>(save);
    }
}
