/*
 * Unlocks the long-journey achievement once the points pass 600, then removes this checker.
 */
using UnityEngine;

public class ArchivementLongJourneyBeginChecker : MonoBehaviour {
	
	public PointsAccumulator points;

	void Update () {

		if(points.Points > 600){
			KeepItRollingSocialAdapter.Instance.unlockArchivement (KeepItRollingSocialAdapter.iosBeginLongJourney);
			Destroy(this);
		}
	}
}
