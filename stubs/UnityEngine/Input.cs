// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Input as the host sets it: axes by name (Engine.SetAxis). No keys or touches here.</summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }
    }
}
