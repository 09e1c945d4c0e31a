/*
 * Powerup that refreshes the token bank of each player whose DoStop is false, then removes itself.
 */
using UnityEngine;

public class EverybodyRefillPowerup : AbstractPowerup
{
    public override void FirePowerup()
    {
        DisplayNamePopup();
        PlaySound();

        var keepItRollingPlayers = FindObjectsOfType<KeepItRollingPlayer>();
        if (keepItRollingPlayers != null)
        {
            foreach (var keepItRollingPlayer in keepItRollingPlayers)
            {
                if (!keepItRollingPlayer.DoStop)
                {
                    keepItRollingPlayer.GetComponent<TokenBank>().Refresh();
                }
            }
        }
        else
        {
            // Returning here skips RemovePowerup, so the powerup is kept.
            if (!UsableWithNoValidTargets)
            {
                return;
            }
        }

        RemovePowerup();
    }
}
