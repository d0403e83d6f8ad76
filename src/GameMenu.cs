using UnityEngine;

/// <summary>
/// On the UI object. The pause menu's buttons call PauseGame and ResumeGame; the stations, the
/// palm trees and the inventory save once while pause is set.
/// </summary>
public class GameMenu : MonoBehaviour {

	[HideInInspector]
	public bool pause;

	public void PauseGame () {
		pause = true;
		Time.timeScale = 0;
	}

	public void ResumeGame () {
		pause = false;
		Time.timeScale = 1;
	}
}
