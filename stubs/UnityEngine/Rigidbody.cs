// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;

namespace UnityEngine
{
    public enum ForceMode { Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112,
    }

    /// <summary>Each frame gravity applies (when useGravity) and the transform moves by velocity * dt; no collision response.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public Vector3 angularVelocity = Vector3.zero;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += force / (mass > 0f ? mass : 1f);
        }

        /// <summary>One physics step of dt seconds.</summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            if (drag > 0f) velocity *= Math.Max(0f, 1f - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            transform.position += velocity * dt;
            if (!freezeRotation && (constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 0f)
            {
                if (angularDrag > 0f) angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
                float deg = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(deg, angularVelocity) * transform.rotation;
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    /// <summary>What OnCollisionEnter/Exit gets: the other side of the contact.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        /// <summary>As in the engine: the other side's Rigidbody's transform if it has one, else its collider's.</summary>
        public Transform transform
        {
            get
            {
                if (!ReferenceEquals(rigidbody, null)) return rigidbody.transform;
                return ReferenceEquals(collider, null) ? null : collider.transform;
            }
        }

        public GameObject gameObject { get { var t = transform; return ReferenceEquals(t, null) ? null : t.gameObject; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }
}
