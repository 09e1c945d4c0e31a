/*
 * Plays a random clip from the list at a random pitch when a collision is hard enough vertically.
 */
using UnityEngine;

public class PlaySoundOnImpact : MonoBehaviour
{
    public AudioClip[] sounds;
    public AudioSource source;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (sounds.Length == 0) return;
        // Only impacts whose relative y velocity is below -4 count; softer touches stay silent.
        if (coll.relativeVelocity.y < -4)
        {
            // hit stuff
            source.pitch = Random.Range(.5f, 1.1f);
            source.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
        }
    }
}
