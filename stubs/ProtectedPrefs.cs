// Replacement for the prefs-protection plug-in the game used on the device (it kept the prefs
// under hidden keys and values). Here each call passes straight to PlayerPrefs under the same
// key: nothing is hidden, and a value set here is the one PlayerPrefs holds.
using UnityEngine;

public static class ProtectedPrefs
{
	public static int GetInt (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}

	public static float GetFloat (string key)
	{
		return PlayerPrefs.GetFloat (key);
	}

	public static void SetFloat (string key, float value)
	{
		PlayerPrefs.SetFloat (key, value);
	}

	public static bool HasKey (string key)
	{
		return PlayerPrefs.HasKey (key);
	}

	public static void DeleteKey (string key)
	{
		PlayerPrefs.DeleteKey (key);
	}

	public static void DeleteAll ()
	{
		PlayerPrefs.DeleteAll ();
	}

	public static void Save ()
	{
		PlayerPrefs.Save ();
	}
}
