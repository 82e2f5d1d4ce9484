// Stand-in for UnityEngine's RectTransform (written from its callers, not Unity's code). No layout: the anchored position is the local position.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        private Vector2 _sizeDelta = new Vector2(100, 100);

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(_localPosition.x, _localPosition.y); }
            set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        internal override void _CopyFrom(Transform source)
        {
            base._CopyFrom(source);
            if (source is RectTransform rect)
            {
                _sizeDelta = rect._sizeDelta;
            }
        }
    }
}
