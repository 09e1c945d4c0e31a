/*
 * Unlocks the double-jump achievement once two jumps are counted, then removes itself.
 */
using UnityEngine;

public class ArchivementDoubleJumpChecker : MonoBehaviour {

	public JumpOnTap jump;
	
	void Update () {
		if(jump.jumpedAmount >= 2){
			KeepItRollingSocialAdapter.Instance.unlockArchivement(KeepItRollingSocialAdapter.iosDoubleJump);
			Destroy(this);
		}
	}
}
