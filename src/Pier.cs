/*
 * Moves the object tagged Boat to placeBoat's position and rotation, then hides the first child of
 * this object's second child.
 */
using UnityEngine;

public class Pier : MonoBehaviour 
{
	public Transform placeBoat;

	public void BoatFind()
	{
		if(GameObject.FindGameObjectWithTag("Boat"))
		{
			Transform boat = GameObject.FindGameObjectWithTag("Boat").transform;

			boat.position = placeBoat.position;
			boat.rotation = placeBoat.rotation;

			transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
		}
	}
}
