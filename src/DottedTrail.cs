/*
 * Keeps a particle emitter one frame behind its target and turns each new particle's start
 * rotation toward the target, updated every frame by a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class DottedTrail : MonoBehaviour
{

	private ParticleSystem particles;

	private ParticleSystem.MainModule module;

	[SerializeField]
	Transform target;

	Vector2 oldTargetPosition;

	private float rotationToTarget;

	private float cureentDistanceToTarget;

	private float distanceNeededToMove = 0.5f;

	// Use this for initialization
	void Start ()
	{
		particles = GetComponent<ParticleSystem> ();
		module = particles.main;
		oldTargetPosition = target.position;
		StartCoroutine (UpdatePosition ());
	}

	private IEnumerator UpdatePosition ()
	{
		while (true)
		{
			// The angle is taken before the emitter moves, so it runs from last frame's spot
			// toward the target's current position.
			rotationToTarget = RotationBetweenPoints (transform.position, target.position) + 90;
			Debug.Log(rotationToTarget);
			// Mathf.Deg2Rad turns degrees into the radians startRotation takes.
			module.startRotation = Mathf.Deg2Rad * rotationToTarget;
			// The emitter takes the stored previous position, then the current one is kept for
			// next frame.
			transform.position = oldTargetPosition;
			oldTargetPosition = target.position;

			yield return null;
		}
	}

	public static float RotationBetweenPoints (Vector3 origin, Vector3 target, bool topDown = false)
	{
		float xDiff = origin.x - target.x;
		float yDiff = !topDown ? target.y - origin.y : target.z - origin.z;
		return ClampRotation360 (Mathf.Atan2 (yDiff, xDiff) * 180 / Mathf.PI - 90);
	}

	/// <summary>
	/// Wraps into the range 0 to 360: -90 gives 270, 725 gives 5.
	/// </summary>
	public static float ClampRotation360 (float rotation)
	{
		while (rotation < 0) {
			rotation += 360;
		}
		while (rotation >= 360) {
			rotation -= 360;
		}
		return rotation;
	}
}
