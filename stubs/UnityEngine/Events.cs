// Stand-in for the Unity engine's events (UnityEngine.Events): not the engine, a plain replacement so the game's scripts run here.
// A listener on a method of an engine Object is kept like the editor's wiring (target and method name), so Instantiate
// copies it pointed at the clone; other listeners (lambdas) stay with this event only.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEventBase
    {
        [Serializable]
        class Call
        {
            public Object target;
            public string method;
            [NonSerialized] public Delegate action;
        }

        [SerializeField] List<Call> calls = new List<Call>();

        protected void Add(Delegate d)
        {
            var o = d.Target as Object;
            calls.Add(o is null ? new Call { action = d } : new Call { target = o, method = d.Method.Name, action = d });
        }

        protected void Remove(Delegate d)
        {
            calls.RemoveAll(c => Equals(c.action, d) || (!(c.target is null) && ReferenceEquals(c.target, d.Target) && c.method == d.Method.Name));
        }

        protected List<T> Live<T>(Type[] parameters) where T : Delegate
        {
            var list = new List<T>();
            foreach (var c in calls)
            {
                if (!(c.target is null))
                {
                    if (c.target == null) continue;
                    if (c.action == null || c.action.Target != (object)c.target)
                    {
                        var m = c.target.GetType().GetMethod(c.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
                        if (m == null) continue;
                        c.action = Delegate.CreateDelegate(typeof(T), c.target, m);
                    }
                }
                if (c.action is T t) list.Add(t);
            }
            return list;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (var c in Live<UnityAction>(Type.EmptyTypes)) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var c in Live<UnityAction<T0>>(new[] { typeof(T0) })) c(arg0);
        }
    }
}
