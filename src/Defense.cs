/*
 * Damages the player on contact: entering this trigger costs 10 health and shows a blood overlay
 * for half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Defense : MonoBehaviour {

	public Animation animationComponent;
    Image bloodSplat;
	PlayerStats playerStats;

	// Use this for initialization
	void Awake () {
		playerStats = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerStats> ();
        bloodSplat = GameObject.FindGameObjectWithTag("BloodSplat").transform.GetChild(0).GetComponent<Image>();
	}

	void Start()
	{
		// A negative speed plays the clip backwards, at one twentieth of the normal rate.
		animationComponent[animationComponent.clip.name].speed = -0.05f;
		animationComponent.Play ();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player" && playerStats.currentHealth > 0) {
			StartCoroutine (Attacked ());
		}
	}

	IEnumerator Attacked () {
        bloodSplat.enabled = true;
        
        // Each hit picks a fresh overlay opacity between 0.6 and 0.8.
        Color c0 = bloodSplat.color;
        c0.a = Random.Range(0.6f, 0.8f);
        bloodSplat.color = c0;
		playerStats.currentHealth -= 10;

		yield return new WaitForSeconds (0.5f);
		bloodSplat.enabled = false;
	}
}
