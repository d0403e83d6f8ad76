using UnityEngine;

public class PalmSpawner : MonoBehaviour {

	/// <summary>
	/// Spawns a tree when the stand has fewer than two children (no tree); a saved growth is
	/// resumed by the tree itself. The 0.55 offset matches SpawnNewTree.
	/// </summary>
	private void Start() {
		// 树桩的孩子数量小于两个（还没有树）就生成一棵树
		if (transform.childCount < 2) {
			var go = Instantiate(Resources.Load("Prefabs/PalmTreeNew"), transform.position + new Vector3(0,0.55f,0), Quaternion.identity) as GameObject;
			go.transform.SetParent(transform);
		}
	}

}
