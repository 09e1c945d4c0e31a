/*
 * On trigger entry, plays a random clip pitched so that it lasts about playInSeconds, unless the
 * source is already playing.
 */
using UnityEngine;

public class PlaySoundOnTriggerEnter : MonoBehaviour
{
    public AudioClip[] sounds;
    public AudioSource source;

    public float playInSeconds = 1;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (sounds.Length == 0) return;

        // hit stuff
        if (!source.isPlaying)
        {
            var randomSound = sounds[Random.Range(0, sounds.Length)];
            // Example: a 2 s clip with playInSeconds 1 plays at pitch 2.
            source.pitch = randomSound.length / playInSeconds;
            source.PlayOneShot(randomSound);
        }
    }
}
