/*
 * Binds a screen with a title, a content text and one button whose clicks go to onClick_btn_ok.
 * The texts are located here but not set.
 */
using System;
using UnityEngine.UI;

namespace MainGame
{
    public class UI_Skipads :LTGame.UI.BaseUGUI
    {
        public Button btn_ok;
        public Text text_title;
        public Text text_content;

        public Action onClick_btn_ok;
        public UI_Skipads()
        {
            _uiData.uiName = "UI_Skipads";
            _uiData.pkgName = "Assets/data/ui/ui_skipads.prefab";
        }

        protected override void _OnLoaded()
        {
            _uiSeeker = new LTGame.UI.UISeeker(_uiData.rootObj.transform);
            btn_ok = _uiSeeker.SeekUI<Button>("*btn_ok");
            text_title= _uiSeeker.SeekUI<Text>("img_titlebg/*text_title");
            text_content= _uiSeeker.SeekUI<Text>("*text_content");

            // The delegate is read at click time, so it can be assigned after loading.
            btn_ok.onClick.AddListener(() => {
                onClick_btn_ok?.Invoke();
            });
        }
    }
}
