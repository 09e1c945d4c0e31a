using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text-Element für die Anzeige der Punkte.
/// </summary>
public class PointsGUI : AbstractNumberDisplay {

    /// <summary>
    /// Das Textelemente für den Bonus
    /// </summary>
    [SerializeField]
    private Text bonusText;

    /// <summary>
    /// Enthält die Punkte
    /// </summary>
    private PointsAccumulator points;

    /// <summary>
    /// Registriert den Handler für eingesamte Punkte.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        // Requires a PointsAccumulator in the scene; the handler is taken off again in OnDisable
        // on the same instance.
        points = FindObjectOfType<PointsAccumulator>();
        points.OnAddedBonusPoints += HandleOnAddedBonusPoints;
        // The bonus text is optional; without it only the main number updates.
        if (bonusText != null) {
            bonusText.text = string.Empty;
        }
    }

    /// <summary>
    /// Handler wieder wegmachen.
    /// </summary>
    void OnDisable() {
        points.OnAddedBonusPoints -= HandleOnAddedBonusPoints;
    }

    /// <summary>
    /// Handler, wenn Bonuspunkte dazu gekommen sind.
    /// </summary>
    /// <param name="bonusPoints">Anzahl der eingesammelten Bonuspunkte.</param>
    private void HandleOnAddedBonusPoints(float bonusPoints) {
        if (bonusText == null) return;

        // Das gab es ja alles schon :)
        bonusText.transform.localScale = Vector3.one;
        // A new bonus replaces the old text and starts the shrink again from full size.
        bonusText.text = "+ "+bonusPoints;
        // Earlier tweens are stopped by target so a running shrink does not fight the new one.
        Go.killAllTweensWithTarget(bonusText);
        Go.to(bonusText.transform, 1f, new GoTweenConfig().scale(Vector3.zero).setEaseType(GoEaseType.ExpoIn).onComplete(agt => {/* nop*/}));
    }
	
	/// <summary>
	/// Passt die Anzeige hoffentlich an.
	/// </summary>
	void Update () {
        // The points are cut to a whole number before display, so 12.9 shows as 12.
        UpdateNumber((int)points.Points);
	}
}
