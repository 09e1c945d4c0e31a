/*
 * Shows the jump-over-obstacle hint only once, using the same flow as the other instruction
 * components but with its own save key and text. The first copy that becomes visible in single
 * player puts the hint on the InstructionsHUD for three seconds, saves the flag and destroys all
 * other copies.
 */
using UnityEngine;
using System.Collections;
using SYMETRO.SaveX;

public class JumpOverObstacleInstructions : MonoBehaviour {
	
	private static bool showedInstructions = false;
	
	public static void addToGameObjectIfUseful(GameObject go) {
		if (!showedInstructions) {
			// Unity sends OnBecameVisible only to scripts on an object that has a Renderer, so the
			// component goes onto the first Renderer found in go or its children. go must contain
			// at least one.
			go.GetComponentInChildren<Renderer>().gameObject.AddComponent<JumpOverObstacleInstructions>();
		}
	}
	
	
	// Use this for initialization
	void Start () {
		// Reloads the flag from the save file, so the hint does not return in a later session.
		showedInstructions = SaveFactory.SaveFile.GetInt ("showed_jumpover_instructions", 0) == 1;
	}
	
	void OnBecameVisible () {
		if (!showedInstructions) {
			showJumpOverInstructions();
		}
	}
	
	void showJumpOverInstructions () {
		// In multiplayer nothing is shown and the flag stays unset, so the hint can still appear
		// in a later single-player game.
		if (GameObjectSingleton<NextGameMode>.Instance.Multiplayer) {
			return;
		}
		
		InstructionsHUD hud = (FindObjectOfType(typeof(InstructionsHUD)) as InstructionsHUD);
		hud.setInstructions( Loca.Get("instructions/instr_jump") );
		
		hud.show ();
		StartCoroutine(hide(hud));
		showedInstructions = true;
		SaveFactory.SaveFile.SetInt("showed_jumpover_instructions", 1);
		removeAllInstructionInstancesButThis(this);
	}
	
	IEnumerator hide(InstructionsHUD hud) {
		yield return new WaitForSeconds(3);
		hud.hide(false, 0f);
		// Removes only this component, three seconds after the hint appeared.
		Destroy(this);
	}
	
	static void removeAllInstructionInstancesButThis(JumpOverObstacleInstructions t) {
		JumpOverObstacleInstructions[] all = FindObjectsOfType(typeof(JumpOverObstacleInstructions)) as JumpOverObstacleInstructions[];
		foreach (JumpOverObstacleInstructions b in all) {
			if (b != t) {
				Destroy(b);
			}
		}
	}
	
	
}
