// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    /// <summary>A clip's playing state in an Animation: its speed.</summary>
    [Serializable]
    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    /// <summary>Legacy animation: plays nothing; keeps a state per clip name.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField] List<AnimationState> states = new List<AnimationState>();

        /// <summary>The state of the clip with that name (made on first use).</summary>
        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        AnimationState State(string name)
        {
            if (name == null) return null;
            foreach (var s in states)
                if (s.name == name) return s;
            var st = new AnimationState { name = name };
            states.Add(st);
            return st;
        }

        public bool Play() { return !ReferenceEquals(clip, null); }

        public void Stop() { }
    }

    /// <summary>Keeps its parameters; nothing moves.</summary>
    public class Animator : Behaviour
    {
        [SerializeField] Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void Play(string stateName) { }
    }
}
