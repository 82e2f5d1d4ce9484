/*
 * Common base for the player's states: each one is bound to one PlayerController, and its
 * EPlayerState value becomes the state machine id. Subclasses set _isFinished and _nextState while
 * running. GetNextState returns HIT first if there is a collision, then the chosen state once
 * finished, and otherwise NONE.
 */
using UnityEngine;
using LTGame;

abstract class BasePlayerState : BaseState {

    protected bool _isFinished = false;

    protected EPlayerState _nextState = EPlayerState.NONE;

    public PlayerController owner {
        get;
        private set;
    }

    public EPlayerState currentState {
        get;
        private set;
    }

    public BasePlayerState(EPlayerState ePlayerState, PlayerController owner)
    {
        this.owner = owner;
        id = (int)ePlayerState;
        currentState = ePlayerState;
    }

    public virtual EPlayerState GetNextState()
    {
        if(owner.isCollided) {
            return EPlayerState.HIT;
        }
        if(_isFinished) {
            return _nextState;
        }
        return EPlayerState.NONE;
    }

    public override void OnEnter(BaseState exitState, object param = null)
    {
        base.OnEnter(exitState, param);
        owner.isIdle = false;
        // Reset on every entry so a state entered again does not at once report its previous next
        // state.
        _isFinished = false;
        _nextState = EPlayerState.NONE;
    }

    public override void OnExit(BaseState enterState, object param = null)
    {
        base.OnExit(enterState, param);
        owner.useRotate = false;
    }
}
