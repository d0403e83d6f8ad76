/*
 * Persists the list of placed building pieces under the "MapBuilds" key through SaveData and
 * LoadData. On start it seeds a starting raft once, then instantiates every saved piece from
 * Resources prefabs. CreateNew and RemoveElement each load the whole list, change it, and save it
 * again, so the stored list is the only shared state between calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable wrapper around the list, so the list can be saved and loaded as one object.
/// </summary>
[System.Serializable] public class Save
{
	[SerializeField] public List<Info> savedObjects = new List<Info>();
}
public class SaveManager : BinarySerializer{
	Transform cam;
	RaycastHit hit;
	RaycastHit hit2;
	Building buildingScript;
	AnimationManager animationManager;
	private Save sv = new Save();

	void Awake(){
		cam = GameObject.FindGameObjectWithTag ("MainCamera").transform;
		buildingScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<Building> ();
		animationManager = GameObject.FindGameObjectWithTag ("Player").GetComponent<AnimationManager> ();
	}

	void Start(){
		// The StartRaft flag ensures the 2x2 starting floor is added only once.
		if (ProtectedPrefs.HasKey ("StartRaft") == false) {
			if (ProtectedPrefs.HasKey ("MapBuilds") == false) {
				// With no save yet, an empty list is written so that CreateNew below has something
				// to load.
				SaveData ("MapBuilds", sv);
			} else {
				// Any floors already stored at the four starting spots are removed first, so the
				// seeded ones do not duplicate them.
				RemoveElement ("Floor", Vector3.zero);
				RemoveElement ("Floor", new Vector3 (2, 0, 0));
				RemoveElement ("Floor", new Vector3 (0, 0, 2));
				RemoveElement ("Floor", new Vector3 (2, 0, 2));
			}
			ProtectedPrefs.SetInt ("StartRaft", 1);
			CreateNew ("Floor", new Vector3 (0, 0, 0), new Vector3 (0, 0, 0));
			CreateNew ("Floor", new Vector3 (2, 0, 0), new Vector3 (0, 0, 0));
			CreateNew ("Floor", new Vector3 (0, 0, 2), new Vector3 (0, 0, 0));
			CreateNew ("Floor", new Vector3 (2, 0, 2), new Vector3 (0, 0, 0));
		} 
		sv = this.LoadData<Save> ("MapBuilds");
		foreach (Info inf in sv.savedObjects) {
			InstantiateBuilds(inf.name, new Vector3(inf.pos[0], inf.pos[1], inf.pos[2]), new Vector3(inf.rot[0], inf.rot[1], inf.rot[2]));
		}
	}
	void InstantiateBuilds(string objectName, Vector3 objectPosition, Vector3 objectRotation){
		// The clone's name gets its position appended, for example "Floor(Clone)|2|0|0".
		Instantiate (Resources.Load ("Prefabs/" + objectName), objectPosition, Quaternion.Euler (objectRotation)).name += "|" + objectPosition.x + "|" + objectPosition.y + "|" + objectPosition.z;
	}
	public void DeleteBlockButton()
	{
		animationManager.animationState = animationManager.HammerBuild;
		// Range is 3 units. The layer mask 512 selects only layer 9.
		if (Physics.Raycast(cam.position, cam.forward, out hit, 3, 512) && hit.transform != transform)
		{
			if (hit.transform.GetComponent<DestroyCraft> ()) {
				hit.transform.GetComponent<DestroyCraft> ().enabled = true;
			}
			RemoveElement (hit.transform.gameObject.name, hit.transform.position);
			buildingScript.ChangeCurrentBuilding (0);
		}
	}	
	public void CreateNew(string _name, Vector3 _pos, Vector3 _rot)
	{		
		float[] objectPos = { _pos.x, _pos.y, _pos.z };
		float[] objectRot = { _rot.x, _rot.y, _rot.z };
		Save sv = LoadData<Save> ("MapBuilds");
		sv.savedObjects.Add(new Info(){name = _name, pos = objectPos, rot = objectRot});
		SaveData ("MapBuilds", sv);
	}
	public void RemoveElement(string _nameBlock, Vector3 _pos){
		// The name is cut at the first "(", so "Floor(Clone)|2|0|0" becomes "Floor". Matching also
		// needs the stored position to equal _pos under Unity's approximate Vector3 comparison.
		string nameOb = _nameBlock.Split (char.Parse ("("))[0];
		Save sv = LoadData<Save> ("MapBuilds");
		// The loop runs backwards so that RemoveAt does not skip entries. Every matching entry is
		// removed, and the list is saved after each removal.
		for (int i = sv.savedObjects.Count - 1; i >= 0; i--) {
			Vector3 objPos = new Vector3(sv.savedObjects [i].pos [0], sv.savedObjects [i].pos [1], sv.savedObjects [i].pos [2]);
			if (sv.savedObjects [i].name == nameOb && objPos == _pos) {
				sv.savedObjects.RemoveAt (i);
				SaveData ("MapBuilds", sv);
			}
		}
	}
}
