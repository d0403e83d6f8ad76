/*
 * Slides this object along its local x axis at Cases.rollSpeed units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Roll : MonoBehaviour {
	void Update () {
		transform.Translate (new Vector2 (Cases.rollSpeed, 0) * Time.deltaTime);
	}
}
