// Stand-in for UnityEngine.Events' UnityAction delegates (written from their callers, not Unity's code).
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
