using UnityEngine;

/// <summary>
/// Basisklasse fürallePowerups.
/// </summary>
public abstract class AbstractPowerup : MonoBehaviour {

    /// <summary>
    /// Der anzuzeigende Name.
    /// </summary>
    [SerializeField]
    private string powerupName;

    /// <summary>
    /// Das anzuzeigende Icon.
    /// </summary>
    [SerializeField]
    private Sprite icon;

    /// <summary>
    /// Der Sound beim benutzen des Powerups.
    /// </summary>
    [SerializeField]
    private VariableSound soundOnUse;

    private SpecialBonusHUD specialBonusHUD;

    /// <summary>
    /// Hiermit wird das Powerup in Gang gesetzt
    /// </summary>
    public abstract void FirePowerup();

    /// <summary>
    /// Gibt der Name, der im GUI gezeigt wird.
    /// </summary>
    public string PowerupName { get { return Loca.Get(powerupName); } }

    /// <summary>
    /// Gibt das Icon.
    /// </summary>
    public Sprite Icon { get { return icon; } }

    /// <summary>
    /// Der Besitzer des Powerups.
    /// </summary>
    public PowerupInventory Owner { get; set; }

    /// <summary>
    /// Weist das Powerup einem Besitzer.
    /// <para>Wird selbst ausgeführt wenn es erzeugst wird.</para>
    /// </summary>
    /// <param name="owner">Der Powerupbesitzer.</param>
    public void AssignOwner(PowerupInventory owner) {
        Owner = owner;
        // Sets both sides of the link; an inventory holds one powerup and a new one replaces the
        // reference.
        Owner.MyCurrentPowerup = this;
    }

    /// <summary>
    /// Subclasses override this to refuse firing when nothing can be hit.
    /// </summary>
    public virtual bool UsableWithNoValidTargets { get { return true; } } 

    /// <summary>
    /// Entfernt das Powerup, wenn es genutzt wurde.
    /// </summary>
    public void RemovePowerup() {
        // Destroys the whole powerup object; the inventory reference is not cleared here.
        Destroy(gameObject);
    }

    /// <summary>
    /// Spielt den vordefinierten Sound beim Benutzen.
    /// </summary>
    protected void PlaySound() {
        if (soundOnUse != null) {
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(soundOnUse);
        }
    }

    protected void DisplayNamePopup() {
        // Looked up on each call, so a SpecialBonusHUD must be in the scene when the powerup
        // fires.
        specialBonusHUD = FindObjectOfType<SpecialBonusHUD>();
        specialBonusHUD.showText(PowerupName.ToUpper(), true);
    }
}
