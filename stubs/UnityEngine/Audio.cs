// Stand-in for the Unity engine: AudioClip and AudioSource (silent; a clip "plays" for its length).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        // Host: a silent placeholder clip of the given length in seconds.
        public static AudioClip HostCreate(string name, float length)
        {
            return new AudioClip { name = name, length = length };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        private bool playing;
        private float startedAt;

        // Audio runs on the real clock (unscaled), not on the game's time scale.
        public bool isPlaying
        {
            get
            {
                if (playing && (!isActiveAndEnabled || clip == null || (!loop && Time.unscaledTime >= startedAt + clip.length)))
                {
                    playing = false;
                }
                return playing;
            }
        }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
