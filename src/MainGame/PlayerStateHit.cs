/*
 * Collision state, reached through BasePlayerState.GetNextState once isCollided is set: it hides
 * the rope and stops auto rotation; for the main player only, it plays the death sound and ends
 * the game.
 */
using UnityEngine;

namespace MainGame
{
    class PlayerStateHit : BasePlayerState
    {
        public PlayerStateHit(PlayerController owner) : base(EPlayerState.HIT, owner)
        {

        }

        public override void OnEnter(LTGame.BaseState exitState, object param = null)
        {
            base.OnEnter(exitState, param);
            owner.isLinked = false;
            owner.autoRotate = false;
            owner.linkCmp.Hide();
            if(owner.isMainPlayer) {
                GlobalUnit.audioManager.PlayOneShot(owner.AUDIO_DEAD_ID);
                GameManager.instance.GameOver();
            }
        }
    }
}
