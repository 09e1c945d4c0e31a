/*
 * Turns the object's local z angle from its start value toward targetEulersZ, linearly over
 * timeUntilMax seconds measured from startTime.
 */
using UnityEngine;

public class RotateSlowlyToDegreeWithTime : MonoBehaviour
{

	float initalZ;
	public float targetEulersZ = 85;

	public float timeUntilMax = 100;
	public float startTime;
	void Start()
	{
		initalZ = transform.localEulerAngles.z;
	}

	void Update()
	{
		
		// With startTime 0 and timeUntilMax 100, the angle is halfway at 50 s; Mathf.Lerp clamps
		// progress, so after 100 s it stays at the target.
		float progress = (Time.time - startTime) / (timeUntilMax);
		
		Vector3 localEulers = transform.localEulerAngles;
		
		localEulers.z = Mathf.Lerp(initalZ, targetEulersZ, progress);
		
		transform.localEulerAngles = localEulers;
		
	}
}
