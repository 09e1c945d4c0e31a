using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// The scenes of the build, in the order the build settings list them, and the start of the program.
// Settings (environment variables):
//   GAME_DATA_PATH   the save folder (Application.persistentDataPath; read by the engine stand-in).
//   AD_ORDERING_URL  the endpoint that UpdatePlatformOrderingClient pulls the ad platforms' priorities from; unset,
//                    the request fails and the client warns.
public static class Scenes
{
    public static string AdOrderingUrl => Environment.GetEnvironmentVariable("AD_ORDERING_URL") ?? string.Empty;

    public static void Register()
    {
        EngineHost.RegisterScene("Splash", SplashScene.Build);
        EngineHost.RegisterScene("Menu", MenuScene.Build);
        EngineHost.RegisterScene("Game", GameScene.Build);
        EngineHost.RegisterScene("MapTester", MapTesterScene.Build);
    }

    // A fresh start of the game, as when the program is launched.
    public static void Boot()
    {
        EngineHost.Reset();
        ResetGameStatics();
        Register();
        EngineHost.Start("Splash");
    }

    // The game's static fields (singletons, the save files, one-time hints) start as in a new process, so that
    // one process can boot the game more than once (the tests do).
    static List<(FieldInfo field, object value)> initialStatics;

    static void ResetGameStatics()
    {
        if (initialStatics == null)
        {
            var types = new HashSet<Type>();
            foreach (var t in typeof(AbstractGUIScreen).Assembly.GetTypes())
            {
                if (t.IsGenericTypeDefinition || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                for (var b = t; b != null && b.Assembly == t.Assembly; b = b.BaseType)
                    if (!b.IsGenericTypeDefinition) types.Add(b);
            }
            initialStatics = types
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .Select(f => (f, f.GetValue(null)))
                .ToList();
        }
        foreach (var (field, value) in initialStatics) field.SetValue(null, value);
    }
}
