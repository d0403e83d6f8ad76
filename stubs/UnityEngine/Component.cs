// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject. It passes most calls on to its GameObject.</summary>
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return ReferenceEquals(owner, null) ? null : owner.transform; } }

        internal override bool IsDestroyed
        {
            get { return destroyed || (!ReferenceEquals(owner, null) && owner.destroyed); }
        }

        public override string name
        {
            get { return ReferenceEquals(owner, null) ? base.name : owner.name; }
            set { if (ReferenceEquals(owner, null)) base.name = value; else owner.name = value; }
        }

        public string tag { get { return owner.tag; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                World.SyncComponent(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && !IsDestroyed && !ReferenceEquals(owner, null) && owner.activeInHierarchy; }
        }

        internal void SetEnabledSilently(bool value) { isEnabled = value; }
    }
}
