// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public bool legacy = true;
    }

    /// <summary>A clip's playing state in an Animation: speed, time, whether it plays.</summary>
    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public float weight = 1f;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return ReferenceEquals(clip, null) ? 1f : clip.length; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    /// <summary>
    /// Legacy animation: plays clips by name and keeps their states. Nothing moves; a clip plays
    /// until it is stopped or another is played.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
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

        public void AddClip(AnimationClip c, string newName)
        {
            State(newName).clip = c;
        }

        public AnimationClip GetClip(string name)
        {
            foreach (var s in states)
                if (s.name == name) return s.clip;
            return !ReferenceEquals(clip, null) && clip.name == name ? clip : null;
        }

        public int GetClipCount() { return states.Count; }

        public bool Play() { return ReferenceEquals(clip, null) ? false : Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            foreach (var s in states) s.enabled = false;
            var st = State(animation);
            st.enabled = true;
            st.time = st.speed < 0f ? st.length : 0f;
            lastPlayed = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }

        public void Stop()
        {
            foreach (var s in states) { s.enabled = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            var st = State(name);
            st.enabled = false;
            st.time = 0f;
        }

        public void Rewind() { foreach (var s in states) s.time = 0f; }
        public void Rewind(string name) { State(name).time = 0f; }
        public void Sample() { }

        public bool IsPlaying(string name)
        {
            foreach (var s in states)
                if (s.name == name) return s.enabled;
            return false;
        }

        public bool isPlaying
        {
            get
            {
                foreach (var s in states)
                    if (s.enabled) return true;
                return false;
            }
        }

        /// <summary>The name of the clip last played (for hosts and tests).</summary>
        public string lastPlayed;

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Keeps its parameters and the state last played; nothing moves.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;
        [SerializeField] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [SerializeField] Dictionary<string, int> ints = new Dictionary<string, int>();
        [SerializeField] Dictionary<string, float> floats = new Dictionary<string, float>();
        [SerializeField] List<string> triggers = new List<string>();

        /// <summary>The state name last given to Play (for hosts and tests).</summary>
        public string currentState;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int i; return ints.TryGetValue(name, out i) ? i : 0; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { floats[name] = value; }
        public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }

        /// <summary>Whether the trigger is set (for hosts and tests).</summary>
        public bool IsTriggerSet(string name) { return triggers.Contains(name); }

        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { currentState = stateName; }
        public void CrossFade(string stateName, float transitionDuration, int layer) { currentState = stateName; }
        public void Rebind() { }
        public void Update(float deltaTime) { }

        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
    }
}
