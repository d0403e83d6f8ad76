/*
 * Plays out one fishing cast while the rod is active. Start sets the static fishing flag, so the
 * first Update spawns a float and throws it forward. After that, a timer shows the pull button
 * from 20 seconds and drags the float in, ending the attempt at 23 seconds. Each frame a
 * LineRenderer draws the line from rodPoint to the float. The float is removed on timeout, when it
 * drifts 8 units away, on disable or destroy, or by CatchFish, which adds a fish and advances the
 * quest.
 */
using UnityEngine;

public class FishingRod : MonoBehaviour {
	Transform fl;
	LineRenderer linerenderer;
	Transform tPlayer;
	AnimationManager animationManager;
	Inventory inventoryManager;
	float timer;
	/// <summary>
	/// Static, so it is shared by every rod; Start sets it, and the next Update consumes it to cast
	/// once.
	/// </summary>
	public static bool fishing;
	public Transform floatPrefab;
	public Transform rodPoint;
	public GameObject fishButton;
	private void Awake () {
		animationManager = GameObject.FindGameObjectWithTag ("Player").
			GetComponent<AnimationManager> ();
		inventoryManager = (Inventory)GameObject.Find ("GameController").
			GetComponent (typeof(Inventory));
		linerenderer = GetComponent<LineRenderer> ();
		tPlayer = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	private void Start () {
		fishing = true;
		timer = 0;
		fishButton.SetActive (false);
	}

	private void Update () {
		if (fishing) { // В начале рыбалки - Бросок нити
			fl = Instantiate (floatPrefab, transform.
				position, tPlayer.rotation);
			fl.GetComponent<Rigidbody> ().AddForce (tPlayer.forward * 7, ForceMode.Impulse);
			fishing = false;
		} else { // Попытка словить рыбу
			timer += Time.deltaTime;
			if (timer >= 20 && fl != null) { // После 20 секунд открывается кнопка "тащить"
				fishButton.SetActive (true); // и нить начинает втягиваться
				// From 20 to 21 seconds, each frame's impulse points toward the world origin and
				// grows with the float's distance from it. After that, each frame pushes the float
				// along its own down direction.
				if (timer < 21) {
					fl.GetComponent<Rigidbody> ().AddForce(-fl.position * 0.005f, ForceMode.Impulse);
				} else {
					fl.GetComponent<Rigidbody> ().AddForce(-fl.up * 0.06f, ForceMode.Impulse);
				}
				// At 23 seconds the attempt ends with no catch; the timer resets, so a fresh
				// 20-second wait begins if a float exists again.
				if (timer >= 23) {
					timer = 0;
					fishButton.SetActive (false);
					animationManager.animationState = animationManager.FishGet;
					MessageArray.message.Add (Localization.GetText ("FishButton"));
					Destroy(fl.gameObject);
				}
			}
		}
		if (fl != null) {
			linerenderer.enabled = true;
			linerenderer.SetPosition (0, rodPoint.position);
			linerenderer.SetPosition (1, fl.position);
		} else {
			linerenderer.enabled = false;
		}
		// A float 8 units or more from the player cancels the attempt; the message is not posted
		// in this case.
		if (fl != null && Vector3.Distance(tPlayer.position, 
			fl.position) >= 8) {
			timer = 0;
			fishButton.SetActive (false);
			Destroy (fl.gameObject);
			animationManager.animationState = animationManager.FishGet;
		}
	}

	/// <summary>
	/// Shares the OnDestroy cleanup, so a disabled rod leaves no float or button behind.
	/// </summary>
	private void OnDisable () {
		if (fl != null) {
			if (fishButton.activeSelf) {
				fishButton.SetActive (false);
			}
			Destroy (fl.gameObject);
		}
	}

	private void OnDestroy () {
		if (fl != null) {
			if (fishButton.activeSelf) {
				fishButton.SetActive (false);
			}
			Destroy (fl.gameObject);
		}
	}
	
	public void CatchFish() {
		fishButton.SetActive (false);
		// Item 27 is added to the panel or inventory only on the first catch; later catches only
		// raise the counter.
		if (ProtectedPrefs.GetInt ("FishCatched") > 0) {
			ProtectedPrefs.SetInt ("FishCatched", 
				ProtectedPrefs.GetInt ("FishCatched") + 1);
		} else {
			ProtectedPrefs.SetInt ("FishCatched", 1);
			if (!inventoryManager.AddNewToItemsPanel (27, 1)) {
				inventoryManager.AddNewItemInInventory (27, 1);
			}
		}
		timer = 0;
		animationManager.animationState = animationManager.FishGet;
		MessageArray.message.Add ("+1 " + Localization.GetText ("Fish"));
		// Catching a fish at quest stage 12 moves it to 13 and sets NeedQuest to 14.
		if (ProtectedPrefs.GetInt ("Quest") == 12) {
			ProtectedPrefs.SetInt ("Quest", 13);
			ProtectedPrefs.SetInt ("NeedQuest", 14);
		}
		Destroy (fl.gameObject);
	}
}
