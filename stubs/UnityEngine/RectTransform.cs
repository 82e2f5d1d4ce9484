// Stand-in for UnityEngine's RectTransform (written from its callers, not Unity's code). No layout: the anchored position is the local position.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }
}
