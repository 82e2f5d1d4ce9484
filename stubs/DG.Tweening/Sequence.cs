// Stand-in for DOTween's Sequence (written from its callers, not DOTween's code): tweens and callbacks placed on one timeline.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        private readonly List<Item> _items = new List<Item>();

        internal Sequence()
        {
            _ease = Ease.Linear;
            DOTween._Add(this);
        }

        internal Sequence _Insert(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                DOTween._Remove(tween);
                tween._owner = this;
                _duration = System.Math.Max(_duration, at + tween._duration);
            }
            else
            {
                _duration = System.Math.Max(_duration, at);
            }
            var item = new Item { at = at, tween = tween, callback = callback };
            // Kept in time order, so one long step still runs them in order.
            int index = _items.Count;
            while (index > 0 && _items[index - 1].at > at)
            {
                index--;
            }
            _items.Insert(index, item);
            return this;
        }

        internal void _AddInterval(float interval)
        {
            _duration += interval;
        }

        internal override void _Goto(float position)
        {
            float t = _duration > 0 ? EaseCurve.Evaluate(_ease, position / _duration) * _duration : position;
            _position = position;
            foreach (Item item in _items.ToArray())
            {
                if (_killed)
                {
                    return;
                }
                // Done items are skipped, so this stub's timeline only moves forward; DOTween can
                // also go back to an earlier position.
                if (item.done || t < item.at)
                {
                    continue;
                }
                if (item.callback != null)
                {
                    item.done = true;
                    TweenCallback cb = item.callback;
                    Engine._Invoke(() => cb());
                    continue;
                }
                Tween tween = item.tween;
                float local = t - item.at;
                item.done = tween._Advance(local - tween._position);
            }
        }
    }
}
