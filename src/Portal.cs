/*
 * Teleports a Player that enters this trigger to a spawn point. For an island portal, the spawn
 * point is the object tagged PortalRaft. Otherwise it is the Island's first child, which this
 * portal activates when enabled and deactivates when destroyed.
 */
using UnityEngine;

//岛间传送功能, 点击进入岛屿, 物体进入传送门
public class Portal : MonoBehaviour {

	public bool islandPortal = false;
	private Transform spawn;
	private GameObject island;

    //初始化
    void Awake () 
	{
		//读取小岛
		island = GameObject.FindGameObjectWithTag("Island");
	}

    //启用
    private void OnEnable()
	{
		//出生点
        if (islandPortal)
        {
            spawn = GameObject.FindGameObjectWithTag("PortalRaft").transform;
        }
        else
        {
            spawn = GameObject.FindGameObjectWithTag("Island").transform.GetChild(0);
            spawn.gameObject.SetActive(true);
        }
	}


	//传送物体
	void OnTriggerEnter(Collider other)
	{
		
		// Does nothing until OnEnable has set spawn.
		if(other.transform.tag == "Player" && spawn != null)
		{
			other.transform.position = spawn.position;
		}
	}

    //销毁
    void OnDestroy()
	{
		// Island portals never touched the Island's child, so they leave it as it is.
		if(islandPortal)
			return;

		if(island != null)
			island.transform.GetChild(0).gameObject.SetActive(false);
	}
}
