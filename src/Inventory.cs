/*
 * Keeps the player's item bar and backpack grid as UI slot children. Each filled slot holds an
 * instantiated prefab whose Slot ID is an index into itemsPrefabs. Items enter through
 * AddNewToItemsPanel or AddNewItemInInventory and are removed by ID from both panels. Their IDs
 * are stored in ProtectedPrefs under per-slot keys and rebuilt in Awake. Tapping a bar slot runs
 * ItemPanelSelect, which calls ResetButtons to put away whatever is held, then equips a tool,
 * enters building mode, or eats or drinks from counters kept in ProtectedPrefs. Update keeps the
 * hammer button and Building.isBuilding in step, clears the hands on entering water and saves once
 * per pause, while a repeating timer and the application callbacks also save.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Awake looks up GameObjects tagged UI, Water, MainCamera and Player and reads a component from
/// each, so if any of them is missing Awake throws. Crafting is fetched from this same GameObject.
/// </summary>
public class Inventory : MonoBehaviour
{
    AdsButtonCtrl abc;

    public GameObject inventoryPanel;
    public GameObject buttonsPanel;
    public GameObject statsPanel;
    public GameObject craftsPanel;
    /// <summary>
    /// The quick bar. Each child is one slot with a Slot component, and a slot counts as filled
    /// when it has a child of its own. Child index i is the suffix of the "ItemsPanelSlot" save
    /// key.
    /// </summary>
    [SerializeField] Transform itemPanel = null;
    /// <summary>
    /// The backpack grid, laid out the same way as the bar. Child index i is the suffix of the
    /// "Inventory" save key, and the first empty child always receives a newly added item.
    /// </summary>
    [SerializeField] Transform slotsPanel = null;

    /// <summary>
    /// Action buttons shown for the held item. ResetButtons hides every one of them except
    /// hammerButton, which Update shows or hides from Building.isBuilding and the hook button.
    /// </summary>
    [Header("UI BUTTONS:")]
    public GameObject hookButton;
    public GameObject hammerButton;
    public GameObject crowbarButton;
    public GameObject axeButton;
    public GameObject spearButton;
    public GameObject rifleButton;
    public GameObject tvButton;
    public GameObject knifeButton;
    public GameObject unlockerButton;
    public GameObject doorButton;
    public GameObject engineButton;
    public GameObject generatorButton;
    public GameObject binocularButton;


    /// <summary>
    /// Objects shown in the player's hands. ResetButtons hides every one of these GameObjects, so
    /// equipping anything first clears all of them. The four sprites are swapped onto child 0's
    /// Image of the spear and hook buttons.
    /// </summary>
    [Header("GO IN HANDS:")]
    public GameObject hammerObject;
    public GameObject crowbarObject;
    public GameObject axeObject;
    public GameObject spearObject;
    public GameObject spearBooObject;
    public GameObject glassObject;
    public GameObject fishObject;
    public GameObject fishRodObject;
    public GameObject torchObject;
    public GameObject rifleObject;
    public GameObject boat_lObject;
    public GameObject boat_rObject;
    public GameObject knife_lObject;
    public GameObject knife_rObject;
    public Sprite spearDefault;
    public Sprite spearHalloween;
    public Sprite hookDefault;
    public Sprite hookHalloween;
    /// <summary>
    /// Cases 0 and 44 of ItemPanelSelect set hookType to 0 or 1.
    /// </summary>
    public Hook hookController;
    /// <summary>
    /// Hit effects placed by WeaponAttack on trees. woodHit is parented to the tree and destroyed
    /// after half a second; woodSparks is only instantiated.
    /// </summary>
    public Transform woodHit;
    public Transform woodSparks;
    /// <summary>
    /// May be left unassigned; WeaponAttack checks it for null and then spawns no blood.
    /// </summary>
    public GameObject blood;

    [Header("INVENTORY ITEMS:")]
    public GameObject[] itemsPrefabs;
    /// <summary>
    /// Guard for AddNewItemInInventory. While true, a further call does nothing, and inside the
    /// loop it stops a second empty slot from being filled.
    /// </summary>
    bool added;
    /// <summary>
    /// Latch so that ResetButtons runs once per entry into water rather than every frame.
    /// </summary>
    bool checkWater;

    /// <summary>
    /// Latch so that Update saves once per pause and not every paused frame.
    /// </summary>
    bool isSaved;
    /// <summary>
    /// 0 means no spear is ready, 1 the regular spear (item 11), 2 the Halloween spear (item 42).
    /// ResetButtons sets it back to 0, which makes SpearAttack deal no damage.
    /// </summary>
    int spearIndex;
    Building buildManager;
    Transform cam;
    AnimationManager animationManager;
    PlayerStats playerStats;
    Water waterScript;
    GameMenu gm;
    Crafting craftingManager;
    ItemAbserb iAbserb;
    DialogueManager dialogManager;

    // Обработчик точечного перетаскивания
    [HideInInspector] public DragHandler[] dHandler;

    /// <summary>
    /// Order matters here. dHandler must exist before any Add call, because both Add methods end in
    /// dHandlerUpdate, which loops over it. The first-run items are placed before loading, and the
    /// loaders skip filled slots.
    /// </summary>
    void Awake()
    {
        abc = GetComponent<AdsButtonCtrl>();
        gm = GameObject.FindGameObjectWithTag("UI").GetComponent<GameMenu>();
        waterScript = GameObject.FindGameObjectWithTag("Water").GetComponent<Water>();
        cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        animationManager = GameObject.FindGameObjectWithTag("Player").GetComponent<AnimationManager>();
        buildManager = GameObject.FindGameObjectWithTag("Player").GetComponent<Building>();
        // Takes child index 1 of the Player transform, so this depends on the order of that
        // hierarchy.
        iAbserb = GameObject.FindGameObjectWithTag("Player").transform.GetChild(1).GetComponent<ItemAbserb>();
        craftingManager = GetComponent<Crafting>();
        dialogManager = FindObjectOfType<DialogueManager>();
        spearIndex = 0;
        // One entry per prefab, indexed by item ID as RemoveItem shows.
        dHandler = new DragHandler[itemsPrefabs.Length];
        // First-run check. A missing "Hook" key or a stored 0 both count as a fresh game, and this
        // block sets "Hook" to 1 so it runs only once.
        if (!ProtectedPrefs.HasKey("Hook") || ProtectedPrefs.GetInt("Hook") == 0)
        {
            ProtectedPrefs.SetInt("Hook", 1);
            // The starter hook (item 0) goes into the first empty bar slot.
            AddNewToItemsPanel(0, 1);

            // Seed the resource counters that other code reads by these key names.
            ProtectedPrefs.SetInt("Leaves", 20);
            ProtectedPrefs.SetInt("Wood", 5);
            ProtectedPrefs.SetInt("BigWood", 5);
            ProtectedPrefs.SetInt("Metal", 5);
            ProtectedPrefs.SetInt("Ropes", 3);
            // Each call fills the next empty backpack slot, so items 3, 4, 5, 7 and 9 end up in
            // the first five empty slots in that order.
            AddNewItemInInventory(3, 1);
            AddNewItemInInventory(4, 1);
            AddNewItemInInventory(5, 1);
            AddNewItemInInventory(7, 1);
            AddNewItemInInventory(9, 1);
        }
        // Restores saved slots. Slots already holding the starter items are skipped rather than
        // overwritten.
        LoadItemsPanel();
        LoadInventory();
        // Если уже сидим в воде
        checkWater = false;
    }

    void Start()
    {
        // Fetched here rather than in Awake. The food cases of ItemPanelSelect and the pause save
        // in Update read playerStats, so they need Start to have run.
        playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
        // Called by method name after 5 seconds and then every 5 seconds. Only the backpack is
        // saved this way; the bar is saved on pause, quit and focus changes.
        InvokeRepeating("SaveInventory", 5f, 5f);
    }

    /// <summary>
    /// Puts item _id into the first empty backpack slot. _count only appears in the log line. With
    /// no empty slot nothing is added and the caller gets no signal.
    /// </summary>
    public void AddNewItemInInventory(int _id, int _count)
    {
        if (added == false)
        {
            added = true;
            for (int i = 0; i < slotsPanel.childCount; i++)
            {
                // After the first placement added is false, so later empty slots fail this test.
                // Example: slots 0 and 1 are full and 2 is empty, so the item goes to slot 2 and
                // slots 3 onward are left alone.
                if (slotsPanel.GetChild(i).childCount == 0 && added == true)
                {
                    GameObject item = Instantiate(itemsPrefabs[_id], Vector2.zero, Quaternion.identity);
                    // SetParent keeps the world transform by default, which changes the local
                    // scale under a scaled canvas. The next line resets it to one so the icon fits
                    // the slot.
                    item.transform.SetParent(slotsPanel.GetChild(i));
                    item.transform.localScale = Vector3.one;
                    // RemoveItem turns the same background state off again when the slot is
                    // emptied.
                    slotsPanel.GetChild(i).GetComponent<Slot>().SetBackgroundState(true);
                    dHandlerUpdate();
                    print("Add to inventory: " + itemsPrefabs[_id].name + " id: " + _id + " count: " + _count + " Slot: " + i);
                    added = false;
                }
            }
            // Also clears the flag when the grid had no empty slot, so the next call is not
            // blocked.
            added = false;
        }
    }
    /// <summary>
    /// Returns true once item _id sits in the first empty bar slot, and false if the bar is full.
    /// Cases 10 and 26 use a false result to fall back to AddNewItemInInventory.
    /// </summary>
    public bool AddNewToItemsPanel(int _id, int _count)
    {
        for (int i = 0; i < itemPanel.childCount; i++)
        {
            if (itemPanel.GetChild(i).childCount == 0)
            {
                GameObject item = Instantiate(itemsPrefabs[_id], Vector2.zero, Quaternion.identity);
                item.transform.SetParent(itemPanel.GetChild(i));
                item.transform.localScale = Vector3.one;
                itemPanel.GetChild(i).GetComponent<Slot>().SetBackgroundState(true);
                dHandlerUpdate();
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Removes every slot holding _id in both the backpack and the bar, not just the first. It also
    /// deletes each slot's save key, so a reload before the next save cannot bring the item back.
    /// </summary>
    public void RemoveItem(int _id)
    {
        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            if (slotsPanel.GetChild(i).childCount > 0 && slotsPanel.GetChild(i).GetComponent<Slot>().ID == _id)
            {
                ProtectedPrefs.DeleteKey("Inventory" + i);
                slotsPanel.GetChild(i).GetComponent<Slot>().SetBackgroundState(false);
                // Destroy takes effect at the end of the frame, so the slot still reports a child
                // until then.
                Destroy(slotsPanel.GetChild(i).GetComponent<Slot>().item.gameObject);
                // dHandler is indexed by item ID, so every match clears the same entry before the
                // remaining handlers refresh.
                dHandler[_id] = null;
                dHandlerUpdate();
            }
        }
        for (int i = 0; i < itemPanel.childCount; i++)
        {
            if (itemPanel.GetChild(i).childCount > 0 && itemPanel.GetChild(i).GetComponent<Slot>().ID == _id)
            {
                ProtectedPrefs.DeleteKey("ItemsPanelSlot" + i);
                itemPanel.GetChild(i).GetComponent<Slot>().SetBackgroundState(false);
                Destroy(itemPanel.GetChild(i).GetComponent<Slot>().item.gameObject);
                dHandler[_id] = null;
                dHandlerUpdate();
            }
        }
    }
    /// <summary>
    /// Writes each filled slot's item ID under "Inventory" plus the slot index, for example
    /// "Inventory3" = 10 when slot 3 holds item 10. Empty slots have their key deleted so an old ID
    /// is not reloaded into them.
    /// </summary>
    public void SaveInventory()
    {
        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            if (slotsPanel.GetChild(i).childCount > 0)
            {
                ProtectedPrefs.SetInt("Inventory" + i, slotsPanel.GetChild(i).GetComponent<Slot>().ID);
            }
            else
            {
                ProtectedPrefs.DeleteKey("Inventory" + i);
            }
        }
    }
    /// <summary>
    /// Rebuilds items from the "Inventory" keys into slots that are still empty. A stored ID must
    /// be below itemsPrefabs.Length or the array index throws.
    /// </summary>
    public void LoadInventory()
    {
        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            if (ProtectedPrefs.HasKey("Inventory" + i) && slotsPanel.GetChild(i).childCount == 0)
            {
                GameObject item = Instantiate(itemsPrefabs[ProtectedPrefs.GetInt("Inventory" + i)], Vector2.zero, Quaternion.identity);
                item.transform.SetParent(slotsPanel.GetChild(i));
            }
        }
    }
    /// <summary>
    /// Damage depends on which spear was selected. With spearIndex 1 the spear model is shown and
    /// 15 damage is dealt, and with 2 the Halloween model is shown and 20 damage is dealt. With 0
    /// only the animation is set.
    /// </summary>
    public void SpearAttack()
    {
        // 长矛
        if (spearIndex == 1)
        {
            if (spearObject.activeSelf == false)
            {
                spearObject.SetActive(true);
            }
            WeaponAttack(15);
        }
        else if (spearIndex == 2) // 万圣节
        {
            if (spearBooObject.activeSelf == false)
            {
                spearBooObject.SetActive(true);
            }
            WeaponAttack(20);
        }
        // Runs for every spearIndex, so after ResetButtons (index 0) the spear animation still
        // plays without a raycast.
        animationManager.animationState = animationManager.Spear;
    }

    /// <summary>
    /// Plays the HammerBuild animation state and attacks for 8 damage. The tree branch of
    /// WeaponAttack only passes while axeButton is active.
    /// </summary>
    public void AxeAttack()
    {
        // 斧子
        animationManager.animationState = animationManager.HammerBuild;
        WeaponAttack(8);
        return;
    }
    /// <summary>
    /// Casts rays along the main camera's forward direction and applies the first matching hit in
    /// order: shark, Default-layer enemy, then tree. The shark ray starts at spearObject's position
    /// whichever weapon called, and reaches 5 units on layer 12. The other two rays start at the
    /// camera and reach 1.2 units.
    /// </summary>
    private void WeaponAttack(int dmg)
    {
        // 射线检测
        Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        // spear 长矛。检测鲨鱼，距离5f
        if (Physics.Raycast(spearObject.transform.position, forward, out hit, 5f, 1 << 12))
        {
            // Shark health and the hit counter are static fields on SharkAI, so a hit changes them
            // for every SharkAI instance.
            SharkAI.health -= dmg;
            SharkAI.spearCount++;
            if (blood != null)
            {
                var bd = Instantiate(blood, hit.point, blood.transform.rotation);
                print("攻击鲨鱼的blood"+ bd.name);
            }
        }
        // 检测Default层的东西   条件：1.2f距离
        else if (Physics.Raycast(cam.position, forward, out hit, 1.2f, 1))
        {
            // Because this is an else-if chain, any Default-layer collider within 1.2 units stops
            // the tree check even when its tag is not Enemy.
            if (hit.transform.tag == "Enemy")
            {
                // An object tagged Enemy must carry AnimalAI, or this line throws.
                hit.transform.gameObject.GetComponent<AnimalAI>().SetDamage(dmg);

                if (blood != null)
                {
                    Instantiate(blood, hit.point, blood.transform.rotation);
                }
            }
        }
        else if (Physics.Raycast(cam.position, forward, out hit, 1.2f, 1 << 18) && axeButton.activeSelf) // Tree == 18
        {
            // The ray was limited to layer 18, and the tag is checked as well. The whole branch
            // only runs while the axe button is shown.
            if (hit.transform.tag == "Tree")
            {
                hit.transform.gameObject.GetComponent<PalmTree>().TreeChop();
                // Rotates the effect's up axis onto the surface normal so it lies flat on the
                // bark.
                Quaternion q = Quaternion.FromToRotation(Vector3.up, hit.normal);
                // The effects appear only when the hit collider's physic material has a static
                // friction of exactly 0.55. The chop itself happens either way.
                if (hit.collider.material.staticFriction == 0.55f)
                {
                    // Pushing the effect 0.001 units along the normal places it just off the
                    // surface. The sparks use 0.01.
                    Transform g = Instantiate(woodHit, hit.point + hit.normal * 0.001f, q);
                    // Parenting makes the mark follow the tree, and it is destroyed after 0.5
                    // seconds.
                    g.parent = hit.transform;
                    Destroy(g.gameObject, 0.5f);
                    Instantiate(woodSparks, hit.point + hit.normal * 0.01f, q);
                }
            }
        }
    }
    /// <summary>
    /// slotID must be a valid child index of the bar. Each case runs ResetButtons before its own
    /// setup, because ResetButtons would otherwise undo the setup. Cases 11, 32 and 42 read the
    /// current state first so that a second tap puts the item away.
    /// </summary>
    public void ItemPanelSelect(int slotID)
    {
        // 利爪
        if (knifeButton.activeSelf || unlockerButton.activeSelf)
        {
            // While the knife or unlocker button is shown, bar taps are ignored completely,
            // including the dHandlerUpdate at the end.
            return;
        }

        // Items are used only from a filled slot and only on land. Tapping an empty slot does
        // nothing apart from the handler refresh.
        if (itemPanel.GetChild(slotID).childCount > 0 && !waterScript.isWater)
        {
            if (iAbserb != null)
            {
                iAbserb.HideButton();
            }
            // The Slot's ID is the itemsPrefabs index of the item in that slot.
            var itemID = itemPanel.GetChild(slotID).GetComponent<Slot>().ID;
            switch (itemID)
            {
                case 0:
                    // 鱼钩
                    ResetButtons();
                    // This reads PlayerPrefs, not ProtectedPrefs. GetInt returns 0 for a missing
                    // key, so the tutorial step also runs before "OverGuide" was ever set.
                    if (PlayerPrefs.GetInt("OverGuide") == 0)
                    {
                        Tutorial.instance.OnShowNextGuide();
                    }
                    hookButton.SetActive(true);
                    hookButton.transform.GetChild(0).GetComponent<Image>().sprite = hookDefault;
                    // The Halloween hook (case 44) sets hookType to 1 and uses the other sprite.
                    hookController.hookType = 0;
                    break;
                case 2:
                    // 斧子
                    ResetButtons();
                    axeButton.SetActive(true);
                    axeObject.SetActive(true);
                    break;
                // Eating needs at least one "Potato" and hunger under 90. Example: hunger 88 with
                // 3 potatoes leaves 2 potatoes and hunger 93. At 90 or more the "Hungry" message
                // shows instead. With no potatoes the tap only clears the hands.
                case 8:
                    // 土豆
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("Potato") >= 1)
                    {
                        if (playerStats.currentHungry < 90f)
                        {
                            ProtectedPrefs.SetInt("Potato", ProtectedPrefs.GetInt("Potato") - 1);
                            playerStats.currentHungry += 5f;
                            AudiosManager.instance.PlayingSound("Eat");
                            // The message is added after a successful raw meal; the cooked potato
                            // (case 29) shows none.
                            MessageArray.message.Add(Localization.GetText("NeedCook"));
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                // Shows the glass and tries to fill one "WaterBob" unit with sea water. The ray
                // reaches 7 units and skips layer 11.
                case 10:
                    // 水桶
                    ResetButtons();
                    glassObject.SetActive(true);
                    if (Physics.Raycast(cam.position, cam.forward, out RaycastHit waterHit, 7, ~(1 << 11)))
                    {
                        // Needs both a collider tagged Water and at least one "WaterBob". Example:
                        // WaterBob 2 and WaterSea 0 become 1 and 1, and item 25 is added.
                        if (waterHit.collider.tag == "Water" && ProtectedPrefs.GetInt("WaterBob") >= 1)
                        {
                            animationManager.animationState = animationManager.GetWater;
                            ProtectedPrefs.SetInt("WaterBob", ProtectedPrefs.GetInt("WaterBob") - 1);
                            // Only the first unit of sea water, when the counter goes from 0 to 1,
                            // adds item 25. Later units just raise the count.
                            if (ProtectedPrefs.GetInt("WaterSea") > 0)
                            {
                                ProtectedPrefs.SetInt("WaterSea", ProtectedPrefs.GetInt("WaterSea") + 1);
                            }
                            else
                            {
                                ProtectedPrefs.SetInt("WaterSea", 1);
                                // The bar is tried first, and the backpack is used only when every
                                // bar slot is taken.
                                if (AddNewToItemsPanel(25, 1) == false)
                                {
                                    AddNewItemInInventory(25, 1);
                                }
                            }
                            // Quest 5 advances to 8, with NeedQuest 9.
                            if (ProtectedPrefs.GetInt("Quest") == 5)
                            {
                                ProtectedPrefs.SetInt("Quest", 8);
                                ProtectedPrefs.SetInt("NeedQuest", 9);
                            }
                        }
                    }
                    else
                    {
                        // This runs only when the ray hits nothing within 7 units. Hitting a
                        // collider that is not water gives no message.
                        MessageArray.message.Add(Localization.GetText("WaterLook"));
                    }
                    break;
                case 11:
                    // 长矛按钮
                    // Selecting the equipped spear again puts it away; read before ResetButtons.
                    bool spearEquipped = spearButton.activeSelf && spearIndex == 1;
                    ResetButtons();
                    // After a put-away the index stays 1 but the button is hidden. The next tap
                    // therefore reads spearEquipped as false and equips again.
                    spearIndex = 1;
                    spearButton.transform.GetChild(0).GetComponent<Image>().sprite = spearDefault;
                    if (spearEquipped)
                    {
                        spearButton.SetActive(false);
                        spearObject.SetActive(false);
                        spearBooObject.SetActive(false);
                        animationManager.animationState = animationManager.Idle;
                    }
                    else
                    {
                        // The spear model itself is shown on the first SpearAttack, not here.
                        spearButton.SetActive(true);
                    }
                    break;
                // While the rod is already out, the tap does nothing at all, not even
                // ResetButtons. Otherwise the rod appears only if the 15-unit ray, which skips
                // layer 11, hits a collider tagged Water.
                case 12:
                    // 钓鱼竿
                    if (fishRodObject.activeSelf == false)
                    {
                        ResetButtons();
                        if (Physics.Raycast(cam.position, cam.forward, out RaycastHit hit, 15, ~(1 << 11)))
                        {
                            if (hit.collider.tag == "Water")
                            {
                                fishRodObject.SetActive(true);
                                // FishingRod.fishing is a static flag, so this sets fishing state
                                // outside this object.
                                FishingRod.fishing = true;
                                animationManager.animationState = animationManager.Fishing;
                            }
                        }
                        else
                        {
                            // As with the bucket, the message shows only when the ray hits
                            // nothing. A non-water hit does nothing.
                            MessageArray.message.Add(Localization.GetText("WaterLook"));
                        }
                    }
                    break;
                // Every build item follows this pattern. ResetButtons comes first because it
                // clears Building.isBuilding, and then building mode is set with a build index.
                // The index differs from the item ID and does not follow its order: 13→0, 14→1,
                // 15→2, 16→7, 17→3, 18→10.
                case 13:
                    // 柴堆
                    ResetButtons();
                    hammerObject.SetActive(true);
                    // Update keeps hammerButton visible while this stays true and the hook button
                    // is hidden.
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(0);
                    break;
                case 14:
                    // 单间屋子
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(1);
                    break;
                case 15:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(2);
                    break;
                case 16:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(7);
                    break;
                case 17:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(3);
                    break;
                case 18:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(10);
                    break;
                case 19:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(4);
                    break;
                case 20:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(6);
                    break;
                case 21:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(5);
                    break;
                case 22:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(9);
                    break;
                case 23:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(8);
                    break;
                // Drinking a coconut needs at least one "Coconut" and either hunger or thirst
                // under 90. Example: hunger 95 and thirst 50 still pass, ending at hunger 100 and
                // thirst 65.
                case 24:
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("Coconut") >= 1)
                    {
                        if (playerStats.currentHungry < 90f || playerStats.currentThirst < 90f)
                        {
                            ProtectedPrefs.SetInt("Coconut", ProtectedPrefs.GetInt("Coconut") - 1);
                            playerStats.currentHungry += 5f;
                            playerStats.currentThirst += 15f;
                            AudiosManager.instance.PlayingSound("Drink");
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                // Drinking needs a "WaterClear" unit and thirst under 90. Example: thirst 40 with
                // WaterClear 1 and WaterBob 0 gives thirst 80, WaterClear 0 and WaterBob 1, and
                // the bucket item 10 is added.
                case 26:
                    // 水
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("WaterClear") >= 1)
                    {
                        if (playerStats.currentThirst < 90f)
                        {
                            ProtectedPrefs.SetInt("WaterClear", ProtectedPrefs.GetInt("WaterClear") - 1);
                            // Drinking hands back an empty "WaterBob". Only the first one, when
                            // the count goes from 0 to 1, adds the bucket item.
                            if (ProtectedPrefs.GetInt("WaterBob") > 0)
                            {
                                ProtectedPrefs.SetInt("WaterBob", ProtectedPrefs.GetInt("WaterBob") + 1);
                            }
                            else
                            {
                                ProtectedPrefs.SetInt("WaterBob", 1);
                                if (AddNewToItemsPanel(10, 1) == false)
                                {
                                    AddNewItemInInventory(10, 1);
                                }
                            }
                            playerStats.currentThirst += 40f;
                            AudiosManager.instance.PlayingSound("Drink");
                            // At quest 8 the next quest depends on the stored "Spear" count. A
                            // count of 0 or less sets Quest 9 and NeedQuest 11; any other count
                            // skips ahead to Quest 11 and NeedQuest 12.
                            if (ProtectedPrefs.GetInt("Quest") == 8)
                            {
                                if (ProtectedPrefs.GetInt("Spear") <= 0)
                                {
                                    ProtectedPrefs.SetInt("Quest", 9);
                                    ProtectedPrefs.SetInt("NeedQuest", 11);
                                }
                                else
                                {
                                    ProtectedPrefs.SetInt("Quest", 11);
                                    ProtectedPrefs.SetInt("NeedQuest", 12);
                                }
                            }
                        }
                        else
                        {
                            // The message shows at thirst 90 or more; with no "WaterClear" there
                            // is no message.
                            MessageArray.message.Add(Localization.GetText("Thirst"));
                        }
                    }
                    break;
                // The fish model is shown on every tap, even when there is no fish or the player
                // is not hungry. Eating adds 15 hunger.
                case 28:
                    // 鱼
                    ResetButtons();
                    fishObject.SetActive(true);
                    if (ProtectedPrefs.GetInt("Fish") >= 1)
                    {
                        if (playerStats.currentHungry < 90f)
                        {
                            ProtectedPrefs.SetInt("Fish", ProtectedPrefs.GetInt("Fish") - 1);
                            playerStats.currentHungry += 15f;
                            AudiosManager.instance.PlayingSound("Eat");
                            animationManager.animationState = animationManager.TakeFish;
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                // The cooked potato adds 10 hunger with no extra message. The raw one (case 8)
                // adds 5 and asks for cooking.
                case 29:
                    // 烤熟了的土豆
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("PotatoCooked") >= 1)
                    {
                        if (playerStats.currentHungry < 90f)
                        {
                            ProtectedPrefs.SetInt("PotatoCooked", ProtectedPrefs.GetInt("PotatoCooked") - 1);
                            playerStats.currentHungry += 10f;
                            AudiosManager.instance.PlayingSound("Eat");
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                // Raw shark meat adds 20 hunger and then shows the "NeedCook" message.
                case 30:
                    // 鲨鱼肉
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("SharkMeat") >= 1)
                    {
                        if (playerStats.currentHungry < 90f)
                        {
                            ProtectedPrefs.SetInt("SharkMeat", ProtectedPrefs.GetInt("SharkMeat") - 1);
                            playerStats.currentHungry += 20f;
                            AudiosManager.instance.PlayingSound("Eat");
                            MessageArray.message.Add(Localization.GetText("NeedCook"));
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                // Either stat under 90 allows the meal. It adds 40 hunger and 10 thirst.
                case 31:
                    // 烤熟了的鲨鱼肉
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("SharkCooked") >= 1)
                    {
                        if (playerStats.currentHungry < 90f || playerStats.currentThirst < 90f)
                        {
                            ProtectedPrefs.SetInt("SharkCooked", ProtectedPrefs.GetInt("SharkCooked") - 1);
                            playerStats.currentHungry += 40f;
                            playerStats.currentThirst += 10f;
                            AudiosManager.instance.PlayingSound("Eat");
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                case 32:
                    // 火把
                    // Using the torch while it is lit puts it out. It is read before ResetButtons
                    // hides the object.
                    bool torchLit = torchObject.activeSelf;
                    ResetButtons();
                    // With no "Torch" left, a lit torch is still put out, because ResetButtons
                    // already hid it. An unlit one is not shown.
                    if (ProtectedPrefs.GetInt("Torch") >= 1)
                    {
                        if (torchLit)
                        {
                            torchObject.SetActive(false);
                        }
                        else
                        {
                            // The Torch animation state is set before the torch model is shown.
                            animationManager.animationState = animationManager.Torch;
                            torchObject.SetActive(true);
                        }
                    }
                    break;
                case 33:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(11);
                    break;
                case 34:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(12);
                    break;
                case 35:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(13);
                    break;
                case 36:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(14);
                    break;
                case 37:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(15);
                    break;
                case 38:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(16);
                    break;
                case 39:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(17);
                    break;
                case 40:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(18);
                    break;
                case 41:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(19);
                    break;
                // 万圣节道具 长矛
                case 42:
                    // Same toggle as case 11, but for the Halloween spear with spearIndex 2 and
                    // its own sprite. ResetButtons has already hidden both spear models by the
                    // time the put-away branch runs.
                    bool booEquipped = spearButton.activeSelf && spearIndex == 2;
                    ResetButtons();
                    spearIndex = 2;
                    spearButton.transform.GetChild(0).GetComponent<Image>().sprite = spearHalloween;
                    if (booEquipped)
                    {
                        spearButton.SetActive(false);
                        spearObject.SetActive(false);
                        animationManager.animationState = animationManager.Idle;
                    }
                    else
                    {
                        spearButton.SetActive(true);
                    }
                    break;
                case 43:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(20);
                    break;
                // 万圣节道具 鱼钩
                case 44:
                    // Unlike case 0, this sets no tutorial step, uses hookType 1 and shows the
                    // Halloween sprite.
                    ResetButtons();
                    hookButton.SetActive(true);
                    hookController.hookType = 1;
                    hookButton.transform.GetChild(0).GetComponent<Image>().sprite = hookHalloween;
                    break;
                // 很像降落伞的东西
                case 46:
                    // Item IDs 46 to 50 map to build indices 21 to 25, 52 maps to 26, 54 to 27,
                    // and 56 to 60 map to 28 to 32.
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(21);
                    break;
                case 47:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(22);
                    break;
                case 48:  //船楼一层
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(23);
                    break;
                case 49:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(24);
                    break;
                case 50:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(25);
                    break;
                case 52:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(26);
                    break;
                case 54:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(27);
                    break;
                case 55:
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("Bread") >= 1)
                    {
                        if (playerStats.currentHungry < 90f)
                        {
                            ProtectedPrefs.SetInt("Bread", ProtectedPrefs.GetInt("Bread") - 1);
                            playerStats.currentHungry += 15f;
                            AudiosManager.instance.PlayingSound("Eat");
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                case 56:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(28);
                    break;
                case 57:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(29);
                    break;
                case 58:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(30);
                    break;
                case 59:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(31);
                    break;
                case 60:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(32);
                    break;
                // Shows the crowbar button and model. If Quest is 16 it advances to 18, with
                // NeedQuest 19.
                case 62:
                    ResetButtons();
                    crowbarButton.SetActive(true);
                    crowbarObject.SetActive(true);
                    if (ProtectedPrefs.GetInt("Quest") == 16)
                    {
                        ProtectedPrefs.SetInt("Quest", 18);
                        ProtectedPrefs.SetInt("NeedQuest", 19);
                    }
                    break;
                // Shows the rifle button and model and sets the PistolTake animation state.
                case 63:
                    ResetButtons();
                    rifleButton.SetActive(true);
                    rifleObject.SetActive(true);
                    animationManager.animationState = animationManager.PistolTake;
                    break;
                // Item IDs 64 to 71 map to build indices 33 to 40 in order. IDs 33 to 41 map to 11
                // to 19 in the same way.
                case 64:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(33);
                    break;
                case 65:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(34);
                    break;
                case 66:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(35);
                    break;
                case 67:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(36);
                    break;
                case 68:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(37);
                    break;
                case 69:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(38);
                    break;
                case 70:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(39);
                    break;
                case 71:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(40);
                    break;
                // Raw animal meat adds 10 hunger and, like raw shark meat, asks for cooking.
                case 72:
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("AnimalMeat") >= 1)
                    {
                        if (playerStats.currentHungry < 90f)
                        {
                            ProtectedPrefs.SetInt("AnimalMeat", ProtectedPrefs.GetInt("AnimalMeat") - 1);
                            playerStats.currentHungry += 10f;
                            AudiosManager.instance.PlayingSound("Eat");
                            MessageArray.message.Add(Localization.GetText("NeedCook"));
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                // The meal passes when thirst alone is under 90, yet it adds only the 40 hunger,
                // with no change to thirst.
                case 73:
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("AnimalMeatCooked") >= 1)
                    {
                        if (playerStats.currentHungry < 90f || playerStats.currentThirst < 90f)
                        {
                            ProtectedPrefs.SetInt("AnimalMeatCooked", ProtectedPrefs.GetInt("AnimalMeatCooked") - 1);
                            playerStats.currentHungry += 40f;
                            AudiosManager.instance.PlayingSound("Eat");
                        }
                        else
                        {
                            MessageArray.message.Add(Localization.GetText("Hungry"));
                        }
                    }
                    break;
                // Both conditions sit in one test, with no message either way. Example: health 70
                // with one "Bandage" gives health 90 and no bandages left. At health 85 or more
                // nothing happens.
                case 75:
                    ResetButtons();
                    if (ProtectedPrefs.GetInt("Bandage") >= 1 && playerStats.currentHealth < 85f)
                    {
                        ProtectedPrefs.SetInt("Bandage", ProtectedPrefs.GetInt("Bandage") - 1);
                        playerStats.currentHealth += 20f;
                    }
                    break;
                // IDs 76 to 79 map to build indices 41 to 44, and IDs 82 to 107 map to 45 to 70 in
                // order.
                case 76:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(41);
                    break;
                case 77:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(42);
                    break;
                case 78:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(43);
                    break;
                case 79:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(44);
                    break;
                // Only the button is shown; there is no model in the hands.
                case 81:
                    ResetButtons();
                    binocularButton.SetActive(true);
                    break;
                case 82:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(45);
                    break;
                case 83:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(46);
                    break;
                case 84:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(47);
                    break;
                case 85:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(48);
                    break;
                case 86:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(49);
                    break;
                case 87:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(50);
                    break;
                case 88:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(51);
                    break;
                case 89:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(52);
                    break;
                case 90:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(53);
                    break;
                case 91:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(54);
                    break;
                case 92:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(55);
                    break;
                case 93:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(56);
                    break;
                case 94:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(57);
                    break;
                case 95:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(58);
                    break;
                case 96:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(59);
                    break;
                case 97:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(60);
                    break;
                case 98:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(61);
                    break;
                case 99:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(62);
                    break;
                case 100:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(63);
                    break;
                case 101:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(64);
                    break;
                case 102:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(65);
                    break;
                case 103:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(66);// 港口
                    break;
                case 104:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(67);
                    break;
                case 105:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(68);
                    break;
                case 106:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(69);
                    break;
                case 107:
                    ResetButtons();
                    hammerObject.SetActive(true);
                    Building.isBuilding = true;
                    buildManager.ChangeCurrentBuilding(70); // 地窖门
                    break;
                // Any ID without a case, such as 1 or 3, only clears the hands.
                default:
                    ResetButtons();
                    break;
            }
        }
        else if (waterScript.isWater && itemPanel.GetChild(slotID).childCount > 0)
        {
            // Shown only for a filled slot while in water. Tapping an empty slot in water gives no
            // message.
            MessageArray.message.Add(Localization.GetText("CantUse"));
        }
        // Runs after every selection that got past the early return, whether or not an item was
        // used.
        dHandlerUpdate();
    }
    /// <summary>
    /// Runs three independent checks each frame: building state, water entry, and saving on pause.
    /// </summary>
    void Update()
    {
        // The hook button being shown cancels building mode. With the hook hidden and building on,
        // the hammer button is shown; anything else hides it and clears Building.isBuilding.
        if (!hookButton.activeSelf && Building.isBuilding == true)
        {
            hammerButton.SetActive(true);
        }
        else
        {
            hammerButton.SetActive(false);
            Building.isBuilding = false;
        }
        // 如果在水中
        if (waterScript.isWater && checkWater == false)
        {
            // Entering water puts away everything once. checkWater stays true until the player
            // leaves the water.
            ResetButtons();
            checkWater = true;
        }
        else if (!waterScript.isWater && checkWater == true)
        {
            // Leaving water re-arms the latch so the next entry resets the hands again.
            checkWater = false;
        }

        // Unpausing re-arms the save latch.
        if (gm.pause == false && isSaved == true)
        {
            isSaved = false;
        }
        // The first paused frame saves both panels. The latch is set even when gameOver skipped
        // the save, so a game-over pause never writes slots.
        if (gm.pause == true && isSaved == false)
        {
            if (!playerStats.gameOver)
            {
                SaveItemsPanel();
                SaveInventory();
            }
            isSaved = true;
        }
    }

    /// <summary>
    /// Writes each filled bar slot's item ID under "ItemsPanelSlot" plus the slot index, and
    /// deletes the key for each empty slot.
    /// </summary>
    public void SaveItemsPanel()
    {
        for (int i = 0; i < itemPanel.childCount; i++)
        {
            if (itemPanel.GetChild(i).childCount > 0)
            {
                ProtectedPrefs.SetInt("ItemsPanelSlot" + i, itemPanel.GetChild(i).GetComponent<Slot>().ID);
            }
            else
            {
                ProtectedPrefs.DeleteKey("ItemsPanelSlot" + i);
            }
        }
    }
    /// <summary>
    /// Like LoadInventory, this skips bar slots that are already filled, such as the one holding
    /// the starter hook on the first run.
    /// </summary>
    public void LoadItemsPanel()
    {
        for (int i = 0; i < itemPanel.childCount; i++)
        {
            if (ProtectedPrefs.HasKey("ItemsPanelSlot" + i) && itemPanel.GetChild(i).childCount == 0)
            {
                // The stored value is an itemsPrefabs index, so it must be below
                // itemsPrefabs.Length.
                GameObject item = Instantiate(itemsPrefabs[ProtectedPrefs.GetInt("ItemsPanelSlot" + i)], Vector2.zero, Quaternion.identity);
                item.transform.SetParent(itemPanel.GetChild(i));
            }
        }
    }

    // 重置物品显示。
    public void ResetButtons()
    {
        // The Idle state is set only on land, so an animation chosen while in water is left as it
        // is.
        if (!waterScript.isWater)
        {
            animationManager.animationState = animationManager.Idle;
        }
        hookButton.SetActive(false);
        axeButton.SetActive(false);
        spearButton.SetActive(false);
        hammerObject.SetActive(false);
        crowbarButton.SetActive(false);
        crowbarObject.SetActive(false);
        tvButton.SetActive(false);
        rifleButton.SetActive(false);
        rifleObject.SetActive(false);
        axeObject.SetActive(false);
        glassObject.SetActive(false);
        fishObject.SetActive(false);
        fishRodObject.SetActive(false);
        spearObject.SetActive(false);
        spearBooObject.SetActive(false);
        torchObject.SetActive(false);
        boat_lObject.SetActive(false);
        boat_rObject.SetActive(false);
        knife_lObject.SetActive(false);
        knife_rObject.SetActive(false);
        generatorButton.SetActive(false);
        knifeButton.SetActive(false);
        unlockerButton.SetActive(false);
        doorButton.SetActive(false);
        engineButton.SetActive(false);
        binocularButton.SetActive(false);
        // With the index at 0, SpearAttack deals no damage until a spear is selected again.
        spearIndex = 0;
        // Clearing this makes Update hide hammerButton on the next frame, since ResetButtons does
        // not touch that button itself.
        Building.isBuilding = false;
    }

    /// <summary>
    /// Allows only one hook. It searches the bar, then the backpack, for item 0, and on a match
    /// shows "HaveOne" and stops. Item 44, the Halloween hook, does not count as a hook here.
    /// </summary>
    public void AddHook()
    {
        for (int i = 0; i < itemPanel.childCount; i++)
        {
            if (itemPanel.GetChild(i).childCount > 0 && itemPanel.GetChild(i).GetComponent<Slot>().ID == 0)
            {
                MessageArray.message.Add(Localization.GetText("HaveOne"));
                return;
            }
        }
        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            if (slotsPanel.GetChild(i).childCount > 0 && slotsPanel.GetChild(i).GetComponent<Slot>().ID == 0)
            {
                MessageArray.message.Add(Localization.GetText("HaveOne"));
                return;
            }
        }
        // Setting "Hook" to 1 also keeps Awake's first-run block from running again.
        ProtectedPrefs.SetInt("Hook", 1);
        AddNewToItemsPanel(0, 1);
    }
    /// <summary>
    /// ResetButtons must come first, because it may set the Idle animation state and it hides both
    /// boat objects.
    /// </summary>
    public void BoatAnimation()
    {
        ResetButtons();
        animationManager.animationState = animationManager.Boat;
        boat_lObject.SetActive(true);
        boat_rObject.SetActive(true);
    }
    /// <summary>
    /// Hides the main HUD panels, ends any dialogue, then shows the backpack and refreshes the drag
    /// handlers.
    /// </summary>
    public void OpenInventory()
    {
        buttonsPanel.SetActive(false);
        statsPanel.SetActive(false);
        craftsPanel.SetActive(false);
        dialogManager.EndDialogue();
        inventoryPanel.SetActive(true);
        dHandlerUpdate();
    }
    /// <summary>
    /// The bar is not touched here, because OpenInventory never hid it.
    /// </summary>
    public void CloseInventory()
    {
        inventoryPanel.SetActive(false);
        craftsPanel.SetActive(false);
        buttonsPanel.SetActive(true);
        statsPanel.SetActive(true);
    }
    /// <summary>
    /// Unlike OpenInventory, this also hides the bar. The resource counts are refreshed once the
    /// crafting panel is shown.
    /// </summary>
    public void OpenCrafts()
    {
        itemPanel.gameObject.SetActive(false);
        buttonsPanel.SetActive(false);
        statsPanel.SetActive(false);
        craftsPanel.SetActive(true);
        dialogManager.EndDialogue();
        inventoryPanel.SetActive(false);
        craftingManager.UpdateResourcesCount();
    }

    /// <summary>
    /// Shows the bar again that OpenCrafts hid, restores the HUD and refreshes the drag handlers.
    /// </summary>
    public void CloseCrafts()
    {
        itemPanel.gameObject.SetActive(true);
        inventoryPanel.SetActive(false);
        craftsPanel.SetActive(false);
        buttonsPanel.SetActive(true);
        statsPanel.SetActive(true);
        dHandlerUpdate();
    }
    /// <summary>
    /// When gameOver is set, neither panel is written and the saved slots stay as last stored.
    /// </summary>
    void OnApplicationQuit()
    {
        // 如果没有死亡
        if (!playerStats.gameOver)
        {
            // 保存物品槽
            SaveItemsPanel();
            // 保存背包
            SaveInventory();
        }
    }

    /// <summary>
    /// Saves only when the app is being paused, not when it resumes, and only if the game is not
    /// over.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && !playerStats.gameOver)
        {
            SaveItemsPanel();
            SaveInventory();
        }
    }
    /// <summary>
    /// Both branches do the same thing: any focus change saves the backpack and then the bar,
    /// whatever playerStats.gameOver is.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus == true)
        {
            SaveInventory();
            SaveItemsPanel();
        }
        else
        {
            SaveInventory();
            SaveItemsPanel();
        }
    }
    /// <summary>
    /// Calls UpdateInfo on every non-null handler. This class only ever clears entries, in
    /// RemoveItem, and calls this after each slot change, selection and panel opening.
    /// </summary>
    public void dHandlerUpdate()
    {
        for (int i = 0; i < dHandler.Length; i++)
        {
            if (dHandler[i] != null)
            {
                dHandler[i].UpdateInfo();
            }
        }
    }
}
