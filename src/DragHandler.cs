using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// On every inventory item. The item is named after the prefs key its count is kept under
/// ("Wood(Clone)" shows Wood) and shows that count in child 0's Text. ID is the item's index in
/// Inventory.itemsPrefabs, and the Inventory finds the item in dHandler at that ID.
/// </summary>
public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	/// <summary>
	/// The item being dragged, or null; a Slot takes it on drop.
	/// </summary>
	public static DragHandler itemBeingDragged;

	public int ID;
	Inventory inventoryManager;

	void Awake () {
		inventoryManager = GameObject.Find ("GameController").GetComponent<Inventory> ();
		for (int i = 0; i < inventoryManager.itemsPrefabs.Length; i++) {
			if (inventoryManager.itemsPrefabs [i].name == Key ()) {
				ID = i;
			}
		}
		// A station's finished product is made while its count is 0 and is registered by the
		// station when handed out; every other item registers itself here.
		if (ProtectedPrefs.GetInt (Key ()) > 0) {
			inventoryManager.dHandler [ID] = this;
			UpdateInfo ();
		}
	}

	string Key () {
		return gameObject.name.Replace ("(Clone)", "");
	}

	/// <summary>
	/// Shows the count; at 0 or less deletes the key and takes the item out of its slot.
	/// </summary>
	public void UpdateInfo () {
		int count = ProtectedPrefs.GetInt (Key ());
		transform.GetChild (0).GetComponent<Text> ().text = count.ToString ();
		if (count <= 0) {
			ProtectedPrefs.DeleteKey (Key ());
			if (transform.parent != null && transform.parent.GetComponent<Slot> () != null) {
				transform.parent.GetComponent<Slot> ().SetBackgroundState (false);
			}
			transform.SetParent (null);
			Destroy (gameObject);
		}
	}

	public void OnBeginDrag (PointerEventData eventData) {
		// Nothing leaves a disabled slot (a station at work).
		Slot slot = transform.parent != null ? transform.parent.GetComponent<Slot> () : null;
		if (slot == null || slot.enabled) {
			itemBeingDragged = this;
		}
	}

	public void OnDrag (PointerEventData eventData) {
		if (itemBeingDragged == this) {
			transform.position = eventData.position;
		}
	}

	public void OnEndDrag (PointerEventData eventData) {
		itemBeingDragged = null;
		transform.localPosition = Vector3.zero;
	}
}
