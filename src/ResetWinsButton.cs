/*
 * Clears the stored win counts for slots 0 to 9 and drops the saved-round flag, then writes the
 * save file. After that, any setup, active-player or goal display found in the scene is asked to
 * redraw.
 */
using UnityEngine;
using SYMETRO.SaveX;

public class ResetWinsButton : MonoBehaviour {

	public void Reset()
    {
        // Only the keys "0_Wins" to "9_Wins" are looked at, and absent keys are skipped.
        for (int i = 0; i < 10; i++)
        {
            if (SaveFactory.CryptedSaveFile.HasKey(i + "_Wins"))
            {
                SaveFactory.CryptedSaveFile.DeleteKey(i + "_Wins");
            }
        }

        GameObjectSingleton<MultiplayerSavedRoundManager>.Instance.HasACurrentSavedGame = false;
        SaveFactory.CryptedSaveFile.Save();

        var multiSetupGUI = FindObjectOfType<MultiplayerSetupGUI>();
        if (multiSetupGUI)
        {
            multiSetupGUI.RefreshButtons();
            multiSetupGUI.RefreshSelection();
        }

        var activePlayerDisp = FindObjectOfType<ActivePlayersDisplay>();
        if (activePlayerDisp != null)
        {
            activePlayerDisp.ForceRefresh();
        }

        var curGoal = FindObjectOfType<DisplayCurrentMultiplayerGoal>();
        if (curGoal)
        {
            curGoal.Refresh();
        }
    }
}
