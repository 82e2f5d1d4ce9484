/*
 * Shows a small notice with one text and an OK button. contextStr is copied into the text each
 * time the screen is about to show, and OK clicks go to onClick_btn_ok.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MainGame
{
    public class UI_SmallNotice : LTGame.UI.BaseUGUI
    {
        public const string OPEN_ID = "OPEN_UI_SmallNotice";
        public const string CLOSE_ID = "CLOSE_UI_SmallNotice";

        public Image img_bg;        
        public Button btn_ok;
        public Text text_context;
        public string contextStr;

        public Action onClick_btn_ok;

        public UI_SmallNotice()
        {
            _uiData.uiName = "UI_SmallNotice";
            _uiData.pkgName = "Assets/data/ui/ui_smallNotice.prefab";
        }

        protected override void _OnLoaded()
        {
            _uiSeeker = new LTGame.UI.UISeeker(_uiData.rootObj.transform);
            img_bg = _uiSeeker.SeekUI<Image>("*img_bg");
            btn_ok = _uiSeeker.SeekUI<Button>("*img_bg/*btn_ok");
            text_context = _uiSeeker.SeekUI<Text>("*img_bg/*text_context");

            btn_ok.onClick.AddListener(()=> {
                onClick_btn_ok?.Invoke();
            });
        }

        protected override void _OnPreShow()
        {
            // contextStr must be set before showing; changing it while the notice is open has no
            // effect until the next show.
            text_context.text = contextStr;            
            base._OnPreShow();
        }
    }
}
