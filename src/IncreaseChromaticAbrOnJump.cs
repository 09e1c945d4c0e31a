/*
 * Drives vignette effects from the player's motion. A sudden change in speed between physics steps
 * boosts chromatic aberration, which then eases back toward a resting level each frame, while blur
 * and blur spread follow the speed factor.
 */
using UnityEngine;

public class IncreaseChromaticAbrOnJump : MonoBehaviour {

    public Vignetting vignette;
    public Rigidbody2D rigid;
    public KeepItRollingPlayer player;
    float initialChromaticAbr;

    float lastVelocityMagnitude;

    public float threshold = 3f;
    float targetChromaticAberration;

    private void Start()
    {
        initialChromaticAbr = vignette.chromaticAberration;
    }

    private void FixedUpdate()
    {
        float curMag = rigid.velocity.magnitude;
        float delta = Mathf.Abs(curMag - lastVelocityMagnitude);

        lastVelocityMagnitude = curMag;


        // A change in speed larger than threshold within one physics step counts as a jolt.
        if (delta > threshold)
        {
            Debug.Log("Adjust");
            adjustVignette();
        }

    }

    void Update () {
        vignette.chromaticAberration = Mathf.Lerp(vignette.chromaticAberration, initialChromaticAbr, Time.deltaTime);


        


        float speedFactor = player.calculateFactorAgainstMaxSpeed(50f, true);
        vignette.blur = speedFactor * 0.75f;
        vignette.blurSpread = Mathf.Clamp(speedFactor * 1.5f, 0.5f, 3f);
    }

    /// <summary>
    /// Each jolt multiplies the current aberration by 1.5 and raises the resting level by 0.1%, so
    /// repeated jolts slowly lift the baseline.
    /// </summary>
    void adjustVignette()
    {
        vignette.chromaticAberration *= 1.5f;
        initialChromaticAbr *= 1.001f;
    }
}
