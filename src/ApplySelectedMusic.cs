/*
 * Switches the AudioSource to the given clip and plays it, restarting only when the clip changed
 * or playback has stopped.
 */
using UnityEngine;

public class ApplySelectedMusic : MonoBehaviour {

    public void applySelectedMusic(AudioClip clip)
    {
        if (GetComponent<AudioSource>().clip != clip || !GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }
}
