// Part of the Unity engine stand-in: the legacy UnityEngine.Animation, AnimationState and AnimationClip.
// Nothing is animated: Play records the clip and reports it playing for the clip's length (scaled time).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float length => clip != null ? clip.length : 0f;
    }

    public class Animation : Behaviour
    {
        /// <summary>Stand-in only, set by the host: when above 0, a clip name never added plays as a clip of this
        /// length; at 0 (the default) such a name has no state (null) and does not play, as in Unity.</summary>
        public static float DefaultClipLength;

        List<AnimationState> states = new List<AnimationState>();
        string playing;
        float remaining;

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip { get; set; }
        public bool isPlaying => playing != null;

        /// <summary>Stand-in only: the name of the last clip played.</summary>
        public string lastPlayed { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                var state = states.Find(s => s.name == name);
                if (state != null)
                    return state;
                if (clip != null && name == clip.name)
                    return new AnimationState { name = name, clip = clip };
                if (DefaultClipLength <= 0f || name == null)
                    return null;
                return new AnimationState { name = name, clip = new AnimationClip { name = name, length = DefaultClipLength } };
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool Play() => clip != null && Play(clip.name);

        /// <summary>False, and nothing plays, when there is no clip of that name.</summary>
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null)
                return false;
            playing = lastPlayed = animation;
            remaining = state.length;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;


        protected internal override void EngineUpdate()
        {
            if (playing == null)
                return;
            remaining -= Time.deltaTime;
            if (remaining <= 0f)
                playing = null;
        }
    }
}
