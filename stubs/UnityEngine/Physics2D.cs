// Stand-in for the Unity engine's 2D physics (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();
        static Rigidbody2D() { EngineHost.Resetting += all.Clear; }
        public Rigidbody2D() { all.Add(this); }

        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        Vector2 vel, force, moveTo;
        float angVel;
        bool moving;
        internal Vector2 before;

        public Vector2 velocity { get { return vel; } set { vel = value; } }
        public float angularVelocity { get { return angVel; } set { angVel = value; } }
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) vel += f / mass;
            else force += f;
        }

        public void MovePosition(Vector2 p) { moveTo = p; moving = true; }

        internal void Accelerate(float dt)
        {
            if (moving) { position = moveTo; moving = false; }
            if (!isKinematic) vel += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            if (angVel != 0)
            {
                var e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, e.z + angVel * dt);
            }
            before = vel;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal int physId;
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        static Collider2D() { EngineHost.Resetting += all.Clear; }
        public Collider2D() { all.Add(this); }

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public static class Physics2D
    {
        static readonly Vector2 DefaultGravity = new Vector2(0, -9.81f);
        public static Vector2 gravity = DefaultGravity;
        // A solid contact goes on while the shapes are apart by less than this.
        const float Gap = 0.02f;
        static int nextId;
        static Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();

        static Physics2D()
        {
            EngineHost.Resetting += () => { gravity = DefaultGravity; pairs.Clear(); nextId = 0; };
        }

        class Pair
        {
            public Collider2D a, b;
            public Rigidbody2D ra, rb;
            public bool trigger, seen;
            public Collision2D enterA, enterB;
        }

        // A collider's shape in world space for one sub-step: a circle (radius > 0) or a turned box.
        struct Shape
        {
            public Collider2D c;
            public Rigidbody2D body;
            public bool dynamic;
            public Vector2 center, half, min, max;
            public float radius, angle;
        }

        static bool TakesPart(Collider2D c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        // The scene's components of a kind that are on active objects (the list drops destroyed ones).
        internal static List<T> Live<T>(List<T> all) where T : Component
        {
            all.RemoveAll(c => c.destroyed);
            var live = new List<T>();
            foreach (var c in all)
                if (!c.IsAsset && c.gameObject.activeInHierarchy) live.Add(c);
            return live;
        }

        internal static void Step(float dt)
        {
            var bodies = Live(Rigidbody2D.all);
            foreach (var r in bodies) r.Accelerate(dt);
            var cols = new List<Collider2D>();
            foreach (var c in Live(Collider2D.all))
                if (c.enabled && (c is CircleCollider2D || c is BoxCollider2D))
                {
                    if (c.physId == 0) c.physId = ++nextId;
                    cols.Add(c);
                }
            var shapes = new Shape[cols.Count];
            for (int i = 0; i < cols.Count; i++) shapes[i] = ShapeOf(cols[i], cols[i].attachedRigidbody);

            // Fast bodies move in sub-steps so they don't pass through thin colliders.
            float fastest = 0;
            foreach (var r in bodies) fastest = Mathf.Max(fastest, r.velocity.magnitude * dt);
            int n = Mathf.Clamp((int)Math.Ceiling(fastest / 0.2f), 1, 10);
            var now = new List<Pair>();
            for (int s = 0; s < n; s++)
            {
                foreach (var r in bodies) r.position += r.velocity * (dt / n);
                for (int i = 0; i < cols.Count; i++)
                    if (shapes[i].body != null) shapes[i] = ShapeOf(cols[i], shapes[i].body);
                for (int i = 0; i < cols.Count; i++)
                {
                    if (shapes[i].body == null) continue;
                    for (int j = 0; j < cols.Count; j++)
                    {
                        if (j == i || (j < i && shapes[j].body != null)) continue;
                        Check(ref shapes[i], ref shapes[j], now);
                    }
                }
            }

            var ended = new List<Pair>();
            foreach (var p in pairs.Values)
                if (!p.seen) ended.Add(p);
            foreach (var p in ended)
            {
                pairs.Remove(Key(p.a, p.b));
                if (TakesPart(p.a) && TakesPart(p.b)) Message(p, false);
            }
            foreach (var p in pairs.Values) p.seen = false;
            foreach (var p in now) Message(p, true);
        }

        static long Key(Collider2D a, Collider2D b)
        {
            int x = Math.Min(a.physId, b.physId), y = Math.Max(a.physId, b.physId);
            return ((long)x << 32) | (uint)y;
        }

        static Shape ShapeOf(Collider2D c, Rigidbody2D body)
        {
            var t = c.transform;
            var sc = t.lossyScale;
            var s = new Shape { c = c, body = body, center = t.TransformPoint(c.offset) };
            s.dynamic = s.body != null && !s.body.isKinematic;
            var circle = c as CircleCollider2D;
            Vector2 ext;
            if (circle != null)
            {
                s.radius = circle.radius * Mathf.Max(Mathf.Abs(sc.x), Mathf.Abs(sc.y));
                ext = new Vector2(s.radius, s.radius);
            }
            else
            {
                var size = ((BoxCollider2D)c).size;
                s.half = new Vector2(Mathf.Abs(size.x * sc.x), Mathf.Abs(size.y * sc.y)) * 0.5f;
                s.angle = t.eulerAngles.z * Mathf.Deg2Rad;
                float cos = Mathf.Abs(Mathf.Cos(s.angle)), sin = Mathf.Abs(Mathf.Sin(s.angle));
                ext = new Vector2(s.half.x * cos + s.half.y * sin, s.half.x * sin + s.half.y * cos);
            }
            s.min = s.center - ext - new Vector2(Gap, Gap);
            s.max = s.center + ext + new Vector2(Gap, Gap);
            return s;
        }

        static void Check(ref Shape a, ref Shape b, List<Pair> now)
        {
            if (a.body == b.body) return;
            if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y) return;
            bool trigger = a.c.isTrigger || b.c.isTrigger;
            // As in the engine's 2D physics, a kinematic body meets only dynamic ones (triggers too).
            if (!a.dynamic && !b.dynamic) return;
            Vector2 normal, point;
            float depth;
            if (!Touch(ref a, ref b, out normal, out depth, out point)) return;
            long key = Key(a.c, b.c);
            Pair p;
            bool known = pairs.TryGetValue(key, out p);
            if (depth <= 0 && (trigger || !known)) return;
            if (!known)
            {
                p = new Pair { a = a.c, b = b.c, ra = a.body, rb = b.body, trigger = trigger };
                pairs[key] = p;
                now.Add(p);
                if (!trigger)
                {
                    var rel = (a.body != null ? a.body.before : Vector2.zero) - (b.body != null ? b.body.before : Vector2.zero);
                    p.enterA = Hit(b.c, b.body, rel, -normal, point);
                    p.enterB = Hit(a.c, a.body, -rel, normal, point);
                }
            }
            p.seen = true;
            if (trigger || depth <= 0) return;
            Resolve(ref a, ref b, normal, depth);
        }

        static Collision2D Hit(Collider2D other, Rigidbody2D body, Vector2 rel, Vector2 normal, Vector2 point)
        {
            return new Collision2D { collider = other, rigidbody = body, relativeVelocity = rel,
                contacts = new[] { new ContactPoint2D { normal = normal, point = point } } };
        }

        // Pushes the dynamic body (or both, half each) out along the normal (from a into b) and removes the
        // velocity into the surface.
        static void Resolve(ref Shape a, ref Shape b, Vector2 n, float depth)
        {
            // Only the normal part of the velocity changes here, so contacts have no friction or
            // bounce and never make a body spin, unlike Unity, whose default 2D material has
            // friction.
            float share = a.dynamic && b.dynamic ? 0.5f : 1f;
            var va = a.body != null ? a.body.velocity : Vector2.zero;
            var vb = b.body != null ? b.body.velocity : Vector2.zero;
            float vn = Vector2.Dot(vb - va, n);
            if (a.dynamic)
            {
                a.body.position -= n * (depth * share);
                if (vn < 0) a.body.velocity = va + n * (vn * share);
            }
            if (b.dynamic)
            {
                b.body.position += n * (depth * share);
                if (vn < 0) b.body.velocity = vb - n * (vn * share);
            }
            // Later pairs in this sub-step see the moved shapes.
            if (a.dynamic) Move(ref a, -n * (depth * share));
            if (b.dynamic) Move(ref b, n * (depth * share));
        }

        static void Move(ref Shape s, Vector2 d) { s.center += d; s.min += d; s.max += d; }

        // Whether the shapes meet (depth > -Gap); normal from a into b.
        static bool Touch(ref Shape a, ref Shape b, out Vector2 n, out float depth, out Vector2 point)
        {
            n = Vector2.up; depth = 0; point = a.center;
            if (a.radius > 0 && b.radius > 0)
            {
                var d = b.center - a.center;
                float dist = d.magnitude;
                if (dist > 1e-6f) n = d / dist;
                depth = a.radius + b.radius - dist;
                point = a.center + n * a.radius;
            }
            else if (b.radius > 0) BoxCircle(ref a, ref b, out n, out depth, out point);
            else if (a.radius > 0) { BoxCircle(ref b, ref a, out n, out depth, out point); n = -n; }
            else return false;
            return depth > -Gap;
        }

        static Vector2 Turn(Vector2 v, float angle)
        {
            float c = Mathf.Cos(angle), s = Mathf.Sin(angle);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        // Normal from the box into the circle; point on the box's surface.
        static void BoxCircle(ref Shape box, ref Shape circle, out Vector2 n, out float depth, out Vector2 point)
        {
            var p = Turn(circle.center - box.center, -box.angle);
            var q = new Vector2(Mathf.Clamp(p.x, -box.half.x, box.half.x), Mathf.Clamp(p.y, -box.half.y, box.half.y));
            Vector2 local;
            if (q.x == p.x && q.y == p.y)
            {
                float dx = box.half.x - Mathf.Abs(p.x), dy = box.half.y - Mathf.Abs(p.y);
                if (dx < dy) { local = new Vector2(p.x < 0 ? -1 : 1, 0); q.x = box.half.x * local.x; depth = dx + circle.radius; }
                else { local = new Vector2(0, p.y < 0 ? -1 : 1); q.y = box.half.y * local.y; depth = dy + circle.radius; }
            }
            else
            {
                var d = p - q;
                float dist = d.magnitude;
                local = d / dist;
                depth = circle.radius - dist;
            }
            n = Turn(local, box.angle);
            point = box.center + Turn(q, box.angle);
        }

        /// <summary>
        /// Only enter and exit messages go out here; Unity also sends OnCollisionStay2D and
        /// OnTriggerStay2D on each step a contact lasts.
        /// </summary>
        static void Message(Pair p, bool enter)
        {
            if (p.trigger)
            {
                string m = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                Send(p.a, p.ra, m, p.b);
                Send(p.b, p.rb, m, p.a);
            }
            else if (enter)
            {
                Send(p.a, p.ra, "OnCollisionEnter2D", p.enterA);
                Send(p.b, p.rb, "OnCollisionEnter2D", p.enterB);
            }
            else
            {
                var none = new ContactPoint2D[0];
                Send(p.a, p.ra, "OnCollisionExit2D", new Collision2D { collider = p.b, rigidbody = p.rb, contacts = none });
                Send(p.b, p.rb, "OnCollisionExit2D", new Collision2D { collider = p.a, rigidbody = p.ra, contacts = none });
            }
        }

        // To the collider's object and, as the engine does, to its body's object when that is another one.
        static void Send(Collider2D c, Rigidbody2D body, string message, object arg)
        {
            if (c == null) return;
            var go = c.gameObject;
            foreach (var mb in go.GetComponents<MonoBehaviour>()) EngineHost.Send(mb, message, arg);
            if (body != null && body.gameObject != go)
                foreach (var mb in body.gameObject.GetComponents<MonoBehaviour>()) EngineHost.Send(mb, message, arg);
        }
    }
}
