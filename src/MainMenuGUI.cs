using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SYMETRO.Ads;

/// <summary>
/// Zeigt den Bildschirm an, der bei der Anzeige des Hauptmenüs an.
/// </summary>
public class MainMenuGUI : AbstractGUIScreen {

    /// <summary>
    /// Der Bildschirm mit den Credits.
    /// </summary>
    private CreditsGUI creditsGUI;

    /// <summary>
    /// Die Restore In-App-Button
    /// </summary>
    [SerializeField]
    private GameObject restoreInAppButton;

    /// <summary>
    /// Der Text, der bei aktivierter Videoaufnahme angezeigt wird.
    /// </summary>
    [SerializeField]
    private Text videoEnabledText;

    [SerializeField]
    private Text videoDisabledText;

    /// <summary>
    /// Der Schalter für die Videoaufnahme.
    /// </summary>
    [SerializeField]
    private Toggle videoToggle;

    /// <summary>
    /// Initalisiere das Hauptmenü.
    /// </summary>
    void Start() {
        // Only the disabled text starts visible; the toggle handler switches the two later.
        videoEnabledText.gameObject.SetActive(false);
        // Nimm den Credits Screen
        creditsGUI = FindObjectOfType<CreditsGUI>();
        // Versteck ihn erstmal.
        creditsGUI.hide(true, 0);

        // Wenn man im Game war, muss das Banner natürlich weg.
        AdController ac = AdController.Instance;
        // The ad controller can be missing, for instance when the menu is loaded directly.
        if (ac != null) {
            // Es ist natürlich möglich, dass da wer ist, der sich um die Werbung kümmert, ist aber gerade nicht vorhanden. Egal.
            ac.DestroyBanner();
        }
        // The restore button is always removed here, so HandleRestoreButton cannot be reached
        // through it.
        Destroy(restoreInAppButton);
        // Sets the toggle state before subscribing, so the state is correct even if the ready
        // event fired earlier.
        HandleEverplayReadyForRecording(Everyplay.IsRecordingSupported());
        Everyplay.ReadyForRecording += HandleEverplayReadyForRecording;
        // Stops a recording that may still be running from the game scene.
        Everyplay.StopRecording();
    }

    /// <summary>
    /// Everyplay's event is static and outlives this menu: a menu loaded again subscribes anew.
    /// </summary>
    void OnDestroy() {
        Everyplay.ReadyForRecording -= HandleEverplayReadyForRecording;
    }

    /// <summary>
    /// Stellt die Restore-Funktion bereit.
    /// </summary>
    public void HandleRestoreButton() {
        MrRollerShopBackend.Instance.restoreBuys();
    }

    /// <summary>
    /// Verändert die Anzeige zu den Credits.
    /// </summary>
    public void HandleCreditsButton() {
        hide(false, 0f);
        creditsGUI.show(false, 0f);
    }

    /// <summary>
    /// Zeigt die eigene Bestenliste an.
    /// </summary>
    public void HandleLeaderboardButton() {
        SocialManager.Instance.showLeaderboard();
    }

    /// <summary>
    /// Viel Spaß beim rennen!
    /// </summary>
    public void HandleRaceButton() {
        this.hide(false, 0f);
        FindObjectOfType<MultiplayerSetupGUI>().show(false, 0f);
    }

    /// <summary>
    /// Wir Ziehen unseren Appen aus. Ermöglicht das Starten des Spiels.
    /// </summary>
    public void HandleStartButton() {
        // Resets the mode, since a multiplayer race may have set it before.
        NextGameMode.Instance.Multiplayer = false;

        // Lass Everyplay einmal laufen, wenn es möglich ist.
        if (videoToggle.isOn) {
            // This object is kept across the scene load so it can start recording once the game
            // scene is up.
            var go = new GameObject("Recording Starter");
            go.AddComponent<StartRecordOnLevelWasLoaded>();
            DontDestroyOnLoad(go);
        }

        Action loadScene = () => {
            SceneManager.LoadScene("Game");
        };
        // The scene loads behind the loading screen, not straight away.
        TransitionManager.Instance.ActionBehindLoadingScreen(loadScene);
    }

    /// <summary>
    /// Aktiviert bzw. deaktivert die Videoaufnahme.
    /// <para>Der Nutzer muss eigentlich nicht aktiv werden, dies Funktion dient als UI-Anzeige.</para>
    /// </summary>
    /// <param name="enabled">Ob Videoaufnahme genutzt werden soll.</param>
    public void HandleRecordingToggle(bool enabled) {
        videoDisabledText.gameObject.SetActive(!enabled);
        videoEnabledText.gameObject.SetActive(enabled);
    }

    public void HandleEverplayReadyForRecording(bool enabled) {
        // When recording is supported the toggle is switched on by default; otherwise it is off
        // and locked.
        if (enabled) {
            videoToggle.isOn = true;
            videoToggle.enabled = true;
            videoDisabledText.text = Loca.Get("menu/video_recording_disabled");
        } else {
            videoToggle.isOn = false;
            videoToggle.enabled = false;
            videoDisabledText.text = Loca.Get("menu/video_recording_loading");
        }
    }

	// Update is called once per frame
	void Update () {
	}
}
