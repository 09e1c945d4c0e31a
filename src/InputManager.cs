using UnityEngine;

/// <summary>
/// Vermittelt die Eingabe.
/// </summary>
public class InputManager {

    /// <summary>
    /// Gibt an, ob der Spieler eine Eingabe auf dem Sprungbutton macht.
    /// </summary>
    public static bool JumpPressed {
        // Every property reads the singleton, so an InputStateManager must exist in the scene.
        get { return InputStateManager.Instance.JumpPressed; }
    }

    /// <summary>
    /// Gibt an, ob der Spieler eine Eingabe auf dem Duckbutton macht.
    /// </summary>
    public static bool DownPressed {
        get { return InputStateManager.Instance.DownPressed; }
    }

    /// <summary>
    /// Gibt an, ob der Spieler eine Eingabe auf dem Boostbutton macht.
    /// </summary>
    public static bool BoostPressed {
        get { return InputStateManager.Instance.BoostPressed; }
    }

    /// <summary>
    /// Gibt an, ob Eingabebestätigung.
    /// </summary>
    public static bool SubmitPressed {
        // Each value is true only in the frame of the press, as set by GetButtonDown.
        get { return InputStateManager.Instance.SubmitPressed; }
    }

    /// <summary>
    /// Gibt an, ob etwas abgebrochen werden soll.
    /// </summary>
    public static bool CancelPressed {
        get { return InputStateManager.Instance.CancelPressed; }
    }

    /// <summary>
    /// Alle wichtigen Knöpfe im Menü nehmen MenuPressed als Drücker.
    /// </summary>
    public static bool MenuPressed {
        // Used by KeyActivatedButton for the menu key.
        get { return InputStateManager.Instance.MenuPressed; }
    }
}
