/*
 * Unlocks the no-fear achievement when the player enters this trigger. The static flag is shared
 * by all instances, so the unlock is sent at most once.
 */
using UnityEngine;

public class ArchivementNoFearChecker : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D coll){
		if(!createdArch && coll.GetComponent<KeepItRollingPlayer>() != null){
			KeepItRollingSocialAdapter.Instance.unlockArchivement(KeepItRollingSocialAdapter.iosNofear);
			createdArch = true;
			Destroy (this);
		}else if(createdArch){
			Destroy(this);	
		}
	}

	static bool createdArch = false;
}
