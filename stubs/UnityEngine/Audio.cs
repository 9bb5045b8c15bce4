// Stand-in for UnityEngine's audio: placeholder clips with a name and a length, and AudioSource
// keeping its clip, volume and play state (nothing is heard). A clip that does not loop stops after
// its length in real time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip() { }

        /// <summary>A placeholder clip (stand-in only).</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        private bool playing;
        private float startedAt;

        public bool isPlaying
        {
            get
            {
                if (!playing || !gameObject.activeInHierarchy) return false;
                if (!loop && clip != null && Time.realtimeSinceStartup - startedAt >= clip.length) playing = false;
                return playing;
            }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }

        internal override void Activated() { if (playOnAwake && clip != null) Play(); }
        internal override void Deactivated() { playing = false; }
    }
}
