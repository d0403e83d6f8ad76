using UnityEngine;

/// <summary>
/// An island animal (tag Enemy). Weapons lower its health through SetDamage; at 0 it gives its
/// skins and meat and its object is destroyed.
/// </summary>
public class AnimalAI : MonoBehaviour {

	public int health = 100;
	public int skins = 3;
	public int meat = 1;

	Inventory inventoryManager;

	void Awake () {
		inventoryManager = (Inventory)GameObject.Find ("GameController").GetComponent (typeof(Inventory));
	}

	public void SetDamage (int amount) {
		if (health <= 0) {
			return;
		}
		health -= amount;
		if (health <= 0) {
			// Skins are a resource count only; the meat is item 72, added with the first one.
			ProtectedPrefs.SetInt ("AnimalSkin", ProtectedPrefs.GetInt ("AnimalSkin") + skins);
			if (ProtectedPrefs.GetInt ("AnimalMeat") > 0) {
				ProtectedPrefs.SetInt ("AnimalMeat", ProtectedPrefs.GetInt ("AnimalMeat") + meat);
			} else {
				ProtectedPrefs.SetInt ("AnimalMeat", meat);
				if (!inventoryManager.AddNewToItemsPanel (72, meat)) {
					inventoryManager.AddNewItemInInventory (72, meat);
				}
			}
			inventoryManager.dHandlerUpdate ();
			MessageArray.message.Add ("+" + skins + " " + Localization.GetText ("AnimalSkin"));
			MessageArray.message.Add ("+" + meat + " " + Localization.GetText ("AnimalMeat"));
			Destroy (gameObject);
		}
	}
}
