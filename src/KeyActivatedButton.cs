using System;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Kann einen Button aktivieren oder deaktivieren.
/// </summary>
public class KeyActivatedButton : MonoBehaviour {

    /// <summary>
    /// Enum, die regelt, was gedrückt werden muss.
    /// </summary>
    [System.Serializable]
    private enum ButtonType { UISubmit, UICancel, menu };

    /// <summary>
    /// Was der Nutzer drücken muss, um den Button zu drücken.
    /// </summary>
    [SerializeField]
    private ButtonType buttonActivator;

    /// <summary>
    /// Der gesteuerte Button.
    /// </summary>
    private Button button;

    /// <summary>
    /// Der Screen, der da sein muss.
    /// </summary>
    [SerializeField]
    private AbstractGUIScreen screenNeedsToBeOpen;

    /// <summary>
    /// Initalisiere den Button.
    /// </summary>
	void Start () {
        button = GetComponent<Button>();
	}

    /// <summary>
    /// Drück den Button anhand der drücken der Taste.
    /// </summary>
	void Update () {
        // Wenn es den Screen gibt und er nicht da ist, schmeiß raus.
        if (screenNeedsToBeOpen != null && !screenNeedsToBeOpen.visible()) {
            return;
        }

        // A button its screen has turned off is not pressed by its key either.
        if (!button.interactable) {
            return;
        }

        switch (buttonActivator) {
            case ButtonType.UISubmit:
                // These flags come from GetButtonDown, so each press fires once.
                if (InputManager.SubmitPressed) {
                    button.onClick.Invoke();
                }
                break;
            case ButtonType.UICancel:
                if (InputManager.CancelPressed) {
                    button.onClick.Invoke();
                }
                break;
            case ButtonType.menu:
                if (InputManager.MenuPressed) {
                    button.onClick.Invoke();
                }
                break;
        }
	}
}
