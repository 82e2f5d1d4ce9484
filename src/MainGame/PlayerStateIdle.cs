/*
 * Start-of-run state: the player hangs from a hook above it and swings like a slowly damped
 * pendulum while waiting for a start event. PRESS_START begins a new game and REWARD_REPLAY
 * continues one; after either, a press moves to LINK_ING, and the exit starts the game in
 * GameManager with the matching continue flag.
 */
using UnityEngine;
using LTGame;

namespace MainGame
{
    class PlayerStateIdle : BasePlayerState
    {
        bool _isStarted;

        bool _isContinue;

        LTEventContainer _eventContainer;

        public PlayerStateIdle(PlayerController owner) : base(EPlayerState.IDLE, owner)
        {
            _eventContainer = new LTEventContainer();
            _eventContainer.BindEvent("PRESS_START", _HandlePressStart);
            _eventContainer.BindEvent("REWARD_REPLAY", _HandleRewardReplay);
        }

        void _HandleRewardReplay(object o)
        {
            _isStarted = true;
            _isContinue = true;
        }

        void _HandlePressStart(object o)
        {
            _isStarted = true;
            _isContinue = false;
        }

        /// <summary>
        /// 根据按键状态监测是否切换到下一个状态
        /// </summary>
        public override EPlayerState GetNextState()
        {
            if(_isFinished) {
                return _nextState;
            }
            return EPlayerState.NONE;
        }

        float _currentSpeed;
    
        bool _isStop;

        /// <summary>
        /// Speed lost per second toward zero, 0.2, so the initial 3 would fade out in 15 s without
        /// gravity.
        /// </summary>
        const float _decreaseSpeed = 3 / 15f;

        public override void OnEnter(BaseState exitState, object param = null)
        {
            base.OnEnter(exitState, param);
            owner.isLinked = true;
            owner.isIdle = true;
            // The start events are listened to only while this state is active; OnExit unregisters
            // them.
            _eventContainer.RegistAll();
            _isStarted = false;
            _currentSpeed = 3;
            _isStop = false;
            owner.autoRotate = true;
            // Snaps to the next whole x at height 7 with no rotation, e.g. x 4.3 becomes 5.
            int x = (int)Mathf.Ceil(owner.transform.position.x);
            Vector3 pos = new Vector3(x, 7, 0);
            owner.transform.localPosition = pos;
            owner.transform.localEulerAngles = new Vector3(0, 0, 0);
            owner.AdjustHeight();
            LTEventCenter.SendNotifyObj("RESET_CAMERA", pos + new Vector3(-4, -3, 0));
            // Aims the hook straight up and uses the full rope length at once, while LINK_PRE
            // grows it.
            owner.CheckRaycast(Vector2.up);
            owner.linkData.currentLinkLength = owner.linkData.linkLength;
            owner.linkCmp.Show(owner.linkData.linkPos);
            WorldController.instance.GenLieHeng(owner.linkData.linkPos);
        }

        public override void OnRuning(object param = null)
        {
            base.OnRuning(param);
            
            if(!_isStop) {
                Vector3 hookPos = owner.linkData.linkPos;
                Vector3 playerPos = owner.transform.localPosition;
                Vector3 hpDir = playerPos - hookPos;
                Vector3 tangent = Vector3.Cross(hpDir, Vector3.back).normalized;

                if(_currentSpeed > 0) {
                    _currentSpeed -= _decreaseSpeed * Time.deltaTime;
                    if(_currentSpeed < 0) {
                        _currentSpeed = 0;
                    }
                } else if(_currentSpeed < 0) {
                    _currentSpeed += _decreaseSpeed * Time.deltaTime;
                    if(_currentSpeed > 0) {
                        _currentSpeed = 0;
                    }
                }
                // Gravity along the swing: with the player level with and right of the hook the
                // tangent is (0, 1, 0), so the speed drops by 20 per second and the player swings
                // down; at the lowest point the tangent's y is 0 and there is no pull.
                _currentSpeed -=  20 * Time.deltaTime * tangent.y;
                if(_isStop) {
                    owner.velocity = Vector3.zero;
                    Vector3 targetPos = hookPos + Vector3.down * owner.linkData.linkLength;
                    owner.transform.localPosition = targetPos;
                } else {
                    Vector3 moveDir = tangent * _currentSpeed;
                    owner.velocity = moveDir;
                    // Steps along the tangent, then puts the point back on the circle of rope
                    // length, so the distance to the hook stays fixed.
                    Vector3 nextPos = owner.transform.localPosition + owner.velocity * Time.deltaTime;
                    Vector3 xpDir = (nextPos - hookPos).normalized;
                    Vector3 targetPos = hookPos + xpDir * owner.linkData.linkLength;
                    owner.transform.localPosition = targetPos;
                }
                
            }
            
            // A press before PRESS_START or REWARD_REPLAY is ignored.
            if(owner.isPressed && _isStarted) {
                _isFinished = true;
                _nextState = EPlayerState.LINK_ING;
            }
        }

        public override void OnExit(BaseState enterState, object param = null)
        {
            base.OnExit(enterState, param);
            owner.isCollided = false;
            _eventContainer.UnRegistAll();
            // The run's score timer starts only on leaving idle, using the flag from the last
            // start event.
            GameManager.instance.StartGame(_isContinue);
            LTEventCenter.SendNotify("START_GAME");
        }
    }
}
