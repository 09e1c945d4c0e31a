/*
 * Each frame, returns this object to its pool once the camera's x distance to it drops below -400
 * and the camera is to its right.
 */
using UnityEngine;

public class PutObjectBackInPoolIfOutOfSight : MonoBehaviour {

	public GameObjectPool pool;
	public CameraDistance cam;
	Transform myTransform;

	void Start() {
		myTransform = transform;
	}

	void Update () {
		if (distanceToPlayer() < -400f && leftOfPlayer()) {
			pool.addInstanceToPool(transform);
		}
	}

	float distanceToPlayer() {
		return cam.distanceFrom(myTransform).x;
	}

	bool leftOfPlayer() {
		return cam.Position.x > myTransform.position.x;
	}
}
