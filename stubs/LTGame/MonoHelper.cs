// Stand-in for the LTGame framework's MonoHelper and EActionType (not the studio's code): per-frame actions and a coroutine host.
using System;
using System.Collections.Generic;

namespace LTGame
{
    public enum EActionType
    {
        UPDATE,
    }

    public class MonoHelper : MonoSingleton<MonoHelper>
    {
        List<Action> _updateActions = new List<Action>();

        public void AddAction(EActionType type, Action action)
        {
            _updateActions.Add(action);
        }

        public void RemoveAction(EActionType type, Action action)
        {
            _updateActions.Remove(action);
        }

        void Update()
        {
            foreach (Action action in _updateActions.ToArray())
            {
                action();
            }
        }
    }
}
