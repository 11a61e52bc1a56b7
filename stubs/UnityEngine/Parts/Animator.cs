// Part of the Unity engine stand-in: UnityEngine.Animator. Nothing is animated: it keeps its parameters
// (a trigger is a bool set) and the last state played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();


        /// <summary>Stand-in only: the state named by the last Play.</summary>
        public string playedState { get; private set; }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => SetBool(name, true);

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => playedState = stateName;
    }
}
