// Stand-in for DOTween's DOTween class (written from its callers, not DOTween's code). Engine.Step advances the running tweens.
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void _Add(Tween tween)
        {
            _tweens.Add(tween);
        }

        internal static void _Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        /// <summary>
        /// Tweens move only when this is called; DOTween itself advances them each frame on its
        /// own.
        /// </summary>
        internal static void _Update(float dt)
        {
            int count = _tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = _tweens[i];
                if (!tween._killed && !tween._complete)
                {
                    tween._Advance(dt);
                }
            }
            _tweens.RemoveAll(t => t._killed || t._complete);
        }

        internal static void _Reset()
        {
            _tweens.Clear();
        }
    }
}
