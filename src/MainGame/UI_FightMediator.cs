/*
 * Mediator for the in-game HUD with the coin bar. Game messages switch HUD parts on and off: the
 * ride reward hides coins, token, super progress and score; the reward enter message shows coins,
 * token and super progress; reward exit shows coins, token and score. On game over it stops the
 * clip it started, closes the HUD and the checkpoint banner, and opens the dead screen.
 */
using LTGame;
using LTGame.Res;
using LTGame.UI;
using UnityEngine;

namespace MainGame
{
    class UI_FightMediator : UIMediator
    {
        public UI_FightMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Fight>();
            _BindUI<UI_Coin>();
        }
        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_Fight", _OnOpenUI);
            _RegistMsg("GAME_OVER", _HandleGameOver);
            _RegistMsg("REWARD_RIDE_ENTER",_HandleRideEnter);
            _RegistMsg("REWARD_ENTER", _HandleRewardEnter);
            _RegistMsg("REWARD_EXIT", _HandleRewardExit);
        }
        protected override void _OnAllUIShowed()
        {
            base._OnAllUIShowed();
            _GetUI<UI_Coin>().img_token.gameObject.SetActive(true);
            // Stops one clip and starts another when the HUD appears; game over stops the one
            // started here.
            GlobalUnit.audioManager.StopAudio(7200014);
            GlobalUnit.audioManager.PlayAudio(7200013);
        }

        private void _HandleGameOver(object o)
        {
            GlobalUnit.audioManager.StopAudio(7200013);
            // Closes its own views before the dead screen opens.
            _CloseAllUI();
            LTGame.LTEventCenter.SendNotify("CLOSE_UI_Checkpoint");
            LTGame.LTEventCenter.SendNotify("OPEN_DEAD_UI");
        }

        private void _HandleRewardExit(object o)
        {
            _GetUI<UI_Coin>().img_coin.gameObject.SetActive(true);
            _GetUI<UI_Coin>().img_token.gameObject.SetActive(true);
            _GetUI<UI_Fight>().text_score.gameObject.SetActive(true);
        }

        private void _HandleRewardEnter()
        {
            _GetUI<UI_Coin>().img_coin.gameObject.SetActive(true);
            _GetUI<UI_Coin>().img_token.gameObject.SetActive(true);
            _GetUI<UI_Fight>().progress_super.gameObject.SetActive(true);
        }

        private void _HandleRideEnter()
        {
            _GetUI<UI_Coin>().img_coin.gameObject.SetActive(false);
            _GetUI<UI_Coin>().img_token.gameObject.SetActive(false);
            _GetUI<UI_Fight>().progress_super.gameObject.SetActive(false);
            _GetUI<UI_Fight>().text_score.gameObject.SetActive(false);
        }
    }

}
