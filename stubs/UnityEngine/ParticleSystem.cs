// Stand-in for UnityEngine's ParticleSystem (written from its callers, not Unity's code). Nothing is emitted.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
