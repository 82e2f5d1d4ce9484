/*
 * Two states for the reward scene. REWARD_IDLE is a flapping flight: each new press plays a sound
 * and sets a jump velocity, an extra downward pull of 8 adds to normal gravity, and the height
 * stays between 4.5 and 13.5. REWARD_WAIT hides the rope and adds no motion of its own while the
 * scene changes.
 */
using UnityEngine;

namespace MainGame
{
    class PlayerStateRewardIdle : BasePlayerState
    {
        public PlayerStateRewardIdle(PlayerController owner) : base(EPlayerState.REWARD_IDLE, owner)
        {

        }

        bool _lastPressState;

        Vector3 _speed;

        const float MIN_HEIGHT = 4.5f;
        const float MAX_HEIGHT = 13.5f;

        public override void OnEnter(LTGame.BaseState exitState, object param = null)
        {
            base.OnEnter(exitState, param);
            _lastPressState = owner.isPressed;
            owner.velocity = new Vector3(1, 0, 0);
        }

        public override void OnRuning(object param = null)
        {
            base.OnRuning(param);
            if(!_lastPressState && owner.isPressed) {
                GlobalUnit.audioManager.PlayOneShot(7200015);
                owner.velocity = new Vector3(3, 6, 0);
            }
            _lastPressState = owner.isPressed;
            owner.velocity += (GameCommon.downAddSpeed + new Vector3(0, -8, 0)) * Time.deltaTime;
            Vector3 p = owner.transform.localPosition + owner.velocity * Time.deltaTime;
            if(p.y < MIN_HEIGHT) {
                p.y = MIN_HEIGHT;
                // Landing resets the velocity to a slow forward drift, so rising again needs a new
                // press.
                owner.velocity = new Vector3(1, 0, 0);
            }
            if(p.y > MAX_HEIGHT) {
                // At the ceiling only the position is clamped; upward velocity remains until
                // gravity turns it.
                p.y = MAX_HEIGHT;
            }
            owner.transform.localPosition = p;
        }
    }

    class PlayerStateRewardWait : BasePlayerState
    {
        public PlayerStateRewardWait(PlayerController owner) : base(EPlayerState.REWARD_WAIT, owner)
        {

        }

        public override void OnEnter(LTGame.BaseState exitState, object param = null)
        {
            base.OnEnter(exitState, param);
            owner.isLinked = false;
            owner.linkCmp.Hide();
            // A continue after this state restarts the player at x 4 through
            // ModelPlayer._HandleContinueGame.
            owner.lastLinkX = 4;
        }
    }
}
