// Stand-in for UnityEngine's Animation and AnimationState (written from their callers, not Unity's code). Nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        /// <summary>Name of the clip Play() plays (not Unity's API: Unity holds an AnimationClip here).</summary>
        public string clipName = "";
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!_states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    _states[name] = state;
                }
                return state;
            }
        }

        public bool Play()
        {
            return Play(clipName);
        }

        public bool Play(string animation)
        {
            this[animation].time = 0;
            return true;
        }

        public void Sample()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class AnimationState
    {
        public float time;
    }
}
