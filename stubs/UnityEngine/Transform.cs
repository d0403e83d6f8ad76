// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    /// <summary>Position, rotation, scale and place in the hierarchy; world values compose the parent's. Children keep parenting order.</summary>
    public class Transform : Component, IEnumerable
    {
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        internal List<Transform> ChildList() { return new List<Transform>(children); }

        // ---- Hierarchy ----

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform)) return;
            for (var t = p; !ReferenceEquals(t, null); t = t.parentTransform)
                if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a transform a child of itself."); return; }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            DetachFromParent();
            parentTransform = p;
            if (!ReferenceEquals(p, null))
            {
                p.children.Add(this);
                if (p.gameObject.isAsset != gameObject.isAsset) World.MarkAsset(gameObject, p.gameObject.isAsset);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = ReferenceEquals(p, null) ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            World.SyncActivation(gameObject);
        }

        /// <summary>Parents without keeping world values and without messages (used while copying).</summary>
        internal void SetParentSilently(Transform p)
        {
            DetachFromParent();
            parentTransform = p;
            if (!ReferenceEquals(p, null)) p.children.Add(this);
        }

        internal void DetachFromParent()
        {
            if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
            parentTransform = null;
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        /// <summary>A descendant by name, or by path "Child/Grandchild". Inactive ones count.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children)
                    if (c.name == part) { next = c; break; }
                if (ReferenceEquals(next, null)) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return ChildList().GetEnumerator(); }

        // ---- Local values ----

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value.normalized; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        // ---- World values ----

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(parentTransform, null)) return localPos;
                return parentTransform.TransformPoint(localPos);
            }
            set
            {
                localPos = ReferenceEquals(parentTransform, null) ? value : parentTransform.InverseTransformPoint(value);
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (ReferenceEquals(parentTransform, null)) return localRot;
                return parentTransform.rotation * localRot;
            }
            set
            {
                localRot = ReferenceEquals(parentTransform, null) ? value.normalized : (Quaternion.Inverse(parentTransform.rotation) * value).normalized;
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (ReferenceEquals(parentTransform, null)) return localScl;
                // The parent's scale and the local scale are multiplied component by component,
                // and the child's rotation is ignored. So a child rotated under a non-uniformly
                // scaled parent gets a different value here than in Unity, which derives
                // lossyScale from the world matrix.
                return Vector3.Scale(parentTransform.lossyScale, localScl);
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        // ---- Conversions ----

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        // ---- Moving ----

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position += translation;
            else position += TransformDirection(translation);
        }
    }
}
