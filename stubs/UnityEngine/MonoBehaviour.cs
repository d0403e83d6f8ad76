// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System.Collections;

namespace UnityEngine
{
    /// <summary>Base of the game's scripts; the engine calls their messages by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;         // Awake has run
        internal bool enabledNotified;  // OnEnable was the last of OnEnable/OnDisable sent
        internal bool started;          // Start has run

        public static void print(object message) { Debug.Log(message); }

        // ---- Coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (ReferenceEquals(gameObject, null) || !gameObject.activeInHierarchy || IsDestroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        // ---- Invoke by method name ----

        public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }
    }
}
