// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// Component, Behaviour and MonoBehaviour; messages (Awake, OnEnable, ...) are sent by EngineHost by name.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live, started, deferred;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        internal override bool IsAsset => go != null && go.IsAsset;
        internal virtual bool EnabledSelf => true;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        // Sends Awake, OnEnable or OnDisable as the object's state now asks.
        internal void Refresh()
        {
            if (go == null || go.IsAsset || deferred || destroyed) return;
            if (!go.activeInHierarchy) { Disable(); return; }
            if (!awoken)
            {
                awoken = true;
                EngineHost.Send(this, "Awake");
                if (destroyed || !go.activeInHierarchy) return;
            }
            bool want = EnabledSelf;
            if (want == live) return;
            live = want;
            EngineHost.Send(this, want ? "OnEnable" : "OnDisable");
        }

        internal void Disable()
        {
            if (live) { live = false; EngineHost.Send(this, "OnDisable"); }
            if (this is MonoBehaviour m) m.StopAllCoroutines();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal override bool EnabledSelf => enabledField;

        public bool enabled
        {
            get => enabledField;
            set { if (enabledField == value) return; enabledField = value; Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in EngineHost.coroutines) if (co.owner == this) co.done = true;
        }
    }
}
