using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Base of SaveManager. A value is kept in the prefs under its key as the base64 text of its
/// binary form, so ProtectedPrefs.HasKey(key) tells whether it was saved and a restart loads it.
/// </summary>
public class BinarySerializer : MonoBehaviour {

	static BinarySerializer () {
		// .NET 10's BinaryFormatter (package System.Runtime.Serialization.Formatters) works only
		// with this switch on. Set here, it holds for every program that runs the game.
		System.AppContext.SetSwitch ("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
	}

#pragma warning disable SYSLIB0011
	public void SaveData (string key, object value) {
		using (MemoryStream stream = new MemoryStream ()) {
			new BinaryFormatter ().Serialize (stream, value);
			PlayerPrefs.SetString (key, System.Convert.ToBase64String (stream.ToArray ()));
		}
	}

	/// <summary>
	/// What was saved under the key, or a new T when nothing was.
	/// </summary>
	public T LoadData<T> (string key) where T : new() {
		if (!ProtectedPrefs.HasKey (key)) {
			return new T ();
		}
		using (MemoryStream stream = new MemoryStream (System.Convert.FromBase64String (PlayerPrefs.GetString (key)))) {
			return (T)new BinaryFormatter ().Deserialize (stream);
		}
	}
#pragma warning restore SYSLIB0011
}
