/*
 * Runs one cooking spot. A raw item dropped into cookSlot is taken from the saved stock and
 * swapped for a placeholder. It then cooks over about twenty seconds of frame time, after which a
 * cooked item appears in the slot and is counted into the saved stock once the slot is emptied.
 * Update drives the whole cycle each frame: first the tag-keyed branches that start and advance
 * cooking, then the completion block that hands out the cooked item and resets the cooker.
 * Progress and the chosen item survive restarts through ProtectedPrefs keys suffixed with this
 * object's world position, written on pause, on quit and at each state change, and read back in
 * Start. The fields item and newitem hold the placeholder and the cooked object, and a null check
 * on each decides whether its step still has to run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cooking : MonoBehaviour
{
    /// <summary>
    /// Shown from the first cooking frame until the cooked item leaves the slot, and shown again by
    /// Start for a finished cook; potato, shark and meat below follow the same pattern for their
    /// branches.
    /// </summary>
    public GameObject fish;
    public GameObject shark;
    public GameObject meat;
    public GameObject potato;
    /// <summary>
    /// Its activeSelf doubles as a flag, so the raw visual is switched on only once per cook and
    /// the completion reset runs only once.
    /// </summary>
    public GameObject fireFx;
    /// <summary>
    /// Only its first child is inspected: that child's tag picks which raw item to cook, and the
    /// child's absence or name decides when the cooked item has been taken.
    /// </summary>
    public Transform cookSlot;
    public Image progressUi;

    /// <summary>
    /// Runs from 0 to 1 and is the value saved under the CookState key, so a saved 1 means
    /// finished, a value between 0 and 1 means in progress, and 0 means idle.
    /// </summary>
    private float progressValue;
    /// <summary>
    /// Set when progress reaches 1 and cleared once the cooked item is handed out; while it is set,
    /// the cooking branches in Update do nothing.
    /// </summary>
    private bool isCompleted;

    /// <summary>
    /// Each pair is a placeholder prefab parented to cookSlot while cooking, plus the prefab for
    /// the cooked result.
    /// </summary>
    public GameObject fishSlot, cookedFish;
    public GameObject potatoSlot, cookedPotato;
    public GameObject sharkSlot, cookedShark;
    public GameObject meatSlot, cookedMeat;
    /// <summary>
    /// Placeholder instance in cookSlot while cooking; null means the dropped raw item has not yet
    /// been consumed, which triggers the stock decrement in Update.
    /// </summary>
    private GameObject item;
    /// <summary>
    /// Cooked instance waiting in cookSlot; null when none was spawned or after it has been handed
    /// to the inventory.
    /// </summary>
    private GameObject newitem;

    private Inventory inventoryManager;
    /// <summary>
    /// Matches the Update branch that set it: 1 for FishOb, 2 for PotatoOb, 3 for SharkOb and 4 for
    /// MeatOb. It is saved under the CurrentItem key so that Start and the completion block pick
    /// the right prefab and stock key.
    /// </summary>
    private int currentId;

    private GameMenu gm;

    /// <summary>
    /// Latch so progress is written once per GameMenu pause rather than on every paused frame.
    /// </summary>
    private bool isSaved;

    private void Awake()
    {
        // Needs an object named GameController carrying an Inventory, and one tagged UI carrying a
        // GameMenu; both are resolved here so Start and Update can use them.
        inventoryManager = (Inventory)GameObject.Find("GameController").GetComponent(typeof(Inventory));
        gm = GameObject.FindGameObjectWithTag("UI").GetComponent<GameMenu>();
    }

    private void Start()
    {
        isSaved = false;

        // Load state
        if(ProtectedPrefs.GetInt("CurrentItem" + this.transform.position) > 0)
        {
            // The keys end with the string form of transform.position, so each cooker at a
            // different position keeps its own state; a stored value of zero or below leaves
            // currentId at 0, which matches no prefab branch.
            currentId = ProtectedPrefs.GetInt("CurrentItem" + this.transform.position);
        } else { currentId = 0; }

        // Init cooking slot
        // cooking slot completed
        if(ProtectedPrefs.GetFloat("CookState" + this.transform.position) > 0)
        {
            // Exactly 1 is written only at completion, so this restores a finished cook. The slot
            // is enabled and the raw visual shown, while the cooked object is spawned later by
            // Update's completion block because newitem starts null.
            if(ProtectedPrefs.GetFloat("CookState" + this.transform.position) == 1)
            {
                cookSlot.GetComponent<Slot>().enabled = true;

                progressUi.fillAmount = 1;
                progressValue = 1;
            
                if(currentId == 1)
                {
                    fish.SetActive(true);
                } else if(currentId == 2)
                {
                    potato.SetActive(true);
                } else if(currentId == 3)
                {
                    shark.SetActive(true);
                } else if(currentId == 4)
                {
                    meat.SetActive(true);
                }

                isCompleted = true;
            } 
            // cooking slot in progress
            else
            {
                // A value between 0 and 1 resumes cooking: the placeholder is rebuilt so that item
                // is non-null and Update does not take another raw item from stock.
                progressValue = ProtectedPrefs.GetFloat("CookState" + this.transform.position);
                progressUi.fillAmount = progressValue;
                isCompleted = false;

                if(progressValue > 0 && progressValue < 1)
                {
                    if(currentId == 1)
                    {
                        item = Instantiate(fishSlot, Vector2.zero, Quaternion.identity);
                    } else if(currentId == 2)
                    {
                        item = Instantiate(potatoSlot, Vector2.zero, Quaternion.identity);
                    } else if(currentId == 3)
                    {
                        item = Instantiate(sharkSlot, Vector2.zero, Quaternion.identity);
                    } else if(currentId == 4)
                    {
                        item = Instantiate(meatSlot, Vector2.zero, Quaternion.identity);
                    }

                    // Parenting first and then zeroing the local position and setting the local
                    // scale to one puts the placeholder at the slot's origin at its own size,
                    // whatever position it was instantiated at.
                    item.transform.SetParent(cookSlot);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;

                    // Disabling the Slot component blocks the slot while cooking runs; the
                    // completion reset in Update enables it again.
                    cookSlot.GetComponent<Slot>().enabled = false;
                }
            }

            // Runs for both restored states, finished and in progress; the idle case below does
            // not call it.
            cookSlot.GetComponent<Slot>().SetBackgroundState(true);
        } else
        {
            // With no saved state, or a stored value of zero or below, all raw visuals are hidden
            // and the cooker starts idle.
            fish.SetActive(false);
            potato.SetActive(false);
            shark.SetActive(false);
            meat.SetActive(false);
            progressValue = 0;
        } 
    }


    // Delete item from inventory
    // saving
    public void CleanSlot()
    {
        // Looks only at cookSlot's first child and, for the matching raw item, deletes its stock
        // key once the stored count is zero or below; counts above zero are left unchanged. Each
        // test checks childCount first, so GetChild is never called on an empty slot.
        if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "FishOb")
        {
            // save in inventory
            if(ProtectedPrefs.GetInt("FishCatched") <= 0)
            {
                ProtectedPrefs.DeleteKey("FishCatched");

            }
        } else if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "PotatoOb")
        {
            // save in inventory
            if(ProtectedPrefs.GetInt("Potato") <= 0)
            {
                ProtectedPrefs.DeleteKey("Potato");
            }
        } else if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "SharkOb")
        {
            // save in inventory
            if(ProtectedPrefs.GetInt("SharkMeat") <= 0)
            {
                ProtectedPrefs.DeleteKey("SharkMeat");
            }
        } else if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "MeatOb")
        {
            // save in inventory
            if(ProtectedPrefs.GetInt("AnimalMeat") <= 0)
            {
                ProtectedPrefs.DeleteKey("AnimalMeat");
            }
        }
    }


    /// <summary>
    /// Stores the current progress, so an unfinished cook resumes in Start on the next run; a
    /// finished cook stores 1 and an idle one stores 0.
    /// </summary>
    private void OnApplicationQuit()
    {
        ProtectedPrefs.SetFloat("CookState" + this.transform.position, progressValue);
    }

    /// <summary>
    /// Saves both when pausing and when resuming, since pauseStatus is not checked.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        ProtectedPrefs.SetFloat("CookState" + this.transform.position, progressValue);
    }


    /// <summary>
    /// Each frame this saves once per game-menu pause, advances cooking for the tag of cookSlot's
    /// first child, then after completion spawns and hands out the cooked item and resets the
    /// cooker.
    /// </summary>
    private void Update()
    {
        // Clearing the latch on unpause lets the next pause save again.
        if(!gm.pause && isSaved)
        {
            isSaved = false;
        }

        // This only saves; the rest of Update still runs while gm.pause is set, and progress speed
        // follows Time.deltaTime alone.
        if(gm.pause && !isSaved)
        {
            ProtectedPrefs.SetFloat("CookState" + this.transform.position, progressValue);
            isSaved = true;
        }

         
        // The dropped object is recognised only by its tag. The four branches are identical apart
        // from the tag, stock key, number passed to the inventory, placeholder prefab, id and
        // visual.
        if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "FishOb")
        {
            if(!isCompleted)
            {
                // Testing 0.99 rather than 1 ends the cook on the frame that comes close, and
                // snapping to 1 makes the saved value match the finished test in Start. Unity
                // destroys the placeholder only after this frame, so the slot still has a child
                // until then.
                if(progressValue >= 0.99)
                {
                    progressValue = 1f;
                    Destroy(item);
                    ProtectedPrefs.SetFloat("CookState" + this.transform.position, 1f);
                    isCompleted = true;
                } else
                {
                    // The stock key is decremented only when item is null, which happens on the
                    // first frame after a raw item is dropped. A count of 1 deletes the key and
                    // removes the entry; otherwise the count drops by one, for example from 3 to
                    // 2. The panel is then updated, or the inventory if AddNewToItemsPanel returns
                    // false.
                    if(item == null)
                    {
                        // save in inventory
                        if(ProtectedPrefs.GetInt("FishCatched") == 1)
                        {
                            ProtectedPrefs.DeleteKey("FishCatched");
                            inventoryManager.RemoveItem(27);
                        } else
                        {
                            ProtectedPrefs.SetInt("FishCatched", ProtectedPrefs.GetInt("FishCatched") - 1);
                            if(!inventoryManager.AddNewToItemsPanel(27, ProtectedPrefs.GetInt("FishCatched")))
                            {
                                inventoryManager.AddNewItemInInventory(27, ProtectedPrefs.GetInt("FishCatched"));
                            }
                        }

                        // destroy slot
                        Destroy(cookSlot.GetChild(0).gameObject);

                        // spawn new
                        item = Instantiate(fishSlot, Vector2.zero, Quaternion.identity);
                        // After the dropped object is destroyed, the placeholder becomes the
                        // cooking object in cookSlot, and a non-null item stops further stock
                        // decrements for this cook.
                        item.transform.SetParent(cookSlot);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;

                        // block slot
                        cookSlot.GetComponent<Slot>().enabled = false;

                        // set id
                        ProtectedPrefs.SetInt("CurrentItem" + this.transform.position, 1);
                        // The id is both saved and kept, so that a restart and the completion
                        // block know which cooked prefab and stock key belong to this cook.
                        currentId = 1;

                        // update inventory slots
                        inventoryManager.dHandlerUpdate();
                    }

                    // time
                    progressValue += Time.deltaTime / 20f;

                    // Progress grows by deltaTime/20 per frame, so about 20 seconds to full. At 60
                    // frames per second each frame adds about 0.00083, and 0.99 is reached after
                    // about 19.8 seconds.
                    progressUi.fillAmount = progressValue;
                }

                // An inactive fireFx marks the first cooking frame, so the fire and the raw visual
                // are switched on once rather than every frame.
                if(!fireFx.activeSelf)
                {
                    fireFx.SetActive(true);
                    fish.SetActive(true);
                }
            }
        } else if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "PotatoOb")
        {
            if(!isCompleted)
            {
                // Same finish as the FishOb branch: snap to 1, drop the placeholder, save 1 and
                // mark complete.
                if(progressValue >= 0.99)
                {
                    progressValue = 1f;
                    Destroy(item);
                    ProtectedPrefs.SetFloat("CookState" + this.transform.position, 1f);
                    isCompleted = true;
                } else
                {
                    // Same one-time stock decrement as the FishOb branch, using the Potato key and
                    // the number 8.
                    if(item == null)
                    {
                        // save in inventory
                        if(ProtectedPrefs.GetInt("Potato") == 1)
                        {
                            ProtectedPrefs.DeleteKey("Potato");
                            inventoryManager.RemoveItem(8);
                        } else
                        {
                            ProtectedPrefs.SetInt("Potato", ProtectedPrefs.GetInt("Potato") - 1);
                            if(!inventoryManager.AddNewToItemsPanel(8, ProtectedPrefs.GetInt("Potato")))
                            {
                                inventoryManager.AddNewItemInInventory(8, ProtectedPrefs.GetInt("Potato"));
                            }
                        }

                        // destroy slot
                        Destroy(cookSlot.GetChild(0).gameObject);

                        // spawn new
                        item = Instantiate(potatoSlot, Vector2.zero, Quaternion.identity);
                        item.transform.SetParent(cookSlot);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;

                        // block slot
                        cookSlot.GetComponent<Slot>().enabled = false;

                        // set id
                        ProtectedPrefs.SetInt("CurrentItem" + this.transform.position, 2);
                        // The id 2 routes the completion block to cookedPotato and the
                        // PotatoCooked key.
                        currentId = 2;

                        // update inventory slots
                        inventoryManager.dHandlerUpdate();
                    }

                    // time
                    progressValue += Time.deltaTime / 20f;

                    progressUi.fillAmount = progressValue;
                }

                if(!fireFx.activeSelf)
                {
                    fireFx.SetActive(true);
                    potato.SetActive(true);
                }
            }
        } else if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "SharkOb")
        {
            if(!isCompleted)
            {
                // Same finish as the FishOb branch, for the SharkOb tag.
                if(progressValue >= 0.99)
                {
                    progressValue = 1f;
                    Destroy(item);
                    ProtectedPrefs.SetFloat("CookState" + this.transform.position, 1f);
                    isCompleted = true;
                } else
                {
                    if(item == null)
                    {
                        // save in inventory
                        if(ProtectedPrefs.GetInt("SharkMeat") == 1)
                        {
                            ProtectedPrefs.DeleteKey("SharkMeat");
                            // A count of exactly 1 removes the entry outright rather than writing
                            // a zero count.
                            inventoryManager.RemoveItem(30);
                        } else
                        {
                            ProtectedPrefs.SetInt("SharkMeat", ProtectedPrefs.GetInt("SharkMeat") - 1);
                            if(!inventoryManager.AddNewToItemsPanel(30, ProtectedPrefs.GetInt("SharkMeat")))
                            {
                                inventoryManager.AddNewItemInInventory(30, ProtectedPrefs.GetInt("SharkMeat"));
                            }
                        }

                        // destroy slot
                        Destroy(cookSlot.GetChild(0).gameObject);

                        // spawn new
                        item = Instantiate(sharkSlot, Vector2.zero, Quaternion.identity);
                        item.transform.SetParent(cookSlot);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;

                        // block slot
                        cookSlot.GetComponent<Slot>().enabled = false;

                        // set id
                        ProtectedPrefs.SetInt("CurrentItem" + this.transform.position, 3);
                        currentId = 3;

                        // update inventory slots
                        inventoryManager.dHandlerUpdate();
                    }

                    // time
                    progressValue += Time.deltaTime / 20f;

                    progressUi.fillAmount = progressValue;
                }

                if(!fireFx.activeSelf)
                {
                    fireFx.SetActive(true);
                    shark.SetActive(true);
                }
            }
        } else if(cookSlot.childCount > 0 && cookSlot.GetChild(0).transform.tag == "MeatOb")
        {
            if(!isCompleted)
            {
                // Same finish as the FishOb branch, for the MeatOb tag.
                if(progressValue >= 0.99)
                {
                    progressValue = 1f;
                    Destroy(item);
                    ProtectedPrefs.SetFloat("CookState" + this.transform.position, 1f);
                    isCompleted = true;
                } else
                {
                    if(item == null)
                    {
                        // save in inventory
                        if(ProtectedPrefs.GetInt("AnimalMeat") == 1)
                        {
                            ProtectedPrefs.DeleteKey("AnimalMeat");
                            inventoryManager.RemoveItem(72);
                        } else
                        {
                            ProtectedPrefs.SetInt("AnimalMeat", ProtectedPrefs.GetInt("AnimalMeat") - 1);
                            // As in the other branches, a false result from the panel call falls
                            // back to adding the entry to the inventory.
                            if(!inventoryManager.AddNewToItemsPanel(72, ProtectedPrefs.GetInt("AnimalMeat")))
                            {
                                inventoryManager.AddNewItemInInventory(72, ProtectedPrefs.GetInt("AnimalMeat"));
                            }
                        }

                        // destroy slot
                        Destroy(cookSlot.GetChild(0).gameObject);

                        // spawn new
                        item = Instantiate(meatSlot, Vector2.zero, Quaternion.identity);
                        item.transform.SetParent(cookSlot);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;

                        // block slot
                        cookSlot.GetComponent<Slot>().enabled = false;

                        // set id
                        ProtectedPrefs.SetInt("CurrentItem" + this.transform.position, 4);
                        currentId = 4;

                        // update inventory slots
                        inventoryManager.dHandlerUpdate();
                    }

                    // time
                    progressValue += Time.deltaTime / 20f;

                    progressUi.fillAmount = progressValue;
                }

                if(!fireFx.activeSelf)
                {
                    fireFx.SetActive(true);
                    meat.SetActive(true);
                }
            }
        }


        
        // Runs only after completion and only while cookSlot's parent is active in itself, so the
        // cooked item is spawned and handed out only then. Otherwise the last block below still
        // puts out the fire.
        if(isCompleted && cookSlot.transform.parent.gameObject.activeSelf)
        {
            // The fireFx check makes this reset run once. The fire goes out, and the slot is
            // enabled so the cooked item can be dragged out.
            if(isCompleted && fireFx.activeSelf)
            {
                fireFx.SetActive(false);

                cookSlot.GetComponent<Slot>().enabled = true;

                cookSlot.GetComponent<Slot>().SetBackgroundState(true);
            }

            // add cooked item
            if(newitem == null)
            {
                // A cooked object is spawned only while its stock count is zero or below, with
                // child 0 hidden until hand-off. If some are already held, nothing is spawned, and
                // once the slot is empty the block below simply adds one to the count.
                if(currentId == 1)
                {
                    // try take item when one is already taken
                    if(ProtectedPrefs.GetInt("Fish") <= 0)
                    {
                        newitem = Instantiate(cookedFish, Vector3.zero, Quaternion.identity);
                        newitem.transform.GetChild(0).gameObject.SetActive(false);
                        newitem.transform.SetParent(cookSlot);
                        newitem.transform.localPosition = Vector3.zero;
                        newitem.transform.localScale = Vector3.one;
                    }
                } else if(currentId == 2)
                {
                    // try take item when one is already taken
                    if(ProtectedPrefs.GetInt("PotatoCooked") <= 0)
                    {
                        newitem = Instantiate(cookedPotato, Vector3.zero, Quaternion.identity);
                        newitem.transform.GetChild(0).gameObject.SetActive(false);
                        newitem.transform.SetParent(cookSlot);
                        newitem.transform.localPosition = Vector3.zero;
                        newitem.transform.localScale = Vector3.one;
                    }
                } else if(currentId == 3)
                {
                    // try take item when one is already taken
                    if(ProtectedPrefs.GetInt("SharkCooked") <= 0)
                    {
                        newitem = Instantiate(cookedShark, Vector3.zero, Quaternion.identity);
                        newitem.transform.GetChild(0).gameObject.SetActive(false);
                        newitem.transform.SetParent(cookSlot);
                        newitem.transform.localPosition = Vector3.zero;
                        newitem.transform.localScale = Vector3.one;
                    }
                } else if(currentId == 4)
                {
                    // try take item when one is already taken
                    if(ProtectedPrefs.GetInt("AnimalMeatCooked") <= 0)
                    {
                        newitem = Instantiate(cookedMeat, Vector3.zero, Quaternion.identity);
                        newitem.transform.GetChild(0).gameObject.SetActive(false);
                        newitem.transform.SetParent(cookSlot);
                        newitem.transform.localPosition = Vector3.zero;
                        newitem.transform.localScale = Vector3.one;
                    }
                }
            }

            // move to inventory
            if((cookSlot.childCount == 0 || cookSlot.GetChild(0).gameObject.name == "FishCatched(Clone)" ||
                cookSlot.GetChild(0).gameObject.name == "Potato(Clone)" ||
                cookSlot.GetChild(0).gameObject.name == "SharkMeat(Clone)" ||
                cookSlot.GetChild(0).gameObject.name == "AnimalMeat(Clone)"))
            {
                // Hand-off waits until the slot is empty or its first child has one of the listed
                // instance names. A spawned cooked object that is dragged out empties the slot,
                // and its count goes from 0 to 1; with a count already above zero the count just
                // grows, for example from 2 to 3.
                if(currentId == 1)
                {
                    // try to take item when one is already taken
                    if(ProtectedPrefs.GetInt("Fish") <= 0)
                    {
                        // save in inventory
                        ProtectedPrefs.SetInt("Fish", 1);

                        // newitem here is the object spawned above while the count was zero.
                        // Showing child 0, registering its DragHandler at the listed dHandler
                        // index and clearing the field hands it to the inventory.
                        newitem.transform.GetChild(0).gameObject.SetActive(true);
                        inventoryManager.dHandler[28] = newitem.gameObject.GetComponent<DragHandler>();
                        newitem = null;
                    } else
                    {
                        ProtectedPrefs.SetInt("Fish", ProtectedPrefs.GetInt("Fish") + 1);
                    }

                    // Hiding the raw visual ends the cooking display for this cook.
                    fish.SetActive(false);
                } else if(currentId == 2)
                {
                    // try to take item when one is already taken
                    if(ProtectedPrefs.GetInt("PotatoCooked") <= 0)
                    {
                        // save in inventory
                        ProtectedPrefs.SetInt("PotatoCooked", 1);

                        newitem.transform.GetChild(0).gameObject.SetActive(true);
                        inventoryManager.dHandler[29] = newitem.gameObject.GetComponent<DragHandler>();
                        newitem = null;
                    } else
                    {
                        ProtectedPrefs.SetInt("PotatoCooked", ProtectedPrefs.GetInt("PotatoCooked") + 1);
                    }

                    potato.SetActive(false);
                } else if(currentId == 3)
                {
                    // try to take item when one is already taken
                    if(ProtectedPrefs.GetInt("SharkCooked") <= 0)
                    {
                        // save in inventory
                        ProtectedPrefs.SetInt("SharkCooked", 1);

                        newitem.transform.GetChild(0).gameObject.SetActive(true);
                        inventoryManager.dHandler[31] = newitem.gameObject.GetComponent<DragHandler>();
                        newitem = null;
                    } else
                    {
                        ProtectedPrefs.SetInt("SharkCooked", ProtectedPrefs.GetInt("SharkCooked") + 1);
                    }

                    shark.SetActive(false);
                } else if(currentId == 4)
                {
                    // try to take item when one is already taken
                    if(ProtectedPrefs.GetInt("AnimalMeatCooked") <= 0)
                    {
                        // save in inventory
                        ProtectedPrefs.SetInt("AnimalMeatCooked", 1);

                        newitem.transform.GetChild(0).gameObject.SetActive(true);
                        inventoryManager.dHandler[73] = newitem.gameObject.GetComponent<DragHandler>();
                        newitem = null;
                    } else
                    {
                        ProtectedPrefs.SetInt("AnimalMeatCooked", ProtectedPrefs.GetInt("AnimalMeatCooked") + 1);
                    }

                    meat.SetActive(false);
                }

                // save cooking slot
                progressValue = 0;
                // Resetting progress and the saved state to 0 returns the cooker to idle, so Start
                // treats it as empty on a later run; currentId keeps its value until the next cook
                // sets it.
                ProtectedPrefs.SetFloat("CookState" + this.transform.position, 0);
                isCompleted = false;

                // Called after the stock count and dHandler entry change, so the inventory slots
                // reflect the new cooked item.
                inventoryManager.dHandlerUpdate();
            }
        }

        // disable when off
        if(isCompleted && fireFx.activeSelf)
        {
            fireFx.SetActive(false);

            cookSlot.GetComponent<Slot>().enabled = true;

            cookSlot.GetComponent<Slot>().SetBackgroundState(true);
        }
    }
}
