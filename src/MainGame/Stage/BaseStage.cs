/*
 * Base for game stages driven by a state machine. Each stage holds an event container that
 * FollowEvent fills in the constructor; the container is registered on enter and unregistered on
 * exit. A subclass asks for a transition by setting _nextStage, and OnRuning then asks the owner
 * to change stage, refusing a switch to the same stage.
 */
using LTGame;
using LTGame.UI;
using UnityEngine;

namespace MainGame.Stage
{
    /// <summary>
    /// 基础游戏阶段
    /// </summary>
    public abstract class BaseStage : BaseState
    {
        protected LTEventContainer _eventContainer;
        //记录下一个stage
        protected EStageType _nextStage;
        //记录上一个stage
        protected EStageType _enterStage;
        /// <summary>
        /// Called from the base constructor before any subclass constructor body runs, so it must
        /// not rely on fields that body sets.
        /// </summary>
        protected abstract void FollowEvent();

        /// <summary>
        /// 自身管代理
        /// </summary>
        public MainLogic owner { get; private set; }
        public BaseStage(EStageType id, MainLogic owner)
        {
            this.owner = owner;
            this.id = (int)id;
            _eventContainer = new LTEventContainer();
            FollowEvent();
        }
        public override void OnEnter(BaseState exitState, object param)
        {
            base.OnEnter(exitState, param);
            _eventContainer.RegistAll();
            // Reset on every entry so a transition requested during an earlier visit does not fire
            // again.
            _nextStage = EStageType.NONE;
            if (exitState != null)
            {
                // Left unchanged when there is no previous state, as on the first stage.
                _enterStage = (EStageType)exitState.id;
            }
        }

        public override void OnRuning(object param)
        {
            base.OnRuning(param);
            // Checked on every running tick, so a request set anywhere in the stage takes effect
            // on the next tick.
            if (_nextStage != EStageType.NONE)
            {
                if (_nextStage == (EStageType)id)
                {
                    Debug.LogError("_nextStage is self:" + _nextStage);
                    return;
                }
                owner.ChangeStage(_nextStage, param);
            }
        }
        public override void OnExit(BaseState enterState, object param)
        {
            base.OnExit(enterState, param);
            _eventContainer.UnRegistAll();

        }
    }

}
