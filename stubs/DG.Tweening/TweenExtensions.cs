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
    }
}
