/*
 * On Awake, spawns a child copy of a prefab unless manualSpawn is set. In that case it spawns only
 * when MultiplayerPowerupSpawner is ready, and then records the spawn. ClearPrefab destroys every
 * child.
 */
using UnityEngine;

public class NestedPrefab : MonoBehaviour {
    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private bool manualSpawn;
	// Use this for initialization
	void Awake () {
        if (!manualSpawn)
        {
            SpawnPrefab();
        }
        else
        {
            MultiplayerPowerupSpawner spawner = GameObjectSingleton<MultiplayerPowerupSpawner>.Instance;
            if (spawner.ReadyToSpawnPowerup)
            {
                SpawnPrefab();
                spawner.Spawned();
            }
        }


	}

    public void SpawnPrefab()
    {
        GameObject spawned = Instantiate<GameObject>(prefab);
        spawned.transform.SetParent(transform);
        spawned.transform.localPosition = Vector3.zero;
        // The prefab's world rotation becomes the copy's local rotation.
        spawned.transform.localEulerAngles = prefab.transform.eulerAngles;
    }

    public void ClearPrefab()
    {
        // The loop runs backwards because DestroyImmediate removes each child at once, shifting
        // the remaining indices.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
}
