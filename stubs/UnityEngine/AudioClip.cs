// Stand-in for UnityEngine's AudioClip (written from its callers, not Unity's code). Silent, named placeholder.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
