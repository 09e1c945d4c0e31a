/*
 * Sways the object around z along a sine of time, with an amplitude of angle degrees; each
 * instance gets a random phase at Start.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour {

	public float angle = 15f;

	Transform myTransform;

	float randomizer;

	[SerializeField]
	bool useWorldSpace;

	private Vector3 worldRotation = Vector3.zero;
	// Use this for initialization
	void Start () {
		myTransform = transform;
		randomizer = Random.Range(0,1000);
	}
	
	// Update is called once per frame
	void Update () {

		// In world mode x and y stay at zero; in local mode they keep the current local rotation.
		Vector3 v = useWorldSpace ? worldRotation : myTransform.localEulerAngles;
        v.z = Mathf.Sin(Time.time + randomizer) * angle;
        if (useWorldSpace)
        {
            myTransform.eulerAngles = v;
        }else
        {
            myTransform.localEulerAngles = v;
        }



	}
}
