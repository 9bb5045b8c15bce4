// Stand-in for UnityEngine's legacy Animation: placeholder clips that have a name, a length and the
// events a script names as its animation-event handlers. A clip plays for its length in scaled time;
// nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        internal List<AnimationEvent> events = new List<AnimationEvent>();

        public AnimationClip() { }

        /// <summary>A placeholder clip (stand-in only).</summary>
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1f;
        public bool enabled;
        public WrapMode wrapMode;
        internal float sampled;

        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 1f; }
            set { time = value * length; }
        }

        internal AnimationState Copy()
        {
            return (AnimationState)MemberwiseClone();
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        private List<AnimationState> states = new List<AnimationState>();

        internal override Component CloneFor(GameObject owner)
        {
            Animation a = (Animation)base.CloneFor(owner);
            a.states = new List<AnimationState>();
            foreach (AnimationState s in states) a.states.Add(s.Copy());
            return a;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
            if (this.clip == null) this.clip = clip;
        }

        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>Starts the clip from its beginning; a clip that is already playing goes on without rewinding.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null || !gameObject.activeInHierarchy) return false;
            if (state.enabled) return true;
            foreach (AnimationState s in states) s.enabled = false;
            state.enabled = true;
            state.time = 0f;
            state.sampled = 0f;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states) {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) { s.enabled = false; s.time = 0f; }
        }

        /// <summary>Applies the states' current times: events passed since the last sample fire, a finished clip stops.</summary>
        public void Sample()
        {
            foreach (AnimationState s in states.ToArray()) {
                if (s.enabled) Settle(s);
            }
        }

        internal override void Activated()
        {
            if (playAutomatically && clip != null) Play();
        }

        internal override void Deactivated()
        {
            foreach (AnimationState s in states) s.enabled = false;
        }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.ToArray()) {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                Settle(s);
            }
        }

        private void Settle(AnimationState s)
        {
            WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
            float length = s.clip.length;
            foreach (AnimationEvent e in s.clip.events) {
                bool passed = e.time >= s.sampled && (e.time < s.time || (s.time >= length && e.time <= length));
                if (passed && (e.time > s.sampled || s.sampled == 0f)) Fire(e);
            }
            s.sampled = s.time;
            if (s.time < length) return;
            // PingPong wraps like Loop in this stub and never plays backwards, unlike Unity, which
            // alternates direction each cycle.
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong) {
                s.time = length > 0f ? s.time % length : 0f;
                s.sampled = 0f;
            }
            else if (mode != WrapMode.ClampForever) {
                s.enabled = false;
            }
        }

        private void Fire(AnimationEvent e)
        {
            // Only the string parameter is passed in this stub. Unity can also pass the event's
            // float, int or object parameter, or the AnimationEvent itself.
            object arg = e.stringParameter != null ? (object)e.stringParameter : null;
            gameObject.SendMessage(e.functionName, arg);
        }
    }
}
