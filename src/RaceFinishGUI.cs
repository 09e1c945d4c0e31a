using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Zeigt den Bildschirm, der beim Rennen angezeigt wird.
/// </summary>
public class RaceFinishGUI : AbstractGUIScreen {

    /// <summary>
    /// Die Statistiken der Spieler.
    /// </summary>
	[SerializeField]
	private List<PlayerStat> playerStats = new List<PlayerStat>();
	
    /// <summary>
    /// Das Textfeld für die Verkündung des Siegers.
    /// </summary>
	[SerializeField]
	private Text winnerTextfield;

    /// <summary>
    /// Das Spielerprefab
    /// </summary>
    [SerializeField]
    private PlayerStatDisplay playerPrefab;

    /// <summary>
    /// Die Transform, in die alles eingefügt wird.
    /// </summary>
    [SerializeField]
    private Transform container;

    /// <summary>
    /// Der Button, der das Spiel neustartet
    /// </summary>
	[SerializeField]
	private GameObject againButton;

    /// <summary>
    /// Der Button, der ins Hauptmenü zurückführt.
    /// </summary>
	[SerializeField]
	private Button backButton;

    /// <summary>
    /// Stellt sicher, dass der Screen erst mal ausgeblendet ist.
    /// </summary>
	void Start() {
		// Hidden at start so it only appears when a winner is shown.
		hide(true, 0);
	}

	public void SetGameAsFinished(string winnerName) {
		// Once the series is won, "again" is no longer offered.
		Destroy(againButton);
		hide(false, 0);
		StartCoroutine(DelayedReset(winnerName));
	}

	/// <summary>
	/// Waits a frame so the winning balls the player removes in that frame are gone before the
	/// final screen and the reset.
	/// </summary>
	private IEnumerator DelayedReset(string winnerName) {
		// delay einen frame (den, in dem die winning ballsz entfernt werden im Player)
		yield return null;
		FinalRaceWinnerGUI finalRaceWinnerGUI = FindObjectOfType<FinalRaceWinnerGUI>();
		finalRaceWinnerGUI.show(false, 0f);
		finalRaceWinnerGUI.SetWinner(winnerName);
		// Needs a ResetWinsButton on the same object to reset the saved wins.
		GetComponent<ResetWinsButton>().Reset();
	}

	/// <summary>
	/// Zeigt den Gewinner des Spiels an.
	/// </summary>
	/// <param name="player">Das EndObject des Gewinners.</param>
	public void DisplayWinner(KeepItRollingPlayer player) {
		show(false, 0);
		PlayerName p = player.GetComponent<PlayerName>();
		// The localized text takes the winner's name as {0}; the result is upper-cased.
		winnerTextfield.text = string.Format(Loca.Get("x_has_won_this_round"), p.MyName).ToUpper();
		// The list is walked backwards, so the last added player is created first.
		for (int i = playerStats.Count - 1; i >= 0; --i) {
			PlayerStatDisplay psd = Instantiate<PlayerStatDisplay>(playerPrefab);
			// Parented after creation; scale and position are then reset to fit the container.
			psd.transform.parent = container;
			psd.transform.localPosition = Vector2.zero;
			psd.transform.localScale = Vector2.one;
			psd.Display(playerStats[i]);
		}
	}

    /// <summary>
    /// Fügt einen Spieler zur Bestenliste hinzu.
    /// </summary>
    /// <param name="_name">Der Name des Spielers.</param>
    /// <param name="_scheme">Das Farbenprofil</param>
    /// <param name="_winner">Ob der Spieler gewonnen hat.</param>
    /// <param name="_timedied">Wie lange die Runde gelaufen ist.</param>
    /// <param name="id">Der Unique-Key des Spielers.</param>
	public void AddPlayer(string _name, ColorSchema _scheme, bool _winner, int _timedied, int id) {
		// Players are only added; calling this twice for one player lists them twice.
		PlayerStat newStat = new PlayerStat();
		newStat.playerName = _name;
		newStat.Schema = _scheme;
		newStat.winner = _winner;
		newStat.SecondsDied = _timedied;
		newStat.id = id;
		playerStats.Add(newStat);
	}
	
    /// <summary>
    /// Handle den Menü-Button
    /// </summary>
	public void HandleMenuButton() {
        Action loadScene = () => {
            SceneManager.LoadScene("Menu");
        };
        TransitionManager.Instance.ActionBehindLoadingScreen(loadScene);
	}

    /// <summary>
    /// Handle den Again-Button
    /// </summary>
    public void HandleAgainButton () {
        Action loadScene = () => {
            SceneManager.LoadScene("Game");
        };
        TransitionManager.Instance.ActionBehindLoadingScreen(loadScene);
	}
}
