// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Art is a blank placeholder: a sprite only keeps its name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A text file from a Resources folder.</summary>
    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text) { content = text ?? ""; }

        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    /// <summary>Keeps the shader keywords switched on.</summary>
    public class Material : Object
    {
        [SerializeField] List<string> keywords = new List<string>();

        public Material() { }

        public Material(Material source)
        {
            if (ReferenceEquals(source, null)) return;
            name = source.name;
            keywords = new List<string>(source.keywords);
        }

        public void EnableKeyword(string keyword) { if (!keywords.Contains(keyword)) keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
    }

    /// <summary>Draws nothing; reading material gives this renderer its own copy of the shared one, once.</summary>
    public class Renderer : Component
    {
        bool isEnabled = true;
        [SerializeField] Material[] mats = new Material[0];
        [NonSerialized] bool ownCopy;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        public Material material
        {
            get
            {
                if (mats.Length == 0) { mats = new[] { new Material { name = "Default-Material" } }; ownCopy = true; }
                if (!ownCopy) MakeOwnCopies();
                return mats[0];
            }
            set
            {
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
                ownCopy = true;
            }
        }

        void MakeOwnCopies()
        {
            for (int i = 0; i < mats.Length; i++)
                if (!ReferenceEquals(mats[i], null))
                    mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
            ownCopy = true;
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A line through positionCount points (SetPosition grows the list when needed).</summary>
    public class LineRenderer : Renderer
    {
        [SerializeField] List<Vector3> points = new List<Vector3>();

        public int positionCount
        {
            get { return points.Count; }
            set
            {
                while (points.Count < value) points.Add(Vector3.zero);
                if (points.Count > value) points.RemoveRange(value, points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0) return;
            if (index >= points.Count) positionCount = index + 1;
            points[index] = position;
        }
    }

    /// <summary>Renders nothing; turns viewport points into rays from its position.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect = 16f / 9f;

        /// <summary>The first enabled camera tagged MainCamera on an active scene object.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in World.LiveObjects())
                {
                    if (!go.CompareTag("MainCamera")) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((position.x * 2f - 1f) * tan * aspect, (position.y * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local.normalized);
        }
    }
}
