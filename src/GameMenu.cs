using UnityEngine;

/// <summary>
/// On the UI object. The pause button calls PauseGame, which shows the pause menu, and its resume
/// button ResumeGame; the stations, the palm trees and the inventory save once while pause is set.
/// </summary>
public class GameMenu : MonoBehaviour {

	[HideInInspector]
	public bool pause;
	public GameObject pausePanel;

	public void PauseGame () {
		pause = true;
		pausePanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void ResumeGame () {
		pause = false;
		pausePanel.SetActive (false);
		Time.timeScale = 1;
	}
}
