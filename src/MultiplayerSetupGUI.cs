using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Regelt den Screen, der für die Steuerung des Multiplayers zuständig ist.
/// </summary>
public class MultiplayerSetupGUI : AbstractGUIScreen {

	[SerializeField]
	private GameObject winsNeededButton;

	[SerializeField]
	private GameObject resetButton;

    /// <summary>
    /// Der erste Hilfsbildschirm
    /// </summary>
	[SerializeField]
	private HelpGUI firstHelpScreen;

    /// <summary>
    /// Der Hilfsbildschirm für den Fall, dass der Spieler mehr Mitspieler braucht.
    /// </summary>
	[SerializeField]
	private HelpGUI morePlayersHelpScreen;

    /// <summary>
    /// Das Hauptmenü
    /// </summary>
	private MainMenuGUI mainMenu;

    /// <summary>
    /// Finde die wichtigen Objekte im Menü.
    /// </summary>
	private void Awake() {
		// Runs in Awake so the buttons are set before any Start or show.
		mainMenu = FindObjectOfType<MainMenuGUI>();
		RefreshButtons();
	}

    /// <summary>
    /// Schaltet die Anzeige der Buttons um.
    /// </summary>
	public void RefreshButtons() {
		bool hasSavedGame = MultiplayerSavedRoundManager.Instance.HasACurrentSavedGame;
		// Exactly one of the two buttons is active: wins-needed for a new series, reset while a
		// saved series exists.
		winsNeededButton.SetActive(!hasSavedGame);
		resetButton.SetActive(hasSavedGame);
	}

    /// <summary>
    /// Selektiert den passenden Button, je nachdem ob eine Runde gespeichert ist.
    /// </summary>
	public void RefreshSelection() {
		bool hasSavedGame = MultiplayerSavedRoundManager.Instance.HasACurrentSavedGame;
		// Selects the visible button so controller navigation starts on an active element.
		if (hasSavedGame) {
			resetButton.GetComponent<Button>().Select();
		} else {
			winsNeededButton.GetComponent<Button>().Select();
		}
	}

    /// <summary>
    /// Wir gehen mal zurück.
    /// </summary>
	public void HandleBackButton() {
		hide(false, 0f);
		mainMenu.show(false, 0f);
	}

    /// <summary>
    /// Deck den Spieler auf, was man alles tun kann.
    /// </summary>
	public void HandleHelpButton() {
		hide(false, 0f);
		firstHelpScreen.show(false, 0f);
	}

    /// <summary>
    /// Renn! Äh, so richtig. NENNN!!1! 
    /// </summary>
	public void HandleRaceButton() {
		// A race needs at least two active players; otherwise the help screen explains this
		// instead.
		if (GameObjectSingleton<ActivePlayerManager>.Instance.Players.Count < 2) {
			hide(false, 0f);
			morePlayersHelpScreen.show(false, 0f);
		} else {
			NextGameMode.Instance.Multiplayer = true;
            MultiplayerSavedRoundManager srm = MultiplayerSavedRoundManager.Instance;
            // es wurde nicht selektiert, dass die alte Runde fortgesetzt werden soll, also sichern
			if (!srm.HasACurrentSavedGame) {
				// A new series is marked and written to disk before the scene loads, so it
				// survives the change.
				srm.HasACurrentSavedGame = true;
				SYMETRO.SaveX.SaveFactory.CryptedSaveFile.Save();
			}
            Action loadScene = () => {
                SceneManager.LoadScene("Game");
            };
            TransitionManager.Instance.ActionBehindLoadingScreen(loadScene);
		}
	}

    /// <summary>
    /// Registriert den Eingabebutton.
    /// </summary>
	void Update () {
		// Escape only goes back while this screen is visible.
		if (Input.GetKeyUp(KeyCode.Escape) && visible()) {
			HandleBackButton();
		}
	}
}
