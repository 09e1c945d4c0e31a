using UnityEngine;

/// <summary>
/// Keeps this object on the target's position while the target lives.
/// </summary>
public class CopyTransform : MonoBehaviour
{
    public Transform Target;

    void LateUpdate()
    {
        if (Target != null)
        {
            transform.position = Target.position;
        }
    }
}
