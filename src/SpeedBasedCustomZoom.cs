using UnityEngine;

/// <summary>
/// On the camera: zooms out as the fastest ball speeds up, up to maxZoomOut at maxSpeed.
/// </summary>
public class SpeedBasedCustomZoom : MonoBehaviour {

    public float maxSpeed = 50f;
    public float maxZoomOut = 5f;
    public float smoothTime = 1f;

    private Camera cam;
    private float startSize;
    private float speed;

    void Start()
    {
        cam = GetComponent<Camera>();
        startSize = cam.orthographicSize;
    }

    void Update()
    {
        // In a race the fastest racer sets the zoom.
        float factor = 0;
        foreach (KeepItRollingPlayer player in FindObjectsOfType<KeepItRollingPlayer>())
        {
            factor = Mathf.Max(factor, player.calculateFactorAgainstMaxSpeed(maxSpeed, false));
        }
        float size = startSize + Mathf.Clamp01(factor) * maxZoomOut;
        cam.orthographicSize = Mathf.SmoothDamp(cam.orthographicSize, size, ref speed, smoothTime);
    }
}
