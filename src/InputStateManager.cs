using Rewired;
using UnityEngine;

/// <summary>
/// Kümmert sich um die Eingabe und stellt sie anderen Scripts bereit, ohne die Eingabemethode-zu-Boolean-Zuornung preiszugeben.
/// </summary>
public class InputStateManager : GameObjectSingleton<InputStateManager> {

    // Namen der verschiedenen Aktionen.
    /// <summary>
    /// Sprung
    /// </summary>
    private const string jump = "Jump";

    /// <summary>
    /// Ducken
    /// </summary>
    private const string down = "Down";

    /// <summary>
    /// Boost
    /// </summary>
    private const string boost = "Boost";

    /// <summary>
    /// Eingabebestätigen
    /// </summary>
    private const string submit = "UISubmit";

    /// <summary>
    /// Abbrechen
    /// </summary>
    private const string cancel = "UICancel";

    /// <summary>
    /// Menu
    /// </summary>
    private const string menu = "menu";

    /// <summary>
    /// Gibt an, ob der Spieler eine Eingabe auf dem Sprungbutton macht.
    /// </summary>
    public bool JumpPressed;

    /// <summary>
    /// Gibt an, ob der Spieler eine Eingabe auf dem Duckbutton macht.
    /// </summary>
    public bool DownPressed;

    /// <summary>
    /// Gibt an, ob der Spieler eine Eingabe auf dem Boostbutton macht.
    /// </summary>
    public bool BoostPressed;

    /// <summary>
    /// Gibt an, ob Eingabebestätigung.
    /// </summary>
    public bool SubmitPressed;

    /// <summary>
    /// Gibt an, ob etwas abgebrochen werden soll.
    /// </summary>
    public bool CancelPressed;

    /// <summary>
    /// Alle wichtigen Knöpfe im Menü nehmen MenuPressed als Drücker.
    /// </summary>
    public bool MenuPressed;

    /// <summary>
    /// Player ID
    /// </summary>
    public int playerId = 0;

    private Player player;

    private void Start() {
        // Until Start runs, player is null and ProcessInput must not be called.
        player = ReInput.players.GetPlayer(playerId);
    }

    /// <summary>
    /// Update jeden Frame die Klasse.
    /// </summary>
    private void Update() {
        // Runs before the values are read elsewhere only if script order puts this Update first;
        // otherwise readers see last frame's values.
        GetInput();
        ProcessInput();
    }

    /// <summary>
    /// Nimmt die Eingaben aus der Eingabeklasse.
    /// </summary>
    private void GetInput() {}

    /// <summary>
    /// Nimmt die Eingaben, übersetzt sie und macht sie den Klassen mit Gamelogic verfügbar.
    /// </summary>
    private void ProcessInput() {
        // The action names must match the actions set up in Rewired exactly, including the
        // lower-case "menu".
        JumpPressed = player.GetButtonDown(jump);
        DownPressed = player.GetButtonDown(down);
        BoostPressed = player.GetButtonDown(boost);
        SubmitPressed = player.GetButtonDown(submit);
        CancelPressed = player.GetButtonDown(cancel);
        MenuPressed = player.GetButtonDown(menu);
    }
}
