/*
 * Asset describing a sound variation. GetNewSound picks a random clip from the list plus a random
 * pitch and volume within the configured ranges, and returns them as an immutable RandomizedSound
 * for a player such as SoundSpawner to apply.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "VariableSound", order = 3)]
public class VariableSound : ScriptableObject
{
    [SerializeField] private AudioClip[] sourceClips;

    [Range(-3f, 3f)] [SerializeField] private float minimumPitch = .7f;
    [Range(-3f, 3f)] [SerializeField] private float maximumPitch = 1.3f;

    [Range(0f, 1f)] [SerializeField] private float minimumVolume = 0.8f;
    [Range(0f, 1f)] [SerializeField] private float maximumVolume = 1f;

    public RandomizedSound GetNewSound()
    {
        // Integer Random.Range excludes its upper bound, so every clip index can be picked and
        // none falls past the end.
        var randomIndex = Random.Range(0, sourceClips.Length);

        var clip = sourceClips[randomIndex];
        var volume = Random.Range(minimumVolume, maximumVolume);
        var pitch = Random.Range(minimumPitch, maximumPitch);
        return new RandomizedSound(clip, pitch, volume);
    }
}

[System.Serializable]
public struct RandomizedSound
{
    public readonly AudioClip clip;
    public readonly float pitch;
    public readonly float volume;

    public RandomizedSound(AudioClip clip, float pitch, float volume)
    {
        this.clip = clip;
        this.pitch = pitch;
        this.volume = volume;
    }
}
