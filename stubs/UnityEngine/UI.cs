// Stand-in for the Unity engine's UI (UnityEngine.UI): not the engine, a plain replacement so the game's scripts run here.
// Nothing is drawn or laid out: the elements keep their texts, colours and state for the host and the tests.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition { None, ColorTint }

        public bool interactable = true;
        public Transition transition = Transition.ColorTint;

        public void Select()
        {
            var es = EventSystem.current;
            if (es != null) es.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting a new value tells the listeners, as a click does.
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        [System.Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();

        public void ActivateInputField() { Debug.Log("InputField " + name + " activated"); }
    }

    public class LayoutElement : MonoBehaviour
    {
        public float preferredWidth = -1;
    }

    public class CanvasScaler : MonoBehaviour { }
}
