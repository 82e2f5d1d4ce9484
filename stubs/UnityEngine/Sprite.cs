// Stand-in for UnityEngine's Sprite (written from its callers, not Unity's code). A blank, named placeholder.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
