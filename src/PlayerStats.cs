/*
 * Tracks four player stats, health, hunger, thirst and brain, each kept between 0 and 100.
 * LateUpdate drains them on timers and mirrors them to fill images. Start loads them from
 * ProtectedPrefs, or sets all to 100 on a first run; they are saved on destroy, on quit and on
 * going to the background, unless the game is over. When health reaches 0, the GameOver coroutine
 * counts down, clears the prefs except a few settings and reloads scene 0.
 * AdsSecondLifeClickCallback can cut that short and restore the player. The mouse sensitivity
 * slider is also loaded and saved here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerStats : SaveManager 
{
	[HideInInspector]
	public float currentHealth;                                 //当前健康值
	[HideInInspector]
	public float currentHungry;                                 //当前饥饿值
	[HideInInspector]
	public float currentThirst;                                 //当前渴水值
	[HideInInspector]
	public float currentBrain;                                  //当前精神值

	public float powerHealth = 3.5f;                            //健康下降速率
	public float powerHungry = 1.5f;                            //饥饿下降速率
	public float powerThirst = 1.8f;                            //渴水下降速率
	public float powerBrain = 0.1f;                             //精神下降速率

	[Range(1, 180)]
	public float time = 1;                                      //下降速率时长
	public Image healthImage;                                   //健康UI
	public Image hungryImage;                                   //饥饿UI
	public Image thirstImage;                                   //渴水UI
	public Image brainImage;                                    //精神UI
	public Text liveOnCraft;                                    //能存活多长时间文字
	public Text overGameText;                                   //倒计时数字
 
    private float maxValue = 100;                               //属性运行上限
    private float minutes;                                      //分钟
    private float hours;                                        //小时
    private float days;                                         //天数
	private float minValue = 0;                                 //属性下限

	/// <summary>
	/// Per-stat accumulators that reset to 0 after each step.
	/// </summary>
	private float timerH;                                       //饥饿速率
	private float timerT;                                       //渴水速率
	private float timerL;                                       //健康速率
	private float timerB;                                       //脑速率

	[HideInInspector]
	public bool gameOver;                                       //死亡状态
	public GameObject goPanel;                                  //死亡面板  
	private Animator animator;                                  //死亡面板动画

	private SkyManager skm;                                     //游戏时长
	private int hookState;                                      //钩子状态

    /// <summary>
    /// Child 0 and child 3 of the BloodSplat object, shown in turn by Attacked.
    /// </summary>
    private Image[] bloodSplat = new Image[2];                  //受击时身上的血条
    public int countDownTime = 10;                              //复活倒计时
    public Slider sensetiveSlider;                              //灵敏度调节
    private Camera mCamera;                                     //相机本身
    private Transform bloodSplatGo;                             //获取受击效果
    public static bool godmod;                                  //god模式

	/// <summary>
	/// One-shot flags so each warning message is added only once; only SelfStats clears them.
	/// </summary>
	private bool brainLess50;                                   //状态警告
	private bool hungerLess30;
	private bool thirstLess30;

    //初始化
    private void Awake()
	{
		animator = goPanel.GetComponent<Animator>();
		skm = GameObject.FindGameObjectWithTag("SkyManager").GetComponent<SkyManager>();
		mCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        // Uses a stored value above 0; otherwise it stores the 0.27 default, so Start can read it
        // back at 582.
        if (ProtectedPrefs.GetFloat("SensetivityValue") > 0)
		{
			sensetiveSlider.value = ProtectedPrefs.GetFloat("SensetivityValue");
		}
		else
		{
			sensetiveSlider.value = 0.27f;
			ProtectedPrefs.SetFloat("SensetivityValue", 0.27f);
		}

		//获得受击效果
		bloodSplatGo = GameObject.FindGameObjectWithTag("BloodSplat").transform;
		bloodSplat[0] = bloodSplatGo.GetChild(0).GetComponent<Image>();
		bloodSplat[1] = bloodSplatGo.GetChild(3).GetComponent<Image>();

		// A player found below y = −3 is lifted to y = 2.
		if(this.transform.position.y < -3)
		{
			this.transform.position = new Vector3(this.transform.position.x, 2f, this.transform.position.z);
		}

	}
		
    //初始化
    void Start ()
	{
		goPanel.SetActive(false);

		timerB = 0; 
		timerH = timerT = timerL = timerB;
		liveOnCraft.text = string.Empty;

		//监测god模式
		if(ProtectedPrefs.GetInt("GodMod") > 0)
		{
			godmod = true;
		}
		else
		{
			godmod = false;
		}

		//读取数据
		if(ProtectedPrefs.GetFloat("Health") > 0)
		{
			currentHealth = ProtectedPrefs.GetFloat("Health");
			currentHungry = ProtectedPrefs.GetFloat("Hungry");
			currentThirst = ProtectedPrefs.GetFloat("Thirst");
			currentBrain = ProtectedPrefs.GetFloat("Brain");
		}
		//this is for the first time.
		else
		{
			currentBrain = 100;
			currentHealth = currentHungry = currentThirst = currentBrain;
		}

		hungryImage.fillAmount = currentHungry / maxValue;
		thirstImage.fillAmount = currentThirst / maxValue;
		healthImage.fillAmount = currentHealth / maxValue;
		brainImage.fillAmount = currentBrain / maxValue;

		MouseLook.Sensitivity = ProtectedPrefs.GetFloat("SensetivityValue"); 
	}

    //保存数据
    private void OnDestroy()
	{
		// Skipped after death, so values from the finished run are not written back once
		// GameOverDataInit has cleared the prefs.
		if(!gameOver)
		{
			ProtectedPrefs.SetFloat("Health", currentHealth);
			ProtectedPrefs.SetFloat("Hungry", currentHungry);
			ProtectedPrefs.SetFloat("Thirst", currentThirst);
			ProtectedPrefs.SetFloat("Brain", currentBrain);
		}
		ProtectedPrefs.SetFloat("SensetivityValue", sensetiveSlider.value);
	}

    //保存数据
    void OnApplicationQuit()
	{
		if(!gameOver)
		{
			ProtectedPrefs.SetFloat("Health", currentHealth);
			ProtectedPrefs.SetFloat("Hungry", currentHungry);
			ProtectedPrefs.SetFloat("Thirst", currentThirst);
			ProtectedPrefs.SetFloat("Brain", currentBrain);
			ProtectedPrefs.Save();
		}
		ProtectedPrefs.SetFloat("SensetivityValue", sensetiveSlider.value);
	}

    //游戏进入后台时保存数据
    void OnApplicationPause(bool pauseStatus )
	{
		// Saves only when the app goes to the background, not when it comes back.
		if(pauseStatus && !gameOver)
		{
			ProtectedPrefs.SetFloat("Health", currentHealth);
			ProtectedPrefs.SetFloat("Hungry", currentHungry);
			ProtectedPrefs.SetFloat("Thirst", currentThirst);
			ProtectedPrefs.SetFloat("Brain", currentBrain);
			ProtectedPrefs.SetFloat("SensetivityValue", sensetiveSlider.value);
			ProtectedPrefs.Save();
		}
	}

	void Update ()
	{
	}

	void LateUpdate()
	{
		//控制最大值最小值
		if(currentHealth < minValue)
			currentHealth = minValue;
		
		else if(currentHealth > maxValue)
			currentHealth = maxValue;
		
		if(currentHungry < minValue)
			currentHungry = minValue;
		
		else if(currentHungry > maxValue)
			currentHungry = maxValue;
		
		if(currentThirst < minValue)
			currentThirst = minValue;
		
		else if(currentThirst > maxValue)
			currentThirst = maxValue;

		if(currentBrain < minValue)
			currentBrain = minValue;
		
		else if(currentBrain > maxValue)
			currentBrain = maxValue;

		//这行代码添加之前没有, 但是存在一个BUG, 当饥饿值满时, 不加这行代码, 往后挪到渴水检测里, 角色不自动恢复血量
		if(currentHealth < maxValue && currentHealth > minValue && currentHungry >= 90f && currentThirst >= 90f)
		{
			currentHealth +=Time.deltaTime;
		}

		//健康值为0 结束
		if(currentHealth <= 0 && !gameOver)
		{
			gameOver = true;		

            //预加载广告
            if(SDKManager._instance.AdsNum != 0)
            {
                SDKManager._instance.PreLoadVideo();
            }

			goPanel.SetActive(true);
			animator.Play("gameOver");
			StartCoroutine(GameOver());
		}
		

		//读取  Hungry
		if(currentHungry > minValue)
		{
			timerH +=Time.deltaTime;

			if(timerH >= time)
			{
				timerH = 0;
				currentHungry -= powerHungry;
			}

			if(currentHungry <= 30 && !hungerLess30)
			{
				MessageArray.message.Add(Localization.GetText("Hunger"));
				hungerLess30 = true;
			}

			hungryImage.fillAmount = currentHungry / maxValue;
		}


		//读取 thirst
		if(currentThirst > minValue)
		{
			timerT +=Time.deltaTime;

			if(timerT >= time)
			{
				timerT = 0;
				currentThirst -= powerThirst;
			}

			if(currentThirst <= 30 && !thirstLess30)
			{
				MessageArray.message.Add(Localization.GetText("Dehydration"));
				thirstLess30 = true;
			}

			thirstImage.fillAmount = currentThirst / maxValue;

		}

		//读取 brain
		if(currentBrain > minValue)
		{
			timerB +=Time.deltaTime;

			if(timerB >= time)
			{
				timerB = 0;
				currentBrain -= powerBrain;
			}

			if(currentBrain <= 50 && !brainLess50)
			{
				MessageArray.message.Add(Localization.GetText("Loneliness"));
				brainLess50 = true;
			}

			//精神值过低时, camera.fieldofview拉伸
			else if(currentBrain <= 10 && mCamera.fieldOfView < 120)
			{
				mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, 120, Time.deltaTime * 1f);
			}
			//够高恢复
			else if(currentBrain > 10 && mCamera.fieldOfView > 65)
			{
				mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, 65, Time.deltaTime * 1f);
			}

			brainImage.fillAmount = currentBrain / maxValue;

		}

		//读取health

		if(currentHealth > minValue)
		{
			// Health drains only while thirst or hunger is at 5 or below, by powerHealth every
			// time/2 seconds. With the defaults that is 3.5 every 0.5 seconds, so 100 health is
			// gone in 29 steps, about 14.5 seconds. Each step also starts the Attacked effect.
			if(currentThirst <= 5 || currentHungry <= 5)
			{
				timerL +=Time.deltaTime;

				if(timerL >= time / 2)
				{
					timerL = 0;
					currentHealth -= powerHealth;
					StartCoroutine(Attacked());
				}
			}
		}

		healthImage.fillAmount = currentHealth / maxValue;
	}

	//重生
	public void SelfStats()
	{
		brainLess50 = hungerLess30 = thirstLess30 = false;
	}

    //死亡-absence
    IEnumerator GameOver()
	{
		print("死亡");
		countDownTime = 10;
		overGameText.text = countDownTime.ToString();
		// These divisions treat playtime as hours. For playtime 25.5: days = 1, hours = 1, minutes
		// = 25.5/0.0167 % 60 ≈ 26.9, shown as 26. Years come from dividing by 8760.
		days = (int)skm.playtime / 24 % 365;
		hours = (int)skm.playtime % 24;
		minutes = skm.playtime / 0.0167f % 60;

		//你能活多长时间总结
		#region
		liveOnCraft.text = string.Format("{0} {1} {2:0} {3:0} {4:00}", Localization.GetText("Lived"), Mathf.FloorToInt(skm.playtime / 8760) + "年", days + "天", hours + "小时", (int)minutes + "分钟");
		#endregion


		//倒计时界面
		while(countDownTime > 0)
		{
			yield return new WaitForSeconds(1f);
			countDownTime--;
			overGameText.text = countDownTime.ToString();
		}

		//初始化数据
        GameOverDataInit();

		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene(0);
	}


    //数据初始化
    private void GameOverDataInit()
    {
        //钩子监测
        if (ProtectedPrefs.GetInt("AutoHook") > 0)
        {
            hookState = 1;
        }
        else
        {
            hookState = 0;
        }

        //保存至放置机关中
        Save save = LoadData<Save>("MapBuilds");
        SaveData("MapBuilds", save);

		// Clears every key, then writes back only a death marker, the score, the sensitivity, the
		// hook state and the language. The score is playtime converted to minutes, for example 2
		// hours gives about 119.
		ProtectedPrefs.DeleteAll();
		ProtectedPrefs.SetInt("HealthyGame", 1);                                //血量
		ProtectedPrefs.SetInt("Score", (int)(skm.playtime / 0.0167f));          //花费时间
		ProtectedPrefs.SetFloat("SensetivityValue", sensetiveSlider.value);     //灵敏度设置
		ProtectedPrefs.SetInt("AutoHook", hookState);                           //钩子使用
        Localization.SetLanguage("CN");                                         //语言设置
        Localization.SaveLanguage();
    }


    //复活按钮
	public void OnSecondLifeClickBUt()
	{
        //直接调用广告, 增加用户体验
        if(SDKManager._instance.AdsNum != 1 || SDKManager._instance.AdsNum != 0)
        {
            SDKManager._instance.DirectCallAds(1);
        }
    }

    //复活广告回调
    public void AdsSecondLifeClickCallback(string str)
    {
        // Stops the GameOver countdown before the reload and reset can happen.
        StopAllCoroutines();
        goPanel.transform.GetChild(2).gameObject.SetActive(false);
        overGameText.enabled = false;
        goPanel.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        gameOver = false;
        goPanel.SetActive(false);

        timerB = 0;
        timerH = timerT = timerL = timerB;
        liveOnCraft.text = string.Empty;

        //属性复位
        currentBrain = currentHealth = currentHungry = currentThirst = 100f;

        //传送点
        transform.position = new Vector3(0, 0.75f, 0);

        GameObject shark = GameObject.FindGameObjectWithTag("Shark");
        shark.transform.position = new Vector3(20f,-2f, 20f);
    }


    //灵敏度调节
    public void SensetiveChange()
	{
		MouseLook.Sensitivity = sensetiveSlider.value;
	}

    //玩家受击时血条效果
    IEnumerator Attacked()
	{
		// Shows the first overlay for 0.7 seconds with a random alpha from 0.5 to 0.8, plays the
		// cough, then shows the second overlay for 0.8 seconds.
		bloodSplat[0].enabled = true;
		Color c0 = bloodSplat[0].color;
		c0.a = Random.Range(0.5f,0.8f);
		bloodSplat[0].color = c0;

		yield return new WaitForSeconds(0.7f);
		AudiosManager.instance.PlayingSound("Cough");

		bloodSplat[0].enabled = false;
		bloodSplat[1].enabled = true;
		Color c = bloodSplat[1].color;
		c.a = Random.Range(0.5f,0.8f);
		bloodSplat[1].color = c;

		yield return new WaitForSeconds(0.8f);
		bloodSplat[1].enabled = false;
	}
}
