using UnityEngine;

public class RandomNestedPrefab : MonoBehaviour
{
    [SerializeField]
    GameObject[] possiblePrefabs;

    void Awake()
    {
        SpawnRandomPrefab();   
    }

    public void SpawnRandomPrefab()
    {
        // The int overload leaves out the upper bound, so every index is valid, though an empty
        // array makes the indexing throw.
        var index = Random.Range(0, possiblePrefabs.Length);

        var prefab = possiblePrefabs[index];

        var instance = Instantiate(prefab);

        instance.transform.SetParent(transform);
        instance.transform.localPosition = Vector3.zero;
        // Copies the prefab's own world rotation as the local rotation under this parent.
        instance.transform.localEulerAngles = prefab.transform.eulerAngles;
    }

    public void ClearPrefab()
    {
        // Counts down because each destroy removes the child at once and shifts the indices.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
}
