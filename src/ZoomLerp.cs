using UnityEngine;
using System.Collections;

public class ZoomLerp : MonoBehaviour
{

    private bool lerping;
    private Camera cam;
    [SerializeField]
    private float factor = 1f;

    void Start()
    {
        cam = GetComponent<Camera>();
    }

    public void LerpToZoom(float target)
    {
        lerping = true;
        // A new target ends the lerp toward the old one, so two never pull against each other.
        StopAllCoroutines();
        StartCoroutine(LerpRoutine(target));
    }

    IEnumerator LerpRoutine(float target)
    {
        // The first step waits a frame, after Start has assigned cam.
        yield return null;
        while (lerping)
        {
            float oSize = cam.orthographicSize;
            // Each step moves by a share of the remaining gap, so the size eases toward target.
            float distance = target - oSize;
            float toMove = distance * factor * Time.deltaTime;
            cam.orthographicSize = oSize + toMove;
            yield return null;
        }
    }
}
