/*
 * Shows the end-of-run screen in two stages: first a continue panel with a draining ad bar, then a
 * results panel with the score, coins and chests. _OnLoaded finds the widgets and wires each
 * button to a public Action field. _OnPreShow fills the score texts and picks the starting panel.
 * _OnShowed starts a timer that drains progress_ad through _AutoDecrease. When the bar empties, or
 * when GameManager reports isContinue at show time, SwitchToDead grants coins and chests and swaps
 * the panels.
 */
using System;
using LTGame.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MainGame
{
    public class UI_Dead : BaseUGUI
    {
        public const string OPEN_ID = "OPEN_UI_Dead";
        public const string CLOSE_ID = "CLOSE_UI_Dead";

		public Button img_bg;
		public GameObject panel_continue;
		public Button btn_ad;
		public Slider progress_ad;
		public Button btn_continue;
		public Text continue_text_score;
		public Text continue_text_best;
		public GameObject panel_dead;
		public Text text_integra;
		public Text text_addcoin;
		public Image img_chest_low;
		public Image img_chest_middle;
		public Image img_chest_high;
		public Button btn_restart;
		public Button btn_rate;
		public Button btn_facebook;
		public Button btn_twitter;
		public Button btn_instagram;
		public GameObject normalScore;
		public Text normal_text_score;
		public Text normal_text_best;
		public GameObject newScore;
		public Text new_text_score;
		public Text img_empty;
        public Action onClick_img_bg;
	    public Action onClick_btn_ad;
	    public Action onClick_btn_continue;
	    public Action onClick_btn_restart;
	    public Action onClick_btn_rate;
	    public Action onClick_btn_facebook;
	    public Action onClick_btn_twitter;
	    public Action onClick_btn_instagram;
		

        /// <summary>
        /// Fraction of progress_ad removed per second of Time.deltaTime: starting from 1.0, the bar
        /// reaches 0 after about 1 / 0.2 = 5 seconds.
        /// </summary>
        private const float DECREASE_SPEED = 0.2f;
		
	    public UI_Dead ()
        {
        	// uiName and pkgName tell the base class which prefab to load, and every seek path in
        	// _OnLoaded must match that prefab's hierarchy.
        	_uiData.uiName = "UI_Dead";
        	_uiData.pkgName = "Assets/data/ui/ui_dead.prefab";
        }
	
	    protected override void _OnLoaded()
	    {
	    	base._OnLoaded ();
			_uiSeeker = new UISeeker (_uiData.rootObj.transform);
			img_bg = _uiSeeker.SeekUI<Button> ("*img_bg");
			panel_continue = _uiSeeker.SeekUI<GameObject> ("*panel_continue");
			btn_ad = _uiSeeker.SeekUI<Button> ("*panel_continue/*btn_ad");
			progress_ad = _uiSeeker.SeekUI<Slider> ("*panel_continue/*btn_ad/*progress_ad");
			btn_continue = _uiSeeker.SeekUI<Button> ("*panel_continue/*btn_continue");
			continue_text_score = _uiSeeker.SeekUI<Text> ("*panel_continue/*continue_text_score");
			continue_text_best = _uiSeeker.SeekUI<Text> ("*panel_continue/*continue_text_best");
			panel_dead = _uiSeeker.SeekUI<GameObject> ("*panel_dead");
			text_integra = _uiSeeker.SeekUI<Text> ("*panel_dead/*text_integra");
			text_addcoin = _uiSeeker.SeekUI<Text> ("*panel_dead/*text_addcoin");
			img_chest_low = _uiSeeker.SeekUI<Image> ("*panel_dead/panel_chest/*img_chest_low");
			img_chest_middle = _uiSeeker.SeekUI<Image> ("*panel_dead/panel_chest/*img_chest_middle");
			img_chest_high = _uiSeeker.SeekUI<Image> ("*panel_dead/panel_chest/*img_chest_high");
			btn_restart = _uiSeeker.SeekUI<Button> ("*panel_dead/*btn_restart");
			btn_rate = _uiSeeker.SeekUI<Button> ("*panel_dead/*btn_rate");
			btn_facebook = _uiSeeker.SeekUI<Button> ("*panel_dead/*btn_facebook");
			btn_twitter = _uiSeeker.SeekUI<Button> ("*panel_dead/*btn_twitter");
			btn_instagram = _uiSeeker.SeekUI<Button> ("*panel_dead/*btn_instagram");
			normalScore = _uiSeeker.SeekUI<GameObject> ("*panel_dead/*normalScore");
			normal_text_score = _uiSeeker.SeekUI<Text> ("*panel_dead/*normalScore/*normal_text_score");
			normal_text_best = _uiSeeker.SeekUI<Text> ("*panel_dead/*normalScore/*normal_text_best");
			newScore = _uiSeeker.SeekUI<GameObject> ("*panel_dead/*newScore");
			new_text_score = _uiSeeker.SeekUI<Text> ("*panel_dead/*newScore/*new_text_score");
			img_empty = _uiSeeker.SeekUI<Text> ("*panel_dead/*img_empty");
			// Each listener reads its Action field at click time, so callers may assign or replace
			// the Action after loading; a null Action makes the click do nothing.
			img_bg.onClick.AddListener (delegate {
				if (onClick_img_bg != null) {
					onClick_img_bg ();
				}
			});
			btn_ad.onClick.AddListener (delegate {
				if (onClick_btn_ad != null) {
					onClick_btn_ad ();
				}
			});
			btn_continue.onClick.AddListener (delegate {
				if (onClick_btn_continue != null) {
					onClick_btn_continue ();
				}
			});
			btn_restart.onClick.AddListener (delegate {
				if (onClick_btn_restart != null) {
					onClick_btn_restart ();
				}
			});
			btn_rate.onClick.AddListener (delegate {
				if (onClick_btn_rate != null) {
					onClick_btn_rate ();
				}
			});
			btn_facebook.onClick.AddListener (delegate {
				if (onClick_btn_facebook != null) {
					onClick_btn_facebook ();
				}
			});
			btn_twitter.onClick.AddListener (delegate {
				if (onClick_btn_twitter != null) {
					onClick_btn_twitter ();
				}
			});
			btn_instagram.onClick.AddListener (delegate {
				if (onClick_btn_instagram != null) {
					onClick_btn_instagram ();
				}
			});
	    }

		protected override void _OnPreShow()
		{
			continue_text_score.text = GameManager.instance.scoreStr;
			continue_text_best.text = GameManager.instance.highestScoreStr;
			
			normal_text_score.text = GameManager.instance.scoreStr;
			normal_text_best.text = GameManager.instance.highestScoreStr;

			new_text_score.text = GameManager.instance.scoreStr;
			
			// Reset on every show so that a later death starts with a full bar again.
			progress_ad.value = 1.0f;

		    // A run that has already used its continue skips the continue panel and goes straight
		    // to the results; btn_ad is then hidden, which also keeps _AutoDecrease idle.
		    if (GameManager.instance.isContinue)
		    {
				SwitchToDead();
		    }
            else
		    {
		        panel_continue.SetActive(true);
		        panel_dead.SetActive(false);
		    }
		    btn_ad.gameObject.SetActive(!GameManager.instance.isContinue);

            base._OnPreShow();
		}

		protected override void _OnShowed()
		{
			base._OnShowed();
			
			// _AutoDecrease subtracts DECREASE_SPEED * Time.deltaTime, so the 5-second drain holds
			// only if this timer calls it once per frame.
			_AutoAddTimer(0, _AutoDecrease, -1);
		}

		private void _AutoDecrease()
		{
            // SwitchToDead deactivates panel_continue, the parent of btn_ad, so once the bar has
            // emptied this check stops later timer calls from running SwitchToDead and granting
            // rewards again.
            if (!btn_ad.gameObject.activeInHierarchy)
			{
				return;
			}
            progress_ad.value -= DECREASE_SPEED * Time.deltaTime;
			if (progress_ad.value <= 0.0f)
			{
				SwitchToDead();
			}
		}

		public void SwitchToDead()
		{
            // A tie counts as a record: with score 120 and highestScore 120, the new-score view is
            // shown and the sound plays.
            bool isNewRecord = GameManager.instance.score >= GameManager.instance.highestScore;
            normalScore.SetActive(!isNewRecord);
            newScore.SetActive(isNewRecord);
		    if (isNewRecord)
		    {
		        GlobalUnit.audioManager.PlayOneShot(7200021);
		    }

			// Coins are a tenth of the tokens, rounded down: 37 tokens give 3 coins and 9 tokens
			// give 0. The coins are added to GameManager here, so each call to SwitchToDead pays
			// out again.
			int integra = GameManager.instance.tokenCount;
			int addCoin = Mathf.FloorToInt(integra / 10.0f);
			GameManager.instance.AddCoin(addCoin);
			
			text_integra.text = integra + "";
			text_addcoin.text = addCoin + "";
			
			panel_continue.SetActive(false);
			panel_dead.SetActive(true);

			var list = GameManager.instance.chestList;
			int normalCount = 0;
		    int middleCount = 0;
		    int highCount = 0;
			// Every chest in the list is handed to ChestManager, even one outside the three
			// counted cases, but only HIGH, MIDDLE and NORMAL feed the counts shown.
			foreach (var eChestType in list)
			{
				ChestManager.instance.AddChest(eChestType);
				switch (eChestType)
				{
					case EChestType.HIGH:
						highCount++;
						break;
					
					case EChestType.MIDDLE:
						middleCount++;
						break;
					
					case EChestType.NORMAL:
						normalCount++;
						break;
				}
			}
			_SetChestCount(img_chest_low, normalCount, EChestType.NORMAL);
			_SetChestCount(img_chest_middle, middleCount, EChestType.MIDDLE);
			_SetChestCount(img_chest_high, highCount, EChestType.HIGH);
			// The empty hint appears only when none of the three counted chest types occurred.
			img_empty.gameObject.SetActive(normalCount == 0 && middleCount == 0 && highCount == 0);
		}

		/// <summary>
		/// Hides a tier that has no chests. Otherwise it expects child 0 of parent to hold a Text
		/// for the count, written with a trailing space such as "3 ". Child 1 must be an Image,
		/// whose sprite is loaded synchronously from ChestManager's icon path for that tier.
		/// </summary>
		private void _SetChestCount(Image parent, int count, EChestType chestLevel)
		{
			if (count == 0)
			{
				parent.gameObject.SetActive(false);
			}
            else
			{
				parent.transform.GetChild(0).GetComponent<Text>().text = count + " ";
				parent.transform.GetChild(1).GetComponent<Image>().sprite = LTGame.Res.LTABLoader.instance.LoadDataImmediate<Sprite>(ChestManager.instance.GetChestIcon(chestLevel));
				parent.gameObject.SetActive(true);
			}
		}
    }
}
