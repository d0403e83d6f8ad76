/*
 * Grows a tree by lerping its scale toward one and stores the growth under "Tree" plus the
 * parent's position. Once grown, it repeatedly spawns one coconut near coconutSpawnPoint and,
 * after a countdown, drops it by enabling gravity and retagging it. TreeChop takes hpTree down; at
 * zero it lets the tree fall under physics and releases the coconut. SpawnNewTree puts a fresh
 * zero-scale tree in its place. Growth is saved on quit, on going to the background and once per
 * gm.pause.
 */
using UnityEngine;

public class PalmTree : MonoBehaviour {

	public GameObject coconutPrefab;                        //椰子预制
	public Transform coconutSpawnPoint;                     //生成位置
	public float treeSpeed = 1f;                            //生成树速度
	public float coconutTimer = 10f;                        //椰子生成间隔时间
	/// <summary>
	/// Counts down from coconutTimer after each spawn.
	/// </summary>
	private float _coconutTimer = 10f;                      //椰子生成计时器
	public float coconutSpawnRange = 0.3f;                  //椰子生成范围
	public bool needCoconut = true;                         //需要椰子?
	/// <summary>
	/// Starting true makes the first coconut appear on the first frame after the tree is fully
	/// grown.
	/// </summary>
	private bool coconutDropped = true;                     //生成椰子?
	private bool isCompleted;                               //树长成?
	/// <summary>
	/// Only one coconut exists at a time; every loop below walks this single slot.
	/// </summary>
	private GameObject[] coconuts = new GameObject[1];      //椰子个数
	private GameMenu gm;                                    //游戏状态
	private bool isSaved;                                   //保存游戏中状态
    private AudioSource audioManager;                       //声音
    public int hpTree = 100;                                //树的血量
    public AudioClip chopping;                              //砍击树音乐
    public AudioClip treeFall;                              //倒树音乐

    private void Awake()
	{
        gm = GameObject.FindGameObjectWithTag("UI").GetComponent<GameMenu>();
        audioManager = GetComponent<AudioSource>();
    }

	// Use this for initialization
	void Start () 
	{
		isSaved = false;
        hpTree = 100;
        //恢复树生成状态
		if(ProtectedPrefs.GetFloat("Tree" + transform.parent.position) > 0)
		{
			// A stored 1 means fully grown. Any other positive value is the y scale, restored on
			// all three axes. A zero or missing key leaves the scale as instantiated.
			if(ProtectedPrefs.GetFloat("Tree" + transform.parent.position) == 1)
			{
				isCompleted = true;
				transform.localScale = Vector3.one;
			}
			else
			{
				float scale = ProtectedPrefs.GetFloat("Tree" + transform.parent.position);
				transform.localScale = new Vector3(scale,scale,scale);
				isCompleted = false;
			}
		}
	}

