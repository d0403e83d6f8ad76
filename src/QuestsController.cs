/*
 * Highlights the parent mesh and plays a sound while a Player-tagged collider is inside this
 * trigger. On each entry it also advances a stored quest chain, spending 30 AnimalSkin at one
 * step.
 */
using UnityEngine;

public class QuestsController : MonoBehaviour
{
    private Material questMaterial;
    private AudioSource audioQuest;
    private Inventory inventoryManager;

    private void Awake()
    {
        questMaterial = transform.parent.GetComponent<MeshRenderer>().material;
        audioQuest = GetComponent<AudioSource>();

        questMaterial.DisableKeyword("_EMISSION");
        // Needs a scene object named GameController that has an Inventory component.
        inventoryManager = (Inventory)GameObject.Find("GameController").GetComponent(typeof(Inventory));
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            questMaterial.EnableKeyword("_EMISSION");
            audioQuest.Play();
            // The two checks run in sequence, so a player at Quest 22 holding 30 or more skins
            // goes straight to 25 in one entry; with 45 skins, AnimalSkin ends at 15.
            if (ProtectedPrefs.GetInt("Quest") == 22)
            {
                ProtectedPrefs.SetInt("Quest", 24);
                ProtectedPrefs.SetInt("NeedQuest", 25);
            }

            if (ProtectedPrefs.GetInt("Quest") == 24 && ProtectedPrefs.GetInt("AnimalSkin") >= 30)
            {
                ProtectedPrefs.SetInt("AnimalSkin", ProtectedPrefs.GetInt("AnimalSkin") - 30);
                ProtectedPrefs.SetInt("Quest", 25);
                ProtectedPrefs.SetInt("NeedQuest", 26);
                inventoryManager.dHandlerUpdate();
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            questMaterial.DisableKeyword("_EMISSION");
            audioQuest.Stop();
        }
    }
}
