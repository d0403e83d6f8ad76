using UnityEngine;

/// <summary>
/// Shows the guides one after another. After the last one it sets OverGuide (plain PlayerPrefs),
/// which ends the guide calls and the hand hint.
/// </summary>
public class Tutorial : MonoBehaviour {

	public static Tutorial instance;

	public GameObject[] guides;

	int current;

	void Awake () {
		instance = this;
	}

	void Start () {
		// The first guide shows while the tutorial is not over; the rest wait for their turn.
		bool over = PlayerPrefs.GetInt ("OverGuide") != 0;
		for (int i = 0; i < guides.Length; i++) {
			guides [i].SetActive (!over && i == 0);
		}
	}

	public void OnShowNextGuide () {
		if (current < guides.Length) {
			guides [current].SetActive (false);
		}
		current++;
		if (current < guides.Length) {
			guides [current].SetActive (true);
		} else {
			PlayerPrefs.SetInt ("OverGuide", 1);
		}
	}
}
