// Stand-in for UnityEngine's LayerMask (written from its callers, not Unity's code). Prefab data gives masks as numbers.
namespace UnityEngine
{
    public struct LayerMask
    {
        private int _mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask._mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { _mask = intVal };
        }
    }
}
