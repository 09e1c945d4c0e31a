using UnityEngine;

public class PlayerTrail : MonoBehaviour {

    float factor  = 0;
    public Rigidbody2D player;

    public TrailRenderer trailBig;
    public TrailRenderer trailSmall;

    public float beginSpeed = 5f;

    public float maxSpeed = 30f;

    public float maxTime = 2f;

    public float smoothTime = 1f;
	
	// Update is called once per frame
	void Update () {
                
        // Speed factor is 0 at or below beginSpeed; e.g. velocity 20, begin 5, max 30 gives 0.5,
        // and it may exceed 1 before clamping.
        float targetFactor = Mathf.Max(0, (player.velocity.x - beginSpeed) / maxSpeed);
        
        float difference = targetFactor - factor;
        
        // Moves factor toward targetFactor by the share deltaTime/smoothTime of the gap, clamped to [0, 1].
        factor = Mathf.Clamp(factor + difference * Time.deltaTime / smoothTime,0,1);
        
        // The big trail lasts twice as long as the small one, up to 2 * maxTime.
        float bigTrailFactor = factor * 2f;
        trailBig.time = maxTime * bigTrailFactor;
        trailSmall.time = maxTime * factor;
    }
}
