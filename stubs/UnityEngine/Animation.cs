// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    /// <summary>A clip's playing state in an Animation: speed, time, whether it plays.</summary>
    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public bool enabled;
        public float length { get { return ReferenceEquals(clip, null) ? 1f : clip.length; } }
    }

    /// <summary>Legacy animation: keeps a state per clip name; a clip plays until stopped or another is played.</summary>
    public class Animation : Behaviour, IEnumerable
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
            if (!ReferenceEquals(clip, null) && clip.name == name) st.clip = clip;
            states.Add(st);
            return st;
        }

        public bool Play() { return ReferenceEquals(clip, null) ? false : Play(clip.name); }

        public bool Play(string animation)
        {
            foreach (var s in states) s.enabled = false;
            var st = State(animation);
            st.enabled = true;
            st.time = st.speed < 0f ? st.length : 0f;
            lastPlayed = animation;
            return true;
        }

        public void Stop()
        {
            foreach (var s in states) { s.enabled = false; s.time = 0f; }
        }

        /// <summary>The name of the clip last played (for hosts and tests).</summary>
        public string lastPlayed;

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }
    }

    /// <summary>Keeps its parameters and the state last played; nothing moves.</summary>
    public class Animator : Behaviour
    {
        [SerializeField] Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>The state name last given to Play (for hosts and tests).</summary>
        public string currentState;

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void Play(string stateName) { currentState = stateName; }
        public void Update(float deltaTime) { }
    }
}
