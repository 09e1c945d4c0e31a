/*
 * Powerup that gives each player whose DoStop is false a rightward impulse of size power on its
 * Rigidbody2D, then removes itself.
 */
using UnityEngine;

public class EverybodySpeedupPowerup : AbstractPowerup
{
    /// <summary>
    /// Impulse strength set in the inspector; a negative value pushes players left.
    /// </summary>
    [SerializeField]
    private float power;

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
                    keepItRollingPlayer.GetComponent<Rigidbody2D>().AddForce(Vector3.right * this.power, ForceMode2D.Impulse);
                }
            }
        }
        else
        {
            if (!UsableWithNoValidTargets)
            {
                return;
            }
        }

        RemovePowerup();
    }
}
