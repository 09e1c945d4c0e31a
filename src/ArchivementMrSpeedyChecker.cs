/*
 * Unlocks the speedy achievement once the player's horizontal velocity exceeds 50, then removes
 * itself.
 */
using UnityEngine;

public class ArchivementMrSpeedyChecker : MonoBehaviour {

	public KeepItRollingPlayer player;

	void Update () {
		if(player.Velocity.x > 50f){
			KeepItRollingSocialAdapter.Instance.unlockArchivement(KeepItRollingSocialAdapter.iosSpeedy);
			Destroy(this);
		}
	}
}
