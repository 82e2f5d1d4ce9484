// Stand-in for UnityEngine.UI's ScrollRect (written from its callers, not Unity's code). No scrolling: the position is kept.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        private float _horizontal;

        public float horizontalNormalizedPosition
        {
            get { return _horizontal; }
            set { _horizontal = value; }
        }
    }
}
