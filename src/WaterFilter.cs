/*
 * This component runs a water filter that turns one sea-water item in its slot into clean water
 * over about 20 seconds. Progress is a 0 to 1 value shown in a fill image and saved per filter
 * under "WaterFilt" plus the position string. It is saved on quit, on application pause, once per
 * game-menu pause, and at completion. Start restores the saved progress. Update takes one sea
 * water from the inventory counters when a batch begins, advances the progress, and then places
 * the clean-water item into the slot. It resets to zero once that result is taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterFilter : MonoBehaviour
{
    public GameObject bob;
    public GameObject fireFx;
    public Transform waterSlot;
    public Image progressUi;
    /// <summary>
    /// Ranges from 0 to 1. A value of 1 means the batch is finished and the clean water is waiting.
    /// </summary>
    private float progressValue;
    private bool isCompleted;
    public GameObject seaWater;
    public GameObject cleanWater;

    private GameObject item;
    private GameObject newitem;

    private Inventory inventoryManager;

    private GameMenu gm;
    private bool isSaved;

    private void Awake()
    {
        inventoryManager = (Inventory)GameObject.Find("GameController").GetComponent(typeof(Inventory));
        gm = GameObject.FindGameObjectWithTag("UI").GetComponent<GameMenu>();
        
    }

	void Start()
    {
        isSaved = false;

        // A saved value above zero means a batch was started. Exactly 1 restores the finished
        // state with the slot enabled. A value such as 0.4 rebuilds the sea-water item in a
        // disabled slot and resumes from 0.4.
        if (ProtectedPrefs.GetFloat("WaterFilt" + transform.position) > 0)
        {
            if (ProtectedPrefs.GetFloat("WaterFilt" + transform.position) == 1)
            {
                waterSlot.GetComponent<Slot>().enabled = true;
                progressUi.fillAmount = 1;
                progressValue = 1;
                bob.SetActive(true);
                isCompleted = true;

            }
            else
            {
                progressValue = ProtectedPrefs.GetFloat("WaterFilt" + transform.position);
                progressUi.fillAmount = progressValue;
                isCompleted = false;

                if (progressValue > 0 && progressValue < 1)
                {
                    item = Instantiate(seaWater, Vector2.zero, Quaternion.identity);
                    item.transform.SetParent(waterSlot);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    waterSlot.GetComponent<Slot>().enabled = false;
                    bob.SetActive(true);
                }
            }

            waterSlot.GetComponent<Slot>().SetBackgroundState(true);
        }
        else
        {
            bob.SetActive(false);
            progressValue = 0;
        }
	}

    /// <summary>
    /// When a water item sits in the slot, any WaterSea or WaterBob counter at zero or below is
    /// deleted rather than kept.
    /// </summary>
    public void CleanSlot()
    {
        if(waterSlot.childCount > 0 && waterSlot.GetChild(0).transform.tag == "WaterOb")
        {
            if (ProtectedPrefs.GetInt("WaterSea") <= 0)
            {
                ProtectedPrefs.DeleteKey("WaterSea");
            }
            if (ProtectedPrefs.GetInt("WaterBob") <= 0)
            {
                ProtectedPrefs.DeleteKey("WaterBob");
            }

        }
    }

    void OnApplicationQuit()
    {
        ProtectedPrefs.SetFloat("WaterFilt" + transform.position, progressValue);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        ProtectedPrefs.SetFloat("WaterFilt" + transform.position, progressValue);
    }

	void Update ()
    {
        // isSaved limits the pause save to one write per pause and clears once the menu unpauses.
        if (!gm.pause && isSaved) { isSaved = false; }

        if (gm.pause && !isSaved)
        {
            ProtectedPrefs.SetFloat("WaterFilt" + transform.position, progressValue);
            isSaved = true;
        }

        if (waterSlot.childCount > 0 && waterSlot.GetChild(0).transform.tag == "WaterOb" && !isCompleted)
        {
            if (progressValue >= 0.99f)
            {
                progressValue = 1;
                Destroy(item);
                ProtectedPrefs.SetFloat("WaterFilt" + transform.position, 1);
                isCompleted = true;
            }
            else
            {
                // item is null only when a batch starts, so one sea water is consumed per batch. A
                // count of 1 deletes the key and removes item 25. Otherwise a count of 3 drops to
                // 2, and the inventory is updated with 2, falling back to AddNewItemInInventory
                // when AddNewToItemsPanel returns false.
                if (item == null)
                {
                    if (ProtectedPrefs.GetInt("WaterSea") == 1)
                    {
                        ProtectedPrefs.DeleteKey("WaterSea");
                        inventoryManager.RemoveItem(25);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("WaterSea", ProtectedPrefs.GetInt("WaterSea") - 1);

                        if (!inventoryManager.AddNewToItemsPanel(25, ProtectedPrefs.GetInt("WaterSea")))
                        {
                            inventoryManager.AddNewItemInInventory(25, ProtectedPrefs.GetInt("WaterSea"));
                        }
                    }
                    
                    // The dropped object is replaced by a fresh seaWater instance, and the slot
                    // component stays disabled until completion.
                    Destroy(waterSlot.GetChild(0).gameObject);

                    item = Instantiate(seaWater, Vector2.zero, Quaternion.identity);
                    item.transform.SetParent(waterSlot);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    waterSlot.GetComponent<Slot>().enabled = false;
                    inventoryManager.dHandlerUpdate();
                }
                // At 1/20 per second, a frame at 60 fps adds about 0.00083, so reaching 0.99 takes
                // roughly 19.8 seconds.
                progressValue += Time.deltaTime / 20f;
                progressUi.fillAmount = progressValue;
            }
            if (!fireFx.activeSelf)
            {
                fireFx.SetActive(true);
                bob.SetActive(true);
            }

        }


        if (isCompleted && waterSlot.transform.parent.gameObject.activeSelf)
        {
            if (isCompleted && fireFx.activeSelf)
            {
                fireFx.SetActive(false);
                waterSlot.GetComponent<Slot>().enabled = true;
                waterSlot.GetComponent<Slot>().SetBackgroundState(true);
            }
            // The clean-water item is spawned with its first child hidden, and only while
            // WaterClear is zero or below.
            if (newitem == null && ProtectedPrefs.GetInt("WaterClear") <= 0)
            {
                newitem = Instantiate(cleanWater, Vector3.zero, Quaternion.identity);
                newitem.transform.GetChild(0).gameObject.SetActive(false);
                newitem.transform.SetParent(waterSlot);
                newitem.transform.localPosition = Vector3.zero;
                newitem.transform.localScale = Vector3.one;
            }
            // The result is taken when the slot is empty or still holds the sea-water clone. The
            // first one reveals the item and registers its DragHandler at index 26. Later ones
            // only raise WaterClear. In both cases, progress returns to 0 and is saved.
            if(waterSlot.childCount == 0 || waterSlot.GetChild(0).gameObject.name == "WaterSea(Clone)")
            {
                if(ProtectedPrefs.GetInt("WaterClear") <= 0)
                {
                    ProtectedPrefs.SetInt("WaterClear", 1);
                    newitem.transform.GetChild(0).gameObject.SetActive(true);
                    inventoryManager.dHandler[26] = newitem.gameObject.GetComponent<DragHandler>();
                    newitem = null;
                }
                else
                {
                    ProtectedPrefs.SetInt("WaterClear", ProtectedPrefs.GetInt("WaterClear") + 1);
                }
                bob.SetActive(false);
                progressValue = 0;
                ProtectedPrefs.SetFloat("WaterFilt" + transform.position, 0);
                isCompleted = false;

                inventoryManager.dHandlerUpdate();
            }
        }

        // This shutdown also runs when the slot's parent is inactive, so the fire still goes out
        // at completion.
        if(isCompleted && fireFx.activeSelf) { fireFx.SetActive(false); waterSlot.GetComponent<Slot>().enabled = true; waterSlot.GetComponent<Slot>().SetBackgroundState(true); }
    }
}
