/*
 * Pooled trigger. When a KeepItRollingPlayer enters, it shrinks itself to zero with a tween and
 * spawns a trajectory predictor linked to the player's Rigidbody2D and JumpOnTap, which is
 * destroyed activeSeconds later. When it goes back into the pool, it stops its tween and returns
 * to its starting scale.
 */
using UnityEngine;
using System.Collections;

public class TrajectoryPredictorSpawner : IObjectAddedToPool {

	private Vector3 initalScale;
	public Transform prefabToSpawn;
	private Transform spawnedPred;

	public override void onAddedObjectToPool () {
		Go.killAllTweensWithTarget(transform);
		// initalScale is recorded in Start, so a reused object starts at full size and not at the
		// zero scale left by animate.
		transform.localScale = initalScale;
	}
	
	// Use this for initialization
	void Start () {
		initalScale = transform.localScale;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		KeepItRollingPlayer player = coll.GetComponent<KeepItRollingPlayer>();

		if (player != null) {
			animate();
			spawnTrajectoryPredictor(player);
		}
	}

	void spawnTrajectoryPredictor(KeepItRollingPlayer player) {
		// Created with no parent, at the prefab's own position and rotation.
		spawnedPred = Instantiate(prefabToSpawn);

		PredictTrajectoryRender predictor = spawnedPred.GetComponent<PredictTrajectoryRender>();
		if (predictor != null) {
			predictor.targetToPredict = player.GetComponent<Rigidbody2D>();
			predictor.playerForce = player.GetComponent<JumpOnTap>();
		}

		// Each touch starts its own timer, so predictors from several touches can exist at the
		// same time.
		StartCoroutine(killTrajectory(spawnedPred));
	}


	public float activeSeconds = 5;
	/// <summary>
	/// Each predictor is destroyed activeSeconds after its own touch, even when a second touch
	/// has spawned another since.
	/// </summary>
	IEnumerator killTrajectory(Transform predictor) {
		yield return new WaitForSeconds(activeSeconds);
		Destroy(predictor.gameObject);
	}

	void animate() {
		Go.to(transform, 1f, new GoTweenConfig()
		      .scale(Vector3.zero)
		      .setEaseType(GoEaseType.BounceOut)
		      );
	}

}
