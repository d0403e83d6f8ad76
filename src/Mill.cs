/*
 * Runs a timed processing slot. When the first child of millSlot is tagged "MillOb", it takes one
 * "PalmBob" from the inventory count, swaps the dropped object for a copy of bobs, and fills
 * progressValue over about 20 seconds, shown on progressUi. Progress is stored under "Mills" plus
 * the mill's position: on quit, on going to the background, and once each time gm.pause turns on.
 * Start restores it. When finished and the slot's parent is active, a Meal copy appears. It is
 * handed to the inventory when the slot empties or holds "PalmBob(Clone)", and progress then
 * resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mill : MonoBehaviour {

	public Transform millSlot;                          //描述栏
	public Image progressUi;                            //进度条
	/// <summary>
	/// Runs from 0 to 1 and serves as the fill amount, the stored value and the completion test,
	/// with 1 meaning finished.
	/// </summary>
	private float progressValue;                        //计时器
	private bool isCompleted;                           //完成制作
	public GameObject bobs;                             //面包树果实
	public GameObject Meal;                             //成品
	/// <summary>
	/// A null item means nothing is loaded yet, and that is what triggers the step that takes a
	/// PalmBob from the inventory.
	/// </summary>
	private GameObject item;                            //面包树果实拖拽物体
	private GameObject newitem;                         //成品拖拽物体

	private Inventory inventoryManager;                 //物品背包

	private GameMenu gm;                                //游戏状态
	/// <summary>
	/// Makes the pause save happen once per pause; Update clears it again when the game resumes.
	/// </summary>
	private bool isSaved;                               //保存游戏中状态

	private void Awake()
	{
		//获取脚本
		inventoryManager = (Inventory)GameObject.Find("GameController").GetComponent(typeof(Inventory));
		gm = GameObject.FindGameObjectWithTag("UI").GetComponent<GameMenu>();
	}

	// Use this for initialization
	void Start () 
	{
		isSaved = false;

		//恢复之前状态
		if(ProtectedPrefs.GetFloat("Mills" + transform.position) > 0)
		{
			// A stored 1 means a finished run: the slot is re-enabled so the product can be taken,
			// and no bobs copy is rebuilt.
			if(ProtectedPrefs.GetFloat("Mills" + transform.position) == 1)
			{
				millSlot.GetComponent<Slot>().enabled = true;
				progressUi.fillAmount = 1;
				progressValue = 1;
				isCompleted = true;
			}
			else
			{
				progressValue = ProtectedPrefs.GetFloat("Mills" + transform.position);
				progressUi.fillAmount = progressValue;
				isCompleted = false;

				// Partial progress rebuilds the bobs copy, so item is non-null and Update resumes
				// the bar without taking another PalmBob.
				if(progressValue > 0 && progressValue < 1)
				{
					item = Instantiate(bobs, Vector2.zero, Quaternion.identity);
					item.transform.parent = millSlot;
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					millSlot.GetComponent<Slot>().enabled = false;
				}
			}
			millSlot.GetComponent<Slot>().SetBackgroundState(true);
		}
		else
		{
			// A missing or zero key starts an empty mill.
			progressValue = 0;
		}
	}

	void OnApplicationQuit()
	{
		ProtectedPrefs.SetFloat("Mills" + transform.position, progressValue);
	}

	void OnApplicationPause(bool pauseStatus )
	{
		//游戏进入后台时, 保存进度条等状态
		ProtectedPrefs.SetFloat("Mills" + transform.position, progressValue);
	}

	// Update is called once per frame
	void Update () 
	{
		if(!gm.pause)
		{
			if(isSaved)
			{
				isSaved = false;
			}
		}
		if(gm.pause)
		{
			if(!isSaved)
			{
				ProtectedPrefs.SetFloat("Mills" + transform.position, progressValue);
				isSaved = true;
			}
		}


		// Processing runs only while the slot's first child carries the MillOb tag and the run is
		// not finished.
		if(millSlot.childCount > 0 && millSlot.GetChild(0).transform.tag == "MillOb" && !isCompleted)
		{
			//进度条制作
			if(progressValue >= 0.99f)
			{
				progressValue = 1;
				Destroy(item);
				ProtectedPrefs.SetFloat("Mills" + transform.position, 1);
				isCompleted = true;
			}
			else
			{  
				// Runs once per load: it lowers the PalmBob count, or deletes the key and removes
				// item 6 when it was the last one, before swapping in the bobs copy.
				if(item == null)
				{
					//放入新物体
					if(ProtectedPrefs.GetInt("PalmBob") == 1)
					{
						//如果是最后一个, 就清除快捷栏
						ProtectedPrefs.DeleteKey("PalmBob");
						inventoryManager.RemoveItem(6);
					}
					else
					{
						//反之减少预制数量
						ProtectedPrefs.SetInt("PalmBob", ProtectedPrefs.GetInt("PalmBob") - 1);

						// If AddNewToItemsPanel reports false, the reduced count goes to
						// AddNewItemInInventory instead.
						if(!inventoryManager.AddNewToItemsPanel(6, ProtectedPrefs.GetInt("PalmBob")))
						{
							//否则在新的位置放入增量物体
							inventoryManager.AddNewItemInInventory(6, ProtectedPrefs.GetInt("PalmBob"));
						}
					}

					Destroy(millSlot.GetChild(0).gameObject);
					item = Instantiate(bobs, Vector2.zero, Quaternion.identity);
					item.transform.parent = millSlot;
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					millSlot.GetComponent<Slot>().enabled = false;
					inventoryManager.dHandlerUpdate();
				}

				//时长
				progressValue += Time.deltaTime / 20; 
				//进度条进度
				progressUi.fillAmount = progressValue;
			}

			//定格第一帧
			if(millSlot.GetChild(0).GetChild(0).gameObject.activeSelf)
			{
				millSlot.GetChild(0).GetChild(0).gameObject.SetActive(false);
			}
		}

        //如果进度条为满并且工具台处于打开状态
		if(isCompleted && millSlot.transform.parent.gameObject.activeSelf)
		{
			//生成成品
			if(newitem == null && ProtectedPrefs.GetInt("Meal") <= 0)
			{
				//记录
				newitem = Instantiate(Meal, Vector3.zero, Quaternion.identity);
                newitem.transform.GetChild(0).gameObject.SetActive(false);
                newitem.transform.parent = millSlot;
				newitem.transform.localPosition = Vector3.zero;
				newitem.transform.localScale = Vector3.one;
			}

			//下一个物品放入时, 当当前物物时上一个, 成品转入inventory
			if(millSlot.childCount == 0 || millSlot.GetChild(0).gameObject.name == "PalmBob(Clone)")
			{
				// The first Meal sets the count to 1, shows the child and registers its
				// DragHandler at dHandler[53]. With a count already above 0, no copy was spawned
				// at 156, so only the count grows.
				if(ProtectedPrefs.GetInt("Meal") <= 0)
				{
					ProtectedPrefs.SetInt("Meal", 1);
                    newitem.transform.GetChild(0).gameObject.SetActive(true);
					inventoryManager.dHandler[53] = newitem.gameObject.GetComponent<DragHandler>();
					newitem = null;
				}
				else
				{
					ProtectedPrefs.SetInt("Meal", ProtectedPrefs.GetInt("Meal") + 1);
				}

				//数据重置
				progressValue = 0;
				ProtectedPrefs.SetFloat("Mills" + transform.position, 0);
				isCompleted = false;

				inventoryManager.dHandlerUpdate();

			}
		}

		// Re-enables the slot, which Start or the load step disabled, so a finished product can be
		// dragged.
		if(isCompleted && !millSlot.GetComponent<Slot>().enabled)
		{
			millSlot.GetComponent<Slot>().enabled = true;
			millSlot.GetComponent<Slot>().SetBackgroundState(true);
		}
	}
}
