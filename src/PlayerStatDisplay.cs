/*
 * Fills a result row for one player: a winner shows WIN and gets one win added to its saved count,
 * others show their death time as mm:ss. The win count is shown with a singular or plural
 * localized string, and reaching a nonzero goal marks the game finished through RaceFinishGUI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatDisplay : MonoBehaviour
{
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text winsText;
    [SerializeField]
    private Image[] colorBackgrounds;

    public void Display(PlayerStat playerStat)
    {
        nameText.text = playerStat.playerName.ToUpper();

        int wins = ActivePlayerManager.GetWins(playerStat.id);
        if (playerStat.winner)
        {
            timeText.text = "WIN";
            
            wins += 1;
            ActivePlayerManager.SaveWins(playerStat.id, wins);
        }
        else
        {
            // E.g. 125 seconds gives 2 minutes and 5 seconds, shown as 02:05.
            int minutes = playerStat.SecondsDied / 60;
            int seconds = playerStat.SecondsDied - (minutes * 60);

            timeText.text = string.Format("{0:00}", minutes) + ":" + string.Format("{0:00}", seconds);
        }
        foreach (var item in colorBackgrounds)
        {
            item.color = playerStat.Schema.PlayerColor1;
        }
        string winsLoca = (wins == 1) ? "x_wins_singular" : "x_wins_plural";


        winsText.text = string.Format(Loca.Get(winsLoca), wins).ToUpper();

        // A goal of 0 never ends the game.
        if(wins >= GameObjectSingleton<MultiplayerSavedRoundManager>.Instance.Goal && GameObjectSingleton<MultiplayerSavedRoundManager>.Instance.Goal != 0)
        {
            FindObjectOfType<RaceFinishGUI>().SetGameAsFinished(playerStat.playerName);
        }
    }
}
