/*
 * Charges a throw power while the static hooking flag is set, then on release launches a hook
 * rigidbody along the camera's forward plus the object's up, draws a line to it and destroys it
 * once the hook button is hidden. The charge cap is HookLevel.lvl for type 0 and 10 for type 1.
 * cantHook blocks a new charge from the moment of a throw until the hook is gone and hooking is
 * cleared.
 */
using UnityEngine;

public class Hook : MonoBehaviour
{
	public static bool hooking = false;

	[HideInInspector]
	public int hookType;

	public Transform hookPrefab;

	public Transform hookDevil;

	private Transform hookInstance;

	private float hookPower;

	private LineRenderer linerenderer;

	private AnimationManager animationManager;

	public UnityEngine.UI.Image powerImage;

	private Transform cam;

	public Transform pass;

	private bool cantHook;

	public GameObject hookButton;

	private void Awake()
	{
		linerenderer = GetComponent<LineRenderer>();
		animationManager = GameObject.FindGameObjectWithTag("Player").GetComponent<AnimationManager>();
		cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		cantHook = false;
	}

	private void Update()
	{
		if (hooking && hookInstance == null && !cantHook)
		{
			if (hookType == 0)
			{
				if (hookPower < HookLevel.lvl)
				{
					// Power grows by 7 per second, so at level 1 (cap 8) the bar fills in about
					// 1.14 seconds; it can overshoot the cap by one frame's step.
					hookPower += 7f * Time.deltaTime;
				}
				powerImage.fillAmount = hookPower / HookLevel.lvl;
			}
			else if (hookType == 1)
			{
				if (hookPower < 10f)
				{
					hookPower += 7f * Time.deltaTime;
				}
				powerImage.fillAmount = hookPower / 10f;
			}
		}
		else
		{
			if (hookPower > 0f && hookInstance == null)
			{
				if (hookPower < 2f)
				{
					// A short tap still throws with power 2.
					hookPower = 2f;
				}
				// Euler angles run 0–360, so values from 65 up also cover a camera tilted the
				// other way, such as 350. Between 25 and 65 no hook spawns, a message is queued
				// instead, and the charge is dropped below.
				if (cam.localEulerAngles.x < 25f || cam.localEulerAngles.x >= 65f)
				{
					if (hookType == 0)
					{
						hookInstance = Instantiate(hookPrefab, transform.position, transform.rotation);
					}
					else if (hookType == 1)
					{
						hookInstance = Instantiate(hookDevil, transform.position, transform.rotation);
					}
					hookInstance.GetComponent<Rigidbody>().AddForce((cam.forward + transform.up) * hookPower, ForceMode.Impulse);
					animationManager.animationState = animationManager.HookDrop;
					cantHook = true;
				}
				else
				{
					MessageArray.message.Add(Localization.GetText("HookInfo"));
				}
			}
			powerImage.fillAmount = 0f;
			hookPower = 0f;
		}
		if (hookInstance != null)
		{
			if (hooking)
			{
				Float.hookSpeed = 7;
			}
			linerenderer.enabled = true;
			linerenderer.SetPosition(0, transform.position);
			linerenderer.SetPosition(1, hookInstance.position);
			if (!hookButton.activeSelf)
			{
				Destroy(hookInstance.gameObject);
			}
		}
		else if (cantHook && !hooking)
		{
			linerenderer.enabled = false;
			cantHook = false;
		}
	}
}
