/*
 * Shows the player's stock of one resource against a required amount. NeedUpdate maps the chosen
 * ResourceType to its ProtectedPrefs key, reads that stored count, and writes it into the Text on
 * the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceUpdate : MonoBehaviour {
	Text info;
	int current;
	public int count;
	public enum ResourceType {
		LEAVES,
		ROPE,
		SCRAP,
		WOOD,
		LEG,
		PALM,
		ANTENN,
		SKIN
	}
	public ResourceType resourceType;

	/// <summary>
	/// The Text is cached here, so NeedUpdate only works after Awake has run.
	/// </summary>
	void Awake(){
		info = GetComponent<Text> ();
	}
	public void NeedUpdate(){
		switch (resourceType) {
		case ResourceType.LEAVES:
			current = ProtectedPrefs.GetInt ("Leaves");
			break;
		case ResourceType.ROPE:
			current = ProtectedPrefs.GetInt ("Ropes");
			break;
		case ResourceType.SCRAP:
			current = ProtectedPrefs.GetInt ("Metal");
			break;
		case ResourceType.WOOD:
			current = ProtectedPrefs.GetInt ("Wood");
			break;
		case ResourceType.LEG:
			current = ProtectedPrefs.GetInt ("BigWood");
			break;
		case ResourceType.PALM:
			current = ProtectedPrefs.GetInt ("PalmBob");
			break;
		case ResourceType.ANTENN:
			current = ProtectedPrefs.GetInt ("Antenna");
			break;
		case ResourceType.SKIN:
			current = ProtectedPrefs.GetInt ("AnimalSkin");
			break;
		}
		// With 3 stored and count 10, the label reads "3 / 10".
		info.text = string.Format ("{0} / {1}", current, count);
	}

}
