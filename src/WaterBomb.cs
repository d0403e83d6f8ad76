/*
 * When this bomb's trigger touches something, it takes 100 HP from a Foundation or Trap through
 * its FoundationHP, takes 45 health from the player if their health is still above zero, or does
 * no damage on Core. In each of these cases FxShow runs a camera shake, shows the blast effect,
 * hides the bomb and destroys it after 1.5 seconds.
 */
using UnityEngine;

public class WaterBomb : MonoBehaviour
{
    public MeshRenderer meshBomb;
    public GameObject bombFx;
    private PlayerStats playerStats;

    private void Awake()
    {
        playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
    }

    private void OnTriggerEnter(Collider other)
	{
        if (other.transform.tag == "Foundation" || other.transform.tag == "Trap")
        {
           other.gameObject.GetComponent<FoundationHP>().HP -= 100;
           FxShow();
        }
        else if (other.transform.tag == "Player")
        {
                       if (playerStats.currentHealth > 0)
            {
                playerStats.currentHealth -= 45;
            }
           FxShow();
        }
        else if (other.transform.tag == "Core")
        {
           FxShow();
        }
	}



    public void FxShow()
    {
        CameraShake.Shake(0.5f, 0.5f, CameraShake.ShakeMode.XYZ);
        bombFx.SetActive(true);
        // With the collider off, no further trigger contacts occur during the 1.5-second wait, so
        // the bomb damages only once.
        GetComponent<Collider>().enabled = false;
        meshBomb.enabled = false;
        Destroy(gameObject, 1.5f);
    }


}
