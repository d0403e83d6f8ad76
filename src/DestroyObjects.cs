/*
 * Removes placed blocks that collide with this object. For any collider on layer 9, it clears
 * saved state tied to the block's position, tells SaveManager to drop the block, and destroys it.
 */
using UnityEngine;

public class DestroyObjects : MonoBehaviour
{
	SaveManager sm;

	void Awake () {
		sm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<SaveManager> ();
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.transform.gameObject.layer == 9)
		{
			// Block names must read prefix|x|y|z. The three numbers give the position used in the
			// saved keys, and the prefix plus "(" identifies the element to SaveManager.
			Vector3 currIDPos = new Vector3 (GetFloat (other.transform.gameObject.name.Split (char.Parse ("|")) [1]),
				GetFloat (other.transform.gameObject.name.Split (char.Parse ("|")) [2]),
				GetFloat (other.transform.gameObject.name.Split (char.Parse ("|")) [3]));

			if (other.transform.tag == "Cooking") {
				ProtectedPrefs.DeleteKey ("CookState" + currIDPos);
				ProtectedPrefs.DeleteKey ("CurrentItem" + currIDPos);
				other.gameObject.GetComponent<Cooking> ().CleanSlot ();
			} else if (other.transform.tag == "PalmStand") {
				ProtectedPrefs.DeleteKey("Tree" + currIDPos);
			} else if (other.transform.tag == "WaterFilter") {
				ProtectedPrefs.DeleteKey("WaterFilt" + currIDPos);
				other.gameObject.GetComponent<WaterFilter> ().CleanSlot ();
			} else if (other.transform.tag == "Gun") {
				ProtectedPrefs.DeleteKey ("Cannan" + currIDPos);
			}
			
			sm.RemoveElement (other.transform.gameObject.name.Split (char.Parse ("|")) [0] + "(", currIDPos);
			
			Destroy (other.transform.gameObject);
		}
	}

	float GetFloat (string stringValue, float defaultValue = 0f)
	{
		float newVal = defaultValue;
		// On a failed parse, float.TryParse writes 0 to newVal, so 0 is returned.
		float.TryParse (stringValue, out newVal);
		
		return newVal;
	}
}
