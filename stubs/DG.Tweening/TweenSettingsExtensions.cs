// Stand-in for DOTween's TweenSettingsExtensions (written from their callers, not DOTween's code): settings and Sequence building.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._ease = ease;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return s._Insert(s._duration, t, null);
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            return s._Insert(atPosition, t, null);
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            return s._Insert(s._duration, null, callback);
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            return s._Insert(atPosition, null, callback);
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s._AddInterval(interval);
            return s;
        }
    }
}
