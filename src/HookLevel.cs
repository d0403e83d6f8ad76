/*
 * On Start reads the saved hook level, storing 1 when it is zero or less, and maps it to the
 * static charge cap lvl: 1→8, 2→9, 3→10, anything else →8.
 */
using UnityEngine;

public class HookLevel : MonoBehaviour
{
	public static int lvl;

	private int currentLevel;

	private void Start()
	{
		if (ProtectedPrefs.GetInt("HookLevel") <= 0)
		{
			currentLevel = 1;
			ProtectedPrefs.SetInt("HookLevel", 1);
		}
		else
		{
			currentLevel = ProtectedPrefs.GetInt("HookLevel");
		}
		GetDistance();
	}

	private void GetDistance()
	{
		switch (currentLevel)
		{
		case 1:
			lvl = 8;
			break;
		case 2:
			lvl = 9;
			break;
		case 3:
			lvl = 10;
			break;
		default:
			lvl = 8;
			break;
		}
	}
}
