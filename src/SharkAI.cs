using UnityEngine;

/// <summary>
/// The shark (tag Shark, layer 12) swims to the raft and circles it. The weapons lower the shared
/// health and count their hits in spearCount. At 0 health it gives its meat and sinks.
/// </summary>
public class SharkAI : MonoBehaviour {

	public static int health = 100;
	public static int spearCount;

	public int maxHealth = 100;
	public int meat = 2;
	public float speed = 2f;
	public float radius = 6f;
	public Vector3 raftCenter = new Vector3 (1f, 0f, 1f);

	float angle;
	bool dead;
	Inventory inventoryManager;

	void Awake () {
		inventoryManager = (Inventory)GameObject.Find ("GameController").GetComponent (typeof(Inventory));
		health = maxHealth;
		spearCount = 0;
	}

	void Update () {
		if (health <= 0 && !dead) {
			dead = true;
			GiveMeat ();
		}
		if (dead) {
			transform.position += Vector3.down * Time.deltaTime;
			return;
		}
		// The point on the circle goes round at speed; the shark swims to it twice as fast, so
		// from afar (as after a revive) it comes back and then keeps pace.
		angle += speed / radius * Time.deltaTime;
		Vector3 target = new Vector3 (raftCenter.x + Mathf.Cos (angle) * radius, transform.position.y, raftCenter.z + Mathf.Sin (angle) * radius);
		Vector3 dir = target - transform.position;
		transform.position = Vector3.MoveTowards (transform.position, target, speed * 2f * Time.deltaTime);
		if (dir.x != 0f || dir.z != 0f) {
			transform.localEulerAngles = new Vector3 (0f, Mathf.Atan2 (dir.x, dir.z) * Mathf.Rad2Deg, 0f);
		}
	}

	void GiveMeat () {
		// Shark meat is item 30, added with the first piece.
		if (ProtectedPrefs.GetInt ("SharkMeat") > 0) {
			ProtectedPrefs.SetInt ("SharkMeat", ProtectedPrefs.GetInt ("SharkMeat") + meat);
		} else {
			ProtectedPrefs.SetInt ("SharkMeat", meat);
			if (!inventoryManager.AddNewToItemsPanel (30, meat)) {
				inventoryManager.AddNewItemInInventory (30, meat);
			}
		}
		inventoryManager.dHandlerUpdate ();
		MessageArray.message.Add ("+" + meat + " " + Localization.GetText ("SharkMeat"));
	}
}
