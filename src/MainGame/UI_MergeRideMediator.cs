/*
 * UI_MergeItemMediator sends OPEN_UI_MergeRide right after a merge. The RideData it sends is
 * handed to the view before base._OnOpenUI runs.
 */
using LTGame;
using LTGame.UI;

namespace MainGame
{
    /// <summary>
    /// Shows the model of a ride just merged (payload: its RideData); OK closes it.
    /// </summary>
    class UI_MergeRideMediator : UIMediator
    {
        public UI_MergeRideMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_MergeRide>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_MergeRide", _OnOpenUI);
        }

        protected override void _OnOpenUI(object o)
        {
            // A payload that is not a RideData reaches the view as null.
            _GetUI<UI_MergeRide>().cacheData = o as RideData;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            _GetUI<UI_MergeRide>().onClick_btn_ok = _OnClickOK;
        }

        private void _OnClickOK()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
        }
    }
}
