using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every itemTime seconds sends a floating item, picked at random from floatItems, past the raft:
/// it starts at the spawn point's distance, up to itemSpread to either side of the raft's middle,
/// and drifts with the sea (along -z) until the hook takes it or it is removeDistance past the
/// raft. While isSpawnBomb is set (Crafting sets it once a Gun is made), it also sends a water
/// bomb from the spawn point toward the raft every spawnTime seconds.
/// </summary>
public class FloatItemSpawner : MonoBehaviour {

	public static bool isSpawnBomb;

	public GameObject[] floatItems;
	public float itemTime = 4f;
	public float itemSpread = 4f;
	public float driftSpeed = 1f;
	public float removeDistance = 30f;
	public GameObject waterBomb;
	public Transform spawnPoint;
	public float spawnTime = 20f;
	public float bombSpeed = 1f;
	public Vector3 raftCenter = new Vector3 (1f, 0f, 1f);

	float timer;
	float itemTimer;
	List<Transform> bombs = new List<Transform> ();
	List<Float> items = new List<Float> ();

	void Awake () {
		// Crafting sets it again 3 s after the start when a saved Gun stands.
		isSpawnBomb = false;
		if (spawnPoint == null) {
			spawnPoint = transform;
		}
	}

	void Update () {
		itemTimer += Time.deltaTime;
		if (itemTimer >= itemTime) {
			itemTimer = 0f;
			Vector3 position = new Vector3 (raftCenter.x + Random.Range (-itemSpread, itemSpread), spawnPoint.position.y, spawnPoint.position.z);
			items.Add (Instantiate (floatItems [Random.Range (0, floatItems.Length)], position, Quaternion.identity).GetComponent<Float> ());
		}
		for (int i = items.Count - 1; i >= 0; i--) {
			if (items [i] == null || items [i].hook != null) {
				items.RemoveAt (i);
			} else if (items [i].transform.position.z < raftCenter.z - removeDistance) {
				Destroy (items [i].gameObject);
				items.RemoveAt (i);
			} else {
				items [i].transform.position += Vector3.back * driftSpeed * Time.deltaTime;
			}
		}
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
