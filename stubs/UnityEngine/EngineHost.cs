// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// EngineHost is what the host drives: scenes, the frame loop on a simulated clock, assets (prefabs), logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;
        public static event Action Resetting, AfterUpdate;
        public static List<string> LogLines { get; } = new List<string>();
        public static List<Exception> Exceptions { get; } = new List<Exception>();
        public static string SceneName { get; private set; }
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();

        internal static long counter;
        internal static int frame, assetDepth, deferDepth, pass;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Component> deferred = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string sceneToLoad;

        public static void Reset()
        {
            // The objects of the engine before are gone: references the game still holds to them equal null.
            foreach (var o in objects) o.destroyed = true;
            foreach (var c in comps) c.destroyed = true;
            objects.Clear(); comps.Clear(); coroutines.Clear(); deferred.Clear(); toDestroy.Clear(); scenes.Clear();
            sceneToLoad = null; SceneName = null; frame = 0; assetDepth = 0; deferDepth = 0;
            Time.Reset();
            SceneManagement.SceneManager.Clear();
            Random.InitState(0);
            LogLines.Clear(); Exceptions.Clear();
            Resetting?.Invoke();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void Start(string firstScene) => LoadNow(firstScene);

        public static IDisposable AssetScope() { assetDepth++; return new Scope(() => assetDepth--); }

        class Scope : IDisposable
        {
            Action end;
            public Scope(Action end) { this.end = end; }
            public void Dispose() { end?.Invoke(); end = null; }
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void Seconds(float s) => Frames((int)Math.Round(s * 60));

        public static void Frame()
        {
            frame++;
            Time.BeginFrame();
            Guard(Input.BeginFrame);
            for (int i = 0; i < comps.Count; i++)
            {
                var c = comps[i];
                if (c.started || !c.live || c.destroyed) continue;
                c.started = true;
                if (Send(c, "Start") is IEnumerator e && c is MonoBehaviour mb && !c.destroyed) mb.StartCoroutine(e);
            }
            Time.fixedAcc += Time.deltaTime;
            // The loop runs every fixed step the clock owes in this frame with no cap, unlike
            // Unity, whose maximum allowed timestep limits how much fixed time one frame may catch
            // up.
            while (Time.timeScale > 0 && Time.fixedDeltaTime > 0 && Time.fixedAcc >= Time.fixedDeltaTime - 1e-6)
            {
                Time.fixedAcc -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Guard(() => Physics2D.Step(Time.fixedDeltaTime));
                Time.inFixed = false;
                Resume(true);
            }
            Broadcast("Update");
            Guard(AfterUpdate);
            Resume(false);
            Broadcast("LateUpdate");
            Guard(Renderer.UpdateVisibility);
            Guard(GUILayout.BeginFrame);
            Broadcast("OnGUI");
            EndOfFrame();
            Guard(Input.EndFrame);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            foreach (var go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            Compact();
        }

        public static object Send(Component c, string message, object arg = null)
        {
            var m = Msg(c.GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return null;
        }

        static readonly Dictionary<(Type, string), MethodInfo> msgs = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Msg(Type t, string name)
        {
            if (msgs.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && k != typeof(Component) && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethod && x.GetParameters().Length <= 1);
            return msgs[(t, name)] = m;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static void Guard(Action a)
        {
            if (a == null) return;
            try { a(); } catch (Exception e) { Report(e); }
        }

        static void Broadcast(string message)
        {
            for (int i = 0; i < comps.Count; i++)
            {
                var c = comps[i];
                if (c.started && c.live && !c.destroyed && Msg(c.GetType(), message) != null) Send(c, message);
            }
        }

        // Coroutines waiting on the fixed step resume after each physics step; the others after Update.
        static void Resume(bool fixedStep)
        {
            pass++;
            for (int i = 0; i < coroutines.Count; i++)
            {
                var co = coroutines[i];
                if (!co.done && co.pass != pass && co.Ready(fixedStep)) co.Step();
            }
        }

        // Scene building and Instantiate: components get Awake/OnEnable only when the whole batch is made.
        internal static void Defer(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth > 0) return;
            var list = deferred;
            deferred = new List<Component>();
            foreach (var c in list) c.deferred = false;
            foreach (var c in list) c.Refresh();
        }

        internal static void Register(Component c)
        {
            comps.Add(c);
            if (deferDepth > 0) { c.deferred = true; deferred.Add(c); }
        }

        internal static void DestroyLater(Object o)
        {
            if (!toDestroy.Contains(o)) toDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all) foreach (var c in g.components.ToList()) c.Disable();
                foreach (var g in all) foreach (var c in g.components.ToList()) if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
                foreach (var g in all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                go.transform.Detach();
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                c.Disable();
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var t in go.transform.children.ToList()) Collect(t.gameObject, all);
        }

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var o = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            if (sceneToLoad != null)
            {
                var name = sceneToLoad;
                sceneToLoad = null;
                LoadNow(name);
            }
            Compact();
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            comps.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void RequestLoad(string name)
        {
            // An unregistered name throws here, where Unity logs an error and loads nothing.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been registered.");
            sceneToLoad = name;
        }

        static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
            Compact();
            SceneName = name;
            Defer(build);
            SceneManagement.SceneManager.Loaded(name);
        }
    }
}
