// Stand-in for DOTween's TweenExtensions (written from their callers, not DOTween's code): control of a tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Tweens play from creation, so this only confirms it.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        /// <summary>Stops the tween; with complete, it first jumps to its end (and calls OnComplete).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t._killed || t._complete)
            {
                return;
            }
            if (complete)
            {
                t._Advance(float.MaxValue);
            }
            t._killed = true;
        }
    }
}
