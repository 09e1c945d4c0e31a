/*
 * Turns the speed of a 2D collision into a vibration strength for BallInput. Impacts below
 * minMagnitude are ignored. Others are clamped between min and max and mapped linearly onto 0 to
 * maxVibrationPower.
 */
using UnityEngine;

public class VibrationImpactDetector : MonoBehaviour
{
    private BallInput ballInput;

    [SerializeField]
    private float minMagnitude = 1f;
    [SerializeField]
    private float maxMagnitude = 10f;
    [SerializeField]
    private float maxVibrationPower = 0.5f;

    private float range;

    private void Start()
    {
        // Computed once in Start, so later changes to minMagnitude or maxMagnitude do not update
        // it.
        this.range = maxMagnitude - minMagnitude;
        this.ballInput = GetComponent<BallInput>();
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        float collMagnitude = coll.relativeVelocity.magnitude;
        if (collMagnitude >= minMagnitude)
        {
            float clampedMagnitude = Mathf.Clamp(collMagnitude, minMagnitude, maxMagnitude);
            float magnitudeTimingRelativeToRange = clampedMagnitude - minMagnitude;
            // With the defaults 1, 10 and 0.5, a speed of 5.5 gives 4.5 / 9 × 0.5 = 0.25, and any
            // speed of 10 or more gives 0.5.
            float power = (magnitudeTimingRelativeToRange / range) * maxVibrationPower;
            if (this.ballInput != null)
            {
                ballInput.VibrationImpact(power);
            }
        }
    }
}
