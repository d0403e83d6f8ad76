using System.IO;
using Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game's scene the way the example does, on a prefs file of the test's own.
/// </summary>
static class GameSession
{
	public static string PrefsPath;

	/// <summary>A first start on empty prefs, run to its first frame.</summary>
	public static void Start()
	{
		PrefsPath = Path.GetTempFileName();
		Restart();
	}

	/// <summary>A new start of the program on the same prefs file, run to its first frame.</summary>
	public static void Restart()
	{
		Commands.Start(PrefsPath);
		Engine.Step(Commands.DeltaTime);
	}

	/// <summary>Saves and quits as the player would, then starts again.</summary>
	public static void QuitAndRestart()
	{
		Commands.Run("quit");
		Restart();
	}

	public static void Wait(float seconds) => Engine.Run(seconds, Commands.DeltaTime);

	public static GameObject Find(string path) => Engine.FindPath(path);

	public static T Get<T>(string path) where T : Component => Engine.FindPath(path).GetComponent<T>();

	/// <summary>The value of a field of any access level, looked up through the base classes.</summary>
	public static object Field(object o, string name)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
			if (f != null) return f.GetValue(o);
		}
		return null;
	}
}
