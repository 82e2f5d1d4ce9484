/*
 * Mediator for the game-over screen, shown together with the coin bar with its token icon hidden.
 * Its buttons restart the game, watch a reward ad to revive, switch to the plain dead view, open
 * the store page, or open social pages. A finished ad closes the screen, reopens the fight UI and
 * sends CONTINUE_GAME, then sends REWARD_REPLAY a tenth of a second later; a skipped ad shows a
 * toast and refills the ad button image.
 */
using LTGame;
using LTGame.UI;
using UnityEngine;
using UnityEngine.UI;

namespace MainGame
{
    class UI_DeadMediator : UIMediator
    {
        const string FACEBOOK_LINK = "https://www.facebook.com/TallaraGame/";
        const string TWITTER_LINK = "https://twitter.com/rangongame";
        const string INSTAGRAM_LINK = "https://www.instagram.com/rangongame/";

        public UI_DeadMediator()
    {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Dead>();
            _BindUI<UI_Coin>();
        }
        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_DEAD_UI", _OnOpenUI);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            
            _GetUI<UI_Dead>().onClick_btn_restart = _OnClickAgain;
            _GetUI<UI_Dead>().onClick_btn_ad = _OnClickWatchAD;
            _GetUI<UI_Dead>().onClick_btn_facebook = _OnClickFacebook;
            _GetUI<UI_Dead>().onClick_btn_twitter = _OnClickTwitter;
            _GetUI<UI_Dead>().onClick_btn_instagram = _OnClickInstagram;
            _GetUI<UI_Dead>().onClick_btn_rate = _OnClickRate;
            _GetUI<UI_Dead>().onClick_btn_continue = _OnClickContinue;
        }
    

        protected override void _OnOpenUI(object o)
        {
            
            base._OnOpenUI(o);
        }
         protected override void _OnAllUIShowed()
        {
            base._OnAllUIShowed();
            
             // The token icon is hidden here; the fight mediator turns it back on when its views
             // show.
             _GetUI<UI_Coin>().img_token.gameObject.SetActive(false);
            GlobalUnit.audioManager.PlayOneShot(7200012);
        }


        private void _OnClickContinue()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // Continue swaps the view inside this screen instead of closing it.
            _GetUI<UI_Dead>().SwitchToDead();
        }

        private void _OnClickRate()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            GameServiceHelper.instance.GoToMarket();
        }


        private void _OnClickFacebook()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            Application.OpenURL(FACEBOOK_LINK);
        }

        private void _OnClickTwitter()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            Application.OpenURL(TWITTER_LINK);
        }

        private void _OnClickInstagram()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            Application.OpenURL(INSTAGRAM_LINK);
        }

        private void _OnClickWatchAD()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            if (ADManager.instance.isRwardAdsLoaded)
            {
                GlobalUnit.audioManager.MuteAudio();
                ADManager.instance.ShowRewardAds(() =>
                {
                    GlobalUnit.audioManager.RestoreAudio();
                    _RewardReplay();
                }, () =>
                {
                    GlobalUnit.audioManager.RestoreAudio();
                    _SkipRewardAds();
                });
            }
            else
            {
                LTEventCenter.SendNotify("OPEN_TOAST_UI", "No Ads Avalaible");
            }
        }

        private void _SkipRewardAds()
        {
            LTEventCenter.SendNotify("OPEN_TOAST_UI", "You can't get a reward for skipping video");
            // Sets the ad button image's fill amount back to full.
            _GetUI<UI_Dead>().btn_ad.GetComponent<Image>().fillAmount = 1;
        }


        private void _RewardReplay()
        {
            //恢复角色为站立状态.
            Debug.Log("检测到广告播放完成,复活角色继续游戏");
            _CloseAllUI();
            LTEventCenter.SendNotify("OPEN_UI_Fight");
            LTEventCenter.SendNotify("CONTINUE_GAME");
            // REWARD_REPLAY goes out 0.1 s after CONTINUE_GAME, through a timer given a count of
            // 1.
            LTTimeManager.instance.AddTimer(0.1f, () =>
            {
                LTEventCenter.SendNotify("REWARD_REPLAY");
            }, 1);
        }



        private void _OnClickAgain()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // Restart calls ForceWatchAd before returning to the idle screen and sending
            // RESET_GAME.
            GameManager.instance.ForceWatchAd();
            _CloseAllUI();
            _CloseAllUI();
            LTEventCenter.SendNotify("OPEN_IDLE_UI");
            LTEventCenter.SendNotify("RESET_GAME");
        }


    }
}
