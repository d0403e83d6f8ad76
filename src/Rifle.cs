/*
 * Fires a rifle that spends 2 bullets per shot and casts a ray from the centre of the screen. What
 * the ray hits decides the effect: shark damage, enemy damage, a water bomb effect, or sparks.
 * After a shot, isActive blocks further shots until Update has counted length seconds, then the
 * pistol animation state is restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rifle : MonoBehaviour {
	public GameObject flash;
	/// <summary>
	/// True from a shot until the cooldown ends, and RifleFire refuses to fire while it is set.
	/// </summary>
	bool isActive = false;
	[SerializeField] GameObject sparks;
	[SerializeField] float attackRange;
	[SerializeField] GameObject blood;
	Inventory inventoryManager;
	AnimationManager animationManager;
	float timer = 0f;
	float length;

	void Start () {
		// The cooldown is three seconds, counted in Update against timer.
		length = 3f;
		inventoryManager = (Inventory)GameObject.Find ("GameController").GetComponent (typeof(Inventory));
		animationManager = GameObject.FindGameObjectWithTag ("Player").GetComponent<AnimationManager> ();
	}

	void Update(){
		if (isActive) {
			// The muzzle flash shown by the shot goes once a frame has passed.
			if (timer > 0f) {
				flash.SetActive (false);
			}
			timer += Time.deltaTime;
			if (timer > length) {	
				timer = 0f;
				isActive = false;
				animationManager.animationState = animationManager.PistolTake;
			}
		}
	}
	public void RifleFire(){
		if (isActive == false && ProtectedPrefs.GetInt ("Bullets") >= 2) {
			AudiosManager.instance.PlayingSound ("RifleShoot");
			flash.SetActive (true);
			// With exactly 2 bullets left, the key is deleted and inventory item 61 is removed
			// instead of storing zero. With 5 bullets, 3 are stored.
			if (ProtectedPrefs.GetInt ("Bullets") == 2) {
				ProtectedPrefs.DeleteKey ("Bullets");
				inventoryManager.RemoveItem (61);
			} else {
				ProtectedPrefs.SetInt ("Bullets", ProtectedPrefs.GetInt ("Bullets") - 2);
			}
			inventoryManager.dHandlerUpdate ();
			// Viewport point (0.5, 0.5) is the screen centre, so the shot follows the camera's
			// aim.
			Ray ray = Camera.main.ViewportPointToRay (new Vector3(0.5f, 0.5f, 0));
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit, attackRange)) {
				// Shark health and spearCount are static, so every shark shares them. The hit is
				// ignored once health is 0 or less.
				if (hit.collider.tag == "Shark" && SharkAI.health > 0) {
					SharkAI.health -= 50;
					SharkAI.spearCount += 5;
					if (blood != null) {
						Instantiate (blood, hit.point, blood.transform.rotation);
					}
				} else if (hit.collider.tag == "Enemy") {
					hit.transform.gameObject.GetComponent<AnimalAI> ().SetDamage (50);
					if (blood != null) {
						Instantiate (blood, hit.point, blood.transform.rotation);
					}
				} else if (hit.collider.tag == "WaterBomb") {
					hit.transform.gameObject.GetComponent<WaterBomb>().FxShow();
				} else if (hit.collider.isTrigger == false && sparks != null) {
					Instantiate (sparks, hit.point, sparks.transform.rotation);
				}
			}
			isActive = true;
			animationManager.animationState = animationManager.Shoot;
		}
	}

}
