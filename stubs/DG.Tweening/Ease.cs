// Stand-in for DOTween's Ease (written from its callers, not DOTween's code), with the curves the game uses.
using System;

namespace DG.Tweening
{
    /// <summary>Linear and OutBack as the game uses them; OutQuad is the default of a new tween.</summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
    }

    internal static class EaseCurve
    {
        /// <summary>Eased progress for linear progress t in [0, 1].</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                {
                    // Overshoots past 1 a little near the end, then settles at 1.
                    const float s = 1.70158f;
                    float u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                }
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }
}
