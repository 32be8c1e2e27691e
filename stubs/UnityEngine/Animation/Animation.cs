// Stand-in for UnityEngine's legacy Animation (Unity engine replacement): Animation, AnimationState, AnimationClip,
// WrapMode. Nothing moves; the states keep real time: Play/CrossFade make a state current (stopping the others),
// its time runs with game time times its speed, and it stops by itself when a Once clip's length has passed.
// On a placeholder object (missing scene content or art) a state asked for by name that is not there is made blank,
// with a clip of length 0. A clip named in placeholders.txt fires its events when it is played (AnimationEvents).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public AnimationClip() { }
        public float length { get; internal set; }
    }

    /// <summary>A reference to engine-side data; converts to true when it is there, as Unity's does.</summary>
    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists) { return exists != null; }
    }

    public sealed class AnimationState : TrackedReference
    {
        readonly Animation owner;
        float startTime;
        float stoppedTime;
        float speedValue = 1f;
        internal bool playing;
        internal readonly string name;

        internal AnimationState(Animation owner, string name, AnimationClip clip)
        {
            this.owner = owner;
            this.name = name;
            this.clip = clip;
        }

        public AnimationClip clip { get; private set; }
        public float length { get { return clip ? clip.length : 0f; } }
        public WrapMode wrapMode { get; set; }

        public float speed
        {
            get { return speedValue; }
            set { float t = time; speedValue = value; time = t; }
        }

        /// <summary>Seconds into the clip: game time since Play times the speed while playing.</summary>
        public float time
        {
            get { Update(); return playing ? (Time.time - startTime) * speedValue : stoppedTime; }
            set
            {
                if (playing) startTime = Time.time - (speedValue != 0f ? value / speedValue : 0f);
                else stoppedTime = value;
            }
        }

        WrapMode Effective { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode; } }

        internal bool IsRunning { get { Update(); return playing; } }

        /// <summary>A Once (or Default) state stops and rewinds when its length has passed.</summary>
        void Update()
        {
            if (!playing) return;
            WrapMode w = Effective;
            if (w != WrapMode.Default && w != WrapMode.Once) return;
            float t = (Time.time - startTime) * speedValue;
            if (speedValue >= 0f ? t >= length : t <= 0f)
            {
                playing = false;
                stoppedTime = 0f;
            }
        }

        internal void Start()
        {
            if (IsRunning) return;
            float t = stoppedTime;
            playing = true;
            time = t;
        }

        internal void Stop()
        {
            playing = false;
            stoppedTime = 0f;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip clipRef;
        [SerializeField] WrapMode wrapModeValue = WrapMode.Default;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] List<string> clipNames = new List<string>();
        List<AnimationState> states;

        public AnimationClip clip { get { return clipRef; } set { clipRef = value; } }
        public WrapMode wrapMode { get { return wrapModeValue; } set { wrapModeValue = value; } }

        List<AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new List<AnimationState>();
                    for (int i = 0; i < clips.Count && i < clipNames.Count; i++) states.Add(new AnimationState(this, clipNames[i], clips[i]));
                }
                return states;
            }
        }

        AnimationState Find(string name, bool makeOnPlaceholder)
        {
            foreach (var s in States) if (s.name == name) return s;
            if (!makeOnPlaceholder || name == null || gameObject == null || !gameObject.isPlaceholder) return null;
            return Add(new AnimationClip { name = name }, name);
        }

        AnimationState Add(AnimationClip clip, string name)
        {
            var all = States; // made from the clips held so far, before this one joins them
            int i = clipNames.IndexOf(name);
            var state = new AnimationState(this, name, clip);
            if (i >= 0)
            {
                clips[i] = clip;
                all[all.FindIndex(s => s.name == name)] = state;
            }
            else
            {
                clips.Add(clip);
                clipNames.Add(name);
                all.Add(state);
            }
            return state;
        }

        public AnimationState this[string name] { get { return Find(name, true); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (!clip) throw new NullReferenceException("AddClip: the clip is null");
            Add(clip, newName);
        }

        public AnimationClip GetClip(string name)
        {
            var s = Find(name, true);
            return s != null ? s.clip : null;
        }

        public bool isPlaying { get { foreach (var s in States) if (s.IsRunning) return true; return false; } }

        public bool IsPlaying(string name)
        {
            var s = Find(name, false);
            return s != null && s.IsRunning;
        }

        /// <summary>Plays the default clip.</summary>
        public bool Play()
        {
            if (!clipRef) return false;
            AnimationState state = States.Find(s => s.clip == clipRef) ?? Add(clipRef, clipRef.name);
            return PlayState(state);
        }

        public bool Play(string animation)
        {
            var state = Find(animation, true);
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            return PlayState(state);
        }

        /// <summary>Fading is not modelled: the state becomes current at once, as with Play.</summary>
        public void CrossFade(string animation) { Play(animation); }

        bool PlayState(AnimationState state)
        {
            foreach (var s in States) if (s != state) s.Stop();
            state.Start();
            StandIn.AnimationEvents.Started(this, state.name);
            return true;
        }

        public void Stop() { foreach (var s in States) s.Stop(); }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(States).GetEnumerator(); }
    }
}
