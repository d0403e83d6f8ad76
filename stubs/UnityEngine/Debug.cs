// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;

namespace UnityEngine
{
    /// <summary>Log lines, one a call, written to Engine.Log.</summary>
    public static class Debug
    {
        public static void Log(object message) { Engine.WriteLog(Text(message)); }
        public static void LogError(object message) { Engine.WriteLog("Error: " + Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
