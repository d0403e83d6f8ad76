// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Finds message methods by name (any access, most derived class wins) and calls them, logging exceptions.</summary>
    internal static class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>The overloads (no parameter or one) declared by the most derived class that has the name.</summary>
        static MethodInfo[] Candidates(Type type, string name)
        {
            var key = (type, name);
            if (cache.TryGetValue(key, out var found)) return found;
            found = new MethodInfo[0];
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                var list = new List<MethodInfo>();
                foreach (var m in t.GetMethods(Declared))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                if (list.Count > 0) { found = list.ToArray(); break; }
            }
            cache[key] = found;
            return found;
        }

        static MethodInfo Pick(MethodInfo[] candidates, bool hasArg)
        {
            if (candidates.Length == 0) return null;
            foreach (var m in candidates)
                if ((m.GetParameters().Length == 1) == hasArg) return m;
            return candidates[0];
        }

        public static MethodInfo Find(Type type, string name) { return Pick(Candidates(type, name), false); }

        public static bool Has(Type type, string name) { return Candidates(type, name).Length > 0; }

        /// <summary>Calls the message on the script if it has it. True when it had it.</summary>
        public static bool Send(MonoBehaviour target, string name, object arg = null, bool hasArg = false)
        {
            var m = Pick(Candidates(target.GetType(), name), hasArg);
            if (m == null) return false;
            object[] args = null;
            var ps = m.GetParameters();
            if (ps.Length == 1)
            {
                var v = arg;
                if (v == null && ps[0].ParameterType.IsValueType) v = Activator.CreateInstance(ps[0].ParameterType);
                args = new[] { v };
            }
            // Whatever the method returns is dropped. A message written as an IEnumerator only has
            // its iterator created, and none of its body runs, unlike Unity, which starts such a
            // method as a coroutine for messages like OnCollisionEnter.
            Call(m, target, args);
            return true;
        }

        public static void Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e, m.DeclaringType.Name + "." + m.Name);
            }
            catch (ArgumentException e)
            {
                LogException(e, m.DeclaringType.Name + "." + m.Name);
            }
        }

        /// <summary>Writes the exception's type and message and the script's line to Engine.Log.</summary>
        public static void LogException(Exception e, string where)
        {
            string line = "";
            var trace = new StackTrace(e, true);
            foreach (var frame in trace.GetFrames() ?? new StackFrame[0])
            {
                var method = frame.GetMethod();
                if (method == null || method.DeclaringType == null) continue;
                if (method.DeclaringType.Assembly == typeof(Messages).Assembly && line != "") continue;
                line = " (at " + method.DeclaringType.Name + "." + method.Name + "()";
                if (frame.GetFileName() != null) line += " in " + System.IO.Path.GetFileName(frame.GetFileName()) + ":" + frame.GetFileLineNumber();
                line += ")";
                if (method.DeclaringType.Assembly != typeof(Messages).Assembly) break;
            }
            Engine.WriteLog("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + line);
        }
    }
}
