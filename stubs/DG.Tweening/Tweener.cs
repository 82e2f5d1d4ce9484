// Stand-in for DOTween's Tweener (written from its callers, not DOTween's code): one value of one target moved over time.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        /// <param name="begin">Called when the tween starts: reads the start value and returns the setter for eased progress.</param>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            DOTween._Add(this);
        }

        internal override void _Start()
        {
            _apply = _begin();
        }

        internal override bool _TargetLost()
        {
            return _target == null;
        }

        internal override void _Goto(float position)
        {
            _position = position;
            if (_TargetLost())
            {
                _killed = true;
                return;
            }
            float t = _duration > 0 ? position / _duration : 1;
            try
            {
                _apply(EaseCurve.Evaluate(_ease, t));
            }
            catch (Exception e)
            {
                _killed = true;
                UnityEngine.Engine._Exception(e);
            }
        }
    }
}
