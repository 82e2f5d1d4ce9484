// Stand-in for DOTween's ShortcutExtensions on Transform (written from their callers, not DOTween's code).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return e => target.position = Vector3.LerpUnclamped(from, endValue, e);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return e => target.localScale = Vector3.LerpUnclamped(from, endValue, e);
            });
        }

        /// <summary>Turns to the end Euler angles, each angle the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.rotation.eulerAngles;
                Vector3 delta = new Vector3(_Short(endValue.x - from.x), _Short(endValue.y - from.y), _Short(endValue.z - from.z));
                return e => target.rotation = Quaternion.Euler(from + delta * e);
            });
        }

        private static float _Short(float angle)
        {
            angle %= 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle < -180f)
            {
                angle += 360f;
            }
            return angle;
        }

        /// <summary>Wobbles the scale around its value at the start and ends exactly there.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            Tweener tweener = new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return e =>
                {
                    // This stub ignores randomness and wobbles all three axes by one sine wave
                    // that fades to zero, whereas DOTween uses randomness to vary the direction of
                    // each shake.
                    float wave = e >= 1 ? 0 : (float)System.Math.Sin(e * vibrato * System.Math.PI) * strength * (1 - e);
                    target.localScale = from + new Vector3(wave, wave, wave);
                };
            });
            tweener._ease = Ease.Linear;
            return tweener;
        }

        /// <summary>Moves to endValue in numJumps hops of jumpPower height; a Sequence, as in DOTween.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = numJumps < 1 ? 1 : numJumps;
            Tweener hop = new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return e =>
                {
                    Vector3 pos = Vector3.LerpUnclamped(from, endValue, e);
                    float f = e * jumps;
                    f -= (float)System.Math.Floor(f);
                    if (e < 1)
                    {
                        pos.y += jumpPower * 4 * f * (1 - f);
                    }
                    target.position = pos;
                };
            });
            hop._ease = Ease.Linear;
            return DOTween.Sequence().Append(hop);
        }
    }
}
