// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>Plays nothing; keeps whether it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;

        public void Play() { playing = true; }

        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playing = false; }
    }
}
