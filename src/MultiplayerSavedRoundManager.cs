using static SYMETRO.SaveX.SaveFactory;
using UnityEngine;

public class MultiplayerSavedRoundManager : GameObjectSingleton<MultiplayerSavedRoundManager> {

    private const int defaultGoal = 3;/// the default goal with which a race starts

    private bool loadedGame;///check that the save file has already been read

    /// <summary>
    /// Read from the save file once and cached. Only the key's presence counts, not its value, and
    /// the setter writes through at once.
    /// </summary>
    public bool HasACurrentSavedGame {
        get {
            if(!loadedGame)
            {
                hasACurrentSavedGame = CryptedSaveFile.HasKey("HasGame");
                loadedGame = true;
            }
            return hasACurrentSavedGame;
        }
        set {
            hasACurrentSavedGame = value;
            if (hasACurrentSavedGame)
            {
                CryptedSaveFile.SetInt("HasGame", 1);
            }
            else
            {
                CryptedSaveFile.DeleteKey("HasGame");
            }
        }
    }
    private bool hasACurrentSavedGame;

    private bool loadedGoal;///check that the goal key has been loaded
    [SerializeField]
    private int goal;/// points needed to win the game
    /// <summary>
    /// The first read replaces any inspector value with the saved goal, or 3 when none is saved.
    /// The setter saves immediately.
    /// </summary>
    public int Goal { get {
            if(!loadedGoal)
            {
                goal = CryptedSaveFile.GetInt("goal", defaultGoal);
                loadedGoal = true;
            }
            return goal; } set
            {
                goal = value;
                CryptedSaveFile.SetInt("goal", goal);
            } }
}
