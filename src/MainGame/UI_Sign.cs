/*
 * Builds the sign-in screen. On load, the first child of content_all becomes a hidden template.
 * Each time the screen is about to show, five copies of it are made and filled from signManager's
 * coin array and current sign day.
 */
using LTGame.Res;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MainGame
{

    public class UI_Sign : LTGame.UI.BaseUGUI
    {
        public const string OPEN_ID = "OPEN_UI_Sign";
        public const string CLOSE_ID = "CLOSE_UI_Sign";

        public GameObject content_all;
        public Button btn_ok;

        public Action onClick_btn_ok;

        GameObject _sampleObj;

        public UI_Sign()
        {
            _uiData.uiName = "UI_Sign";
            _uiData.pkgName = "Assets/data/ui/ui_sign.prefab";
        }

        protected override void _OnLoaded()
        {
            base._OnLoaded();
            _uiSeeker = new LTGame.UI.UISeeker(_uiData.rootObj.transform);
            content_all = _uiSeeker.SeekUI<GameObject>("*content_all");
            btn_ok = _uiSeeker.SeekUI<Button>("*btn_ok");

            btn_ok.onClick.AddListener(()=> {
                onClick_btn_ok?.Invoke();
            });

            _sampleObj = content_all.transform.GetChild(0).gameObject;
            _sampleObj.SetActive(false);
        }

        protected override void _OnPreShow()
        {
            SignSaveData saveData = GlobalUnit.signManager.GetCurrentSignDay();

            //把item生成出来
            for (int i = 0; i < 5; i++) {
                GameObject item = Instantiate(_sampleObj);
                item.transform.SetParent(content_all.transform);
                // Slot i gets coinArray[i] and day number i + 1, so the days are numbered 1 to 5,
                // and coinArray needs at least five entries.
                item.GetComponent<UISignItem>().Refresh(GlobalUnit.signManager.coinArray[i], i + 1, saveData.signDay);
                item.SetActive(true);
            }



            base._OnPreShow();
        }
    }

}
