/*
 * Free flight after letting go of the rope: on entry the rope is hidden and the velocity gets a
 * rightward push scaled by a growing multiplier. Each frame gravity and velocity move the player,
 * and a fresh press starts a throw (LINK_PRE).
 */
using UnityEngine;

namespace MainGame
{
    class PlayerStateFree : BasePlayerState
    {
        bool _lastIsPressed;

        public PlayerStateFree(PlayerController owner) : base(EPlayerState.FREE, owner)
        {

        }

        public override void OnEnter(LTGame.BaseState exitState, object param = null)
        {
            base.OnEnter(exitState, param);
            owner.isLinked = false;
            owner.linkCmp.Hide();
            _lastIsPressed = owner.isPressed;
            // E.g. a velocity of (2, 3, 0) with cacheScale 1.1 becomes (3.3, 3.3, 0); the scale
            // grows by that frame's deltaTime / 5 on each entry while it is below 1.2.
            owner.velocity = (owner.velocity + Vector3.right) * owner.cacheScale;
            if(owner.cacheScale < 1.2f) {
                owner.cacheScale += Time.deltaTime / 5f;
            }
        }

        public override void OnRuning(object param = null)
        {
            base.OnRuning(param);
            owner.velocity += GameCommon.downAddSpeed * Time.deltaTime;
            owner.transform.localPosition += owner.velocity * Time.deltaTime;
            // Needs a new press: a press held since entry does not count until it has been
            // released.
            if(owner.isPressed && !_lastIsPressed) {
                _isFinished = true;
                _nextState = EPlayerState.LINK_PRE;
            } else {
                _lastIsPressed = owner.isPressed;
            }
        }

        public override void OnExit(LTGame.BaseState enterState, object param = null)
        {
            base.OnExit(enterState, param);
        }
    }
}
