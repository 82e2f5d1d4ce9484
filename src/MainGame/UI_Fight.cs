/*
 * Drives the in-game HUD from game events: _OnLoaded binds named events to handlers that refresh
 * the score, the energy bar and a full-screen fade cover from GameManager. Portal passes also
 * float a "+N" label and shake the score, using DOTween tweens.
 */
using DG.Tweening;
using LTGame.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MainGame
{
    public class UI_Fight : BaseUGUI
    {
        public const string OPEN_ID = "OPEN_UI_Fight";
        public const string CLOSE_ID = "CLOSE_UI_Fight";

		public Text text_score;
		public Text text_add;
		public Slider progress_super;
		public Text text_progress;
		public Image img_cover;
		

	    public UI_Fight ()
        {
        	_uiData.uiName = "UI_Fight";
        	_uiData.pkgName = "Assets/data/ui/ui_fight.prefab";
        }
	
	    protected override void _OnLoaded()
	    {
			_uiSeeker = new UISeeker (_uiData.rootObj.transform);
			text_score = _uiSeeker.SeekUI<Text> ("*text_score");
			text_add = _uiSeeker.SeekUI<Text> ("*text_add");
			progress_super = _uiSeeker.SeekUI<Slider> ("*progress_super");
			text_progress = _uiSeeker.SeekUI<Text> ("*progress_super/*text_progress");
			img_cover = _uiSeeker.SeekUI<Image> ("*img_cover");

			_eventContainer.BindEvent("UPDATE_SCORE", _HandleUpdateScore, false);
			_eventContainer.BindEvent("THROUGH_PORTAL", _HandleThroughPortal, false);
			_eventContainer.BindEvent("UPDATE_ENERGY", _HandleEnergyChange, false);
			_eventContainer.BindEvent("START_FADEIN", _HandleStartFadeIn, false);
			_eventContainer.BindEvent("START_FADEOUT", _HandleStartFadeOut, false);
			_eventContainer.BindEvent("START_GAME", _HandleStartGame, false);
			
			if (IOSHelper.CheckIsIPhoneX())
			{
				IOSHelper.MoveRectTransform(text_score.GetComponent<RectTransform>());
				IOSHelper.MoveRectTransform(progress_super.GetComponent<RectTransform>());
			}
	    }

		private void _HandleStartGame()
		{
			text_score.text = GameManager.instance.scoreStr;
			_HandleEnergyChange();
		}

		private void _HandleThroughPortal(object o)
		{
			// The event payload must be a boxed int; any other type makes this cast throw.
			int count = (int) o;
			text_add.text = 
				"+" + count;
			// The label starts at y = -555 and rises to -400 over 0.3 s before hiding, so each
			// pass restarts it from the bottom.
			text_add.rectTransform.anchoredPosition3D = new Vector3(0, -555, 0);
			text_add.gameObject.SetActive(true);
			text_add.rectTransform.DOAnchorPosY(-400, 0.3f).OnComplete(() =>
			{
				text_add.gameObject.SetActive(false);
			});
			text_score.text = GameManager.instance.scoreStr;
			// After the shake the scale is forced back to one, so the score does not stay
			// distorted if the tween ends away from its resting size.
			text_score.transform.DOShakeScale(0.2f, 1f, 10, 90).OnComplete(() =>
			{
				text_score.transform.localScale = Vector3.one;
			});
		}

		private void _HandleUpdateScore()
		{
			text_score.text = GameManager.instance.scoreStr;
		}

		private void _HandleEnergyChange()
		{
			// A Slider clamps its value to its min and max, while the text shows the raw
			// energyCount.
			progress_super.value = GameManager.instance.energyCount;
			text_progress.text = GameManager.instance.energyCount + "";
		}

		private void _HandleStartFadeIn()
		{
			// Alpha is set to zero before the cover is shown, so it fades from transparent to
			// opaque over 0.5 s instead of flashing.
			var color = img_cover.color;
			color.a = 0;
			img_cover.color = color;
			img_cover.gameObject.SetActive(true);
			img_cover.DOFade(1, 0.5f);
		}

		private void _HandleStartFadeOut()
		{
			// The cover is deactivated only after the fade to transparent has finished.
			img_cover.DOFade(0, 0.5f).OnComplete(() =>
			{
				img_cover.gameObject.SetActive(false);
			});
		}
    }
}
