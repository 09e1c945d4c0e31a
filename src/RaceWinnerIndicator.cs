using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Indicate who is the winner
/// </summary>
public class RaceWinnerIndicator : MonoBehaviour
{
    [SerializeField]
    Text textDisplay;

    /// <summary>The UI container <br />
    /// So that's only the root gameObject is disabled, not the whole gameObject</summary>
    [SerializeField]
    GameObject container;

    // Use this for initialization
    void Start()
    {
        container.SetActive(false);
    }

    /// <summary>Set the indicator as the winner</summary>
    public void SetWinner(KeepItRollingPlayer player)
    {
        // Only the container is shown and hidden, so this component keeps running while the label
        // is off.
        container.SetActive(true);

        //Get the name of the player
        GetComponent<CopyTransform>().Target = player.transform;
        var playerName = player.GetComponent<PlayerName>();

        // The localized text is a format string in which {0} is the player's name, and the result
        // is upper-cased.
        textDisplay.text = string.Format(Loca.Get("x_has_won_this_round"), playerName.MyName).ToUpper();
    }

    public void Hide()
    {
        textDisplay.text = string.Empty;
        container.SetActive(false);
    }
}
