using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the Player's child 1: a trigger around the player. Its pick-up button shows while a floating
/// item, a felled palm (TreeItem) or a fallen coconut is within reach, and PickItem takes one of
/// them. Using a bar item hides the button.
/// </summary>
public class ItemAbserb : MonoBehaviour {

	public GameObject pickButton;

	Inventory inventoryManager;
	List<Collider> inReach = new List<Collider> ();

	void Awake () {
		inventoryManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Inventory> ();
	}

	// The prefs key the object is counted under: a felled palm is a log, a coconut a coconut, and a
	// floating item is named after its key. Null for anything that is no inventory item.
	string Key (Collider other) {
		string key = other.tag == "TreeItem" ? "BigWood" : other.tag == "Coconut" ? "Coconut" :
			other.GetComponent<Float> () != null ? other.name.Replace ("(Clone)", "") : null;
		return ItemID (key) >= 0 ? key : null;
	}

	int ItemID (string key) {
		return System.Array.FindIndex (inventoryManager.itemsPrefabs, item => item.name == key);
	}

	// Stay, not Enter: a palm felled or a coconut dropped within reach is pickable from then on.
	void OnTriggerStay (Collider other) {
		if (!inReach.Contains (other) && Key (other) != null) {
			inReach.Add (other);
			pickButton.SetActive (true);
		}
	}

	void OnTriggerExit (Collider other) {
		inReach.Remove (other);
		if (inReach.Count == 0) {
			HideButton ();
		}
	}

	/// <summary>
	/// The pick-up button: the first object in reach adds one to its count (the first one also
	/// puts its item on the bar, or in the backpack when the bar is full) and goes.
	/// </summary>
	public void PickItem () {
		inReach.RemoveAll (c => c == null);
		if (inReach.Count > 0) {
			Collider item = inReach [0];
			string key = Key (item);
			inReach.RemoveAt (0);
			if (ProtectedPrefs.GetInt (key) > 0) {
				ProtectedPrefs.SetInt (key, ProtectedPrefs.GetInt (key) + 1);
			} else {
				ProtectedPrefs.SetInt (key, 1);
				if (!inventoryManager.AddNewToItemsPanel (ItemID (key), 1)) {
					inventoryManager.AddNewItemInInventory (ItemID (key), 1);
				}
			}
			MessageArray.message.Add ("+1 " + Localization.GetText (key));
			// A felled palm grows its stand's new tree as it goes.
			if (item.tag == "TreeItem") {
				item.GetComponent<PalmTree> ().SpawnNewTree ();
			} else {
				Destroy (item.gameObject);
			}
		}
		if (inReach.Count == 0) {
			HideButton ();
		}
	}

	public void HideButton () {
		pickButton.SetActive (false);
	}
}
