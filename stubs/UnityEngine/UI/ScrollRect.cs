// Stand-in for UnityEngine.UI's ScrollRect (written from its callers, not Unity's code). No scrolling: the positions are kept.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        private float _horizontal;
        private float _vertical = 1;

        public float horizontalNormalizedPosition
        {
            get { return _horizontal; }
            set { _horizontal = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return _vertical; }
            set { _vertical = value; }
        }
    }
}
