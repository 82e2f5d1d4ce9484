// Stand-in for UnityEngine's ScriptableObject (written from its callers, not Unity's code).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
