// Stand-in for UnityEngine's Shader (written from its callers, not Unity's code). Only a name.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
    }
}
