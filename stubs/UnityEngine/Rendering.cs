// Stand-in for the Unity engine's cameras and renderers (UnityEngine): not the engine, a plain replacement so the game's
// scripts run here. Nothing is drawn; renderers only have bounds, for OnBecameVisible and the scripts that measure text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, and assignable and put back to those values on reset, where
        /// Unity reports the actual window size through read-only properties.
        /// </summary>
        public static int width = 1280, height = 720;
        static Screen() { EngineHost.Resetting += () => { width = 1280; height = 720; }; }
    }

    // An orthographic camera looking along +z without rotation.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor = Color.black;
        static readonly List<Camera> all = new List<Camera>();
        static Camera() { EngineHost.Resetting += all.Clear; }
        public Camera() { all.Add(this); }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                // The first enabled camera on an active object wins here whatever its tag, unlike
                // Unity, which returns the first enabled camera tagged MainCamera.
                foreach (var c in Physics2D.Live(all))
                    if (c.enabled) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        static readonly List<Renderer> all = new List<Renderer>();
        static readonly Dictionary<Type, bool> listens = new Dictionary<Type, bool>();
        static int tick;
        int seenAt = -10;

        static Renderer() { EngineHost.Resetting += all.Clear; }
        public Renderer() { all.Add(this); }

        // Unit size times the object's scale; a TextMesh's grows with its text.
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var text = GetComponent<TextMesh>();
                Vector3 size = text != null ? text.Size() : Vector3.one;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
            }
        }

        // OnBecameVisible when an enabled renderer's bounds come to meet the main camera's view (again after it was
        // out of view, disabled or inactive). Only renderers whose object has a script with OnBecameVisible are watched.
        internal static void UpdateVisibility()
        {
            tick++;
            var cam = Camera.main;
            if (cam == null) return;
            var c = cam.transform.position;
            float h = cam.orthographicSize, w = h * cam.aspect;
            all.RemoveAll(r => r.destroyed);
            foreach (var r in all.ToArray())
            {
                if (!r.enabled || r.IsAsset || !Listens(r) || !r.gameObject.activeInHierarchy) continue;
                var b = r.bounds;
                if (b.max.x < c.x - w || b.min.x > c.x + w || b.max.y < c.y - h || b.min.y > c.y + h) continue;
                bool was = r.seenAt == tick - 1;
                r.seenAt = tick;
                // OnBecameInvisible is never sent in this stub, unlike Unity, which sends it when
                // a renderer leaves every camera's view.
                if (!was)
                    foreach (var mb in r.GetComponents<MonoBehaviour>()) EngineHost.Send(mb, "OnBecameVisible");
            }
        }

        static bool Listens(Renderer r)
        {
            foreach (var c in r.gameObject.components)
            {
                if (!(c is MonoBehaviour)) continue;
                var t = c.GetType();
                if (!listens.TryGetValue(t, out var yes))
                {
                    for (var k = t; k != typeof(MonoBehaviour) && !yes; k = k.BaseType)
                        yes = k.GetMethod("OnBecameVisible", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                            | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) != null;
                    listens[t] = yes;
                }
                if (yes) return true;
            }
            return false;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time = 5;
        public Color startColor = Color.white, endColor = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount { get { return points.Length; } }
        public void SetVertexCount(int n) { Array.Resize(ref points, n); }
        public void SetPosition(int i, Vector3 p) { points[i] = p; }
        public Vector3 GetPosition(int i) { return points[i]; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public float characterSize = 1;

        // Lines of characters half as wide as they are high; font size 0 is the font's own (10).
        internal Vector3 Size()
        {
            var lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (var l in lines) longest = Math.Max(longest, l.Length);
            float unit = characterSize * (fontSize == 0 ? 10 : Math.Max(fontSize, 0)) / 10f;
            return new Vector3(longest * unit * 0.5f, lines.Length * unit, 0);
        }
    }

    public class MeshFilter : Component
    {
        Mesh own;
        public Mesh mesh { get { return own ?? (own = new Mesh()); } set { own = value; } }
    }

    // A quad unless told otherwise.
    public class Mesh : Object
    {
        /// <summary>
        /// A new Unity Mesh starts with no vertices; here it starts with these four.
        /// </summary>
        public Vector3[] vertices = { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
        public Color[] colors = new Color[0];
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startLifetime = 5;
        float rotation;

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem s) { system = s; }
            public float startRotation { get { return system.rotation; } set { system.rotation = value; } }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name) h = (h ^ ch) * 16777619;
                return h;
            }
        }

        public void SetBool(int id, bool value) { bools[id] = value; }
        /// <summary>
        /// Does nothing here, where Unity sets the trigger parameter on the animator.
        /// </summary>
        public void SetTrigger(int id) { }
    }
}
