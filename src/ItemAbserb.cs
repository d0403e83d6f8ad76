using UnityEngine;

/// <summary>
/// On the Player's child 1. Using a bar item hides its pick-up button.
/// </summary>
public class ItemAbserb : MonoBehaviour {

	public GameObject pickButton;

	public void HideButton () {
		pickButton.SetActive (false);
	}
}
