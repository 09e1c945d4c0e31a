using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Zeigt an, wie lange das Spiel jetzt schon läuft.
/// </summary>
public class TimeGUI : MonoBehaviour {

	private GameController gameController;
	private Text text;

    /// <summary>
    /// Initalisiere.
    /// </summary>
	void Start () {
		gameController = FindObjectOfType<GameController>();
		text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// The seconds are cut to a whole number before splitting.
		int secondsRunning = (int)gameController.getSecondsRunning();
		int min = secondsRunning / 60;
		int sec = secondsRunning - (min*60);
        // Example: 125 seconds shows as 02:05; from 100 minutes on the minutes field has three
        // digits.
        text.text = string.Format("{0:00}", min)+":"+string.Format("{0:00}", sec);
	}
}