	//游戏中保存树的生长状态
	void OnApplicationQuit()
	{
		if(!isCompleted)
		{
			// Only a growing tree stores its scale; a grown one already stored 1 when growth
			// ended.
			ProtectedPrefs.SetFloat("Tree" + transform.parent.position, transform.localScale.y);
		}	
	}
	//暂停状态保存树的状态
	void OnApplicationPause(bool pauseStatus )
	{
		if(!isCompleted)
		{
			ProtectedPrefs.SetFloat("Tree" + transform.parent.position, transform.localScale.y);
		}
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
				if(!isCompleted)
				{
					ProtectedPrefs.SetFloat("Tree" + transform.parent.position, transform.localScale.y);
				}

				isSaved = true;
			}
		}

		//树生长
		if(!isCompleted)
		{
			// Lerp only approaches 1, so without this 0.99 cut-off the tree would never count as
			// grown.
			if(transform.localScale.y >= 0.99f)
			{
				ProtectedPrefs.SetFloat("Tree" + transform.parent.position, 1);
				isCompleted = true;
			}
			else
			{  
				// Each frame closes treeSpeed/100 × deltaTime of the remaining gap. With treeSpeed
				// 1 the gap shrinks about 1% per second, so growing from 0 to 0.99 takes roughly
				// ln(100)/0.01 ≈ 460 seconds.
				transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, treeSpeed / 100f * Time.deltaTime);
			}
		}

		//椰子树是否生成椰子
		else if(needCoconut)
		{
			//生成
			if(coconutDropped)
			{
				for(int i = 0; i < 1; i++)
				{
					// The offset is random in [0, coconutSpawnRange] on x and z and in [0, 0.1] on
					// y, so coconuts land only on the positive side of the spawn point.
					coconuts[i] = Instantiate(coconutPrefab, coconutSpawnPoint.position + new Vector3(Random.Range(0f, coconutSpawnRange), Random.Range(0f, 0.1f), Random.Range(0f, coconutSpawnRange)), Quaternion.identity);
				}

				_coconutTimer = coconutTimer;
				coconutDropped = false;
			}
			else
			{
				_coconutTimer -= Time.deltaTime;

				//倒计时结束, 恢复为正常物体
				if(_coconutTimer < coconutTimer / 3)
				{
					for(int i = 0; i < coconuts.Length; i++)
					{
						if(coconuts[i] != null)
						{
							coconuts[i].GetComponent<Rigidbody>().useGravity = true;
							coconuts[i].gameObject.tag = "Coconut";
						}
					}

					if(_coconutTimer <= 0)
					{
						coconutDropped = true;
						_coconutTimer = 0;
					}
				}
			}
		}
	}

    //砍击
    public void TreeChop()
	{
        // Only a tree above half scale takes damage, 22 per chop. From 100 it falls on the fifth
        // chop: 12 left after four, then −10.
        if (transform.localScale.y > 0.5f)
        {
            //击打声音, 在树完全长出来的时候
            if (hpTree > 0)
            {
                audioManager.PlayOneShot(chopping, 0.4f);
            }
			hpTree -= 22;
        }
        //树被砍掉后
        if (hpTree <= 0 && GetComponent<Rigidbody>().isKinematic)
		{
			GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Float>().enabled = true;
            // The integer Random.Range(-1, 2) gives −1, 0 or 1, so the impulse pushes backward,
            // not at all, or forward.
            GetComponent<Rigidbody>().AddForce(Vector3.forward * Random.Range(-1, 2), ForceMode.Impulse);      //给往哪个方向倒下
            gameObject.tag = "TreeItem";

            //倒树声音
            audioManager.clip = treeFall;
            audioManager.Play();

            
            //椰子预制的下落
            for (int i = 0; i < coconuts.Length; i++)
            {
                if (coconuts[i] != null)
                {
                    coconuts[i].GetComponent<Rigidbody>().useGravity = true;
                    coconuts[i].gameObject.tag = "Coconut";
                }
            }
		}
	}

	//树去除后, 在原地重新生成
	public void SpawnNewTree(){
		var go = Instantiate(Resources.Load("Prefabs/PalmTreeNew"), transform.parent.position, Quaternion.identity) as GameObject;
		go.transform.parent = transform.parent;
		go.transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y + 0.55f, transform.parent.position.z);
		// Zero scale makes the new tree grow from nothing; it sits 0.55 above the parent.
		go.transform.localScale = Vector3.zero;
		go.transform.rotation = transform.parent.rotation;
		go.GetComponent<PalmTree>().needCoconut = needCoconut;
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so transform.parent is still valid here.
		// Storing 0 makes the new tree's later Start keep its zero scale.
		ProtectedPrefs.SetFloat("Tree" + transform.parent.position, 0);
	}

	/// <summary>
	/// Releases any hanging coconut so it does not stay floating after the tree is gone.
	/// </summary>
	private void OnDestroy()
	{

		for(int i = 0; i < coconuts.Length; i++)
		{
			if(coconuts[i] != null)
			{
				coconuts[i].GetComponent<Rigidbody>().useGravity = true;
				coconuts[i].gameObject.tag = "Coconut";
			}
		}
	}
}
