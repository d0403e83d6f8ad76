using UnityEngine;

/// <summary>
/// On the sea (tag Water), placed at the water's surface. isWater is true while the player is
/// below that surface.
/// </summary>
public class Water : MonoBehaviour {

	[HideInInspector]
	public bool isWater;
	Transform player;

	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void Update () {
		isWater = player.position.y < transform.position.y;
	}
}
