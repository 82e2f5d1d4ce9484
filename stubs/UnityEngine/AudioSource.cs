// Stand-in for UnityEngine's AudioSource (written from its callers, not Unity's code). Silent: it only keeps its state.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;
        private bool _playing;

        /// <summary>True from Play until Stop for a looping clip; a one-shot play is over at once.</summary>
        public bool isPlaying { get { return _playing; } }

        public void Play()
        {
            _playing = loop && clip != null;
        }

        public void Stop()
        {
            _playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
