/*
 * Singleton that keeps the world materials coloured by the current scheme. In multiplayer, Update
 * picks one randomly drawn multiplayer scheme. Otherwise it picks the progression's scheme for the
 * current points. A scheme is applied only when it differs from lastScheme. When forceBestColor is
 * set, Start applies the scheme for the stored highscore once and Update does nothing. Applying a
 * scheme recolours three materials and raises OnSwitchColorScheme.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColorSchemeSwitcher : GameObjectSingleton<ColorSchemeSwitcher> {

	protected override bool dontDestroyOnLoad { get { return false; } }

	[SerializeField]
	private bool forceBestColor;

	private ColorSchema lastScheme;
	public ColorSchema LastScheme { get { return lastScheme; } }

	[SerializeField]
	private Material otherWorldMaterial;
	[SerializeField]
	private ColorSchemeProgression progression;

	[SerializeField]
	private ColorSchema[] multiplayerSchemes;
	private ColorSchema chosenMultiplayerScheme;

	private NextGameMode nextGameMode;


	private void Start() {
		nextGameMode = GameObjectSingleton<NextGameMode>.Instance;

		PickRandomMultiplayerScheme();
		if (forceBestColor)
        {
            int bestHighscore = Highscore.getHighscore();
            ColorSchema bestColorScheme = progression.SchemaForPoints(bestHighscore);

            lastScheme = bestColorScheme;
            SwitchColorScheme(lastScheme);
        }
	}

	public void PickRandomMultiplayerScheme() {
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
		// Length - 1; the array needs at least one scheme.
		chosenMultiplayerScheme = multiplayerSchemes[UnityEngine.Random.Range(0, multiplayerSchemes.Length)];
	}

	private void Update() {
        if (forceBestColor)
            return;

		ColorSchema currentScheme;
		if(nextGameMode.Multiplayer) {
			currentScheme = chosenMultiplayerScheme;
		} else {
			currentScheme = progression.SchemaForPoints(GameObjectSingleton<PointsAccumulator>.Instance.Points);
		}
		// Only a changed scheme is applied, so materials and listeners are touched once per change
		// rather than on every frame.
		if(currentScheme != lastScheme) { 
			SwitchColorScheme(currentScheme);
			lastScheme = currentScheme;
		}
	}

	public event Action<ColorSchema> OnSwitchColorScheme;

	public void SwitchColorScheme(ColorSchema newScheme) {
		// Both world materials take Color1 and the other world material takes Color2; editing a
		// shared material changes every renderer that uses it.
		this.worldMaterial.color = newScheme.Color1;
		this.worldLineMaterial.color = newScheme.Color1;
		this.otherWorldMaterial.color = newScheme.Color2;

		// The event is null when nothing has subscribed.
		if(OnSwitchColorScheme != null) { OnSwitchColorScheme(newScheme); }
	}

	[SerializeField]
	private UnityEngine.Material worldMaterial;
    [SerializeField]
    private UnityEngine.Material worldLineMaterial;
}
