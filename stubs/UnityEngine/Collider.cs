// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;

namespace UnityEngine
{
    /// <summary>Friction of a surface (the game marks wood with staticFriction 0.55).</summary>
    public class PhysicMaterial : Object
    {
        public float staticFriction = 0.6f;

        public PhysicMaterial() { name = "Default"; }
    }

    /// <summary>A collider is an axis-aligned box around the transform's point of center, sized by lossyScale ⊙ size; every shape is a box.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector3 center = Vector3.zero;
        PhysicMaterial physicMaterial;

        public PhysicMaterial material
        {
            get
            {
                if (ReferenceEquals(physicMaterial, null)) physicMaterial = new PhysicMaterial();
                return physicMaterial;
            }
            set { physicMaterial = value; }
        }

        /// <summary>The Rigidbody on this object or the nearest ancestor.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; !ReferenceEquals(t, null); t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>The box's size before the transform's scale.</summary>
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        public Bounds bounds
        {
            get
            {
                var t = transform;
                var rot = t.rotation;
                var half = Vector3.Scale(t.lossyScale, LocalSize) * 0.5f;
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                // extents of the turned box, boxed along the world axes
                var ax = rot * new Vector3(half.x, 0f, 0f);
                var ay = rot * new Vector3(0f, half.y, 0f);
                var az = rot * new Vector3(0f, 0f, half.z);
                var ext = new Vector3(
                    Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                    Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(center), ext * 2f);
            }
        }

        /// <summary>Takes part in physics: enabled, not destroyed, on an active scene object.</summary>
        internal bool IsLive { get { return enabled && !IsDestroyed && gameObject.IsLive; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize { get { return size; } }
    }

    /// <summary>An axis-aligned box.</summary>
    [Serializable]
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        /// <summary>Overlapping or touching.</summary>
        public bool Intersects(Bounds other)
        {
            var a0 = min; var a1 = max; var b0 = other.min; var b1 = other.max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }
}
