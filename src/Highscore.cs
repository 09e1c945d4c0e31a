/*
 * Keeps the best score in the SaveX save file under one key, and writes to disk only when a new
 * score beats the stored one.
 */
using UnityEngine;
using SYMETRO.SaveX;

public class Highscore : MonoBehaviour
{
    private const string highscorePrefName = "highscore";

    public static void checkAndSaveNewScore(int score)
    {
        var oldHighscore = getHighscore();

        // Strict comparison: an equal score neither rewrites nor saves the file.
        if (oldHighscore < score)
        {
            SaveFactory.SaveFile.SetInt(highscorePrefName, score);

            SaveFactory.SaveFile.Save();
        }
    }

    public static int getHighscore()
    {
        // A missing entry reads as 0.
        return SaveFactory.SaveFile.GetInt(highscorePrefName, 0);
    }
}
