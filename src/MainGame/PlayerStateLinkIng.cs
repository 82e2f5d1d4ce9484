/*
 * Swinging on an attached rope: each frame the player moves at a constant 8 units per second
 * perpendicular to the rope, and releasing the press moves to FREE. Entry records the hook x for a
 * continue and picks one of two move sounds at random. Exit flips isLeft and enables rotation only
 * after swings longer than 0.8 s.
 */
using System;
using UnityEngine;

namespace MainGame
{
    class PlayerStateLinkIng : BasePlayerState
    {
        public PlayerStateLinkIng(PlayerController owner) : base(EPlayerState.LINK_ING, owner)
        {

        }

        float _speed;

        float _enterTime;

        public override void OnEnter(LTGame.BaseState exitState, object param = null)
        {
            base.OnEnter(exitState, param);
            _enterTime = Time.time;
            owner.isLinked = true;
            _speed = 8f;
            owner.lastLinkX = (int)owner.linkData.linkPos.x;
            // The hook is generated in the world only when coming from a throw; coming from IDLE,
            // it was generated when IDLE was entered.
            if(exitState.id == (int)EPlayerState.LINK_PRE) {
                WorldController.instance.GenLieHeng(owner.linkData.linkPos);
            }
            if(UnityEngine.Random.Range(0, 10000) > 5000) {
                GlobalUnit.audioManager.PlayOneShot(owner.AUDIO_MOVE1_ID);
            } else {
                GlobalUnit.audioManager.PlayOneShot(owner.AUDIO_MOVE2_ID);
            }
        }

        public override void OnRuning(object param = null)
        {
            base.OnRuning(param);
            Vector3 hookPos = owner.linkData.linkPos;
            Vector3 playerPos = owner.transform.localPosition;
            Vector3 hpDir = playerPos - hookPos;
            Vector3 tangent = Vector3.Cross(hpDir, Vector3.back).normalized * _speed;
            // The velocity is replaced rather than added to, so FREE starts from this tangent
            // speed.
            owner.velocity = tangent;
            owner.transform.localPosition += owner.velocity * Time.deltaTime;
            if(!owner.isPressed) {
                _isFinished = true;
                _nextState = EPlayerState.FREE;
            }
        }

        public override void OnExit(LTGame.BaseState enterState, object param = null)
        {
            base.OnExit(enterState, param);
            owner.isLeft = !owner.isLeft;
            float time = Time.time - _enterTime;
            if(time > 0.8f) {
                owner.useRotate = true;
            }
        }
    }
}
