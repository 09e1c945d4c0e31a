// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// A destroyed Object equals null; Destroy waits for the end of the frame; Instantiate clones a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;
        internal readonly long order = ++EngineHost.counter;

        public string name
        {
            get => this is Component c && c.go != null ? c.go.objName : objName;
            set { if (this is Component c && c.go != null) c.go.objName = value; else objName = value; }
        }

        internal virtual bool IsAsset => false;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other == null ? destroyed : other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj)
        {
            if (Dead(obj)) return;
            if (obj.IsAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            EngineHost.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            // Assets are destroyed too, without the check Destroy makes, unlike Unity, which
            // refuses to destroy an asset through DestroyImmediate unless its second argument
            // allows it.
            if (!Dead(obj)) EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Found(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Found(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Found(type).ToList();
            var a = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
            return (Object[])a;
        }

        static IEnumerable<Object> Found(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type))
                return EngineHost.objects.Where(o => !o.destroyed && o.activeInHierarchy).Cast<Object>().ToList();
            return EngineHost.comps.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).Cast<Object>().ToList();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        static Object Clone(Object original)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (Object)Activator.CreateInstance(so.GetType(), true);
                copy.name = so.name + "(Clone)";
                new Cloner(new Dictionary<object, object>()).CopyFields(so, copy, typeof(ScriptableObject));
                return copy;
            }
            var root = original as GameObject ?? ((Component)original).gameObject;
            Object result = null;
            EngineHost.Defer(() =>
            {
                var map = new Dictionary<object, object>();
                var cloneRoot = CloneTree(root, map);
                cloneRoot.name = root.name + "(Clone)";
                var cloner = new Cloner(map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) cloner.CopyFields(c, pair.Value, typeof(Component));
                var t = cloneRoot.transform;
                t.localPosition = root.transform.position; t.localRotation = root.transform.rotation;
                result = (Object)map[original];
            });
            return result;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.activeSelfField = src.activeSelf;
            map[src] = go;
            var st = src.transform;
            var t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in st.children)
                if (!child.destroyed) CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        // Copies serialized fields as the engine's serializer would: public or [SerializeField], not [NonSerialized],
        // static or readonly. References into the cloned hierarchy point at the clones; lists, arrays and
        // [Serializable] classes are copied.
        class Cloner
        {
            readonly Dictionary<object, object> map;
            public Cloner(Dictionary<object, object> map) { this.map = map; }

            public void CopyFields(object from, object to, Type stop, int depth = 0)
            {
                for (var t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
                            f.SetValue(to, Copy(f.GetValue(from), depth));
                if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            }

            static bool Serializable(Type t)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
                return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                    || (t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t)
                        && t.IsDefined(typeof(SerializableAttribute), false));
            }

            object Copy(object v, int depth)
            {
                // A null list, array or serializable class field stays null in the clone, where
                // Unity's serializer gives it a new empty one. A struct is returned whole, so
                // Object references inside it still point at the originals rather than being
                // redirected to the clones.
                if (v == null || v is string || v.GetType().IsValueType) return v;
                if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
                if (v is Array a)
                {
                    var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), depth), i);
                    return r;
                }
                if (v is IList list && v.GetType().IsGenericType)
                {
                    var r = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) r.Add(Copy(e, depth));
                    return r;
                }
                if (depth > 10) return null;
                // The copy keeps the runtime type of the value, unlike Unity's default serializer,
                // which stores a serializable class field as its declared type and drops the
                // fields a subclass adds.
                var n = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, n, typeof(object), depth + 1);
                return n;
            }
        }
    }
}
