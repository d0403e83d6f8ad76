using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A bar, backpack or station slot: the place an item is dropped. Its item is child 0. Dropped on
/// an empty slot an item moves in; on an occupied one the two items swap. A disabled slot takes
/// nothing and lets nothing out.
/// </summary>
public class Slot : MonoBehaviour, IDropHandler {

	/// <summary>
	/// The DragHandler of child 0, or null when the slot is empty.
	/// </summary>
	public DragHandler item {
		get {
			if (transform.childCount > 0) {
				return transform.GetChild (0).GetComponent<DragHandler> ();
			}
			return null;
		}
	}

	/// <summary>
	/// The ID of the item in the slot.
	/// </summary>
	public int ID {
		get { return item.ID; }
	}

	/// <summary>
	/// Shows or hides the slot's background (its own Image).
	/// </summary>
	public void SetBackgroundState (bool state) {
		Image background = GetComponent<Image> ();
		if (background != null) {
			background.enabled = state;
		}
	}

	public void OnDrop (PointerEventData eventData) {
		DragHandler dragged = DragHandler.itemBeingDragged;
		if (!enabled || dragged == null || dragged.transform.parent == transform) {
			return;
		}
		Transform from = dragged.transform.parent;
		if (transform.childCount > 0) {
			// Swap: the item here goes where the dragged one came from.
			Transform other = transform.GetChild (0);
			other.SetParent (from);
			other.localPosition = Vector3.zero;
		} else if (from.GetComponent<Slot> () != null) {
			from.GetComponent<Slot> ().SetBackgroundState (false);
		}
		dragged.transform.SetParent (transform);
		dragged.transform.localPosition = Vector3.zero;
		SetBackgroundState (true);
	}
}
