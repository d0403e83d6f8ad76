/*
 * Pays out resources once and then removes itself. Start adds each nonzero amount to its stored
 * count, with log stored under BigWood, and posts a "+amount name" message. It then refreshes the
 * inventory view and destroys its GameObject, so the amounts must already be set when it is
 * spawned.
 */
using UnityEngine;

public class DestroyCraft : MonoBehaviour {

	public int leaves;
	public int scrap;
	public int log;
	public int ropes;
	public int wood;

	Inventory inventoryManager;
	
	// Use this for initialization
	void Awake () {
		inventoryManager = (Inventory)GameObject.Find("GameController").GetComponent(typeof(Inventory));
	}

	void Start () {
		// When the stored count is 0, the amount is set and a new inventory item is added with
		// that quantity; otherwise only the count grows. Item IDs are fixed per resource: leaves
		// 5, scrap 7, log 4, ropes 9, wood 3. For example, leaves 3 with 0 stored gives Leaves 3
		// and a new item of 3.
		if (leaves > 0)
		{
			if (ProtectedPrefs.GetInt ("Leaves") > 0) {
				ProtectedPrefs.SetInt ("Leaves", ProtectedPrefs.GetInt ("Leaves") + leaves);
			} else {
				ProtectedPrefs.SetInt ("Leaves", leaves);
				inventoryManager.AddNewItemInInventory (5, leaves);
			}
			
			MessageArray.message.Add ("+" + leaves + " " + Localization.GetText ("Leaves"));
		}
		
		if (scrap > 0)
		{
			if (ProtectedPrefs.GetInt ("Metal") > 0) {
				ProtectedPrefs.SetInt ("Metal", ProtectedPrefs.GetInt ("Metal") + scrap);
			} else {
				ProtectedPrefs.SetInt ("Metal", scrap);
				inventoryManager.AddNewItemInInventory (7, scrap);
			}
			
			MessageArray.message.Add ("+" + scrap + " " + Localization.GetText ("Scrap"));
		}
		
		if (log > 0)
		{
			if (ProtectedPrefs.GetInt ("BigWood") > 0) {
				ProtectedPrefs.SetInt ("BigWood", ProtectedPrefs.GetInt ("BigWood") + log);
			} else {
				ProtectedPrefs.SetInt ("BigWood", log);
				inventoryManager.AddNewItemInInventory (4, log);
			}
			
			MessageArray.message.Add ("+" + log + " " + Localization.GetText ("BigWood"));
		}
		
		if (ropes > 0)
		{
			if (ProtectedPrefs.GetInt ("Ropes") > 0) {
				ProtectedPrefs.SetInt ("Ropes", ProtectedPrefs.GetInt ("Ropes") + ropes);
			} else {
				ProtectedPrefs.SetInt ("Ropes", ropes);
				inventoryManager.AddNewItemInInventory (9, ropes);
			}
			
			MessageArray.message.Add ("+" + ropes + " " + Localization.GetText ("ROPE"));
		}
		
		if (wood > 0)
		{
			if (ProtectedPrefs.GetInt ("Wood") > 0) {
				ProtectedPrefs.SetInt ("Wood", ProtectedPrefs.GetInt ("Wood") + wood);
			} else {
				ProtectedPrefs.SetInt ("Wood", wood);
				inventoryManager.AddNewItemInInventory (3, wood);
			}
			
			MessageArray.message.Add ("+" + wood + " " + Localization.GetText ("Wood"));
		}
		
		inventoryManager.dHandlerUpdate ();

		Destroy(gameObject);
	}
}
