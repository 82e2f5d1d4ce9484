using LTGame;
using LTGame.UI;
namespace MainGame
{
    public class UI_CheckpointMediator : UIMediator
    {
        int _closeTimerId;

        public UI_CheckpointMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Checkpoint>();
        }
        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_Checkpoint", _OnOpenUI);
            _RegistMsg("CLOSE_UI_Checkpoint", _OnCloseUI);
        }
        protected override void _OnOpenUI(object o)
        {
            // The payload must be a boxed int, otherwise the cast throws. The banner closes itself
            // four seconds after its last opening.
            _GetUI<UI_Checkpoint>().cacheIndex = (int)o;
            base._OnOpenUI(o);
            LTTimeManager.instance.RemoveTimer(_closeTimerId);
            _closeTimerId = LTTimeManager.instance.AddTimer(4f, () => {
                _CloseAllUI();
            }, 1);
        }

    }
}
