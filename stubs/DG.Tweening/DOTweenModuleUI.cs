// Stand-in for DOTween's UI module extensions (written from their callers, not DOTween's code).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return e =>
                {
                    Color c = target.color;
                    c.a = from + (endValue - from) * e;
                    target.color = c;
                };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.anchoredPosition3D;
                return e => target.anchoredPosition3D = new Vector3(from.x, from.y + (endValue - from.y) * e, from.z);
            });
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.anchoredPosition3D;
                return e => target.anchoredPosition3D = Vector3.LerpUnclamped(from, endValue, e);
            });
        }
    }
}
