using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pausenmenü.
/// </summary>
public class PauseGUI : AbstractGUIScreen {

	private GameController gameController;

    /// <summary>
    /// Initalisiere den PauseScreen.
    /// </summary>
	void Start() {
		// The screen starts hidden; it is shown only by a pause.
		gameController = FindObjectOfType<GameController>();
		hide(true, 0);
	}

    /// <summary>
    /// Gibt die Kontrolle an das Hauptmenü ab. Die Contoller war aber immer schwach besetzt.
    /// </summary>
	public void HandleMenuButton() {
		// Resumes the game before leaving, so the pause state does not carry into the menu.
		gameController.continueGame();
        Action loadScene = () => {
            SceneManager.LoadScene("Menu");
        };
        TransitionManager.Instance.ActionBehindLoadingScreen(loadScene);
	}

    /// <summary>
    /// Spiel ein bisschen weiter.
    /// </summary>
	public void HandleContinueButton() {
		hide(false, 0);
        GameController.Instance.continueGame();
	}

    /// <summary>
    /// Drück die Pausetaste und zeige den Pausenbildschirm.
    /// </summary>
	public void HandlePauseButton() {
		activatePause();
	}

    /// <summary>
    /// Aktiviere die Pause.
    /// </summary>
	public void activatePause() {
		show(false, 0);
        // Uses the singleton instead of the cached controller; both should point to the same
        // GameController.
        GameController.Instance.pauseGame();
	}

    /// <summary>
    /// Wenn die App angehalten wird, muss auch das Spiel angehalten werden.
    /// </summary>
    /// <param name="p"></param>
    void OnApplicationPause(bool p) {
        // Only pauses when the app loses focus during a running game, not on return and not on the
        // result screen.
        if (p && !gameController.isGameOver()) {
            HandlePauseButton();
        }
    }

	void Update () {
		// Drücke die Escape-ähnlichen Tasten.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// Escape toggles: continue while visible, pause while the game runs.
			if (visible()) {
                HandleContinueButton();
			} else if(invisible() && !GameController.Instance.isGameOver()){
				HandlePauseButton();
			}
		}
	}
}
