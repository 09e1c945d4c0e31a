using UnityEngine;

/// <summary>
/// Alle Spieler im Spiel hauen runter.
/// </summary>
public class EverybodyDownPowerup : AbstractPowerup {

    /// <summary>
    /// Alle Spieler im Spiel kriegen runter hauen.
    /// </summary>
    public override void FirePowerup () {
        DisplayNamePopup();
        PlaySound();
        // An empty result is an empty array, so the powerup is always used up.
        KeepItRollingPlayer[] enemies = FindObjectsOfType<KeepItRollingPlayer>();
        // Powerup ist nicht vergeblich.
        if (enemies != null) {
            foreach (KeepItRollingPlayer enemy in enemies) {
                // Stopped players are skipped; every other player needs a JumpOnTap.
                if (!enemy.DoStop)
                    enemy.GetComponent<JumpOnTap>().ForceDown();
            }
        // Keine Ziele vorhanden, Powerup fehlgeschlagen.
        } else if (!UsableWithNoValidTargets) {
            return;
        }
        
        RemovePowerup();
    }
}
