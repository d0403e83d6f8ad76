using UnityEngine;

/// <summary>
/// Keeps its object on the water's surface (the Water object's y). On the thrown hook (isHook),
/// while hookSpeed is above 0, it reels the hook to the player and removes it there. Anything else
/// that floats goes along with the thrown hook once the hook touches it.
/// </summary>
public class Float : MonoBehaviour {

	// Set by Hook while the hook button is held, and back to 0 by HookHandler on release.
	public static float hookSpeed;

	public bool isHook;
	public float reachDistance = 1f;
	// Share of the speed on the surface lost each second.
	public float waterDrag = 3f;
	// The thrown hook that took this object along.
	[HideInInspector]
	public Transform hook;

	Transform water;
	Transform player;
	Rigidbody rb;

	void Awake () {
		water = GameObject.FindGameObjectWithTag ("Water").transform;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		rb = GetComponent<Rigidbody> ();
	}

	void OnTriggerEnter (Collider other) {
		if (!isHook && other.GetComponent<Float> () != null && other.GetComponent<Float> ().isHook) {
			hook = other.transform;
		}
	}

	void Update () {
		if (hook != null) {
			transform.position = hook.position;
		}
		if (isHook && hookSpeed > 0f) {
			if (rb != null) {
				rb.velocity = Vector3.zero;
			}
			transform.position = Vector3.MoveTowards (transform.position, player.position, hookSpeed * Time.deltaTime);
			if (Vector3.Distance (transform.position, player.position) <= reachDistance) {
				Destroy (gameObject);
			}
		}
	}

	// After the physics move, so the object ends each frame on the surface.
	void LateUpdate () {
		float waterLevel = water.position.y;
		if (transform.position.y < waterLevel) {
			transform.position = new Vector3 (transform.position.x, waterLevel, transform.position.z);
			if (rb != null) {
				Vector3 v = rb.velocity;
				rb.velocity = new Vector3 (v.x, 0f, v.z) * Mathf.Max (0f, 1f - waterDrag * Time.deltaTime);
			}
		}
	}
}
