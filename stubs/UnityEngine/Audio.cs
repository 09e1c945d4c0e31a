// Stand-in for the Unity engine's audio (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// Nothing is heard; a source counts as playing for its clip's length of unscaled time.

namespace UnityEngine
{
    public class AudioClip : Object
    {
        int samples, frequency;

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public static class AudioListener
    {
        public static bool pause;
        static AudioListener() { EngineHost.Resetting += () => pause = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake = true;
        float start, playingUntil = -1;
        bool looping;

        /// <summary>
        /// In this stub, time only holds the offset Play starts from and never advances; in Unity
        /// it reads the current playback position.
        /// </summary>
        public float time { get { return start; } set { start = value; } }

        public bool isPlaying { get { return looping || Time.realtimeSinceStartup < playingUntil; } }

        public void Play()
        {
            if (clip == null) return;
            Debug.Log("AudioSource.Play " + clip.name);
            looping = loop;
            // This end time ignores pitch, unlike Unity, where pitch changes playback speed and so
            // how long a clip plays.
            playingUntil = Time.realtimeSinceStartup + Mathf.Max(0, clip.length - start);
        }

        public void PlayOneShot(AudioClip c)
        {
            if (c == null) return;
            Debug.Log("AudioSource.PlayOneShot " + c.name);
            playingUntil = Mathf.Max(playingUntil, Time.realtimeSinceStartup + c.length);
        }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable()
        {
            looping = false;
            playingUntil = -1;
        }
    }
}
