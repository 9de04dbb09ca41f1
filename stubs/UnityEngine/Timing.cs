// Stand-in for Unity's engine (UnityEngine.dll): legacy animation and audio, kept in time by the
// frame loop (clips are blank: a name, a length and events; no sound is played).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        /// <summary>
        /// A settable field here, while Unity's AnimationClip.length is read-only and comes from
        /// the clip's curves.
        /// </summary>
        public float length;
        public void AddEvent(AnimationEvent e) => events.Add(e);
    }

    public sealed class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time, speed = 1, weight;
        public bool enabled;
        public float length => clip.length;
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
    }

    public sealed class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;

        public AnimationState this[string name] => states.Find(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName });
            if (!this.clip) this.clip = clip;
        }

        public bool isPlaying => states.Any(s => s.enabled);
        public bool Play() => clip && Play(clip.name);

        /// <summary>Plays the named state from its current time and stops the others.</summary>
        public bool Play(string name)
        {
            var state = this[name];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (var s in states) if (s != state && s.enabled) { s.enabled = false; s.time = 0; }
            state.enabled = true;
            state.weight = 1;
            return true;
        }

        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }

        /// <summary>Poses the object at the enabled states' times; blank clips hold no pose.</summary>
        public void Sample() { }

        internal void Advance(float dt)
        {
            foreach (var s in states.ToArray())
            {
                if (!s.enabled) continue;
                float from = s.time;
                s.time += dt * s.speed;
                foreach (var e in s.clip.events)
                    if (s.speed >= 0 ? e.time > from && e.time <= s.time : e.time < from && e.time >= s.time)
                        gameObject.SendMessage(e.functionName, e, SendMessageOptions.DontRequireReceiver);
                if (s.speed >= 0 ? s.time >= s.length : s.time <= 0) { s.enabled = false; s.time = 0; }
            }
        }

        internal override Component CloneFor(GameObject target)
        {
            var copy = (Animation)MemberwiseClone();
            copy.states = states.Select(s => new AnimationState { clip = s.clip, name = s.name, speed = s.speed }).ToList();
            return copy;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length;
        /// <summary>
        /// Unity's AudioClip has no public constructor (clips come from assets or
        /// AudioClip.Create); this stub builds one from just a name and a length.
        /// </summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, time;
        public bool loop, ignoreListenerVolume;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip;
        }

        public void Stop() { isPlaying = false; time = 0; }

        internal void Advance(float dt)
        {
            if (!isPlaying || AudioListener.pause) return;
            time += dt;
            if (time >= clip.length)
            {
                if (loop) time %= Math.Max(clip.length, 1e-3f);
                else Stop();
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        /// <summary>Pauses every audio source in the game.</summary>
        public static bool pause;
    }
}
