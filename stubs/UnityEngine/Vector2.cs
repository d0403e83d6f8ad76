// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A point or direction in 2D. Converts to and from Vector3 (z dropped or 0).</summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>, IFormattable
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public override bool Equals(object other) { return other is Vector2 v && Equals(v); }
        public bool Equals(Vector2 other) { return x.Equals(other.x) && y.Equals(other.y); }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }

        public override string ToString() { return ToString("F1", CultureInfo.InvariantCulture); }

        public string ToString(string format, IFormatProvider provider)
        {
            if (string.IsNullOrEmpty(format)) format = "F1";
            if (provider == null) provider = CultureInfo.InvariantCulture;
            return "(" + Mathf.Format(x, format, provider) + ", " + Mathf.Format(y, format, provider) + ")";
        }
    }
}
