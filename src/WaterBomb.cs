using UnityEngine;

/// <summary>
/// Thrown bomb that damages whatever tagged object it first touches, then removes itself after its
/// effect plays.
/// </summary>
public class WaterBomb : MonoBehaviour
{
    public MeshRenderer meshBomb; //01
    public GameObject bombFx; //02
    private PlayerStats playerStats; //03

    private void Awake() //04
    { //04
        playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();//04
    } //04

    private void OnTriggerEnter(Collider other) //05
	{ //05
        // Both tags assume a FoundationHP component; 100 is taken off per hit.
        if (other.transform.tag == "Foundation" || other.transform.tag == "Trap") //01
        { //02
           other.gameObject.GetComponent<FoundationHP>().HP -= 100; //03
           FxShow(); //04
        } //05
        else if (other.transform.tag == "Player") //05
        { //06
                       // Damage is only applied while health is positive, though it can still drop
                       // below zero by up to 44.
                       if (playerStats.currentHealth > 0) //07
            { //08
                playerStats.currentHealth -= 45; //09
            } //10
           FxShow(); //11
        } //12
        else if (other.transform.tag == "Core") //13
        { //14
           FxShow(); //15
        } //16
	} //17



    public void FxShow() //03
    { //04
        CameraShake.Shake(0.5f, 0.5f, CameraShake.ShakeMode.XYZ); //05
        bombFx.SetActive(true); //06
        GetComponent<Collider>().enabled = false;
        meshBomb.enabled = false; //07
        // The 1.5 second delay lets the effect finish before the object goes away.
        Destroy(gameObject, 1.5f); //08
    } //09


} //52
