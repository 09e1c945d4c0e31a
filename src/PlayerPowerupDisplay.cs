using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A racer's entry in the PowerupGUI: the name in the player's colour, and the powerup held.
/// </summary>
public class PlayerPowerupDisplay : MonoBehaviour
{
    [SerializeField]
    private Text playerNameText;
    [SerializeField]
    private Image background;
    [SerializeField]
    private GameObject powerupContainer;
    [SerializeField]
    private Image powerupIcon;
    [SerializeField]
    private Text powerupNameText;

    public void SetupPlayer(PlayerData player)
    {
        playerNameText.text = player.playerName.ToUpper();
        background.color = player.PlayerColor.PlayerColor1;
    }

    public void SetVisible(bool visible)
    {
        powerupContainer.SetActive(visible);
    }

    public void SetPowerup(AbstractPowerup powerup)
    {
        powerupIcon.sprite = powerup.Icon;
        powerupNameText.text = powerup.PowerupName.ToUpper();
    }
}
