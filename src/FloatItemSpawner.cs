using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While isSpawnBomb is set (Crafting sets it once a Gun is made), sends a water bomb from the
/// spawn point toward the raft every spawnTime seconds.
/// </summary>
public class FloatItemSpawner : MonoBehaviour {

	public static bool isSpawnBomb;

	public GameObject waterBomb;
	public Transform spawnPoint;
	public float spawnTime = 20f;
	public float bombSpeed = 1f;
	public Vector3 raftCenter = new Vector3 (1f, 0f, 1f);

	float timer;
	List<Transform> bombs = new List<Transform> ();

	void Awake () {
		// Set again by Crafting after a scene load when a Gun stands.
		isSpawnBomb = false;
		if (spawnPoint == null) {
			spawnPoint = transform;
		}
	}

	void Update () {
		if (isSpawnBomb) {
			timer += Time.deltaTime;
			if (timer >= spawnTime) {
				timer = 0f;
				GameObject bomb = Instantiate (waterBomb, spawnPoint.position, Quaternion.identity);
				bombs.Add (bomb.transform);
			}
		}
		// Bombs keep their height and drift to the raft's middle until they burst.
		for (int i = bombs.Count - 1; i >= 0; i--) {
			if (bombs [i] == null) {
				bombs.RemoveAt (i);
			} else {
				Vector3 target = new Vector3 (raftCenter.x, bombs [i].position.y, raftCenter.z);
				bombs [i].position = Vector3.MoveTowards (bombs [i].position, target, bombSpeed * Time.deltaTime);
			}
		}
	}
}
