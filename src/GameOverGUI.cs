/*
 * Game-over screen. Before it opens, it writes the score, stops any running Everyplay recording
 * and shows the replay button only in that case. It also removes the ad banner, hides the pause
 * screen and schedules an interstitial ad for one second later. Its buttons reload the game or
 * menu scene behind the loading screen, replay the recording or open the leaderboard.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using SYMETRO.Ads;

public class GameOverGUI : AbstractGUIScreen {

	[SerializeField] Text pointsLabel = null;
	[SerializeField] Transform againButton = null;
	[SerializeField] GameObject watchRecordButton = null;

	private PauseGUI pauseGUI;

	// Use this for initialization
	void Start () {
		pauseGUI = FindObjectOfType<PauseGUI>();
	}

	public void HandleOnClickWatchRecordButton() {

		Everyplay.PlayLastRecording();
	}

	public void HandleMenuButton () {
		Action a = () => {
			SceneManager.LoadScene("Menu");
		};
		// The scene load is passed as a callback so that TransitionManager can run it behind its
		// loading screen.
		GameObjectSingleton<TransitionManager>.Instance.ActionBehindLoadingScreen(a);
	}

	public void HandleLeaderboardButton() {
		SocialManager.Instance.showLeaderboard();
	}

	public void HandleAgainButton () {
		Action a = () => {
			SceneManager.LoadScene("Game");
		};
		GameObjectSingleton<TransitionManager>.Instance.ActionBehindLoadingScreen(a);

	}


	public void fillLabels () {
		int points = (int) PointsAccumulator.Instance.Points;
		pointsLabel.text = points.ToString();
	}


	protected override void beforeShow() {
		base.beforeShow();
		fillLabels();
		// Must run after fillLabels, because the recording metadata reads the points from
		// pointsLabel.
		doRecordingRelatedStuf();

		// The ad is requested one second after opening begins, not when the screen is fully open.
		StartCoroutine(waitSecondsAndShowAd(1f));

		if (AdController.Instance != null) {
			AdController.Instance.DestroyBanner();
		}


		// Relies on Start having found the PauseGUI before the screen is first shown.
		pauseGUI.gameObject.SetActive(false);

	}

	void doRecordingRelatedStuf() {
		if (Everyplay.IsRecording()) {
			Everyplay.SetMetadata("points", pointsLabel.text);
			Everyplay.StopRecording();
			watchRecordButton.SetActive(true);
		}
		else {
			watchRecordButton.SetActive(false);
		}
	}


	void showAd() {
		ManagedInterstitialAdController interstitialController = ManagedInterstitialAdController.FindInstance();
		if (interstitialController != null) {
			interstitialController.ShowInterestial();

		}

	}

	IEnumerator waitSecondsAndShowAd(float seconds) {
		yield return new WaitForSeconds(seconds);
		showAd();
	}

	private void OnApplicationPause(bool p) {
		Debug.Log ("PAUSED: " + p);
	}
}
