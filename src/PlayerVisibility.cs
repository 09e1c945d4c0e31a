/*
 * Hides the listed sprite renderers for a duration and then turns them back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerVisibility : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] renderers;

    public void SetInvisible(float duration)
    {
        // Stops an earlier restore so a new call restarts the timer instead of being cut short by
        // an older one.
        StopAllCoroutines();
        foreach (var renderer in renderers)
        {
            renderer.enabled = false;
        }
        StartCoroutine(RestoreVisability(duration));
    }

    IEnumerator RestoreVisability(float duration)
    {
        yield return new WaitForSeconds(duration);
        foreach (var renderer in renderers)
        {
            renderer.enabled = true;
        }
    }
}
