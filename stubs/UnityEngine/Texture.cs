// Stand-in for UnityEngine's Texture (written from its callers, not Unity's code). A blank, named placeholder.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
