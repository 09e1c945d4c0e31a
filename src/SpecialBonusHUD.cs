using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Kümmert sich um die Anzeige von besonderen Texten.
/// </summary>
public class SpecialBonusHUD : MonoBehaviour {

	private GameController gameController;
	private InstructionsHUD instructions;
	private Text textField;

    /// <summary>
    /// Dauer der Animation.
    /// </summary>
    public float animationDuration = 2f;

    /// <summary>
    /// Minimaldrehung des Textes
    /// </summary>
    public float minRotation = -10f;
    
    /// <summary>
    /// Maximaldrehung des Textes
    /// </summary>
	public float maxRotation = 10f;

    /// <summary>
    /// Der EaseType der Animation
    /// </summary>
	public GoEaseType easeType = GoEaseType.ExpoIn;

	/// <summary>
	/// Initalisiere.
	/// </summary>
	void Start () {
		textField = GetComponent<Text>();
		gameController = FindObjectOfType<GameController>();
		// Requires a GameController and an InstructionsHUD in the scene; showText reads both.
		instructions = FindObjectOfType<InstructionsHUD>();
	}

    /// <summary>
    /// Zeige einen bestimmten Text in bestimmter Art der Animation an.
    /// </summary>
    /// <param name="t">Der Text.</param>
    /// <param name="shortOne">Ob die Animation flotter gehen soll.</param>
	public void showText(string t, bool shortOne) {
		// Text is shown only while the game runs and no instruction hint is visible; the callers
		// check the mode.
		if (!gameController.isGameOver() && !instructions.InstructionVisible) {
			// Starting at scale zero lets the tween grow the text from nothing.
			textField.transform.localScale = Vector3.zero;
			textField.text = t;
			animate(shortOne);
		}
	}

    /// <summary>
    /// Animiert den Text in $shortOne Art.
    /// </summary>
    /// <param name="shortOne">Gibt an, ob die Animation fixer gehen soll.</param>
    private void animate(bool shortOne) {
		// A new text stops the running animation so two tweens do not fight over the transform.
		Go.killAllTweensWithTarget(textField.transform);
		GoTweenConfig goTweenConfig = new GoTweenConfig();
		goTweenConfig.setEaseType(easeType);
		goTweenConfig.localEulerAngles(Vector3.forward * UnityEngine.Random.Range(minRotation, maxRotation));
		goTweenConfig.scale(Vector3.one);
		// Two ping-pong iterations: grow to full size, then shrink back to zero.
		goTweenConfig.setIterations(2, GoLoopType.PingPong);
		// Each iteration takes half the total. Example: with a 2 s duration, the short form takes
		// 0.5 s per way and the normal form 1 s.
		Go.to(textField.transform, (shortOne ? 0.5f : 1f)*(animationDuration / 2f), goTweenConfig);
	}
}
