// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;

namespace UnityEngine
{
    /// <summary>Friction of a surface (the game marks wood with staticFriction 0.55).</summary>
    public class PhysicMaterial : Object
    {
        public float staticFriction = 0.6f;
        public float dynamicFriction = 0.6f;
        public float bounciness;

        public PhysicMaterial() { name = "Default"; }
        public PhysicMaterial(string name) { this.name = name; }
    }

    /// <summary>
    /// A collider is an axis-aligned box: centred at the transform's world point of center, sized by
    /// lossyScale ⊙ size (turned by the rotation and boxed again). Every shape is treated as a box.
    /// </summary>
    public class Collider : Component
    {
        bool isEnabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;
        PhysicMaterial physicMaterial;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public PhysicMaterial material
        {
            get
            {
                if (ReferenceEquals(physicMaterial, null)) physicMaterial = new PhysicMaterial();
                return physicMaterial;
            }
            set { physicMaterial = value; }
        }

        public PhysicMaterial sharedMaterial
        {
            get { return material; }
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

        /// <summary>Takes part in physics: enabled, on an active scene object.</summary>
        internal bool IsLive { get { return isEnabled && !IsDestroyed && gameObject.IsLive; } }

        public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Physics.RaycastCollider(this, ray.origin, ray.direction, maxDistance, out hitInfo);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override Vector3 LocalSize
        {
            get
            {
                var s = Vector3.one * (radius * 2f);
                s[direction] = Math.Max(height, radius * 2f);
                return s;
            }
        }
    }

    public class MeshCollider : Collider
    {
        public bool convex;
        public Mesh sharedMesh;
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

        public Vector3 size
        {
            get { return extents * 2f; }
            set { extents = value * 0.5f; }
        }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 p)
        {
            var lo = min;
            var hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }

        /// <summary>Overlapping or touching.</summary>
        public bool Intersects(Bounds other)
        {
            var a0 = min; var a1 = max; var b0 = other.min; var b1 = other.max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        public Vector3 ClosestPoint(Vector3 p)
        {
            return Vector3.Min(Vector3.Max(p, min), max);
        }

        public void Encapsulate(Vector3 p)
        {
            var lo = Vector3.Min(min, p);
            var hi = Vector3.Max(max, p);
            center = (lo + hi) * 0.5f;
            extents = (hi - lo) * 0.5f;
        }

        public bool IntersectRay(Ray ray)
        {
            float d; Vector3 n;
            return Physics.SlabTest(this, ray.origin, ray.direction, out d, out n, true);
        }

        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }
}
