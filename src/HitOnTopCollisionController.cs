/*
 * Obstacle that reacts when the ball lands on top of it. When the first contact normal points
 * mostly downward, several things happen. The other rigidbody gets an upward impulse, particles
 * spawn at the contact point, the obstacle tweens one unit down and 10 bonus points are added.
 * Pool return kills the tween and restores the local position captured in Start.
 */
using UnityEngine;

public class HitOnTopCollisionController : IObjectAddedToPool {

	private Vector3 initalLocalPosition;
	public Transform particlePrefab;


	private void Start() {
		initalLocalPosition = transform.localPosition;
	}

	#region implemented abstract members of IObjectAddedToPool

	public override void onAddedObjectToPool() {
		Go.killAllTweensWithTarget(transform);
		transform.localPosition = initalLocalPosition;
	}

	#endregion

	void OnCollisionEnter2D(Collision2D coll)
	{
		// coll.contacts[0].normal == Vector2.up => Person auf unserem Collider
		// coll.contacts[0].normal == -Vector2.up => Wir auf dem anderen Collider
		Vector2 normal = coll.contacts[0].normal;
		Vector2 point = coll.contacts[0].point;
		// Only a normal within about 26 degrees of straight down counts (cosine 0.9); other
		// contacts are ignored.
		if (normal.y < -0.9f)
		{
			hitOnTop(point, coll.rigidbody);
		}
	}

	void hitOnTop(Vector3 pos, Rigidbody2D rigid)
	{
		bounceUp(rigid);
		spawnParticles(pos);
		moveAway();
		bonusPoints();
	}

	void bounceUp(Rigidbody2D rigid) {
		if (rigid != null) {
			// The impulse of 5 follows this object's up axis, not world up.
			rigid.AddForce(transform.up * 5f, ForceMode2D.Impulse);
		}
	}

	void spawnParticles(Vector3 pos) {
		
		Transform particles = Instantiate(particlePrefab);
		particles.position = pos;
		// Parenting and then zeroing the local angles gives the particles this object's rotation;
		// unparenting afterwards keeps that world pose.
		particles.parent = transform;
		particles.localEulerAngles = Vector3.zero;
		particles.parent = null;
		
	}

	void moveAway() {
        // The true flag makes the one-unit downward move relative to the current local position,
        // over half a second with a BackIn ease.
        Go.to(transform, 0.5f, new GoTweenConfig().localPosition(Vector3.down * 1f, true)
		                                                            .setEaseType(GoEaseType.BackIn));
	}

	void bonusPoints()
	{
		PointsAccumulator.Instance.addBonusPoints(10f);
	}

}
