/*
 * Builds the crafting menu from the inspector-edited crafts list and spends stored resources to
 * grant items. Start creates one panel per listed entry under the components, tools or upgrades
 * panel. Each panel gets a cost icon for every nonzero resource, and each icon's ResourceUpdate is
 * kept in resourcesUpdate. Clicking a panel calls Craft with the entry's index. Craft and
 * RewardCraft read and write counts in ProtectedPrefs keyed by prefsTag, add new items to the
 * Inventory found in Awake, and advance the Quest and NeedQuest keys at fixed steps;
 * UpdateResourcesCount then refreshes the registered cost icons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Crafting : MonoBehaviour {

	[System.Serializable]
	public class CraftItem {
		public string name;
		public CraftType itemType;
		public Sprite itemSprite;
		public int inventoryID;
		public string prefsTag;
		[Header("叶子")]
		public int leavesCount;
		[Header("绳子")]
		public int ropesCount;
		[Header("废金属")]
		public int scrapCount;
		[Header("木头")]
		public int woodCount;
		[Header("树桩")]
		public int legCount;
		[Header("种子")]
		public int palmCount;
		[Header("天线")]
		public int antennCount;
		public int skinCount;
		/// <summary>
		/// When false, Start builds no panel for the entry, but its index in crafts still works
		/// with Craft, RewardCraft and ShowRewardAd.
		/// </summary>
		public bool includeToCrafts = true;
	}

	[Header("CRAFT VIEW:")]
	public Transform componentsPanel;
	public Transform toolsPanel;
	public Transform upgradesPanel;
	public GameObject itemPanelPrefab;
	public GameObject resourcesPrefab;
	/// <summary>
	/// Shown by Awake while no Hammer key exists in ProtectedPrefs, and hidden when a Hammer is
	/// first crafted.
	/// </summary>
	public GameObject lockPanel;

	[Header("RESOURCES ICONS:")]
	public Sprite leavesSprite;
	public Sprite ropesSprite;
	public Sprite scrapSprite;
	public Sprite woodSprite;
	public Sprite legSprite;
	public Sprite palmSprite;
	public Sprite antennSprite;
	public Sprite skinSprite;

	[SerializeField]
	public enum CraftType
	{
		COMPONENTS,
		TOOLS,
		UPGRADES
	}

	[Header("CRAFTS LIST:")]
	public List < CraftItem > crafts = new List<CraftItem>();

	/// <summary>
	/// Cost icons created by Start; UpdateResourcesCount asks each one to refresh after stock
	/// changes.
	/// </summary>
	List<ResourceUpdate> resourcesUpdate = new List<ResourceUpdate>();

	int reqID;

	/// <summary>
	/// Taken from the object named GameController in Awake; used to add newly made items and
	/// refresh the inventory view.
	/// </summary>
	Inventory inventoryManager;

	// Use this for initialization
	void Awake () {
		inventoryManager = (Inventory)GameObject.Find("GameController").GetComponent(typeof(Inventory));

		if (!ProtectedPrefs.HasKey ("Hammer")) {
			lockPanel.SetActive (true);
		} else {
            lockPanel.SetActive(false);
        }

        // A placed Gun restarts the water bomb timer on load, just as crafting a Gun does. It is
        // looked for once SaveManager.Start has rebuilt the saved blocks.
        Invoke("FindGun", 0);
	}

	void FindGun () {
        if (GameObject.FindGameObjectWithTag("Gun"))
            Invoke("InvokeWaterBombTimer", 3);
	}

	/// <summary>
	/// Runs after Awake, so lockPanel is already set. If a Hammer key exists, only the Hammer entry
	/// is left out of the menu. While NeedQuest is still 5 or less, the quest is also moved to step
	/// 5 with step 8 as the target, the same values a first Hammer craft writes.
	/// </summary>
	void Start()
	{
		for (int i = 0; i < crafts.Count; i++) {
			if (ProtectedPrefs.HasKey ("Hammer") && crafts [i].prefsTag == "Hammer") {
				if (ProtectedPrefs.GetInt("NeedQuest") <= 5)
				{
					ProtectedPrefs.SetInt ("Quest", 5);
					ProtectedPrefs.SetInt ("NeedQuest", 8);
				}
			} else {
				if (crafts [i].includeToCrafts) {
					// The prefab's children are used by index: 0 is the icon, 1 the name label, 2
					// the container for cost icons and 3 the object whose EventTrigger receives
					// the click.
					GameObject itemPref = Instantiate (itemPanelPrefab, Vector3.zero, Quaternion.identity);

					switch (crafts [i].itemType) {
					case CraftType.COMPONENTS:
						itemPref.transform.SetParent (componentsPanel.transform, false);
						break;
					case CraftType.TOOLS:
						itemPref.transform.SetParent (toolsPanel.transform, false);
						break;
					case CraftType.UPGRADES:
						itemPref.transform.SetParent (upgradesPanel.transform, false);
						break;
					}
					
					itemPref.transform.localPosition = Vector3.zero;
					
					itemPref.transform.GetChild (0).GetComponent<Image> ().sprite = crafts [i].itemSprite;
					// The entry's name is a localization key, not display text.
					itemPref.transform.GetChild (1).GetComponent<Text> ().text = Localization.GetText (crafts [i].name);
					
					// This per-iteration copy is needed because a C# for loop shares one variable
					// across iterations. Capturing i directly would make every click use
					// crafts.Count.
					int buttonID = i;
					
					EventTrigger.Entry entry = new EventTrigger.Entry ();
					entry.eventID = EventTriggerType.PointerClick;
					entry.callback.AddListener ((eventData) => {
						Craft(buttonID);
					});
					itemPref.transform.GetChild(3).GetComponent<EventTrigger> ().triggers.Add (entry);
					
					EventTrigger.Entry entry2 = new EventTrigger.Entry ();
					entry2.eventID = EventTriggerType.PointerClick;
					entry2.callback.AddListener ((eventData) => {
						ShowRewardAd(buttonID);
					});
					
					// One cost icon is made per nonzero resource, in a fixed order: leaves, ropes,
					// scrap, wood, leg, palm, antenn, skin. Each icon's first child holds the
					// ResourceUpdate that is given the type and amount and registered for later
					// refreshes.
					if (crafts [i].leavesCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = leavesSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.LEAVES;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].leavesCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
					if (crafts [i].ropesCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = ropesSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.ROPE;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].ropesCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
					if (crafts [i].scrapCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = scrapSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.SCRAP;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].scrapCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
					if (crafts [i].woodCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = woodSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.WOOD;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].woodCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
					if (crafts [i].legCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = legSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.LEG;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].legCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
					if (crafts [i].palmCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = palmSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.PALM;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].palmCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
					if (crafts [i].antennCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = antennSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.ANTENN;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].antennCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
					if (crafts [i].skinCount > 0) {
						GameObject resourcePref = Instantiate (resourcesPrefab, Vector3.zero, Quaternion.identity);
						resourcePref.transform.SetParent (itemPref.transform.GetChild (2), false);
						resourcePref.transform.localPosition = Vector3.zero;
						resourcePref.GetComponent<Image> ().sprite = skinSprite;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().resourceType = ResourceUpdate.ResourceType.SKIN;
						resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>().count = crafts [i].skinCount;
						resourcesUpdate.Add (resourcePref.transform.GetChild(0).GetComponent<ResourceUpdate>());
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles a click on entry i, which must be a valid index into crafts. A single-copy item
	/// already owned is refused with a HaveOne message, and the Unlocker is refused before quest
	/// step 25. Otherwise the item is made only if every stored resource covers its cost. If any
	/// resource falls short, nothing is granted or spent and no message is posted.
	/// </summary>
	void Craft(int i)
	{
		// The Boat is counted under BoatPosition rather than its own tag. A Portal or Generator is
		// also refused while an object with its tag exists in the scene, even when the stored
		// count is 0.
		if ((crafts [i].prefsTag == "Axe" && ProtectedPrefs.GetInt ("Axe") > 0) ||
			(crafts [i].prefsTag == "Hammer" && ProtectedPrefs.GetInt ("Hammer") > 0) ||
			(crafts [i].prefsTag == "Spear" && ProtectedPrefs.GetInt ("Spear") > 0) ||
			(crafts [i].prefsTag == "Boat" && ProtectedPrefs.GetInt ("BoatPosition") > 0) ||
			(crafts [i].prefsTag == "Rifle" && ProtectedPrefs.GetInt ("Rifle") > 0) ||
			(crafts [i].prefsTag == "Knife" && ProtectedPrefs.GetInt ("Knife") > 0) ||
			(crafts [i].prefsTag == "Binocular" && ProtectedPrefs.GetInt ("Binocular") > 0) ||
			(crafts [i].prefsTag == "Portal" && ProtectedPrefs.GetInt ("Portal") > 0) ||
			(crafts [i].prefsTag == "Portal" && GameObject.FindGameObjectWithTag("PortalRaft") != null) ||
			(crafts [i].prefsTag == "Crowbar" && ProtectedPrefs.GetInt ("Crowbar") > 0) ||
			(crafts [i].prefsTag == "DevilHook" && ProtectedPrefs.GetInt ("DevilHook") > 0) ||
			(crafts [i].prefsTag == "SpearBoo" && ProtectedPrefs.GetInt ("SpearBoo") > 0) ||
            (crafts[i].prefsTag == "Generator" && ProtectedPrefs.GetInt("Generator") > 0) ||
            (crafts[i].prefsTag == "Generator" &&  GameObject.FindGameObjectWithTag("Generator") != null) ||
			(crafts [i].prefsTag == "FishRog" && ProtectedPrefs.GetInt ("FishRog") > 0)) {
			MessageArray.message.Add (Localization.GetText ("HaveOne"));
		} else if(crafts [i].prefsTag == "Unlocker" && ProtectedPrefs.GetInt ("Quest") < 25) {
			MessageArray.message.Add (Localization.GetText ("NoQuest"));
		} else {
			// Each cost field maps to its own stored key: scrap to Metal, leg to BigWood, palm to
			// PalmBob, antenn to Antenna and skin to AnimalSkin. A cost of 0 passes as long as the
			// stored amount is not negative.
			if (ProtectedPrefs.GetInt ("Leaves") >= crafts [i].leavesCount &&
				ProtectedPrefs.GetInt ("Ropes") >= crafts [i].ropesCount &&
				ProtectedPrefs.GetInt ("Metal") >= crafts [i].scrapCount &&
				ProtectedPrefs.GetInt ("Wood") >= crafts [i].woodCount &&
				ProtectedPrefs.GetInt ("BigWood") >= crafts [i].legCount &&
				ProtectedPrefs.GetInt ("PalmBob") >= crafts [i].palmCount &&
				ProtectedPrefs.GetInt ("Antenna") >= crafts [i].antennCount &&
				ProtectedPrefs.GetInt ("AnimalSkin") >= crafts [i].skinCount) {
				
				// If one is already owned, only the stored count rises: Bullets come 4 at a time
				// and anything else 1, so Bullets go 0 to 4 to 8. The inventory slot and the
				// Hammer and Gun side effects are handled only on the first one.
				if (ProtectedPrefs.GetInt (crafts [i].prefsTag) > 0) {
					if (crafts [i].prefsTag == "Bullets") {
						ProtectedPrefs.SetInt (crafts [i].prefsTag, ProtectedPrefs.GetInt (crafts [i].prefsTag) + 4);
					} else {
						ProtectedPrefs.SetInt (crafts [i].prefsTag, ProtectedPrefs.GetInt (crafts [i].prefsTag) + 1);
					}
				} else {
					if (crafts [i].prefsTag == "Bullets") {
						ProtectedPrefs.SetInt (crafts [i].prefsTag, 4);
					} else {
						ProtectedPrefs.SetInt (crafts [i].prefsTag, 1);
					}

					// A first Hammer hides lockPanel and sets the quest to step 5 with step 8 as
					// the target. A first Gun sets the water bomb flag after 3 seconds.
					if (crafts [i].prefsTag == "Hammer") {
						lockPanel.SetActive (false);
						ProtectedPrefs.SetInt ("Quest", 5);
						ProtectedPrefs.SetInt ("NeedQuest", 8);
					} else if (crafts [i].prefsTag == "Gun") {
                        Invoke("InvokeWaterBombTimer", 3);
                    }
					
					// Adds the item with quantity 1, even for Bullets, whose stored count starts
					// at 4.
					inventoryManager.AddNewItemInInventory(crafts[i].inventoryID, 1);
				}
				
				// Costs are taken only after the item is granted; for example, a cost of 3 leaves
				// against 5 stored leaves 2.
				if (crafts [i].leavesCount > 0) {
					ProtectedPrefs.SetInt ("Leaves", ProtectedPrefs.GetInt ("Leaves") - crafts [i].leavesCount);
				}
				if (crafts [i].ropesCount > 0) {
					ProtectedPrefs.SetInt ("Ropes", ProtectedPrefs.GetInt ("Ropes") - crafts [i].ropesCount);
				}
				if (crafts [i].scrapCount > 0) {
					ProtectedPrefs.SetInt ("Metal", ProtectedPrefs.GetInt ("Metal") - crafts [i].scrapCount);
				}
				if (crafts [i].woodCount > 0) {
					ProtectedPrefs.SetInt ("Wood", ProtectedPrefs.GetInt ("Wood") - crafts [i].woodCount);
				}
				if (crafts [i].legCount > 0) {
					ProtectedPrefs.SetInt ("BigWood", ProtectedPrefs.GetInt ("BigWood") - crafts [i].legCount);
				}
				if (crafts [i].palmCount > 0) {
					ProtectedPrefs.SetInt ("PalmBob", ProtectedPrefs.GetInt ("PalmBob") - crafts [i].palmCount);
				}
				if (crafts [i].antennCount > 0) {
					ProtectedPrefs.SetInt ("Antenna", ProtectedPrefs.GetInt ("Antenna") - crafts [i].antennCount);
				}
				if (crafts [i].skinCount > 0) {
					ProtectedPrefs.SetInt ("AnimalSkin", ProtectedPrefs.GetInt ("AnimalSkin") - crafts [i].skinCount);
				}
				
				// Refresh the cost icons before the inventory view so both show the reduced stock.
				UpdateResourcesCount();
				
				inventoryManager.dHandlerUpdate ();

				// Making a Spear while on quest step 9 moves to step 11 with 12 as the target.
				if (crafts [i].prefsTag == "Spear" && ProtectedPrefs.GetInt ("Quest") == 9) {
					ProtectedPrefs.SetInt ("Quest", 11);
					ProtectedPrefs.SetInt ("NeedQuest", 12);
				}
			}
		}
	}

    /// <summary>
    /// Sets FloatItemSpawner's static isSpawnBomb flag. A first Gun craft and a Gun found on load
    /// both reach it through a 3 second Invoke.
    /// </summary>
    void InvokeWaterBombTimer()
    {
        FloatItemSpawner.isSpawnBomb = true;
    }

	/// <summary>
	/// Public so other scripts can refresh the cost icons after changing stock. Icons whose objects
	/// were destroyed compare equal to null in Unity and are skipped.
	/// </summary>
	public void UpdateResourcesCount()
	{
		for (int i = 0; i < resourcesUpdate.Count; i++) {
			if (resourcesUpdate [i] != null) {
				resourcesUpdate [i].NeedUpdate ();
			}
		}
	}

	/// <summary>
	/// Crafts whatever entry sits at index 2 of crafts, with all of Craft's ownership, quest and
	/// cost checks. The inspector order of the list therefore decides what this unlocks.
	/// </summary>
	public void UnlockHammer()
	{
		Craft (2);
	}

	/// <summary>
	/// Grants entry i without checking or spending resources and without Craft's Unlocker quest
	/// check; the same single-copy refusal applies. Refreshing the icons and inventory view and the
	/// Spear quest step happen only when the item was not owned before.
	/// </summary>
	public void RewardCraft(int i)
	{
		if ((crafts [i].prefsTag == "Axe" && ProtectedPrefs.GetInt ("Axe") > 0) ||
			(crafts [i].prefsTag == "Spear" && ProtectedPrefs.GetInt ("Spear") > 0) ||
			(crafts [i].prefsTag == "Hammer" && ProtectedPrefs.GetInt ("Hammer") > 0) ||
			(crafts [i].prefsTag == "Boat" && ProtectedPrefs.GetInt ("BoatPosition") > 0) ||
			(crafts [i].prefsTag == "Rifle" && ProtectedPrefs.GetInt ("Rifle") > 0) ||
			(crafts [i].prefsTag == "Knife" && ProtectedPrefs.GetInt ("Knife") > 0) ||
			(crafts [i].prefsTag == "Binocular" && ProtectedPrefs.GetInt ("Binocular") > 0) ||
			(crafts [i].prefsTag == "Portal" && ProtectedPrefs.GetInt ("Portal") > 0) ||
			(crafts [i].prefsTag == "Portal" && GameObject.FindGameObjectWithTag("PortalRaft") != null) ||
			(crafts [i].prefsTag == "Crowbar" && ProtectedPrefs.GetInt ("Crowbar") > 0) ||
			(crafts [i].prefsTag == "DevilHook" && ProtectedPrefs.GetInt ("DevilHook") > 0) ||
			(crafts [i].prefsTag == "SpearBoo" && ProtectedPrefs.GetInt ("SpearBoo") > 0) ||
            (crafts[i].prefsTag == "Generator" && ProtectedPrefs.GetInt("Generator") > 0) ||
            (crafts[i].prefsTag == "Generator" && GameObject.FindGameObjectWithTag("Generator") != null) ||
			(crafts [i].prefsTag == "FishRog" && ProtectedPrefs.GetInt ("FishRog") > 0)) {
			MessageArray.message.Add (Localization.GetText ("HaveOne"));
		} else {
			if (ProtectedPrefs.GetInt (crafts [i].prefsTag) > 0) {
				if (crafts [i].prefsTag == "Bullets") {
					ProtectedPrefs.SetInt (crafts [i].prefsTag, ProtectedPrefs.GetInt (crafts [i].prefsTag) + 4);
				} else {
					ProtectedPrefs.SetInt (crafts [i].prefsTag, ProtectedPrefs.GetInt (crafts [i].prefsTag) + 1);
				}
			} else {
				if (crafts [i].prefsTag == "Bullets") {
					ProtectedPrefs.SetInt (crafts [i].prefsTag, 4);
				} else {
					ProtectedPrefs.SetInt (crafts [i].prefsTag, 1);
				}
				
				if (crafts [i].prefsTag == "Hammer") {
					lockPanel.SetActive (false);
					ProtectedPrefs.SetInt ("Quest", 5);
					ProtectedPrefs.SetInt ("NeedQuest", 8);
				} else if (crafts [i].prefsTag == "Gun") {
					Invoke("InvokeWaterBombTimer", 3);
				}
				
				inventoryManager.AddNewItemInInventory(crafts[i].inventoryID, 1);
				
				UpdateResourcesCount();
				
				inventoryManager.dHandlerUpdate ();

				if (crafts [i].prefsTag == "Spear" && ProtectedPrefs.GetInt ("Quest") == 9) {
					print (9999);
					ProtectedPrefs.SetInt ("Quest", 11);
					ProtectedPrefs.SetInt ("NeedQuest", 12);
				}
			}
		}
	}

	/// <summary>
	/// Acts only for the Unlocker entry before quest step 25, posting the same NoQuest message as
	/// Craft.
	/// </summary>
	public void ShowRewardAd(int id)
	{
		if (crafts [id].prefsTag == "Unlocker" && ProtectedPrefs.GetInt ("Quest") < 25) {
			MessageArray.message.Add (Localization.GetText ("NoQuest"));
		}
	}
}
