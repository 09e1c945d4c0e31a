/*
 * Powerup that empties the token bank of each player whose DoStop is false and sets that player's
 * JumpOnTap Swipeddown flag, then removes itself.
 */
using UnityEngine;

public class EverybodyNoTokens : AbstractPowerup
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
                    keepItRollingPlayer.GetComponent<TokenBank>().Deplete();
                    keepItRollingPlayer.GetComponent<JumpOnTap>().Swipeddown = true;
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
