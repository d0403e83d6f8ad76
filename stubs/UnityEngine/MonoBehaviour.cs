// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts. The engine calls their messages (Awake, OnEnable, Start, Update,
    /// LateUpdate, OnDisable, OnDestroy, OnTrigger*, OnCollision*, OnApplication*) found by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;         // Awake has run
        internal bool enabledNotified;  // OnEnable was the last of OnEnable/OnDisable sent
        internal bool started;          // Start has run

        public bool useGUILayout { get; set; }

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
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var method = Messages.Find(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var args = method.GetParameters().Length == 1 ? new[] { value } : null;
            var routine = method.Invoke(this, args) as IEnumerator;
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy) return null;
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        // ---- Invoke by method name ----

        public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Invokes.Cancel(this, null); }
        public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
        public bool IsInvoking() { return Invokes.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }
    }
}
