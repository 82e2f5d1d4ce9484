/*
 * Owns the player's state machine. The constructor places the controller at the start position,
 * binds game events that move the player and force states, and registers the seven player states.
 * Init enters IDLE; Update asks the current state for its next state, switches if it differs, then
 * runs the current state.
 */
using UnityEngine;
using LTGame;

namespace MainGame
{
    class ModelPlayer
    {
        PlayerController _controller;

        StateMachine _fsm;

        /// <summary>
        /// Start position used on construction and on reset.
        /// </summary>
        Vector3 _initPos = new Vector3(5, 7.5f, 0);

        LTEventContainer _eventContainer;

        public ModelPlayer(PlayerController controller)
        {
            _controller = controller;
            _controller.transform.position = _initPos;
            _controller.Reset();

            _eventContainer = new LTEventContainer();
            _eventContainer.BindEvent("RESET_GAME", _HandleResetGame);
            _eventContainer.BindEvent("CONTINUE_GAME", _HandleContinueGame);
            _eventContainer.BindEvent("REWARD_ENTER", _HandleEnterReward);
            _eventContainer.BindEvent("REWARD_EXIT", _HandleRewardExit);
            _eventContainer.BindEvent("REWARD_RIDE_ENTER", _HandleRewardRideEnter);
            _eventContainer.BindEvent("STOP_PLAYER", _HandleStopPlayer);
            _eventContainer.RegistAll();

            _fsm = new StateMachine();
            _fsm.Add(new PlayerStateIdle(_controller));
            _fsm.Add(new PlayerStateLinkPre(_controller));
            _fsm.Add(new PlayerStateFree(_controller));
            _fsm.Add(new PlayerStateLinkIng(_controller));
            _fsm.Add(new PlayerStateHit(_controller));
            _fsm.Add(new PlayerStateRewardIdle(_controller));
            _fsm.Add(new PlayerStateRewardWait(_controller));
        }

        public bool isInited {
            get;
            private set;
        }

        void _HandleStopPlayer()
        {
            // STOP_PLAYER and REWARD_RIDE_ENTER both hold the player in REWARD_WAIT; the ride
            // handler also moves it and shows the ride.
            _fsm.ChangeState((int)EPlayerState.REWARD_WAIT);
        }

        void _HandleRewardRideEnter()
        {
            _controller.transform.position = new Vector3(4.5f, 6.5f, -5.2f);
            _controller.SwitchRide(EPlayerRideState.RIDE_SHOW);
            _fsm.ChangeState((int)EPlayerState.REWARD_WAIT);
        }

        void _HandleEnterReward()
        {
            _controller.transform.position = new Vector3(3f, 5f, 0);
            _fsm.ChangeState((int)EPlayerState.REWARD_IDLE);
            _controller.SwitchRide(EPlayerRideState.ON_RIDE);
        }

        void _HandleRewardExit()
        {
            _controller.SwitchRide(EPlayerRideState.NO_RIDE);
            _controller.velocity = new Vector3(2f, 0, 0);
            _controller.transform.position = new Vector3(3, 8, 0);
            _fsm.ChangeState((int)EPlayerState.FREE);
        }

        void _HandleResetGame()
        {
            WorldController.instance.Reset();
            _controller.transform.position = _initPos;
            _controller.Reset();
            // Reset and continue both go through Init, so the player restarts in IDLE.
            Init();
        }

        void _HandleContinueGame()
        {
            // A continue resumes at the hook x recorded on entering LINK_ING, or 4 if REWARD_WAIT
            // was entered later.
            _controller.transform.position = new Vector3(_controller.lastLinkX, 7.5f, 0);
            _controller.Reset();
            Init();
        }

        public void Init()
        {
            isInited = true;
            _fsm.ChangeState((int)EPlayerState.IDLE);
        }

        public void Update()
        {
            BasePlayerState p = _fsm.currState as BasePlayerState;
            EPlayerState nextState = p.GetNextState();
            // Switching happens before OnRuning, so a new state runs in the same update it is
            // entered.
            if(nextState != EPlayerState.NONE
              && nextState != p.currentState) {
                _fsm.ChangeState((int)nextState);
            }
            _fsm.currState.OnRuning();
        }
    }
}
