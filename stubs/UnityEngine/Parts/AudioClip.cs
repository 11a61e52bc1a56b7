// Part of the Unity engine stand-in: UnityEngine.AudioClip (no sound data: a name and a length in seconds).
namespace UnityEngine
{
    public class AudioClip : Object
    {

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; set; }
    }
}
