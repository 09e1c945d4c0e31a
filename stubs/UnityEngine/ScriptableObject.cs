// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// A ScriptableObject is an asset: never found, never sent a message.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal override bool IsAsset => true;
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
