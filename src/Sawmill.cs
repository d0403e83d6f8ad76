/*
 * Saws one big log from its UI slot into 8 wood over about 20 seconds. Progress from 0 to 1 is
 * kept per sawmill under "Sawmill" plus its position. It is written on quit, on app pause, once
 * per menu pause, at completion and on collection, and Start restores it. Update runs a cycle:
 * consume a log and advance progress, mark the run complete, then grant wood and reset once the
 * slot is emptied.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sawmill : MonoBehaviour {
	public GameObject log;
	public GameObject desks;
	GameMenu gm;
	public Transform logSlot;
	public Image progressUi;
	float progressValue;
	bool isCompleted = false;
	bool isSaved;
	public GameObject logSlotUI;
	public GameObject deskUI;
	GameObject item;
	GameObject newitem;
	Inventory inventoryManager;
	Animation anim;

	void Awake(){
		inventoryManager = (Inventory)GameObject.Find ("GameController").GetComponent (typeof(Inventory));
		gm = GameObject.FindGameObjectWithTag ("UI").GetComponent<GameMenu> ();
		anim = transform.GetChild (0).GetComponent<Animation> ();
	}

	void Start () {
		isSaved = false;
		// The key includes the position's string form, so each sawmill has its own progress. A
		// missing key or 0 means the sawmill is idle.
		if (ProtectedPrefs.GetFloat("Sawmill" + transform.position) > 0.0f) {
			if(ProtectedPrefs.GetFloat("Sawmill" + transform.position)==1f){
				logSlot.GetComponent<Slot>().enabled = true;
				progressUi.fillAmount = 1f;
				progressValue = 1f;
				desks.SetActive (true);
				isCompleted = true;
			}else{
				progressValue = ProtectedPrefs.GetFloat("Sawmill" + transform.position);
				progressUi.fillAmount = progressValue;
				isCompleted = false;
				// A partial run restores the placeholder log and locks the slot so sawing resumes.
				// Update sees item as set and does not charge another log.
				if(progressValue > 0f && progressValue < 1f){
					item = Instantiate(logSlotUI, Vector2.zero, Quaternion.identity);
					item.transform.parent = logSlot;
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					logSlot.GetComponent<Slot>().enabled = false;
					desks.SetActive(false);
				}
			}
			logSlot.GetComponent<Slot> ().SetBackgroundState (true);
		} else {
			desks.SetActive (false);
			progressValue = 0.0f;
		}
	}

	/// <summary>
	/// While a sawing item is in the slot, Wood and BigWood keys whose counts are zero or below are
	/// deleted.
	/// </summary>
	public void CleanSlot(){
		if (logSlot.childCount > 0 && logSlot.GetChild (0).transform.tag == "SawOb") {
			if (ProtectedPrefs.GetInt ("Wood") <= 0) {
				ProtectedPrefs.DeleteKey ("Wood");
			} 
			if (ProtectedPrefs.GetInt ("BigWood") <= 0) {
				ProtectedPrefs.DeleteKey ("BigWood");
			}
		}

	}
	void OnApplicationQuit(){
		ProtectedPrefs.SetFloat("Sawmill" + transform.position, progressValue);
	}
	void OnApplicationPause(bool pauseStatus){
		ProtectedPrefs.SetFloat ("Sawmill" + transform.position, progressValue);
	}
	void Update () {
		// isSaved lets progress be written once per menu pause. It resets when the menu closes.
		if (!gm.pause && isSaved) {
			isSaved = false;
		} 
		if (gm.pause && !isSaved) {
			ProtectedPrefs.SetFloat("Sawmill" + transform.position, progressValue);
			isSaved = true;
		}

		if (logSlot.childCount > 0 && logSlot.GetChild (0).transform.tag == "SawOb" && isCompleted == false) {
			
			// Progress grows by deltaTime/20 per frame, so a full run takes about 20 seconds. At
			// 60 fps each frame adds about 0.00083.
			if (progressValue >= 0.99f) {	
				progressValue = 1f;
				Destroy (item);
				ProtectedPrefs.SetFloat("Sawmill" + transform.position, 1f);
				isCompleted = true;
			} else {
				// A null item means this run has not consumed a log yet. Exactly 1 BigWood deletes
				// the key and removes inventory item 4. More than 1 decrements the count and
				// refreshes the panel, or falls back to the inventory.
				if (item == null) {
					if (ProtectedPrefs.GetInt ("BigWood") == 1) {
						ProtectedPrefs.DeleteKey ("BigWood");
						inventoryManager.RemoveItem (4);
					} else {
						ProtectedPrefs.SetInt ("BigWood", ProtectedPrefs.GetInt ("BigWood") - 1);
						if (inventoryManager.AddNewToItemsPanel (4, ProtectedPrefs.GetInt ("BigWood")) == false) {
							inventoryManager.AddNewItemInInventory (4, ProtectedPrefs.GetInt ("BigWood"));
						}
					}
					// The dragged log is replaced by the logSlotUI placeholder, and the slot is
					// disabled so nothing else can be dropped in during the run.
					Destroy (logSlot.GetChild(0).gameObject);
					item = Instantiate (logSlotUI, Vector2.zero, Quaternion.identity);
					item.transform.parent = logSlot;
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					logSlot.GetComponent<Slot> ().enabled = false;
					inventoryManager.dHandlerUpdate ();
				}
				progressValue += Time.deltaTime / 20f;
				progressUi.fillAmount = progressValue;
			}
			if (log.activeSelf == false) {
				desks.SetActive (false);
				log.SetActive (true);
				anim.Play ();
			}
		} 
		// Collection only happens while the slot's parent panel is active.
		if (isCompleted && logSlot.transform.parent.gameObject.activeSelf) {
			if (isCompleted && log.activeSelf) {
				log.SetActive (false);
				desks.SetActive (true);
				anim.Stop ();
				logSlot.GetComponent<Slot> ().enabled = true;
				logSlot.GetComponent<Slot> ().SetBackgroundState (true);
			}
			// With no Wood stored, a deskUI item is placed with its first child hidden. That child
			// is shown when the wood is granted.
			if (newitem == null && ProtectedPrefs.GetInt ("Wood") <= 0) {
				newitem = Instantiate (deskUI, Vector3.zero, Quaternion.identity);
				newitem.transform.GetChild (0).gameObject.SetActive(false);
				newitem.transform.parent = logSlot;
				newitem.transform.localPosition = Vector3.zero;
				newitem.transform.localScale = Vector3.one;
			}
			// Collection triggers when the slot is empty or holds "BigWood(Clone)". With 0 wood
			// the count is set to 8 and newitem is registered as dHandler[3]. With 5 wood it
			// becomes 13.
			if (logSlot.childCount == 0 || logSlot.GetChild(0).gameObject.name == "BigWood(Clone)") {
				if (ProtectedPrefs.GetInt ("Wood") <= 0) {
					ProtectedPrefs.SetInt ("Wood", 8);
					newitem.transform.GetChild (0).gameObject.SetActive(true);
					inventoryManager.dHandler [3] = newitem.gameObject.GetComponent<DragHandler> ();
					newitem = null;
				} else {
					ProtectedPrefs.SetInt ("Wood", ProtectedPrefs.GetInt ("Wood") + 8);
				}
				MessageArray.message.Add ("+8 " + Localization.GetText ("Wood"));
				desks.SetActive (false);
				progressValue = 0.0f;
				ProtectedPrefs.SetFloat("Sawmill" + transform.position, 0f);
				isCompleted = false;
				inventoryManager.dHandlerUpdate ();
			}
		}
		// This repeats the reset outside the panel check, so the log animation stops at completion
		// even while the panel is hidden.
		if (isCompleted && log.activeSelf) {
			log.SetActive (false);
			desks.SetActive (true);
			anim.Stop ();
			logSlot.GetComponent<Slot> ().enabled = true;
			logSlot.GetComponent<Slot> ().SetBackgroundState (true);
		}
	}
}
