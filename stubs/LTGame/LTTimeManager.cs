// Stand-in for the LTGame framework's LTTimeManager (not the studio's code): timers driven by MonoHelper's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LTGame
{
    public class LTTimeManager
    {
        class Timer
        {
            public int id;
            public float sec;
            public Action callback;
            public int loop;
            public float elapsed;
        }

        static LTTimeManager _instance;

        public static LTTimeManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LTTimeManager();
                }
                return _instance;
            }
        }

        int _nextId;
        List<Timer> _timers = new List<Timer>();

        LTTimeManager()
        {
            MonoHelper.instance.AddAction(EActionType.UPDATE, _Update);
        }

        /// <summary>
        /// Calls cb every sec seconds (0 = every frame): loop -1 repeats until removed, n > 0 runs n times.
        /// </summary>
        public int AddTimer(float sec, Action cb, int loop = -1)
        {
            _nextId++;
            _timers.Add(new Timer { id = _nextId, sec = sec, callback = cb, loop = loop });
            return _nextId;
        }

        public void RemoveTimer(int id)
        {
            _timers.RemoveAll(t => t.id == id);
        }

        void _Update()
        {
            float dt = Time.deltaTime;
            foreach (Timer timer in _timers.ToArray())
            {
                // Skip a timer that an earlier callback of this frame removed.
                if (!_timers.Contains(timer))
                {
                    continue;
                }
                timer.elapsed += dt;
                if (timer.elapsed < timer.sec)
                {
                    continue;
                }
                timer.elapsed = timer.sec > 0 ? timer.elapsed - timer.sec : 0;
                if (timer.loop > 0)
                {
                    timer.loop--;
                    if (timer.loop == 0)
                    {
                        _timers.Remove(timer);
                    }
                }
                timer.callback();
            }
        }
    }
}
