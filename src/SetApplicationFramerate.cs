/*
 * Requests a target frame rate of 60 frames per second on Awake.
 */
using UnityEngine;

public class SetApplicationFramerate : MonoBehaviour {


	void Awake () {
        
        Application.targetFrameRate = 60;
	}
}
