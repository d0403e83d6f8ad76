// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A half-line from origin along a normalized direction.</summary>
    public struct Ray
    {
        Vector3 rayOrigin;
        Vector3 rayDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            rayOrigin = origin;
            rayDirection = direction.normalized;
        }

        public Vector3 origin { get { return rayOrigin; } }
        public Vector3 direction { get { return rayDirection; } }
        public override string ToString() { return "Origin: " + rayOrigin + ", Dir: " + rayDirection; }
    }

    /// <summary>What a raycast found.</summary>
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }

        /// <summary>As in the engine: the transform of the hit collider's Rigidbody if it has one, else the collider's.</summary>
        public Transform transform
        {
            get
            {
                if (ReferenceEquals(collider, null)) return null;
                var body = collider.attachedRigidbody;
                return ReferenceEquals(body, null) ? collider.transform : body.transform;
            }
        }
    }

    /// <summary>A set of layers as bits (layer n is 1 &lt;&lt; n).</summary>
    [Serializable]
    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
    }

    /// <summary>Plain physics: box colliders, raycasts, Rigidbody movement, trigger and collision messages.</summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // ---- Raycast ----

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>The nearest live collider in the mask that the ray enters within maxDistance (not one it starts inside).</summary>
        static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit h;
                if (!RaycastCollider(c, origin, direction, maxDistance, out h)) continue;
                if (!found || h.distance < hitInfo.distance)
                {
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        internal static bool RaycastCollider(Collider c, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            var dir = direction.normalized;
            if (dir.sqrMagnitude < 1e-12f) return false;
            float dist;
            Vector3 normal;
            // The ray is tested against the collider's bounds box, so a rotated or non-box
            // collider is hit as that box, unlike Unity, which tests the collider's own shape.
            if (!SlabTest(c.bounds, origin, dir, out dist, out normal)) return false;
            if (dist > maxDistance) return false;
            hit = new RaycastHit { point = origin + dir * dist, normal = normal, distance = dist, collider = c };
            return true;
        }

        /// <summary>Where a ray enters a box (slab test). A ray starting inside does not count.</summary>
        internal static bool SlabTest(Bounds b, Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            var lo = b.min;
            var hi = b.max;
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            int enterAxis = -1;
            float enterSign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = origin[i], d = dir[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo[i] || o > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tEnter) { tEnter = near; enterAxis = i; enterSign = d > 0 ? -1f : 1f; }
                if (far < tExit) tExit = far;
            }
            if (tEnter > tExit || tExit < 0f) return false;
            if (tEnter < 0f || enterAxis < 0) return false;
            distance = tEnter;
            var n = Vector3.zero;
            n[enterAxis] = enterSign;
            normal = n;
            return true;
        }

        // ---- The frame's step ----

        internal static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var go in World.objects)
            {
                if (!go.IsLive) continue;
                foreach (var c in go.components)
                    if (c is Collider col && col.IsLive) list.Add(col);
            }
            return list;
        }

        sealed class Contact
        {
            public Collider a, b;
            public bool trigger;
            public bool seen;
        }

        static readonly Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

        internal static void Clear() { contacts.Clear(); }

        /// <summary>Moves the bodies, then sends the trigger and collision messages.</summary>
        internal static void Step(float dt)
        {
            if (dt > 0f)
            {
                foreach (var go in World.objects.ToArray())
                {
                    if (!go.IsLive) continue;
                    foreach (var c in go.components.ToArray())
                        if (c is Rigidbody rb && !rb.IsDestroyed) rb.Integrate(dt);
                }
            }
            UpdateContacts();
        }

        static void UpdateContacts()
        {
            var cols = LiveColliders();
            var boxes = new Bounds[cols.Count];
            var bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                boxes[i] = cols[i].bounds;
                bodies[i] = cols[i].attachedRigidbody;
            }
            foreach (var ct in contacts.Values) ct.seen = false;
            var events = new List<Action>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i];
                    var b = cols[j];
                    if (ReferenceEquals(bodies[i], null) && ReferenceEquals(bodies[j], null)) continue;
                    if (!ReferenceEquals(bodies[i], null) && ReferenceEquals(bodies[i], bodies[j])) continue;   // parts of one body
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    // Touching is judged from the bounds boxes alone, so colliders whose boxes
                    // overlap count as a contact even when their shapes do not meet, unlike Unity,
                    // which uses the colliders' real shapes.
                    if (!boxes[i].Intersects(boxes[j])) continue;
                    long key = Key(a, b);
                    Contact ct;
                    if (contacts.TryGetValue(key, out ct))
                    {
                        ct.seen = true;
                        if (ct.trigger) events.Add(() => SendPair(ct, "OnTriggerStay"));
                        else events.Add(() => SendPair(ct, "OnCollisionStay"));
                    }
                    else
                    {
                        ct = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger, seen = true };
                        contacts[key] = ct;
                        events.Add(() => SendPair(ct, ct.trigger ? "OnTriggerEnter" : "OnCollisionEnter"));
                    }
                }
            }
            foreach (var kv in new List<KeyValuePair<long, Contact>>(contacts))
            {
                if (kv.Value.seen) continue;
                contacts.Remove(kv.Key);
                var ct = kv.Value;
                events.Add(() => SendPair(ct, ct.trigger ? "OnTriggerExit" : "OnCollisionExit"));
            }
            foreach (var e in events) e();
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { int t = x; x = y; y = t; }
            return ((long)x << 32) | (uint)y;
        }

        static void SendPair(Contact ct, string message)
        {
            Send(ct.a, ct.b, message, ct.trigger);
            Send(ct.b, ct.a, message, ct.trigger);
        }

        /// <summary>Sends the message to the scripts of self's object (and of its Rigidbody's object if another).</summary>
        static void Send(Collider self, Collider other, string message, bool trigger)
        {
            if (self.IsDestroyed || !self.gameObject.IsLive) return;
            object arg;
            if (trigger) arg = other;
            else arg = new Collision { collider = other, rigidbody = other.IsDestroyed ? null : other.attachedRigidbody };
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (!ReferenceEquals(body, null) && !ReferenceEquals(body.gameObject, self.gameObject)) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.IsDestroyed && go.IsLive)
                        Messages.Send(mb, message, arg, true);
        }
    }
}
