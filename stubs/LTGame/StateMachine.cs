// Stand-in for the LTGame framework's BaseState and StateMachine (not the studio's code).
using System.Collections.Generic;

namespace LTGame
{
    public class BaseState
    {
        public int id { get; protected set; }

        public virtual void OnEnter(BaseState exitState, object param = null)
        {
        }

        public virtual void OnRuning(object param = null)
        {
        }

        public virtual void OnExit(BaseState enterState, object param = null)
        {
        }
    }

    public class StateMachine
    {
        Dictionary<int, BaseState> _states = new Dictionary<int, BaseState>();

        public BaseState currState { get; private set; }

        public void Add(BaseState state)
        {
            _states[state.id] = state;
        }

        /// <summary>
        /// The current state's OnExit(new, param) runs first, then the new state's OnEnter(old, param).
        /// </summary>
        public void ChangeState(int id, object param = null)
        {
            BaseState enterState = _states[id];
            BaseState exitState = currState;
            if (exitState != null)
            {
                exitState.OnExit(enterState, param);
            }
            currState = enterState;
            enterState.OnEnter(exitState, param);
        }
    }
}
