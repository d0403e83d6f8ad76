// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine
{
    /// <summary>A sound (silent here). length 0 means it never ends by itself.</summary>
    public class AudioClip : Object
    {
        public float length;
        public int frequency = 44100;
        public int channels = 1;
        public int samples;
    }

    /// <summary>Plays nothing; keeps what it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        public float time;
        bool playing;
        double startedAt;

        /// <summary>The clip given to the last PlayOneShot (for hosts and tests).</summary>
        public AudioClip lastOneShot;

        /// <summary>True after Play until Stop, or until the clip's length has gone by when it does not loop.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing) return false;
                if (loop || ReferenceEquals(clip, null) || clip.length <= 0f) return true;
                return Time.unscaledExact - startedAt < clip.length;
            }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledExact;
        }

        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void UnPause() { playing = true; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
