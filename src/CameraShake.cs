using UnityEngine;

/// <summary>
/// Shakes the camera it sits on by a random offset along the mode's axes, then puts it back.
/// Shake adds one to the main camera when there is none.
/// </summary>
public class CameraShake : MonoBehaviour {

	public enum ShakeMode { X, Y, Z, XY, XZ, YZ, XYZ }

	static CameraShake instance;

	float shakeTime;
	float shakeAmount;
	ShakeMode shakeMode;
	Vector3 originPosition;

	void Awake () {
		instance = this;
	}

	public static void Shake (float time, float amount, ShakeMode mode) {
		if (instance == null) {
			instance = Camera.main.gameObject.AddComponent<CameraShake> ();
		}
		// A shake that starts during another keeps the first rest position.
		if (instance.shakeTime <= 0f) {
			instance.originPosition = instance.transform.localPosition;
		}
		instance.shakeTime = time;
		instance.shakeAmount = amount;
		instance.shakeMode = mode;
	}

	void Update () {
		if (shakeTime > 0f) {
			shakeTime -= Time.deltaTime;
			if (shakeTime > 0f) {
				string axes = shakeMode.ToString ();
				Vector3 offset = new Vector3 (
					axes.Contains ("X") ? Random.Range (-shakeAmount, shakeAmount) : 0f,
					axes.Contains ("Y") ? Random.Range (-shakeAmount, shakeAmount) : 0f,
					axes.Contains ("Z") ? Random.Range (-shakeAmount, shakeAmount) : 0f);
				transform.localPosition = originPosition + offset;
			} else {
				transform.localPosition = originPosition;
			}
		}
	}
}
