/*
 * Unlocks the survivor achievement once the points pass 2000, then removes this checker.
 */
using UnityEngine;

public class ArchivementSurvivorChecker : MonoBehaviour {

	public PointsAccumulator points;
	
	void Update () {
		if(points.Points > 2000){	
			KeepItRollingSocialAdapter.Instance.unlockArchivement(KeepItRollingSocialAdapter.iosSurvivor);

			Destroy (this);
		}

	}
}
