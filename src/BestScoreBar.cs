/*
 * Builds a bar of colored bubbles for the stored high score. Container children are cleared, and
 * the completed color stages for that score are read from a ColorSchemeProgression. Each stage but
 * the last becomes a bubble sized by its length, and the last becomes the best bubble that shows
 * the score.
 */
using System.Collections.Generic;
using UnityEngine;

public class BestScoreBar : MonoBehaviour {

    [SerializeField]
    private ScoreBubble colorBubbleCap;
    [SerializeField]
    private ScoreBubble colorBubbleEndCap;
    [SerializeField]
    private ScoreBubble colorBubblePrefab;
    [SerializeField]
    private ScoreBubble bestBubblePrefab;
    [SerializeField]
    private float barSizeMultiple;
    [SerializeField]
    private ColorSchemeProgression colorProgression;
    [SerializeField]
    private List<ColorSchemeProgressionDefinition> sortedProgression;
    [SerializeField]
    private Transform container;

    private float highScore;

	void Start () {
		foreach (Transform child in container) {
            Destroy(child.gameObject);
        }
        highScore = Highscore.getHighscore();
        // A zero high score removes the whole bar object.
        if (highScore == 0) {
            Destroy(gameObject);
        }
        sortedProgression = colorProgression.GetCompletedColors(highScore);
        for (int i = 0; i < sortedProgression.Count; i++) {
            // Example: three stages give two sized bubbles then one best bubble; a stage length of
            // 5 with barSizeMultiple 10 gives size 50.
            if (i < sortedProgression.Count - 1) {
                float size = sortedProgression[i].length;
                var bubble = PlaceABubble(colorBubblePrefab);
                bubble.ApplyColor(sortedProgression[i].schema);
                bubble.ApplySize(size * barSizeMultiple);
            } else {
                var best = PlaceABubble(bestBubblePrefab);
                best.ApplyColor(sortedProgression[i].schema);
                best.ApplyScore(highScore);
            }
        }
	}

    private ScoreBubble PlaceABubble(ScoreBubble prefab) {
        var scoreBubble = Instantiate(prefab);
        var scoreBubbleTransform = scoreBubble.transform;
        scoreBubbleTransform.parent = container;
        scoreBubbleTransform.localScale = Vector3.one;
        return scoreBubble;
    }
}
