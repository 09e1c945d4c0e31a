using UnityEngine;

public class KeepRotationAndOffsetPosition : MonoBehaviour {

	
	Quaternion initialRotation;
	Vector3 localOffset;

	Transform parent;

	void Start () {
		initialRotation = transform.rotation;
		localOffset = transform.position - transform.parent.position;
		parent = transform.parent;

		// The object is unparented so the parent's rotation no longer moves it; Update copies the
		// parent's position plus the start offset in world space.
		transform.parent = null;
	}
	
	void Update () {
		transform.rotation = initialRotation;
		transform.position = parent.position + localOffset;
	}
}
