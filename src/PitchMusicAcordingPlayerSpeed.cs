using UnityEngine;

public class PitchMusicAcordingPlayerSpeed : MonoBehaviour
{
    public AudioSource audioSource;
    public KeepItRollingPlayer player;

    // to change pitch a little smoothly
    private float speed;
    public float speedForMax = 100;
    private float standardTimeScale;
    public float timeToReachTarget = 1;

    private void Start()
    {
        // Starts silent and ramps up in Update as the ball speeds up.
        audioSource.pitch = 0;
    }

    private void Update()
    {
        // A pitch of 1 is reached at speedForMax forward speed. It is scaled by timeScale, so
        // pausing with timeScale 0 drives the pitch to 0.
        var targetPitch = player.calculateFactorAgainstMaxSpeed(speedForMax) * Time.timeScale;

        var currentPitch = audioSource.pitch;
        // Clamped to 0..1, so the music never plays faster than normal. At 50 of 100 speed the
        // target is 0.5.
        // Real time: the frame delta is zero while paused, which would hold the pitch.
        audioSource.pitch = Mathf.Clamp(Mathf.SmoothDamp(currentPitch, targetPitch, ref speed, timeToReachTarget,
            Mathf.Infinity, Time.unscaledDeltaTime), 0f, 1f);
    }
}
