// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126,
    }

    /// <summary>
    /// A moving body: each frame gravity is applied (when useGravity) and the transform moves by
    /// velocity * deltaTime. A kinematic body does not move by itself. No collision response.
    /// </summary>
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
        public bool detectCollisions = true;
        public RigidbodyConstraints constraints;
        public float maxAngularVelocity = 7f;
        Vector3 pendingAcceleration = Vector3.zero;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: pendingAcceleration += force / m; break;
                case ForceMode.Acceleration: pendingAcceleration += force; break;
                case ForceMode.Impulse: velocity += force / m; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float m = mass > 0f ? mass : 1f;
            if (mode == ForceMode.Impulse) angularVelocity += torque / m;
            else if (mode == ForceMode.VelocityChange) angularVelocity += torque;
            else angularVelocity += torque / (mode == ForceMode.Force ? m : 1f) * Time.fixedDeltaTime;
        }

        public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            var d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (radius > 0f && dist > radius) return;
            float f = radius > 0f ? force * (1f - dist / radius) : force;
            AddForce(d.normalized * f + Vector3.up * upwardsModifier, mode);
        }

        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }
        public bool IsSleeping() { return velocity == Vector3.zero && angularVelocity == Vector3.zero; }

        /// <summary>One physics step of dt seconds.</summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) { pendingAcceleration = Vector3.zero; return; }
            var a = pendingAcceleration;
            pendingAcceleration = Vector3.zero;
            if (useGravity) a += Physics.gravity;
            velocity += a * dt;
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
        public float separation;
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
        public Vector3 impulse { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
        public int contactCount { get { return contacts.Length; } }
        public ContactPoint GetContact(int index) { return contacts[index]; }
    }
}
