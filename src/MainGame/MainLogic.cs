/*
 * Builds the game's shared network clock and every UI mediator when the scene object wakes, then
 * drives everything through a two-stage machine. Start enters INIT; each frame Update runs only
 * the current stage, and stages switch through ChangeStage, which the stages reach via the
 * MainLogic passed to them.
 */
using LTGame;
using MainGame.Stage;
using UnityEngine;


namespace MainGame
{
    /// <summary>
    /// The scene's one object: creates the shared objects and every UI mediator, then runs the
    /// stages, starting at INIT.
    /// </summary>
    public class MainLogic : MonoBehaviour
    {
        private StateMachine _stageMachine;

        void Awake()
        {
            // Made first, because chest timing reads netTime from it.
            GlobalUnit.netTimeManager = new LTGame.Net.NetTimeManager();

            // No reference is kept here; each mediator is created once for the whole game.
            new UI_AcheiveUnlockMediator();
            new UI_BuyItemMediator();
            new UI_CheckpointMediator();
            new UI_ChestDetailMediator();
            new UI_DeadMediator();
            new UI_DebugMediator();
            new UI_FightMediator();
            new UI_GuideMediator();
            new UI_IdleMediator();
            new UI_ToastMediator();
            new UI_SkipadsMediator();
            new UI_SmallNoticeMediator();
            new UI_ShopMediator();
            new UI_MergeItemMediator();
            new UI_MergeRideMediator();
            new UI_OpenChestMediator();
            new UI_NoticeMediator();
            new UI_SignMediator();

            _stageMachine = new StateMachine();
            _stageMachine.Add(new Stage_Init(this));
            _stageMachine.Add(new Stage_Main(this));
        }

        void Start()
        {
            // The FPS overlay of a debug start.
            if (Debug.isDebugBuild) {
                LTEventCenter.SendNotify("OPEN_DEBUG_UI");
            }
            // Start runs after every Awake, so the machine already holds both stages when INIT is
            // entered.
            ChangeStage(EStageType.INIT, null);
        }

        void Update()
        {
            // Relies on Start having set a current stage, which Unity guarantees by calling Start
            // before the first Update.
            _stageMachine.currState.OnRuning(null);
        }

        public void ChangeStage(EStageType stageType, object param)
        {
            _stageMachine.ChangeState((int)stageType, param);
        }
    }
}
