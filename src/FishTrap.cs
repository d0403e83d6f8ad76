/*
 * A timed fish trap that slowly fills a progress bar, shows a fish when the bar is full, and gives
 * the player one or two fish when picked. Progress is saved in ProtectedPrefs under a key built
 * from the trap's position, so each trap resumes where it left off. Awake caches the inventory and
 * button, Start restores saved progress, Update advances the bar, and PickFish pays out and
 * restarts the cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishTrap : MonoBehaviour {
	private float progressValue;
	public GameObject fish;
	public GameObject buttonObject;
	public Image progressUi;
	public Text getButton;
	public Text nameTrap;
	Inventory inventoryManager;
	private Button pickBut;
	private bool isCompleted;
	public FoundationHP foundationHealth;

	private void Awake () {
		inventoryManager = (Inventory) GameObject.Find ("GameController").
			GetComponent (typeof(Inventory));
		nameTrap.text = Localization.GetText ("FISHTRAP");
		pickBut = buttonObject.GetComponent<Button> ();
	}

	private void Start () {
		// Stored values of zero or below are ignored, leaving progress at its default 0.
		if (ProtectedPrefs.GetFloat("TrapFish" + transform.position) > 0) {
			progressValue = ProtectedPrefs.GetFloat("TrapFish" + transform.position);
			progressUi.fillAmount = progressValue;
		}
		isCompleted = false;
		fish.SetActive (false);
		getButton.text = Localization.GetText ("Pick");
		pickBut.interactable = false;
	}

	private void OnApplicationQuit () {
		ProtectedPrefs.SetFloat ("TrapFish" + transform.position, progressValue);
	}

	private void OnApplicationPause (bool pauseStatus) {
		ProtectedPrefs.SetFloat ("TrapFish" + transform.position, progressValue);

	}

	private void OnDestroy () {
		// A trap destroyed with its foundation at 0 HP or less forgets its progress; otherwise
		// progress is kept for next time.
		if (foundationHealth.HP <= 0) {
			ProtectedPrefs.DeleteKey("TrapFish" + transform.position);
		} else {
			ProtectedPrefs.SetFloat ("TrapFish" + transform.position, progressValue);
		}
	}

	private void Update () {
		if (progressValue < 0.98f) {
			// The first Update after PickFish clears isCompleted.
			if (isCompleted) {
				progressValue = 0;
				progressUi.fillAmount = progressValue;
				pickBut.interactable = false;
				isCompleted = false;
			}
			// The bar gains 1/50 per second, so it goes from 0 to the 0.98 threshold in about 49
			// seconds.
			progressValue += Time.deltaTime / 50;
			progressUi.fillAmount = progressValue;
		} else  if (!fish.activeSelf) {
			pickBut.interactable = true;
			progressValue = 1;
			progressUi.fillAmount = 1;
			fish.SetActive (true);
			isCompleted = false;
        }
	}

	public void PickFish() {
		if (fish.activeSelf && !isCompleted) {
			// The integer overload excludes the upper bound, so d is 1 or 2.
			int d = Random.Range (1, 3);
			// Item 27 is placed in the items panel, or in the inventory if that fails, only when
			// the stored count is zero or absent; otherwise only the counter grows.
			if (ProtectedPrefs.GetInt ("FishCatched") > 0) {
				ProtectedPrefs.SetInt ("FishCatched", 
					ProtectedPrefs.GetInt ("FishCatched") + d );
			} else {
				ProtectedPrefs.SetInt ("FishCatched", d);
				if (!inventoryManager.AddNewToItemsPanel (27, d)) {
					inventoryManager.AddNewItemInInventory (27, d);
				}
			}
			MessageArray.message.Add ("+" + d + " " + Localization.GetText ("Fish"));
            progressValue = 0;
            progressUi.fillAmount = progressValue;
			fish.SetActive (false);
			pickBut.interactable = false;
			inventoryManager.dHandlerUpdate ();
			isCompleted = true;
        }
	}
}
