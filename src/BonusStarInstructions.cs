/*
 * Shows the bonus-star hint only once. While the hint is unseen, this component is attached to
 * objects. The first copy that becomes visible in single player puts the hint on the
 * InstructionsHUD for three seconds, saves a flag and destroys every other copy.
 */
using UnityEngine;
using System.Collections;
using SYMETRO.SaveX;

public class BonusStarInstructions : MonoBehaviour {

	private static bool showedInstructions = false;
	
	public static void addToGameObjectIfUseful(GameObject go) {
		if (!showedInstructions) {
			go.AddComponent<BonusStarInstructions>();
		}
	}


	// Use this for initialization
	void Start () {
		// The static flag is reloaded from the save file, so a hint seen in an earlier session
		// blocks it now. Before any Start has run, only the in-memory value decides whether
		// addToGameObjectIfUseful adds the component.
		showedInstructions = SaveFactory.SaveFile.GetInt ("showed_star_instructions", 0) == 1;
	}
	
	void OnBecameVisible () {
		if (!showedInstructions) {
			showStarInstructions();
		}
	}

	void showStarInstructions () {
		// In multiplayer nothing is shown and the flag stays unset, so the hint can still appear
		// in a later single-player game.
		if (GameObjectSingleton<NextGameMode>.Instance.Multiplayer) {
			return;
		}

		InstructionsHUD hud = FindObjectOfType<InstructionsHUD>();
		hud.setInstructions( Loca.Get("instructions/instr_bonus_star") );

		hud.show ();
		StartCoroutine(hide(hud));
		showedInstructions = true;
		SaveFactory.SaveFile.SetInt("showed_star_instructions", 1);
		removeAllInstructionInstancesButThis(this);
	}

	IEnumerator hide(InstructionsHUD hud) {
		yield return new WaitForSeconds(3);
		hud.hide(false, 0f);
		Destroy(this);
	}

	static void removeAllInstructionInstancesButThis(BonusStarInstructions t) {
		BonusStarInstructions[] all = FindObjectsOfType<BonusStarInstructions>();
		foreach (BonusStarInstructions b in all) {
			if (b != t) {
				Destroy(b);
			}
		}
	}

	
}
