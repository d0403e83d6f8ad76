using UnityEngine;

/// <summary>
/// On the camera: turns it by the look input times Sensitivity, yaw by "Mouse X" and pitch by
/// "Mouse Y". PlayerStats sets Sensitivity from the saved slider value.
/// </summary>
public class MouseLook : MonoBehaviour {

	public static float Sensitivity = 0.27f;

	public float minimumY = -80f;
	public float maximumY = 80f;

	void Update () {
		float x = Input.GetAxis ("Mouse X") * Sensitivity;
		float y = Input.GetAxis ("Mouse Y") * Sensitivity;
		// Reads the angles each time, so a turn made elsewhere is kept.
		if (x != 0f || y != 0f) {
			Vector3 angles = transform.localEulerAngles;
			float pitch = angles.x > 180f ? angles.x - 360f : angles.x;
			pitch = Mathf.Clamp (pitch - y, minimumY, maximumY);
			// Pitch is kept from 0 to 360, as Hook reads it.
			transform.localEulerAngles = new Vector3 (pitch < 0f ? pitch + 360f : pitch, angles.y + x, 0f);
		}
	}
}
