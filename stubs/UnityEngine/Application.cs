// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    /// <summary>The running program. The platform here is the Linux player, never Android.</summary>
    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
