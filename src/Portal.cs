/*
 * Teleports anything that enters the trigger to target's position and spawns particles there. Each
 * frame it spins 100 degrees per second clockwise about z.
 */
using UnityEngine;

public class Portal : MonoBehaviour {

	public Transform target;
	public Transform particlesToSpawn;
	void OnTriggerEnter2D(Collider2D coll) {
		// Any collider is moved, not only the player, and it is moved through its own transform.
		coll.transform.position = target.position;
		spawnParticles();
	}

	void spawnParticles() {
		var spawned = Instantiate(particlesToSpawn);
		spawned.transform.position = target.position;
	}

	void Update () {
		transform.Rotate(Vector3.forward * -100 * Time.deltaTime);
	}
}
