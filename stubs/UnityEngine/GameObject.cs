// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A thing in the scene: a name, a tag, a layer, an active flag, a Transform and its components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;                          // a prefab (Engine.MakePrefab): no messages, not found
        bool active = true;
        string objectTag = "Untagged";
        readonly Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            World.Attach(this, ownTransform);
            World.Register(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return objectTag; }
            set { objectTag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// This is a plain string comparison, so a tag that is not defined just gives false, where
        /// Unity also reports that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return objectTag == tag; }

        /// <summary>
        /// Any int is accepted here, unlike Unity, which only takes layers 0 to 31 and reports an
        /// error for other values.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active) return false;
                var p = ownTransform.parent;
                return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            World.SyncActivation(this);
        }

        internal void SetActiveSilently(bool value) { active = value; }

        /// <summary>In the scene (not a prefab, not destroyed) and active in hierarchy: gets messages.</summary>
        internal bool IsLive { get { return !destroyed && !isAsset && activeInHierarchy; } }

        // ---- Components ----

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in components)
                if (c is T t && !c.destroyed) results.Add(t);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.ChildList())
            {
                var found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent asking for invalid type " + type.Name);
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            World.Attach(this, c);
            World.SyncComponent(c);
            return c;
        }

        // ---- Messages ----

        /// <summary>Calls the method on every script of this object that has it (the most derived one).</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            if (activeInHierarchy && !destroyed)
            {
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                        received |= Messages.Send(mb, methodName, value, true);
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- Find ----

        /// <summary>An active scene object by name, or by path "Parent/Child" ("/Root/Child" from a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool fromRoot = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in World.LiveObjects())
            {
                if (go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = !ReferenceEquals(t, null) && t.name == parts[i];
                }
                if (ok && fromRoot && !ReferenceEquals(t.parent, null)) ok = false;
                if (ok) return go;
            }
            return null;
        }

        /// <summary>
        /// Any string is taken as a tag, so one that is not defined just finds nothing here, unlike
        /// Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in World.LiveObjects())
                if (go.CompareTag(tag)) return go;
            return null;
        }
    }
}
