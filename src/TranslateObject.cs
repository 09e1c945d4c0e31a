/*
 * Moves the object up and down along local y around its starting position with a sine wave. It
 * moves either the transform or, when useRigidBody is set, the Rigidbody2D through MovePosition.
 */
using UnityEngine;

public class TranslateObject  : MonoBehaviour {

	#region Unity Stuff

	[SerializeField] bool RandomStartingOffset = true;
	[SerializeField] bool startOnAwake = true;
	[SerializeField] float maxDistance = 30;
	[SerializeField] float speedFactor = 1f;



	#region likely really offtopic unity stuff
	[SerializeField] bool useRigidBody;

	Rigidbody2D rigid;
	void Awake () {
		_transform = transform;
		originalPos = transform.localPosition;
		pos = originalPos;

		if (useRigidBody) {
			rigid = GetComponent<Rigidbody2D>();
		}

		if (RandomStartingOffset && speedFactor != 0) {
			// One sine period lasts 2 / speedFactor seconds, so a random fraction of that gives
			// each object its own phase; the zero check prevents division by zero.
			timeOffset = Random.value / speedFactor * 2;
		}
	}


	Animator animator;
	#endregion

	#endregion
	#region Variables

	[SerializeField] float timeOffset;
	#endregion

	#region Momentum  stuff

	Transform _transform;
	Vector3 originalPos;
	Vector3 pos;
	#endregion
	#region Calculations

	void Update () {

		timeOffset += Time.deltaTime;
		float relativeTimeOffset = timeOffset * speedFactor;
		
		// With maxDistance 30 and speedFactor 1, the object is 30 above its start at 0.5 s and 30
		// below it at 1.5 s.
		float offset = Mathf.Sin(relativeTimeOffset * Mathf.PI * 1f) * maxDistance;
		
		
		pos.y = offset + originalPos.y;
		
		if (useRigidBody) {

			// MovePosition expects world coordinates, so the local position is converted through
			// the parent, which must exist.
			Vector3 point = _transform.parent.TransformPoint(pos);
			rigid.MovePosition(point);

		} else {
			_transform.localPosition = pos;
		}
	}

	#endregion


}
