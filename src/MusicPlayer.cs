/*
 * Persistent music singleton that crossfades between two looping child AudioSources. For a new
 * clip, ChangeSong collects the child sources and restarts the queueing coroutine. That coroutine
 * waits until the idle source's fade level reaches zero, starts the clip at a random point in its
 * first half, and fades that level up while the other fades down. Fade levels live in
 * VolumeWrapper objects shared by the fade coroutines and Update, which multiplies them by the
 * global volume each frame. The Instance getter builds the two sources when it has to create the
 * player.
 */
using System.Collections;
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    [SerializeField] private AudioClip currentSong;
    private float fadeTime = 0.5f;
    private float globalVolume = 0.3f;

    // Singleton
    private static MusicPlayer instance;
    /// <summary>
    /// Chooses which source receives the next song; it flips after each queued song so the two
    /// sources alternate.
    /// </summary>
    private bool isFirst = true;
    private AudioSource audioSource;

    // Coroutine references
    private Coroutine QueueingCoroutine;

    // Audio sources to access
    private AudioSource[] sources;

    // Local data to has accurate volume access before load time.
    private VolumeWrapper[] volumes;

    /// <summary>
    /// Lazily finds an existing player in the scene, or builds one with two looping child sources
    /// that is kept across scene loads.
    /// </summary>
    public static MusicPlayer Instance
    {
        get
        {
            if (instance == null)
            {
                // look for instance
                instance = FindObjectOfType<MusicPlayer>();

                // if it still doesn't exist
                if (instance == null)
                {
                    // create new instance and add components
                    var newInstance = new GameObject("Music Player");
                    instance = newInstance.AddComponent<MusicPlayer>();

                    var firstSource = new GameObject("Audio Source 1");
                    firstSource.transform.parent = newInstance.transform;
                    var firstAudioSource = firstSource.AddComponent<AudioSource>();
                    firstAudioSource.loop = true;

                    var secondSource = new GameObject("Audio Source 2");
                    secondSource.transform.parent = newInstance.transform;
                    var secondAudioSource = secondSource.AddComponent<AudioSource>();
                    secondAudioSource.loop = true;

                    DontDestroyOnLoad(instance);
                    Debug.Log("Singleton created!");
                }
            }

            return instance;
        }
    }

    // Initialize all static values
    private void Awake()
    {
        // Both levels start at 0, so the first song fades in from silence.
        volumes = new VolumeWrapper[2];
        volumes[0] = new VolumeWrapper();
        volumes[1] = new VolumeWrapper();
    }

    private void Update()
    {
        // sources stays null until the first ChangeSong, so no AudioSource is touched before then.
        if (sources != null)
        {
            // a little hacky, could be restructured
            sources[0].volume = volumes[0].volume * globalVolume;
            sources[1].volume = volumes[1].volume * globalVolume;
        }
    }

    // Updates and Plays the current song
    public void ChangeSong(AudioClip clip)
    {
        // Requesting the clip that is already current is ignored, so the playing song is not
        // restarted.
        if (currentSong != clip)
        {
            sources = GetComponentsInChildren<AudioSource>();
            currentSong = clip;

            PlayCurrentSong();
        }
    }

    private void PlayCurrentSong()
    {
        // Stopping the earlier queue leaves only the latest requested song waiting.
        if (QueueingCoroutine != null) StopCoroutine(QueueingCoroutine);
        QueueingCoroutine = StartCoroutine(QueueUpSound());
    }

    /// <summary>
    ///     Creates a fadeinout affect on 2 sources which plays our current song. This creates a "jumping" cut.
    /// </summary>
    private IEnumerator QueueUpSound()
    {
        var sourceToPlayOn = isFirst ? sources[0] : sources[1];

        var volumeToIncrease = isFirst ? volumes[0] : volumes[1];
        var volumeToDecrease = isFirst ? volumes[1] : volumes[0];

        // Waits for any fade-out still running on this source's level to reach zero before reusing
        // the source.
        while (volumeToIncrease.volume != 0)
            // while isnt fade out yet
            yield return null;


        // Example: a 120 s clip starts somewhere between 0 and 60 s.
        var randomStartingTime = Random.Range(0f, currentSong.length * 0.5f);

        sourceToPlayOn.clip = currentSong;
        sourceToPlayOn.time = randomStartingTime;
        sourceToPlayOn.Play();

        StartCoroutine(FadeLoopVolume(volumeToIncrease, 0, 1, fadeTime));
        // Fades down from the current level, so an interrupted fade continues from where it
        // stopped.
        StartCoroutine(FadeLoopVolume(volumeToDecrease, volumeToDecrease.volume, 0, fadeTime));

        isFirst = !isFirst;
    }

    // Class for volume fields
    private class VolumeWrapper
    {
        public float volume;
    }

    /// <summary>
    /// Lerps the wrapper's level over duration using scaled Time.time, so a fade stalls while the
    /// time scale is 0. It snaps to the target at the end, so the last value is exact. Example:
    /// halfway through a 0.5 s fade from 0 to 1, the level is 0.5.
    /// </summary>
    private IEnumerator FadeLoopVolume(VolumeWrapper source, float startVolume, float targetVolume, float duration)
    {
        var startTime = Time.time;
        var elapsedTime = 0f;
        source.volume = startVolume;

        while (elapsedTime < duration)
        {
            source.volume = Mathf.Lerp(startVolume, targetVolume, elapsedTime / duration);
            elapsedTime = Time.time - startTime;

            yield return null;
        }

        source.volume = targetVolume;
    }
}
