using UnityEngine;

/// <summary>
/// On the Player. While isBuilding, the chosen piece's preview follows the camera's aim, snapped
/// to the grid; the hammer button (BuildButton) places the piece where the preview is green.
/// </summary>
public class Building : MonoBehaviour {

	public static bool isBuilding;

	/// <summary>
	/// The pieces by index. Each carries a PreviewObject and is named after its block under
	/// Resources/Prefabs, which is also the prefs key of its count. Its own position is added to
	/// the aim point (a wall stands that high above its floor).
	/// </summary>
	public GameObject[] previews;
	public float distance = 8f;
	public float gridSize = 2f;

	int current;
	GameObject preview;
	Vector3 rotation;
	Transform cam;
	SaveManager saveManager;
	Inventory inventoryManager;
	AnimationManager animationManager;

	void Awake () {
		cam = GameObject.FindGameObjectWithTag ("MainCamera").transform;
		saveManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<SaveManager> ();
		inventoryManager = (Inventory)GameObject.Find ("GameController").GetComponent (typeof(Inventory));
		animationManager = GetComponent<AnimationManager> ();
	}

	/// <summary>
	/// Drops the shown preview and, in building mode, shows this piece's. Out of building mode (as
	/// after DeleteBlockButton) nothing is shown: a new preview starts with empty overlap lists.
	/// </summary>
	public void ChangeCurrentBuilding (int index) {
		current = index;
		if (preview != null) {
			Destroy (preview);
			preview = null;
		}
		if (isBuilding) {
			preview = Instantiate (previews [current]);
			preview.SetActive (true);
			FollowAim ();
		}
	}

	void Update () {
		if (isBuilding && preview != null) {
			FollowAim ();
		} else if (!isBuilding && preview != null) {
			Destroy (preview);
			preview = null;
		}
	}

	void FollowAim () {
		// Aims at water (layer 4) or placed blocks (layer 9); with neither, at a point ahead.
		Vector3 point = cam.position + cam.forward * distance;
		RaycastHit hit;
		if (Physics.Raycast (cam.position, cam.forward, out hit, distance, (1 << 4) | (1 << 9))) {
			point = hit.point;
		}
		point = new Vector3 (Mathf.Round (point.x / gridSize) * gridSize, Mathf.Round (point.y / gridSize) * gridSize, Mathf.Round (point.z / gridSize) * gridSize);
		// Faces the piece the way the camera looks, in quarter turns.
		rotation = new Vector3 (0f, Mathf.Round (Mathf.Atan2 (cam.forward.x, cam.forward.z) * Mathf.Rad2Deg / 90f) * 90f, 0f);
		preview.transform.position = point + previews [current].transform.position;
		preview.transform.rotation = Quaternion.Euler (rotation);
	}

	/// <summary>
	/// The hammer button: places the piece at a green preview when one of it is left.
	/// </summary>
	public void BuildButton () {
		animationManager.animationState = animationManager.HammerBuild;
		if (preview == null || !preview.GetComponent<PreviewObject> ().isBuildable) {
			return;
		}
		string blockName = previews [current].name;
		int count = ProtectedPrefs.GetInt (blockName);
		if (count <= 0) {
			return;
		}
		Vector3 pos = preview.transform.position;
		GameObject block = Instantiate (Resources.Load ("Prefabs/" + blockName), pos, Quaternion.Euler (rotation)) as GameObject;
		// Read as "prefix|x|y|z" by DestroyObjects and up to "(" by DeleteBlockButton.
		block.name = blockName + "(Clone)|" + pos.x + "|" + pos.y + "|" + pos.z;
		saveManager.CreateNew (blockName, pos, rotation);
		// The last one deletes the key and takes the piece's item off the bar or backpack.
		if (count == 1) {
			ProtectedPrefs.DeleteKey (blockName);
			for (int i = 0; i < inventoryManager.itemsPrefabs.Length; i++) {
				if (inventoryManager.itemsPrefabs [i].name == blockName) {
					inventoryManager.RemoveItem (i);
				}
			}
		} else {
			ProtectedPrefs.SetInt (blockName, count - 1);
		}
		inventoryManager.dHandlerUpdate ();
	}
}
