using UnityEngine;

/// <summary>
/// Plays the game's short sounds by name ("Eat", "Drink", "Write", "Cough", "RifleShoot") on its
/// AudioSource.
/// </summary>
public class AudiosManager : MonoBehaviour {

	public static AudiosManager instance;
	public AudioClip[] clips;
	AudioSource source;

	void Awake () {
		instance = this;
		source = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Plays the clip of that name once; a name with no clip plays nothing.
	/// </summary>
	public void PlayingSound (string clipName) {
		foreach (AudioClip clip in clips) {
			if (clip.name == clipName) {
				source.PlayOneShot (clip);
				return;
			}
		}
	}
}
