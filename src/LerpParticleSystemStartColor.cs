/*
 * Fades the particle system's start color from startColor to endColor over one start lifetime,
 * counted from Start.
 */
using UnityEngine;

public class LerpParticleSystemStartColor : MonoBehaviour {

    public Color startColor;
    public Color endColor;

    ParticleSystem particles;

    float beginTime;
    
    void Start () {
        particles = GetComponent<ParticleSystem>();
        beginTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

        // The fraction passes 1 after one lifetime; Color.Lerp clamps it, so the color then stays
        // at endColor.
        particles.startColor = Color.Lerp(startColor, endColor, ((Time.time - beginTime) / particles.startLifetime));
	}
}
