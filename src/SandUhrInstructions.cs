using UnityEngine;
using System.Collections;
using SYMETRO.SaveX;

public class SandUhrInstructions : MonoBehaviour {

	private static bool showedInstructions = false;
	
	/// <summary>
	/// Added next to a renderer so OnBecameVisible can fire.
	/// </summary>
	public static void addToGameObjectIfUseful(GameObject go) {
		if (!showedInstructions) {
			go.GetComponentInChildren<Renderer>().gameObject.AddComponent<SandUhrInstructions>();
		}
	}
	
	
	// Use this for initialization
	void Start () {
		// The saved flag makes the hint show at most once on this save file.
		showedInstructions = SaveFactory.SaveFile.GetInt ("showed_sanduhr_instructions", 0) == 1;
	}
	
	void OnBecameVisible () {
		if (!showedInstructions) {
			showSandUhrInstructions();
		}
	}
	
	/// <summary>
	/// Skipped in multiplayer, so it can still show in a later single-player game.
	/// </summary>
	void showSandUhrInstructions () {
		if (GameObjectSingleton<NextGameMode>.Instance.Multiplayer) {
			return;
		}
		
		InstructionsHUD hud = FindObjectOfType<InstructionsHUD>();
		hud.setInstructions( Loca.Get("instructions/instr_sanduhr") );
		
		hud.show ();
		StartCoroutine(hide(hud));
		showedInstructions = true;
		SaveFactory.SaveFile.SetInt("showed_sanduhr_instructions", 1);
		// Other pending copies are destroyed once the hint has been shown.
		removeAllInstructionInstancesButThis(this);
	}
	
	IEnumerator hide(InstructionsHUD hud) {
		yield return new WaitForSeconds(3);
		hud.hide(false, 0f);
		Destroy(this);
	}
	
	static void removeAllInstructionInstancesButThis(SandUhrInstructions t) {
		SandUhrInstructions[] all = FindObjectsOfType<SandUhrInstructions>();
		foreach (SandUhrInstructions b in all) {
			if (b != t) {
				Destroy(b);
			}
		}
	}
}
