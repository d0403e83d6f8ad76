// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>Plays nothing; keeps what it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;

        /// <summary>The clip given to the last PlayOneShot (for hosts and tests).</summary>
        public AudioClip lastOneShot;

        public void Play() { playing = true; }

        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
        public void Stop() { playing = false; }
    }
}
