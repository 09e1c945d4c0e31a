/*
 * Each frame, shows how many points are left until the stored highscore; for example, a highscore
 * of 120 with 100 points shows the until-text and then 20. Once the score goes past the highscore,
 * it shows the new-highscore text and removes this component, so that text stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighscoreGUI : MonoBehaviour {

	private Text text;

	private int highscore;
	private PointsAccumulator points;

	private static string newHighscoreText;
	private static string untilHighscoreText;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		highscore = Highscore.getHighscore();
		points = PointsAccumulator.Instance;


		newHighscoreText = Loca.Get("gameover/new_highscore");
		untilHighscoreText = Loca.Get("ingame/until_highscore");
	}
	
	// Update is called once per frame
	void Update () {
		
		int currentPoints = (int) points.Points;
		if (currentPoints > highscore) {
			text.text = newHighscoreText;
			Destroy(this);
		}
		else {
			text.text = untilHighscoreText + " " + (highscore - currentPoints);
		}
	}
}
