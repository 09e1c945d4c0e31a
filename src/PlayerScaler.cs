using System.Collections;
using UnityEngine;

/// <summary>
/// Makes the player big for a while, then returns it to its own size.
/// </summary>
public class PlayerScaler : MonoBehaviour
{
    private Vector3 normalScale;

    void Awake()
    {
        normalScale = transform.localScale;
    }

    /// <summary>
    /// A new call restarts the time; the size always comes from the normal scale, so it doesn't
    /// grow twice.
    /// </summary>
    public void MakeBig(float multiple, float duration)
    {
        StopAllCoroutines();
        StartCoroutine(BigRoutine(multiple, duration));
    }

    private IEnumerator BigRoutine(float multiple, float duration)
    {
        transform.localScale = normalScale * multiple;
        yield return new WaitForSeconds(duration);
        transform.localScale = normalScale;
    }
}
