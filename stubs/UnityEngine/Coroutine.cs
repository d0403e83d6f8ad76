// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits the given seconds of game (scaled) time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double waitUntil = double.MinValue;
        internal Coroutine waitFor;
        internal bool done;

        internal Coroutine() { }
    }

    /// <summary>Runs every coroutine once a frame, after Update.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);   // the first part runs at once, up to its first yield
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { Finish(co); return; }
                var top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Messages.LogException(e, co.owner.GetType().Name + " coroutine");
                    Finish(co);
                    return;
                }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y == null) return;
                if (y is WaitForSeconds w) { co.waitUntil = Time.timeExact + w.seconds; return; }
                if (y is Coroutine other) { co.waitFor = other; return; }
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                return;   // anything else: the next frame
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitUntil > Time.timeExact + 1e-6) return false;
            if (co.waitFor != null && !co.waitFor.done) return false;
            return true;
        }

        /// <summary>One frame's work: resumes the coroutines whose wait is over.</summary>
        public static void Run()
        {
            foreach (var co in running.ToArray())
            {
                if (co.done) continue;
                if (co.owner.IsDestroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (!Ready(co)) continue;
                co.waitUntil = double.MinValue;
                co.waitFor = null;
                Advance(co);
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co);
        }

        public static void Clear()
        {
            foreach (var co in running) co.done = true;
            running.Clear();
        }
    }

    /// <summary>Invoke and InvokeRepeating: calls a method by name after a delay of game time.</summary>
    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;   // < 0: once
            public bool cancelled;
        }

        static readonly List<Entry> pending = new List<Entry>();

        public static void Add(MonoBehaviour owner, string method, float time, float rate)
        {
            if (Messages.Find(owner.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            pending.Add(new Entry { owner = owner, method = method, due = Time.timeExact + time, rate = rate });
        }

        public static void Cancel(MonoBehaviour owner)
        {
            foreach (var e in pending)
                if (ReferenceEquals(e.owner, owner)) e.cancelled = true;
            pending.RemoveAll(e => e.cancelled);
        }

        /// <summary>One frame's work: calls those that are due, on objects active in the scene.</summary>
        public static void Run()
        {
            foreach (var e in pending.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.IsDestroyed) { e.cancelled = true; continue; }
                if (e.due > Time.timeExact + 1e-6) continue;
                if (!e.owner.gameObject.activeInHierarchy) continue;   // waits while its object is inactive
                if (e.rate < 0) e.cancelled = true;
                else e.due += e.rate > 0 ? e.rate : Time.deltaTime;
                var m = Messages.Find(e.owner.GetType(), e.method);
                if (m != null) Messages.Call(m, e.owner, m.GetParameters().Length == 0 ? null : new object[] { null });
            }
            pending.RemoveAll(e => e.cancelled);
        }

        public static void Clear() { pending.Clear(); }
    }
}
