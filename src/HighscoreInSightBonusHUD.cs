using System;
using UnityEngine;

/// <summary>
/// Zeigt an, dass sich der Highscore in Reichweite befindet. Natürlich nicht im Multiplayer.
/// </summary>
public class HighscoreInSightBonusHUD : MonoBehaviour {
	private SpecialBonusHUD specialBonusHud;
	private PointsAccumulator points;

    /// <summary>
    /// Der momentane Highscore
    /// </summary>
	private int lastHighscore;

    /// <summary>
    /// Ab welcher Punktzahl auf den Highscore hingewiesen wird.
    /// </summary>
	private int highscoreNotifyBorder;

    /// <summary>
    /// Zeigt an, bie viel Prozent des Highscores hier angefangen wird.
    /// </summary>
    private const float HIGHSCORE_IN_SIGHT_START_PERCENTAGE = 0.8f;

    /// <summary>
    /// Anzahl der Texte für einen Highscore in Reichweite.
    /// </summary>
    private const int HIGHSCORE_IN_SIGHT_COUNT = 4;

    /// <summary>
    /// Anzahl der Texte für einen neuen Highscore.
    /// </summary>
    private const int NEW_HIGHSCORE_COUNT = 3;

    /// <summary>
    /// Zeigt an, ob wir schon dabei sind.
    /// </summary>
	private bool showedGoForIt;

	// Use this for initialization
	void Start () {
		points = FindObjectOfType<PointsAccumulator> ();
		specialBonusHud = FindObjectOfType<SpecialBonusHUD> ();
		lastHighscore = Highscore.getHighscore ();
		// Example: a highscore of 1000 gives a border of 800.
		highscoreNotifyBorder = (int)(lastHighscore * HIGHSCORE_IN_SIGHT_START_PERCENTAGE);

		// With no saved highscore there is nothing to aim for, so the component removes itself.
		if (lastHighscore == 0) {
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		float currentPoints = points.Points;
		// Hey, alles ist neu!
		if (currentPoints > lastHighscore) {
			showNewHS();
			// das Script ist nicht mehr zu gebrauchen.
			Destroy(this);
		// Sag dem Spieler, wie weit er noch weg ist.
		} else if (!showedGoForIt && currentPoints > highscoreNotifyBorder) {
			showGoForIt();
		}
	}

    /// <summary>
    /// Es sieht nicht so aus, als hätten wir den Highscore schon, aber es klappt ja wohl.
    /// </summary>
	private void showGoForIt() {
		// The index runs from 0 to 3 because the upper bound is exclusive.
		int index = UnityEngine.Random.Range(0,HIGHSCORE_IN_SIGHT_COUNT);
		string message = Loca.Get("ingameeffects/sb_highscore_in_sight" + index);
		// The number shown is the highscore minus the border, not the points still missing; with
		// 1000 it is always 200.
		message = string.Format(message, ""+(lastHighscore - highscoreNotifyBorder));
        if (!NextGameMode.Instance.Multiplayer) {
            specialBonusHud.showText(message, false);
        }
		// Set even in multiplayer, so this text is tried only once per game.
		showedGoForIt = true;
		Debug.Log("Highscore in sight");
	}

    /// <summary>
    /// Der Spieler ist besser als jeder vor ihm. Also sollte man es ihm sagen. Davon will er immer alle wissen. Ich sag dir, der ist voll eitel!
    /// </summary>
	private void showNewHS() {
		// The index runs from 0 to 2 to match NEW_HIGHSCORE_COUNT.
		int index = UnityEngine.Random.Range(0,NEW_HIGHSCORE_COUNT);
        if (!NextGameMode.Instance.Multiplayer) {
            specialBonusHud.showText(Loca.Get("ingameeffects/sb_newhighscore" + index), false);
        }
		Debug.Log("Highscore!!!!");
	}
}
