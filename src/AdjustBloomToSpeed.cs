/*
 * Each frame eases the bloom intensity toward a level between minBloom and maxBloom that is set by
 * the player's speed factor against maxSpeed.
 */
using UnityEngine;

public class AdjustBloomToSpeed : MonoBehaviour {

    public MobileBloomC bloom;
    public KeepItRollingPlayer player;

    public float maxSpeed = 50f;

    public float minBloom = 0.05f;
    public float maxBloom = 0.2f;

    private float speed;
    public float smoothTime = 1f;

    



    // Update is called once per frame
    void Update()
    {
       
        // With a factor of 0.5 and the defaults, the target is 0.05 + 0.5 * 0.15 = 0.125.
        float targetBloom = minBloom + player.calculateFactorAgainstMaxSpeed(maxSpeed, false) * (maxBloom - minBloom);

        bloom.intensity = Mathf.SmoothDamp(bloom.intensity, targetBloom, ref speed, smoothTime);

    }
}
