/*
 * Pressing this UI element sets Hook.hooking and, while the "OverGuide" pref is 0, schedules the
 * next tutorial step 3 seconds later; releasing clears it and zeroes Float.hookSpeed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HookHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public void OnPointerDown(PointerEventData eventData)
	{
		if (!Hook.hooking)
		{
			Hook.hooking = true;
			if (PlayerPrefs.GetInt("OverGuide") == 0)
			{
				Invoke("ShowNextGuide", 3f);
			}
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (Hook.hooking)
		{
			Hook.hooking = false;
		}
		Float.hookSpeed = 0;
	}

	public void ShowNextGuide()
	{
		Tutorial.instance.OnShowNextGuide();
	}
}
