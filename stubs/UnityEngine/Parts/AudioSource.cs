// Part of the Unity engine stand-in: UnityEngine.AudioSource. Nothing is heard: after Play it reports playing
// for the clip's length in real time (looping: until Stop); disabling it stops it.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;
        float remaining;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying => playing;

        public override bool enabled
        {
            get => base.enabled;
            set
            {
                base.enabled = value;
                if (!value)
                    playing = false;
            }
        }

        /// <summary>Plays from the start; without a clip, or on a disabled source, nothing plays (Unity warns).</summary>
        public void Play()
        {
            if (clip == null || !isActiveAndEnabled)
            {
                playing = false;
                return;
            }
            playing = true;
            remaining = clip.length;
        }

        public void Stop() { playing = false; }

        protected internal override void EngineUpdate()
        {
            if (!playing || loop)
                return;
            remaining -= Time.unscaledDeltaTime;
            if (remaining <= 0f)
                playing = false;
        }
    }
}
