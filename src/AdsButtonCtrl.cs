/*
 * Routes UI button presses to SDKManager ad calls and turns finished ad or purchase callbacks into
 * rewards. Awake maps the Inspector-set AdsKeyState to an AdsKeyName string, and each menu handler
 * passes that string to SetJudgmentNumberAds, but only when running on Android. Handlers that
 * start a rewarded flow first store a number in ButNum, and GetAdsClickCallBack later switches on
 * it to pick the reward, so that store must happen before the callback arrives. Rewards are kept
 * as counters in ProtectedPrefs. An item is added to the Inventory on this same GameObject only
 * when its counter was not already positive.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置按钮点击广告响应
/// </summary>
public class AdsButtonCtrl : MonoBehaviour
{
    public Button thisBut;//设置按钮
    /// <summary>
    /// Set in the Inspector and read once in Awake to choose keyName, so changing it after Awake
    /// does not change the key that is sent.
    /// </summary>
    public AdsKeyState state;//当前广告键盘
    /// <summary>
    /// Key string sent with every menu ad request, filled in from state during Awake; the
    /// MAIN_ADSKEY case leaves it unassigned.
    /// </summary>
    string keyName;//当前广告名称


    /// <summary>
    /// Taken from this same GameObject in Awake; every reward branch that adds a new item goes
    /// through it.
    /// </summary>
    Inventory inventoryManager;
    /// <summary>
    /// Found through the Player tag in Start and used only by the stat rewards for ButNum 0 to 2.
    /// </summary>
    PlayerStats playerStats;

    /// <summary>
    /// Backing field for ButNum, the selector that GetAdsClickCallBack switches on when a reward
    /// result comes back.
    /// </summary>
    private int butNum;
    /// <summary>
    /// 初始化广告按钮
    /// </summary>
    private void Awake()
    {
        // GetComponent runs on this object, not on the player, so the Inventory has to sit on the
        // same GameObject as this controller.
        inventoryManager = this.GetComponent<Inventory> ();
        // Maps each enum value to its matching AdsKeyName constant; NONE gets the literal "NONE"
        // instead of a constant.
        switch (state)
        {
            case AdsKeyState.NONE:
                keyName = "NONE";
                break;
            case AdsKeyState.MAIN_ADSKEY:
                break;
            case AdsKeyState.SET_ADSKEY:
                keyName = AdsKeyName.SET_ADSKEY;
                break;
            case AdsKeyState.SHOP_ADSKEY:
                keyName = AdsKeyName.SHOP_ADSKEY;
                break;
            case AdsKeyState.BUILD_ADSKEY:
                keyName = AdsKeyName.BUILD_ADSKEY;
                break;
            case AdsKeyState.PACK_ADSKEY:
                keyName = AdsKeyName.PACK_ADSKEY;
                break;
            case AdsKeyState.TASK_ADSKEY:
                keyName = AdsKeyName.TASK_ADSKEY;
                break;
            case AdsKeyState.PAUSE_ADSKEY:
                keyName = AdsKeyName.PAUSE_ADSKEY;
                break;
            default:
                break;
        }
     
    }
    private void Start()
    {
        
        // The tag lookup runs twice: once as a presence test, since a missing Unity object
        // converts to false, and once to fetch PlayerStats. With no tagged Player, playerStats
        // stays null.
        if (GameObject.FindGameObjectWithTag("Player"))
        {
           
            playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
        }
    }

    //设置菜单按钮点击,弹出广告
    public void OnSetMenuBut()
    {
        // Ads are requested only on Android; on any other platform this press has no effect here.
        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager._instance.SetJudgmentNumberAds(keyName);

        }
    }

    /// <summary>
    /// 商店菜单按钮点击,弹出广告
    /// </summary>
    public void OnStoreMenuBut()
    {

        print("点击商店按钮的广告");
        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager._instance.SetJudgmentNumberAds(keyName);
        }
        // Runs on every platform, unlike the ad call above: no preload while AdsNum is 0, and a
        // video preload for any other value.
        if (SDKManager._instance.AdsNum == 0)//预加广告
        {
            
        }
        else
        {
            SDKManager._instance.PreLoadVideo();//提前调用广告缓存
        }
    }

    /// <summary>
    /// 制造菜单按钮点击,弹出广告
    /// </summary>
    public void OnBuildMenuBut()
    {
        print("点击制造按钮的广告");
        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager._instance.SetJudgmentNumberAds(keyName);

        }
    }

    /// <summary>
    /// 背包菜单按钮点击,弹出广告
    /// </summary>
    public void OnPackMenuBut()
    {
        print("点击背包按钮的广告");
        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager._instance.SetJudgmentNumberAds(keyName);

        }
    }

    /// <summary>
    /// Same Android-only request as the other menu handlers, using the keyName chosen in Awake; the
    /// log line follows the request.
    /// </summary>
    public void OnTaskAdsBut()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager._instance.SetJudgmentNumberAds(keyName);
        }
        print("点击任务按钮的广告");
    }

    public void OnPauseAdsBut()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            SDKManager._instance.SetJudgmentNumberAds(keyName);
        }
        print("点击暂停按钮的广告");
    }

    /// <summary>
    /// 按钮上的东西,序号
    /// </summary>
    public int ButNum { get => butNum; set => butNum = value; }



    //显示成就结算
    public void OnHandleShowResultBut(int num)
    {
        // Stores num after asking for the ad. GetAdsClickCallBack reads ButNum when the result
        // arrives, so for example num 2 later adds 50 to currentBrain.
        SDKManager._instance.SetJudgmentAds();
        ButNum = num;
    }

   

    /// <summary>
    /// ButNum is set before the purchase call so the later callback grants the matching bundle.
    /// Only 11, 12 and 13 reach JiFeiMoneyAds; any other index just overwrites ButNum.
    /// </summary>
    public void OnJiFeiMoneyAds(int index)
    {
        ButNum = index;
        switch (index)
        {
            case 11:
                SDKManager._instance.JiFeiMoneyAds(11);
                break;
            case 12:
                SDKManager._instance.JiFeiMoneyAds(12);
                break;
            case 13:
                SDKManager._instance.JiFeiMoneyAds(13);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// 信息补发
    /// </summary>
    /// <param name="num"></param>
    public void OnJIFeiReissueAds(string num)
    {
        print("正在给你个**补发=="+num);
        // "-1" means nothing is pending; returning here also skips the BuChangNum reset at the
        // end.
        if (num == "-1")
        {
            return;
        }
        switch (num)
        {
            // Each material counter rises by 80 if it is already positive. Otherwise it is set to
            // 80 and its item is added once with count 1, so the inventory entry is created only
            // on the first grant. Example: Wood at 15 becomes 95 with no new item, while Wood at 0
            // becomes 80 plus one new item.
            case "0"://送体力，饥饿，材料
                if (ProtectedPrefs.GetInt("Leaves") > 0)
                {
                    ProtectedPrefs.SetInt("Leaves", ProtectedPrefs.GetInt("Leaves") + 80);
                }
                else
                {
                  
                    ProtectedPrefs.SetInt("Leaves", 80);
                    inventoryManager.AddNewItemInInventory(5, 1);
                }
                if (ProtectedPrefs.GetInt("Wood") > 0)
                {
                    ProtectedPrefs.SetInt("Wood", ProtectedPrefs.GetInt("Wood") + 80);
                }
                else
                {
                    
                    ProtectedPrefs.SetInt("Wood", 80);
                    inventoryManager.AddNewItemInInventory(3, 1);
                }
                if (ProtectedPrefs.GetInt("BigWood") > 0)
                {
                    ProtectedPrefs.SetInt("BigWood", ProtectedPrefs.GetInt("BigWood") + 80);
                }
                else
                {
                    
                    ProtectedPrefs.SetInt("BigWood", 80);
                    inventoryManager.AddNewItemInInventory(4, 1);
                }
                if (ProtectedPrefs.GetInt("Metal") > 0)
                {
                    ProtectedPrefs.SetInt("Metal", ProtectedPrefs.GetInt("Metal") + 80);
                }
                else
                {
                    
                    ProtectedPrefs.SetInt("Metal", 80);
                    inventoryManager.AddNewItemInInventory(7, 1);
                }
                if (ProtectedPrefs.GetInt("Ropes") > 0)
                {
                    ProtectedPrefs.SetInt("Ropes", ProtectedPrefs.GetInt("Ropes") + 80);
                }
                else
                {
                    ProtectedPrefs.SetInt("Ropes", 80);
                    inventoryManager.AddNewItemInInventory(9, 1);
                }

                // When AdsNum is 2 or more, IsBuy is also set in memory and buyAds is saved as 1
                // in ProtectedPrefs.
                if(SDKManager._instance.AdsNum>=2)//购买了一次剧情后面的东西也送
                {
                    SDKManager._instance.IsBuy = true;
                    ProtectedPrefs.SetInt("buyAds", 1);
                }
              
                break;
            // Roof and Column grow by 4 and the others by 1, with the same rule that an item is
            // added only when the counter was not positive.
            case "1"://送建筑
          
                if (ProtectedPrefs.GetInt("SpearBoo") > 0)
                {
                    ProtectedPrefs.SetInt("SpearBoo", ProtectedPrefs.GetInt("SpearBoo") + 1);
                }
                else
                {
                    ProtectedPrefs.SetInt("SpearBoo", 1);
                    inventoryManager.AddNewItemInInventory(42, 1);
                }
                if (ProtectedPrefs.GetInt("Palm") > 0)
                {
                    ProtectedPrefs.SetInt("Palm", ProtectedPrefs.GetInt("Palm") + 1);
                }
                else
                {
                    ProtectedPrefs.SetInt("Palm", 1);
                    inventoryManager.AddNewItemInInventory(18, 1);
                }
                if (ProtectedPrefs.GetInt("Bed") > 0)
                {
                    ProtectedPrefs.SetInt("Bed", ProtectedPrefs.GetInt("Bed") + 1);
                }
                else
                {
                    
                    ProtectedPrefs.SetInt("Bed", 1);
                    inventoryManager.AddNewItemInInventory(56, 1);
                }
                if (ProtectedPrefs.GetInt("Roof") > 0)
                {
                    ProtectedPrefs.SetInt("Roof", ProtectedPrefs.GetInt("Roof") + 4);
                }
                else
                {
                    ProtectedPrefs.SetInt("Roof", 4);
                    inventoryManager.AddNewItemInInventory(14, 1);
                }
                if (ProtectedPrefs.GetInt("Column") > 0)
                {
                    ProtectedPrefs.SetInt("Column", ProtectedPrefs.GetInt("Column") + 4);
                }
                else
                {
                    ProtectedPrefs.SetInt("Column", 4);
                    inventoryManager.AddNewItemInInventory(15, 1);
                }
                break;
            case "2"://海盗传送门
               
                // Portal counter rises by 1; item 71 is added only when the counter was not yet
                // positive.
                if (ProtectedPrefs.GetInt("Portal") > 0)
                {
                    ProtectedPrefs.SetInt("Portal", ProtectedPrefs.GetInt("Portal") + 1);
                }
                else
                {
                    ProtectedPrefs.SetInt("Portal", 1);
                    inventoryManager.AddNewItemInInventory(71, 1);
                }
                print("海盗传送门进来了");
                break;
            // Any other code grants nothing but still reaches the reset below.
            default:
                break;
        }

        // Sets the pending reissue code back to "-1", the value that makes the next call return
        // early.
        SDKManager._instance.BuChangNum = "-1";
    }


   /// <summary>
   /// 广告的获取物资
   /// </summary>
   /// <param name="str"></param>
    public void GetAdsClickCallBack(string str)
    {
        // Rewards are granted only for the exact, case-sensitive string "TRUE"; any other string
        // is ignored and leaves ButNum as it was.
        if(str == "TRUE")
        {
            print("加状态!ButNum"+ ButNum);
            // ButNum must already have been set by OnHandleShowResultBut or OnJiFeiMoneyAds.
            // Values 9, 10 and anything above 13 fall to default and grant nothing.
            switch (ButNum)
            {
                // Stat rewards write straight into PlayerStats, so they need Start to have found a
                // tagged Player.
                case 0:
                    playerStats.currentThirst += 25;

                    break;
                case 1:
                    playerStats.currentHungry += 10;

                    break;
                case 2:
                    playerStats.currentBrain += 50;
                    break;
                // Unlike the bundles, the single-material rewards add the item with the same count
                // as the counter. For example, Leaves at 0 becomes 40 and item 5 is added with
                // count 40, while Leaves at 10 becomes 50 and no item is added.
                case 3://第一大礼包
                    if (ProtectedPrefs.GetInt("Leaves") > 0)
                    {
                        ProtectedPrefs.SetInt("Leaves", ProtectedPrefs.GetInt("Leaves") + 40);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Leaves", 40);
                        inventoryManager.AddNewItemInInventory(5, 40);
                    }

                    break;
                case 4:

                    if (ProtectedPrefs.GetInt("Ropes") > 0)
                    {
                        ProtectedPrefs.SetInt("Ropes", ProtectedPrefs.GetInt("Ropes") + 12);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Ropes", 12);
                        inventoryManager.AddNewItemInInventory(9, 12);
                    }

                    break;
                case 5:
                    if (ProtectedPrefs.GetInt("Metal") > 0)
                    {
                        ProtectedPrefs.SetInt("Metal", ProtectedPrefs.GetInt("Metal") + 10);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Metal", 10);
                        inventoryManager.AddNewItemInInventory(7, 10);
                    }

                    break;
                case 6:
                    if (ProtectedPrefs.GetInt("BigWood") > 0)
                    {
                        ProtectedPrefs.SetInt("BigWood", ProtectedPrefs.GetInt("BigWood") + 15);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("BigWood", 15);
                        inventoryManager.AddNewItemInInventory(4, 15);
                    }
                    break;
                case 7:
                    if (ProtectedPrefs.GetInt("Wood") > 0)
                    {
                        ProtectedPrefs.SetInt("Wood", ProtectedPrefs.GetInt("Wood") + 20);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Wood", 20);
                        inventoryManager.AddNewItemInInventory(3, 20);
                    }
                    break;
                case 8://治疗绷带
                    if (ProtectedPrefs.GetInt("Bandage") > 0)
                    {
                        ProtectedPrefs.SetInt("Bandage", ProtectedPrefs.GetInt("Bandage") + 1);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Bandage", 1);
                        inventoryManager.AddNewItemInInventory(75, 1);
                    }
                    break;
                // Cases 11, 12 and 13 repeat reissue codes "0", "1" and "2" exactly, so any change
                // to one bundle has to be made in both methods to keep them in step.
                case 11:
                    if (ProtectedPrefs.GetInt("Leaves") > 0)
                    {
                        ProtectedPrefs.SetInt("Leaves", ProtectedPrefs.GetInt("Leaves") + 80);
                    }
                    else
                    {

                        ProtectedPrefs.SetInt("Leaves", 80);
                        inventoryManager.AddNewItemInInventory(5, 1);
                    }
                    if (ProtectedPrefs.GetInt("Wood") > 0)
                    {
                        ProtectedPrefs.SetInt("Wood", ProtectedPrefs.GetInt("Wood") + 80);
                    }
                    else
                    {

                        ProtectedPrefs.SetInt("Wood", 80);
                        inventoryManager.AddNewItemInInventory(3, 1);
                    }
                    if (ProtectedPrefs.GetInt("BigWood") > 0)
                    {
                        ProtectedPrefs.SetInt("BigWood", ProtectedPrefs.GetInt("BigWood") + 80);
                    }
                    else
                    {

                        ProtectedPrefs.SetInt("BigWood", 80);
                        inventoryManager.AddNewItemInInventory(4, 1);
                    }
                    if (ProtectedPrefs.GetInt("Metal") > 0)
                    {
                        ProtectedPrefs.SetInt("Metal", ProtectedPrefs.GetInt("Metal") + 80);
                    }
                    else
                    {

                        ProtectedPrefs.SetInt("Metal", 80);
                        inventoryManager.AddNewItemInInventory(7, 1);
                    }
                    if (ProtectedPrefs.GetInt("Ropes") > 0)
                    {
                        ProtectedPrefs.SetInt("Ropes", ProtectedPrefs.GetInt("Ropes") + 80);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Ropes", 80);
                        inventoryManager.AddNewItemInInventory(9, 1);
                    }

                    if (SDKManager._instance.AdsNum >= 2)//购买了一次剧情后面的东西也送
                    {
                        SDKManager._instance.IsBuy = true;
                        ProtectedPrefs.SetInt("buyAds", 1);
                    }
                    break;
                case 12:

                    if (ProtectedPrefs.GetInt("SpearBoo") > 0)
                    {
                        ProtectedPrefs.SetInt("SpearBoo", ProtectedPrefs.GetInt("SpearBoo") + 1);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("SpearBoo", 1);
                        inventoryManager.AddNewItemInInventory(42, 1);
                    }
                    if (ProtectedPrefs.GetInt("Palm") > 0)
                    {
                        ProtectedPrefs.SetInt("Palm", ProtectedPrefs.GetInt("Palm") + 1);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Palm", 1);
                        inventoryManager.AddNewItemInInventory(18, 1);
                    }
                    if (ProtectedPrefs.GetInt("Bed") > 0)
                    {
                        ProtectedPrefs.SetInt("Bed", ProtectedPrefs.GetInt("Bed") + 1);
                    }
                    else
                    {

                        ProtectedPrefs.SetInt("Bed", 1);
                        inventoryManager.AddNewItemInInventory(56, 1);
                    }
                    if (ProtectedPrefs.GetInt("Roof") > 0)
                    {
                        ProtectedPrefs.SetInt("Roof", ProtectedPrefs.GetInt("Roof") + 4);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Roof", 4);
                        inventoryManager.AddNewItemInInventory(14, 1);
                    }
                    if (ProtectedPrefs.GetInt("Column") > 0)
                    {
                        ProtectedPrefs.SetInt("Column", ProtectedPrefs.GetInt("Column") + 4);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Column", 4);
                        inventoryManager.AddNewItemInInventory(15, 1);
                    }
                    break;
                // Same grant as reissue code "2": the Portal counter rises by 1, and item 71 is
                // added only on the first grant.
                case 13:
                    print("传送门购买");
                    if (ProtectedPrefs.GetInt("Portal") > 0)
                    {
                        ProtectedPrefs.SetInt("Portal", ProtectedPrefs.GetInt("Portal") + 1);
                    }
                    else
                    {
                        ProtectedPrefs.SetInt("Portal", 1);
                        inventoryManager.AddNewItemInInventory(71, 1);
                    }
                    break;
                default:
                    break;
            }

      
        }
    }

}
/// <summary>
/// String keys passed to the SDK. Awake uses the six from SET_ADSKEY through PAUSE_ADSKEY; the
/// others are not read in this class.
/// </summary>
public class AdsKeyName
{
    public const string MAIN_ADSKEY = "MainAds"; 
    public const string SET_ADSKEY = "SetAds";
    public const string SHOP_ADSKEY = "shopAds";
    public const string BUILD_ADSKEY = "builAds";
    public const string PACK_ADSKEY = "packAds";
    public const string TASK_ADSKEY = "taskAds";
    public const string PAUSE_ADSKEY = "pauseAds";
    public const string GAMEWIN_ADSKEY = "winOrLoseAds";
    public const string EXIT_ADSKEY = "exitAds";
    public const string SHOW_ADSKEY = "showAds";
    public const string PAYFOR_ADSKEY = "payForAds";
    public const string BUY_ADSKEY = "buyAds";

}
