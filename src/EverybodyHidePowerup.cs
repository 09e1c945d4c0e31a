using UnityEngine;

/// <summary>
/// Der Powerup kümmert sich um das Verstechspiel.
/// </summary>
public class EverybodyHidePowerup : AbstractPowerup {

    /// <summary>
    /// Die Zeit, die der Spieler unsichtbar ist.
    /// </summary>
    [SerializeField]
    private float duration;

    /// <summary>
    /// Alle Konkurrenten im Powerup verstecken
    /// </summary>
    public override void FirePowerup() {
        DisplayNamePopup();
        PlaySound();
        // An empty result is an array, not null, so the powerup is always used up.
        KeepItRollingPlayer[] enemies = FindObjectsOfType<KeepItRollingPlayer>();
        // Kein Powerup Problem.
        if (enemies != null) {
            foreach (KeepItRollingPlayer enemy in enemies) {
                // The player who fired is hidden as well unless stopped.
                if (!enemy.DoStop) {
                    // Each player hit needs a PlayerVisibility.
                    enemy.GetComponent<PlayerVisibility>().SetInvisible(duration);
                }
            }
            // Keine Ziele vorhanden, Powerup fehlgeschlagen.
        } else if (!UsableWithNoValidTargets) {
            return;
        }

        RemovePowerup();
    }
}
