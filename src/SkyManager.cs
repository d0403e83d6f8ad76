using UnityEngine;

/// <summary>
/// Counts the game time lived, in hours, and keeps it in the prefs under "PlayTime". Nothing is
/// saved once the player is dead, so the game-over wipe holds.
/// </summary>
public class SkyManager : MonoBehaviour {

	[HideInInspector]
	public float playtime;
	// Game hours per second of play; 0.0167 is one game minute a second.
	public float hoursPerSecond = 0.0167f;

	PlayerStats playerStats;

	void Awake () {
		playerStats = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerStats> ();
		playtime = ProtectedPrefs.GetFloat ("PlayTime");
	}

	void Update () {
		playtime += Time.deltaTime * hoursPerSecond;
	}

	void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) {
			SavePlaytime ();
		}
	}

	void OnApplicationQuit () {
		SavePlaytime ();
	}

	void OnDestroy () {
		SavePlaytime ();
	}

	void SavePlaytime () {
		if (!playerStats.gameOver) {
			ProtectedPrefs.SetFloat ("PlayTime", playtime);
		}
	}
}
