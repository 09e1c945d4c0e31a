using UnityEngine;

public class ForceTimeScale : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		// Resets to normal speed and Unity's default 50 Hz physics step, whatever an earlier scene
		// left behind.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
	}
}
