using UnityEngine;

/// <summary>
/// Powerup, das alle Spieler für eine Zeit vergrößert.
/// </summary>
public class EverybodyBigPowerup : AbstractPowerup {

    /// <summary>
    /// Die Skalierung des Spielers im Powerup
    /// </summary>
    [SerializeField]
    private float targetSizeMultiple;

    /// <summary>
    /// Die Hochskalierungsdauer.
    /// </summary>
    [SerializeField]
    private float duration;

    /// <summary>
    /// Vergrößert alle Spieler, die noch nicht gestoppt sind.
    /// </summary>
    public override void FirePowerup() {
        DisplayNamePopup();
        PlaySound();
        // FindObjectsOfType returns an empty array, not null, when nothing is found, so the else
        // branch is not reached and the powerup is always used up.
        KeepItRollingPlayer[] enemies = FindObjectsOfType<KeepItRollingPlayer>();
        // Powerup ist nicht vergeblich.
        if (enemies != null) {
            foreach (KeepItRollingPlayer enemy in enemies) {
                // Stopped players are skipped; the player who fired is included as well.
                if (!enemy.DoStop) {
                    // Each player hit needs a PlayerScaler.
                    enemy.GetComponent<PlayerScaler>().MakeBig(targetSizeMultiple, duration);
                }
            }
            // Keine Ziele vorhanden, Powerup fehlgeschlagen.
        } else if (!UsableWithNoValidTargets) {
            return;
        }

        RemovePowerup();
    }
}
