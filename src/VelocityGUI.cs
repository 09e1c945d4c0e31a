using System;
using UnityEngine;

/// <summary>
/// Zeigt die Geschwindigkeit des Spielers an.
/// </summary>
public class VelocityGUI : AbstractNumberDisplay {

    /// <summary>
    /// Der Spieler.
    /// </summary>
    private Rigidbody2D player;

    /// <summary>
    /// Finde den Spieler und lege so los.
    /// </summary>
	void Start () {
        // Requires a KeepItRollingPlayer with a Rigidbody2D when the scene starts.
        player = FindObjectOfType<KeepItRollingPlayer>().GetComponent<Rigidbody2D>();
	}

    /// <summary>
    /// Zeige an, wie schnell der Spieler ist.
    /// </summary>
	void Update () {
        // Stops updating once the player's body is destroyed.
        if (player == null) return;
		// Only the horizontal speed is shown.
		UpdateNumber(DoFormat(player.velocity.x));
	}

    /// <summary>
    /// Diese sehr teure und aufwändige Funktion soll den Double formatieren.
    /// </summary>
    /// <param name="myNumber">Eine Zahl.</param>
    /// <returns>Eine formatierte Zahl, die schön ist.</returns>
    public static string DoFormat(double myNumber) {
        // Formats to one decimal place using the current culture, so the separator can be a comma.
        string s = string.Format("{0:0.0}", myNumber);

        // A one-decimal string cannot end in "00" below 100, so whole numbers under 100 keep their
        // ".0".
        if (s.EndsWith("00")) {
            return ((int)myNumber).ToString();
        }else {
            return s;
        }
    }
}
