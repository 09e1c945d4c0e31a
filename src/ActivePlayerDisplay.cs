/*
 * Fills one player card from a PlayerData. It sets the upper-cased name and one-based player
 * number, takes text and panel colors from the player's color schema, and shows a win count only
 * while a saved multiplayer round exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivePlayerDisplay : MonoBehaviour {

    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text playerIdText;
    [SerializeField]
    private Text playerWinsText;
    [SerializeField]
    private GameObject playerWinsContainer;
    [SerializeField]
    private Image lightBackground;
    [SerializeField]
    private Image[] colorBackgrounds;

	public void Display (PlayerData playerData) {
        nameText.text = playerData.playerName.ToUpper();
        // Id is zero-based, so Id 0 is shown as player 1 through the localized format string.
        playerIdText.text = string.Format(Loca.Get("player_number"), (playerData.Id + 1)).ToUpper();
        nameText.color = playerData.PlayerColor.BackgroundColor1;
        playerIdText.color = playerData.PlayerColor.BackgroundColor1;
        lightBackground.color = playerData.PlayerColor.PlayerColor2;
        foreach (var colorBackground in colorBackgrounds) {
            colorBackground.color = playerData.PlayerColor.PlayerColor1;
        }
        
        if (GameObjectSingleton<MultiplayerSavedRoundManager>.Instance.HasACurrentSavedGame) {
            playerWinsContainer.SetActive(true);
            var gamesWon = ActivePlayerManager.GetWins(playerData.Id);
            // One win picks the singular string; zero and two or more use the plural one.
            var format = gamesWon == 1 ? "x_wins_singular" : "x_wins_plural";
            playerWinsText.text = string.Format(Loca.Get(format), gamesWon).ToUpper();
        } else {
            playerWinsContainer.SetActive(false);
        }
	}
    
}
