// Part of the Unity engine stand-in: UnityEngine.AudioListener (the global volume and pause are kept).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
