/*
 * Rope throw in flight: on entry the horizontal speed is made non-negative, a raycast up and to
 * the right at 45° picks the hook, and the rope is shown with a sound and particles. Each frame
 * the player keeps falling under gravity while the rope extends at GameCommon.linkSpeed. It
 * attaches (LINK_ING) when the length reaches the hook distance, or drops to FREE if the press is
 * released first.
 */
using UnityEngine;
using DG.Tweening;

namespace MainGame
{
    class PlayerStateLinkPre : BasePlayerState
    {
        public PlayerStateLinkPre(PlayerController owner) : base(EPlayerState.LINK_PRE, owner)
        {

        }

        public override void OnEnter(LTGame.BaseState exitState, object param = null)
        {
            base.OnEnter(exitState, param);
            owner.isLinked = true;
            Vector3 speed = owner.velocity;
            // E.g. a velocity of (-3, 2, 0) becomes (3, 2, 0), so a throw never carries the player
            // leftward.
            if(speed.x < 0) {
                speed.x = -speed.x;
            }
            owner.velocity = speed;
            owner.CheckRaycast(new Vector2(1f, 1f));
            owner.linkCmp.Show(owner.linkData.linkPos);
            GlobalUnit.audioManager.PlayOneShot(owner.AUDIO_PRELINK_ID);
            owner.PlayParticle();
        }

        public override void OnRuning(object param = null)
        {
            base.OnRuning(param);
            owner.velocity += GameCommon.downAddSpeed * Time.deltaTime;
            owner.transform.localPosition += owner.velocity * Time.deltaTime;
            // The rope grows from 0: CheckRaycast in OnEnter starts each throw with no length.
            owner.linkData.currentLinkLength += Time.deltaTime * GameCommon.linkSpeed;
            float part = Mathf.Clamp01(owner.linkData.currentLinkLength/ owner.linkData.linkLength);
            // Full length is checked before release, so reaching the hook in the same frame the
            // press ends still attaches.
            if(part >= 1f) {
                _isFinished = true;
                _nextState = EPlayerState.LINK_ING;
            } else {
                if(!owner.isPressed) {
                    _isFinished = true;
                    _nextState = EPlayerState.FREE;
                }
            }
        }

        public override void OnExit(LTGame.BaseState enterState, object param = null)
        {
            base.OnExit(enterState, param);
        }
    }
}
