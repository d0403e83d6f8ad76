// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The engine's bookkeeping: objects in creation order, Awake/OnEnable/Start/OnDisable/OnDestroy, frame passes, destroys.</summary>
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;

        sealed class PendingDestroy { public Object target; public double due; }
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();

        public static void Register(GameObject go) { objects.Add(go); }

        public static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
        }

        /// <summary>Scene objects that are active in hierarchy, in creation order.</summary>
        public static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                var go = objects[i];
                if (go.IsLive) yield return go;
            }
        }

        public static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in LiveObjects())
            {
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        // ---- Awake / OnEnable / OnDisable ----

        /// <summary>Brings the scripts of go and its subtree in line with their active and enabled state.</summary>
        public static void SyncActivation(GameObject go)
        {
            if (loading) return;
            SyncObject(go);
            foreach (var child in go.transform.ChildList()) SyncActivation(child.gameObject);
        }

        public static void SyncObject(GameObject go)
        {
            foreach (var c in go.components.ToArray()) SyncComponent(c);
        }

        public static void SyncComponent(Component c)
        {
            if (loading) return;
            var mb = c as MonoBehaviour;
            if (ReferenceEquals(mb, null) || mb.destroyed) return;
            var go = mb.gameObject;
            if (go.IsLive && !mb.awakened)
            {
                mb.awakened = true;
                Messages.Send(mb, "Awake");
            }
            bool want = go.IsLive && mb.enabled && !mb.destroyed;
            if (want && !mb.enabledNotified)
            {
                mb.enabledNotified = true;
                Messages.Send(mb, "OnEnable");
            }
            else if (!want && mb.enabledNotified)
            {
                mb.enabledNotified = false;
                Messages.Send(mb, "OnDisable");
            }
            if (!go.activeInHierarchy || go.isAsset) Coroutines.StopAll(mb);
        }

        /// <summary>After a scene build: Awake and OnEnable for every active scene object, in creation order.</summary>
        public static void WakeAll()
        {
            foreach (var go in objects.ToArray())
                if (go.IsLive) SyncObject(go);
        }

        // ---- The frame's passes ----

        static IEnumerable<MonoBehaviour> LiveScripts()
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.IsLive) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) yield return mb;
            }
        }

        public static void RunStarts()
        {
            foreach (var mb in LiveScripts())
            {
                if (mb.started || !mb.gameObject.IsLive || !mb.enabled || mb.destroyed) continue;
                if (!mb.awakened) SyncComponent(mb);
                mb.started = true;
                Messages.Send(mb, "Start");
            }
        }

        public static void RunMessage(string message)
        {
            foreach (var mb in LiveScripts())
            {
                if (!mb.started || !Messages.Has(mb.GetType(), message)) continue;
                if (mb.destroyed || !mb.enabled || !mb.gameObject.IsLive) continue;
                Messages.Send(mb, message);
            }
        }

        /// <summary>Sends a message to every enabled script of every active scene object.</summary>
        public static void Broadcast(string message, object[] args)
        {
            bool hasArg = args != null && args.Length > 0;
            foreach (var mb in LiveScripts())
                if (Messages.Has(mb.GetType(), message)) Messages.Send(mb, message, hasArg ? args[0] : null, hasArg);
        }

        // ---- Destroy ----

        public static void ScheduleDestroy(Object obj, float delay)
        {
            foreach (var d in destroys)
                if (ReferenceEquals(d.target, obj) && delay <= 0) { d.due = double.MinValue; return; }
            destroys.Add(new PendingDestroy { target = obj, due = delay > 0 ? Time.timeExact + delay : double.MinValue });
        }

        /// <summary>End of the frame: carries out the destroys that are due (and those they cause).</summary>
        public static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = destroys.FindAll(d => d.due <= Time.timeExact + 1e-6);
                if (due.Count == 0) return;
                destroys.RemoveAll(d => due.Contains(d));
                foreach (var d in due) DestroyNow(d.target);
            }
        }

        public static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) Debug.LogError("Destroying the transform component of " + t.name + " is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledNotified) { mb.enabledNotified = false; Messages.Send(mb, "OnDisable"); }
                if (mb.awakened) Messages.Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour m2) { Coroutines.StopAll(m2); Invokes.Cancel(m2); }
        }

        public static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.DetachFromParent();
            var subtree = new List<GameObject>();
            Collect(go, subtree);
            foreach (var o in subtree)
                foreach (var c in o.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledNotified) { mb.enabledNotified = false; Messages.Send(mb, "OnDisable"); }
            foreach (var o in subtree)
                foreach (var c in o.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed) Messages.Send(mb, "OnDestroy");
            foreach (var o in subtree)
            {
                o.destroyed = true;
                foreach (var c in o.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.Cancel(mb); }
                }
            }
            objects.RemoveAll(o => o.destroyed);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.ChildList()) Collect(child.gameObject, into);
        }

        /// <summary>Destroys every scene object, with OnDisable/OnDestroy.</summary>
        public static void DestroyScene()
        {
            // OnDestroy may make new objects: go round until none is left (a few rounds at most).
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (var go in objects.ToArray())
                    if (!go.destroyed && !go.isAsset && ReferenceEquals(go.transform.parent, null)) { DestroyGameObject(go); any = true; }
                if (!any) break;
            }
            destroys.Clear();
        }

        /// <summary>Drops everything, prefabs too, without messages.</summary>
        public static void Clear()
        {
            foreach (var go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            loading = false;
        }

        public static void MarkAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            if (asset)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledNotified) { mb.enabledNotified = false; Messages.Send(mb, "OnDisable"); Coroutines.StopAll(mb); }
            foreach (var child in go.transform.ChildList()) MarkAsset(child.gameObject, asset);
        }
    }
}
