/*
 * Pools AudioSources for sound variations within a scene. The shorter PlaySound overloads default
 * the position to the origin and the volume to defaultVolumeOverride. The full overload takes an
 * idle pooled source or spawns a new one, applies the randomized clip, pitch and volume, and plays
 * it at the position. The pool only grows, and sources are reused once they stop playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundSpawner : GameObjectSingleton<SoundSpawner>
{
    private readonly List<AudioSource> audioSources = new List<AudioSource>();

    [SerializeField] private float defaultVolumeOverride = 1;
    /// <summary>
    /// Reports false, so the singleton is not flagged to survive scene loads.
    /// </summary>
    protected override bool dontDestroyOnLoad => false;

    public AudioSource PlaySound(VariableSound clip)
    {
        return PlaySound(clip, Vector3.zero, defaultVolumeOverride);
    }

    public AudioSource PlaySound(VariableSound clip, Vector3 pos)
    {
        return PlaySound(clip, pos, defaultVolumeOverride);
    }

    public AudioSource PlaySound(VariableSound clip, float volumeOverride)
    {
        return PlaySound(clip, Vector3.zero, volumeOverride);
    }

    public AudioSource PlaySound(VariableSound clip, Vector3 pos, float volumeOverride)
    {
        var source = getFreeAudioSource();
        var playData = clip.GetNewSound();

        source.clip = playData.clip;
        // Example: a variation volume of 0.8 with an override of 0.5 plays at 0.4.
        source.volume = playData.volume * volumeOverride;
        source.pitch = playData.pitch;

        PlayAtPosition(source, pos);
        return source;
    }

    private void PlayAtPosition(AudioSource source, Vector3 pos)
    {
        source.Play();
        source.transform.position = pos;
    }

    private AudioSource getFreeAudioSource()
    {
        // The first idle source found is reused; a new one is created only when every pooled
        // source is busy.
        foreach (var source in audioSources)
            if (!source.isPlaying)
                return source;

        return spawnAudioSource();
    }

    private AudioSource spawnAudioSource()
    {
        var go = new GameObject("Spawned Audio Source");
        var source = go.AddComponent<AudioSource>();
        // playOnAwake is off so a fresh source stays silent until it has been configured.
        source.playOnAwake = false;

        audioSources.Add(source);

        return source;
    }
}
