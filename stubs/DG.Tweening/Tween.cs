// Stand-in for DOTween's Tween (written from its callers, not DOTween's code). Advanced by Engine.Step in simulated time.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float _duration;
        internal float _position;
        internal Ease _ease = Ease.OutQuad;
        internal TweenCallback _onComplete;
        internal bool _started;
        internal bool _complete;
        internal bool _killed;
        internal Sequence _owner;

        /// <summary>Start of the tween: the values it moves from are read now.</summary>
        internal virtual void _Start()
        {
        }

        /// <summary>Moves to the given position in seconds, 0..duration.</summary>
        internal abstract void _Goto(float position);

        /// <summary>True when the tween's target is gone; it then stops quietly.</summary>
        internal virtual bool _TargetLost()
        {
            return false;
        }

        /// <summary>Advances by dt; true once complete (the OnComplete callback has then run).</summary>
        internal bool _Advance(float dt)
        {
            if (_complete || _killed)
            {
                return true;
            }
            if (_TargetLost())
            {
                _killed = true;
                return true;
            }
            if (!_started)
            {
                _started = true;
                _Start();
            }
            float next = _position + dt;
            // A small margin, so 60 frames of 1/60 s finish a one second tween on the 60th frame.
            if (next >= _duration - 1e-4f)
            {
                next = _duration;
            }
            _Goto(next);
            if (_killed)
            {
                return true;
            }
            if (next >= _duration)
            {
                _complete = true;
                if (_onComplete != null)
                {
                    TweenCallback cb = _onComplete;
                    Engine._Invoke(() => cb());
                }
                return true;
            }
            return false;
        }
    }
}
