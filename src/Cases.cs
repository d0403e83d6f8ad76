using UnityEngine;

/// <summary>
/// The case roll: the start handler sets a starting speed, which slows to 0. Roll moves the strip
/// at rollSpeed.
/// </summary>
public class Cases : MonoBehaviour {

	public static float rollSpeed;

	public float startSpeed = 1000f;
	// Speed lost each second, so the roll stops after startSpeed / slowDown seconds.
	public float slowDown = 250f;

	void Awake () {
		rollSpeed = 0f;
	}

	void Update () {
		if (rollSpeed > 0f) {
			rollSpeed = Mathf.Max (0f, rollSpeed - slowDown * Time.deltaTime);
		}
	}

	public void StartRoll () {
		rollSpeed = startSpeed;
	}
}
