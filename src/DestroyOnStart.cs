/*
 * Removes its whole GameObject on the first frame after it becomes active.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject);
    }
}
