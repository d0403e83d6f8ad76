using UnityEngine;

/// <summary>
/// Health of a foundation or trap block (a WaterBomb takes 100 a hit). At 0 or below the block is
/// destroyed and leaves the saved blocks.
/// </summary>
public class FoundationHP : MonoBehaviour {

	public int HP = 100;
	SaveManager sm;

	void Awake () {
		sm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<SaveManager> ();
	}

	void Update () {
		if (HP <= 0) {
			// RemoveElement reads the name up to "(", so "Floor(Clone)|x|y|z" matches "Floor".
			sm.RemoveElement (gameObject.name, transform.position);
			Destroy (gameObject);
		}
	}
}
