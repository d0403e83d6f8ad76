// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine
{
    /// <summary>Random numbers (System.Random underneath).</summary>
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>An int from min (inclusive) to max (exclusive); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return rng.Next(min, max);
        }

        /// <summary>A float from min to max, both inclusive.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static float value
        {
            get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
        }
    }
}
