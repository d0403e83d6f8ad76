using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns one sea water from the inventory into one clean water over twenty seconds, keeping
/// progress in prefs keyed by the station's position.
/// </summary>
public class WaterFilter : MonoBehaviour
{
    public GameObject bob; //01
    public GameObject fireFx; //02
    public Transform waterSlot; //03
    public Image progressUi; //05
    private float progressValue; //06
    private bool isCompleted; //07
    public GameObject seaWater; //09
    public GameObject cleanWater; //10

    private GameObject item; //11
    private GameObject newitem; //12

    private Inventory inventoryManager; //13

    private GameMenu gm; //14
    private bool isSaved; //15

    private void Awake() //16
    { //17
        inventoryManager = (Inventory)GameObject.Find("GameController").GetComponent(typeof(Inventory)); //18
        gm = GameObject.FindGameObjectWithTag("UI").GetComponent<GameMenu>(); //19
        
    } //20

	void Start() //21
    { //22
        isSaved = false; //23

        // A stored value of 1 means finished and waiting for pickup; between 0 and 1 means a batch
        // was interrupted; 0 or no key means idle.
        if (ProtectedPrefs.GetFloat("WaterFilt" + transform.position) > 0) //25
        { //26
            if (ProtectedPrefs.GetFloat("WaterFilt" + transform.position) == 1) //27
            { //28
                waterSlot.GetComponent<Slot>().enabled = true; //29
                progressUi.fillAmount = 1; //30
                progressValue = 1; //31
                bob.SetActive(true); //32
                isCompleted = true; //33

            } //34
            else //35
            { //36
                progressValue = ProtectedPrefs.GetFloat("WaterFilt" + transform.position); //37
                progressUi.fillAmount = progressValue; //38
                isCompleted = false; //39

                if (progressValue > 0 && progressValue < 1) //40
                { //41
                    // Rebuilds the sea water placeholder so Update sees a running batch and does
                    // not take another item from the inventory.
                    item = Instantiate(seaWater, Vector2.zero, Quaternion.identity) as GameObject; //42
                    item.transform.SetParent(waterSlot); //43
                    item.transform.localPosition = Vector3.zero; //44
                    item.transform.localScale = Vector3.one; //45
                    waterSlot.GetComponent<Slot>().enabled = false; //46
                    bob.SetActive(true); //47
                } //48
            } //49

            waterSlot.GetComponent<Slot>().SetBackgroundState(true); //50
        } //51
        else //52
        { //53
            bob.SetActive(false); //54
            progressValue = 0; //55
        } //56
	} //57

    public void CleanSlot() //58
    { //59
        if(waterSlot.childCount > 0 && waterSlot.GetChild(0).transform.tag == "WaterOb") //60
        { //61
            if (ProtectedPrefs.GetInt("WaterSea") <= 0) //62
            { //63
                ProtectedPrefs.DeleteKey("WaterSea"); //64
            } //65
            if (ProtectedPrefs.GetInt("WaterBob") <= 0) //66
            { //67
                ProtectedPrefs.DeleteKey("WaterBob"); //68
            } //69

        } //70
    } //71

    void OnApplicationQuit() //72
    { //73
        ProtectedPrefs.SetFloat("WaterFilt" + transform.position, progressValue); //74
    } //75

    void OnApplicationPause(bool pauseStatus) //76
    { //77
        ProtectedPrefs.SetFloat("WaterFilt" + transform.position, progressValue); //78
    } //79

