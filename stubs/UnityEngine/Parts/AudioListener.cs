// Part of the Unity engine stand-in: UnityEngine.AudioListener (the global volume is kept).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
