/*
 * When the player enters, spawns starsToSpawn stars, one every secondsBetweenStars seconds. Each
 * star is placed ahead of the player, never below the player's height. After the final wait, all
 * stars are destroyed and the list is cleared, which allows another run. With 10 stars and 0.5 s,
 * the last one spawns at 4.5 s and all are removed at 5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnStarsSpecial : IObjectAddedToPool {

	private KeepItRollingPlayer player;
	private JumpOnTap forcer;

	List<Transform> spawnedStars = new List<Transform>();
	public Transform starPrefab;
	public int starsToSpawn = 10;

	public float secondsBetweenStars = 0.5f;

	#region implemented abstract members of IObjectAddedToPool

	public override void onAddedObjectToPool() {
		Go.killAllTweensWithTarget(transform);
	}

	#endregion


	void OnTriggerEnter2D(Collider2D coll) {
		KeepItRollingPlayer playerCollided = coll.GetComponent<KeepItRollingPlayer>();
		// One sequence at a time: it shares spawnedStars.
		if (playerCollided != null && spawnedStars.Count == 0) {
			this.player = playerCollided;
			forcer = playerCollided.GetComponent<JumpOnTap>();

			StartCoroutine(spawnStars());
		}
	}

	IEnumerator spawnStars() {
		while (spawnedStars.Count < starsToSpawn) {
			Transform newStar = Instantiate(starPrefab);
			// With velocity (10, 0), gravity (0, -9.81), constant force (0, -0.5) and 0.5 s, the
			// offset is (5, -5.155).
			Vector3 newPosition = player.Position + new Vector3(player.Velocity.x + Physics2D.gravity.x + forcer.ConstantAddedForce.x, player.Velocity.y + Physics2D.gravity.y + forcer.ConstantAddedForce.y) * secondsBetweenStars;
			// Keeps each star at or above the player's current height.
			newPosition.y = Mathf.Max(player.Position.y, newPosition.y);
			newStar.position = newPosition;
			// Each star is scaled by a random factor from 0.6 to 1.1.
			newStar.localScale = newStar.localScale * Random.Range(0.6f, 1.1f);
			spawnedStars.Add(newStar);

			yield return new WaitForSeconds(secondsBetweenStars);
		}

		foreach (var star in spawnedStars) {
			Destroy(star.gameObject);
		}

		spawnedStars.Clear();
	}
}
