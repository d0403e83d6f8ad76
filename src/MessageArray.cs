using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the message Text. Scripts add to message; the oldest is shown for showTime seconds, then
/// leaves the list and the next is shown.
/// </summary>
public class MessageArray : MonoBehaviour {

	public static List<string> message = new List<string> ();
	public float showTime = 3f;
	Text messageText;
	float timer;

	void Awake () {
		messageText = GetComponent<Text> ();
		messageText.text = string.Empty;
	}

	void Update () {
		if (message.Count == 0) {
			return;
		}
		if (timer == 0) {
			messageText.text = message [0];
		}
		timer += Time.deltaTime;
		if (timer >= showTime) {
			message.RemoveAt (0);
			messageText.text = string.Empty;
			timer = 0;
		}
	}
}
