// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine
{
    public enum ForceMode { Impulse = 1 }

    /// <summary>Each frame gravity applies (when useGravity) and the transform moves by velocity * dt; no collision response.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += force;
        }

        /// <summary>One physics step of dt seconds.</summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
        }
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
    }
}
