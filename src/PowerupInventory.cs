using UnityEngine;

/// <summary>
/// Holds at most one powerup for a player and keeps that player's on-screen display in step with
/// it.
/// </summary>
public class PowerupInventory : MonoBehaviour
{
    [SerializeField]
    private AbstractPowerup myCurrentPowerup;

    private KeepItRollingPlayer player;

    private BallInput myInput;

    private PowerupGUI powerupGUI;

    private PlayerPowerupDisplay powerupDisplay;

    public AbstractPowerup MyCurrentPowerup
    {
        get { return myCurrentPowerup; }
        set {
              myCurrentPowerup = value; 
        }
    }

    public bool HasAPowerup
    {
        get { return myCurrentPowerup != null; }
    }

    private void Start()
    {
        this.myInput = this.GetComponent<BallInput>();
        this.myInput.OnTriggerPowerup += this.OnTriggerPowerup;
        player = this.GetComponent<KeepItRollingPlayer>();
        // Dying clears the held powerup.
        player.OnDied += OnDied;
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the input and player from calling into a destroyed inventory.
        if (this.myInput != null)
        {
            this.myInput.OnTriggerPowerup -= this.OnTriggerPowerup;
        }

        if (this.player != null)
        {
            this.player.OnDied -= OnDied;
        }
    }

    public void SetupGuiElement(PlayerData playerInfo)
    {
        // Needs a PowerupGUI in the scene. Update does nothing to the display until this has run.
        powerupGUI = FindObjectOfType<PowerupGUI>();
        powerupDisplay = powerupGUI.CreateDisplay();
        powerupDisplay.SetupPlayer(playerInfo);
    }

    private void OnTriggerPowerup()
    {
        if (this.myCurrentPowerup != null)
        {
            this.myCurrentPowerup.FirePowerup();
            // Cleared after firing, so each held powerup fires once even when FirePowerup leaves
            // it able to fire again.
            this.myCurrentPowerup = null;
        }
    }

    /// <summary>
    /// Starts true so the first Update after the display exists hides it if nothing is held.
    /// </summary>
    private bool hadAPowerup = true;

    void Update()
    {
        if (powerupDisplay != null)
        {
            // Only the change between holding and not holding is shown. SetPowerup runs only on
            // the change from empty to held.
            if (HasAPowerup && !hadAPowerup)
            {
                powerupDisplay.SetVisible(true);
                powerupDisplay.SetPowerup(myCurrentPowerup);
            }
            else if (!HasAPowerup && hadAPowerup)
            {
                powerupDisplay.SetVisible(false);
            }

            hadAPowerup = HasAPowerup;
        }
    }

    private void OnDied(KeepItRollingPlayer _player)
    {
        MyCurrentPowerup = null;
    }
}
