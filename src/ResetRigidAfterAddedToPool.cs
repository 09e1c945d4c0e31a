/*
 * Awake records objectToFall's local position and rotation. Pool return stops its linear and
 * angular motion and restores that pose.
 */
using UnityEngine;

public class ResetRigidAfterAddedToPool : IObjectAddedToPool {

	protected Vector3 initalLocalPosition;
	protected Vector3 initalLocalEulers;

	public Rigidbody2D objectToFall;

	void Awake() {
		initalLocalPosition = objectToFall.transform.localPosition;
		initalLocalEulers = objectToFall.transform.localEulerAngles;
	}

	public override void onAddedObjectToPool() {

		objectToFall.velocity = Vector2.zero;
		objectToFall.angularVelocity = 0;
		objectToFall.transform.localPosition = initalLocalPosition;
		objectToFall.transform.localEulerAngles = initalLocalEulers;
		
	}

}
