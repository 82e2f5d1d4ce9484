// Stand-in for UnityEngine's ParticleSystem (written from its callers, not Unity's code). Nothing is emitted; the play state is kept.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool _playing;

        public void Play()
        {
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