	void Update () //80
    { //81
        // Saves once when the menu pauses, then re-arms after unpausing so the save is not written
        // every frame.
        if (!gm.pause && isSaved) { isSaved = false; } //82

        if (gm.pause && !isSaved) //83
        { //84
            ProtectedPrefs.SetFloat("WaterFilt" + transform.position, progressValue); //85
            isSaved = true; //86
        } //87

        if (waterSlot.childCount > 0 && waterSlot.GetChild(0).transform.tag == "WaterOb" && !isCompleted) //88
        { //89
            // Snapping at 0.99 keeps float drift from stopping progress short of exactly 1, which
            // Start reads as completed.
            if (progressValue >= 0.99f) //90
            { //91
                progressValue = 1; //92
                Destroy(item); //93
                ProtectedPrefs.SetFloat("WaterFilt" + transform.position, 1); //94
                isCompleted = true; //95
            } //96
            else //97
            { //98
                // A null item means a new batch: one sea water is taken from the "WaterSea" count,
                // whose key is removed when the last one is used.
                if (item == null) //99
                { //100
                    if (ProtectedPrefs.GetInt("WaterSea") == 1) //101
                    { //102
                        ProtectedPrefs.DeleteKey("WaterSea"); //103
                        inventoryManager.RemoveItem(25); //104
                    } //105
                    else //106
                    { //107
                        ProtectedPrefs.SetInt("WaterSea", ProtectedPrefs.GetInt("WaterSea") - 1); //108

                        if (!inventoryManager.AddNewToItemsPanel(25, ProtectedPrefs.GetInt("WaterSea"))) //109
                        { //110
                            inventoryManager.AddNewItemInInventory(25, ProtectedPrefs.GetInt("WaterSea")); //111
                        } //112
                    } //113
                    
                    // The dropped stack is swapped for a single placeholder, and the slot is
                    // disabled so it cannot be dragged out during filtering.
                    Destroy(waterSlot.GetChild(0).gameObject); //114

                    item = Instantiate(seaWater, Vector2.zero, Quaternion.identity) as GameObject; //115
                    item.transform.SetParent(waterSlot); //116
                    item.transform.localPosition = Vector3.zero; //117
                    item.transform.localScale = Vector3.one; //118
                    waterSlot.GetComponent<Slot>().enabled = false; //119
                    inventoryManager.dHandlerUpdate(); //120
                } //121
                // At one twentieth per second, a batch takes about 20 seconds, for example 0.5
                // after 10 seconds.
                progressValue += Time.deltaTime / 20f; //122
                progressUi.fillAmount = progressValue; //123
            } //124
            if (!fireFx.activeSelf) //125
            { //126
                fireFx.SetActive(true); //127
                bob.SetActive(true); //128
            } //129

        } //130


        // Collection is only handled while the slot's panel is open.
        if (isCompleted && waterSlot.transform.parent.gameObject.activeSelf)  //131
        { //132
            if (isCompleted && fireFx.activeSelf) //133
            { //134
                fireFx.SetActive(false); //135
                waterSlot.GetComponent<Slot>().enabled = true; //136
                waterSlot.GetComponent<Slot>().SetBackgroundState(true); //137
            } //138
            // A clean water item is created only when none is held; otherwise the count is just
            // raised further down.
            if (newitem == null && ProtectedPrefs.GetInt("WaterClear") <= 0) //139
            { //140
                newitem = Instantiate(cleanWater, Vector3.zero, Quaternion.identity) as GameObject; //141
                newitem.transform.GetChild(0).gameObject.SetActive(false); //142
                newitem.transform.SetParent(waterSlot); //143
                newitem.transform.localPosition = Vector3.zero; //144
                newitem.transform.localScale = Vector3.one; //145
            } //146
            // An empty slot, or one still holding the sea water clone, means the clean water has
            // been taken or merged, so the station resets.
            if(waterSlot.childCount == 0 || waterSlot.GetChild(0).gameObject.name == "WaterSea(Clone)") //147
            { //148
                if(ProtectedPrefs.GetInt("WaterClear") <= 0) //149
                { //150
                    // The first clean water gets a fresh inventory entry and its visual child is
                    // turned on; later ones only raise the stored count.
                    ProtectedPrefs.SetInt("WaterClear", 1); //152
                    newitem.transform.GetChild(0).gameObject.SetActive(true); //153
                    inventoryManager.dHandler[26] = newitem.gameObject.GetComponent<DragHandler>(); //155
                    newitem = null; //156
                } //157
                else //158
                { //159
                    ProtectedPrefs.SetInt("WaterClear", ProtectedPrefs.GetInt("WaterClear") + 1); //160
                } //161
                bob.SetActive(false); //162
                progressValue = 0; //163
                // Writing 0 makes the next Start treat the station as idle.
                ProtectedPrefs.SetFloat("WaterFilt" + transform.position, 0); //164
                isCompleted = false; //165

                inventoryManager.dHandlerUpdate(); //166
            } //167
        } //168

        if(isCompleted && fireFx.activeSelf) { fireFx.SetActive(false); waterSlot.GetComponent<Slot>().enabled = true; waterSlot.GetComponent<Slot>().SetBackgroundState(true); } //169
    } //183
} //184
