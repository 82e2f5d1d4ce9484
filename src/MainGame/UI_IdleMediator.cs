/*
 * Drives the idle menu: it opens the view, wires its buttons and background press, and keeps the
 * best score, coins, red dots and no-ads state in step with game messages. Pressing the background
 * starts a run by closing views and opening the fight view. The settings buttons toggle music,
 * restore purchases, open the social page and flip the settings panel.
 */
using LTGame;
using LTGame.UI;
using LTGame.Utils;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MainGame
{
    class UI_IdleMediator : UIMediator
    {
        const string FACEBOOK_LINK = "https://www.facebook.com/TallaraGame/";

        public UI_IdleMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Idle>();
        }

        protected override void _OnRegistMsg()
        {
            // Two messages map to one handler, so both chest and shop changes refresh the red
            // dots.
            _RegistMsg("OPEN_IDLE_UI", _OnOpenUI);
            _RegistMsg("ON_LOAD_HIGH_SCORE", _HandleHighScoreLoaded);
            _RegistMsg("NEW_ITEM_COUNT_CHANGED", _HandleRedNode);
            _RegistMsg("REFRESH_SHOP_ITEM", _HandleRedNode);
            _RegistMsg("UPDATE_COIN", _HandleUpdateCoin);
            _RegistMsg("UPDATE_NO_ADS", _HandleUpdateNoAds);
        }

        protected override void _OnOpenUI(object o)
        {
            // The base open runs first, so the view is showing before the unlock check can send
            // the messages handled here.
            base._OnOpenUI(o);
            // Unlocks are checked each time the menu opens, so after every run too.
            LTEventCenter.SendNotify("SHOP_UNLOCK_CHECK");
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();

            UI_Idle ui = _GetUI<UI_Idle>();
            // PointerDown, not click, so the run begins on the touch itself and the player state
            // sees the same touch being held.
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener(_OnPressBg);
            ui.img_bg.triggers.Add(entry);

            ui.onClick_btn_noads = _OnClickNoAds;
            ui.onClick_btn_rank = _OnClickRank;
            ui.onClick_btn_shop = _OnClickShop;
            ui.onClick_btn_set = _OnClickSet;
            ui.onClick_btn_music_on = _OnClickMusicOn;
            ui.onClick_btn_music_off = _OnClickMusicOff;
            ui.onClick_btn_restore = _OnClickRestore;
            ui.onClick_btn_facebook = _OnClickFacebook;
        }

        /// <summary>
        /// The messages below can come while the menu is closed; it fills everything again when it
        /// shows.
        /// </summary>
        private void _HandleHighScoreLoaded(object o)
        {
            if (_GetUI<UI_Idle>().isShowing)
                _GetUI<UI_Idle>().text_best.text = GameManager.instance.highestScoreStr;
        }

        private void _HandleRedNode(object o)
        {
            if (_GetUI<UI_Idle>().isShowing)
                _GetUI<UI_Idle>().UpdateRedNode();
        }

        private void _HandleUpdateCoin(object o)
        {
            if (_GetUI<UI_Idle>().isShowing)
                _GetUI<UI_Idle>().UpdateCoin();
        }

        private void _HandleUpdateNoAds(object o)
        {
            if (_GetUI<UI_Idle>().isShowing)
                _GetUI<UI_Idle>().UpdateNoAds();
        }

        /// <summary>
        /// Touching the menu starts the run; the player state starts it once the touch is held.
        /// </summary>
        private void _OnPressBg(BaseEventData data)
        {
            // PRESS_START goes out before the views close; the guide opens after the fight view so
            // it lies above it.
            LTEventCenter.SendNotify("PRESS_START");
            _CloseAllUI();
            LTEventCenter.SendNotify("OPEN_UI_Fight");
            // No run has ended yet only on a fresh install.
            if (GameManager.instance.gameCount == 0)
                LTEventCenter.SendNotify("OPEN_UI_Guide");
        }

        private void _OnClickNoAds()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            LTEventCenter.SendNotify("OPEN_UI_Skipads");
        }

        private void _OnClickRank()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            GameServiceHelper.instance.ShowLeaderboard();
        }

        private void _OnClickShop()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // The shop covers the menu, and a touch there must not start a run; its back button
            // opens the menu again.
            _CloseAllUI();
            LTEventCenter.SendNotify("OPEN_UI_Shop");
        }

        private void _OnClickSet()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // Flips the settings panel each press; its state is not saved.
            GameObject panel = _GetUI<UI_Idle>().set_panel;
            panel.SetActive(!panel.activeSelf);
        }

        private void _OnClickMusicOn()
        {
            // Music is set on before the click sound, because PlayOneShot plays nothing while
            // music is off.
            _SetMusic(true);
            GlobalUnit.audioManager.PlayOneShot(7200000);
        }

        private void _OnClickMusicOff()
        {
            // The click plays before music goes off, for the same reason, so turning it off is
            // still heard.
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _SetMusic(false);
        }

        private void _SetMusic(bool isOn)
        {
            // Written out at once with SaveAll; muting also silences looping sources already made,
            // and PlayAudio starts nothing new while off.
            GameManager.instance.isMusicOn = isOn;
            LocalData.instance.SaveAll();
            if (isOn)
                GlobalUnit.audioManager.RestoreAudio();
            else
                GlobalUnit.audioManager.MuteAudio();
            _GetUI<UI_Idle>().UpdateMusicBtn();
        }

        private void _OnClickRestore()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // The callback gets whether a paid purchase was found.
            ADManager.instance.RestorePurchases(_OnRestored);
        }

        private void _OnRestored(bool isPaid)
        {
            // Passing null reuses the no-ads refresh, which still does nothing unless the menu is
            // showing.
            if (isPaid)
                _HandleUpdateNoAds(null);
            else
                LTEventCenter.SendNotify("OPEN_TOAST_UI", "No purchases to restore");
        }

        private void _OnClickFacebook()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            Application.OpenURL(FACEBOOK_LINK);
            // Seen for good: both red dots stay hidden from now on.
            LocalData.instance.SaveBool("FACEBOOK", true);
            LocalData.instance.SaveAll();
            UI_Idle ui = _GetUI<UI_Idle>();
            // Sets the shown view's flag too, so the dots hide now and not only after the value is
            // read back.
            ui.isFacebookWatched = true;
            ui.UpdateFacebookRedNode();
        }
    }
}
