// Stand-in for the Unity engine's UI event system (UnityEngine.EventSystems): not the engine, a plain replacement so the
// game's scripts run here. Only the selection is kept; clicks are made by the host invoking a button's onClick.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> enabledOnes = new List<EventSystem>();
        GameObject selected;

        static EventSystem() { EngineHost.Resetting += enabledOnes.Clear; }

        // The first enabled one.
        public static EventSystem current { get { return enabledOnes.Count > 0 ? enabledOnes[0] : null; } }

        public GameObject currentSelectedGameObject { get { return selected; } }

        public void SetSelectedGameObject(GameObject go)
        {
            if (selected == go) return;
            selected = go;
            Debug.Log("EventSystem selected " + (go == null ? "nothing" : go.name));
        }

        // The host's mouse presses land on no button, and a press on nothing clears the selection.
        void Update() { if (Input.GetMouseButtonDown(0)) SetSelectedGameObject(null); }

        void OnEnable() { enabledOnes.Add(this); }
        void OnDisable() { enabledOnes.Remove(this); }
    }
}
