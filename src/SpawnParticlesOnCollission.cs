/*
 * On each 2D collision, spawns a copy of particlesToSpawn as a child of this object at local
 * position (0, -0.5, -1).
 */
using UnityEngine;

public class SpawnParticlesOnCollission : MonoBehaviour
{
    public Transform particlesToSpawn;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        var newParticles = Instantiate(particlesToSpawn);
        newParticles.transform.parent = transform;
        newParticles.transform.localPosition = new Vector3(0, -0.5f, -1);
    }
}
