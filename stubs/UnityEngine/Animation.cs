// Stand-in of the Unity engine: legacy Animation with named clips and their playing states.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float length;
        public WrapMode wrapMode;
        public float time;
        public bool enabled;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        internal override Component Copy()
        {
            Animation copy = new Animation { enabled = enabled };
            foreach (AnimationState s in states) copy.AddClip(s.name, s.length, s.wrapMode);
            return copy;
        }

        /// <summary>Host-facing: adds a clip of the given length; the first added is the default clip.</summary>
        public void AddClip(string name, float length, WrapMode wrapMode)
        {
            states.Add(new AnimationState { name = name, length = length, wrapMode = wrapMode });
        }

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

        public bool isPlaying { get { return states.Any(s => s.enabled); } }

        /// <summary>
        /// Plays the first clip added; Unity plays Animation.clip, which can be set on its own.
        /// </summary>
        public bool Play() { return states.Count > 0 && Play(states[0].name); }

        /// <summary>Plays the clip and stops the others; a clip already playing is not rewound.</summary>
        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in states.Where(s => s != state)) { other.enabled = false; other.time = 0; }
            state.enabled = true;
            return true;
        }

        /// <summary>
        /// fadeLength is ignored and the clip switches at once; Unity blends into the clip over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }

        public void Stop()
        {
            foreach (AnimationState s in states) { s.enabled = false; s.time = 0; }
        }

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states.Where(s => s.enabled))
            {
                s.time += deltaTime * s.speed;
                if (s.time < s.length || s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) continue;
                if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
                else { s.enabled = false; s.time = 0; }
            }
        }
    }
}
