/*
 * Shows a toast, drawn at sort order 100, that slides in from the right and back out. ShakeAnim
 * instead runs the pre-show callback and shakes the panel in place.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MainGame
{
    public class UI_Toast : LTGame.UI.BaseUGUI
    {
        public Image img_bg;
        public Text text_content;

        const float HIDE_X = 1000;
        public UI_Toast()
        {
            _uiData.uiName = "UI_Toast";
            _uiData.pkgName = "Assets/data/ui/ui_toast.prefab";
            _uiData.sortOrder = 100;
        }

        protected override void _OnLoaded()
        {
            _uiSeeker = new LTGame.UI.UISeeker(_uiData.rootObj.transform);
            img_bg = _uiSeeker.SeekUI<Image>("*img_bg");
            text_content = _uiSeeker.SeekUI<Text>("*img_bg/*text_content");
        }

        protected override void _PlayEnterAnim()
        {
            // Each entry starts at x = 1000 with scale one, whatever state the last hide or shake
            // left.
            img_bg.rectTransform.anchoredPosition3D = new Vector3(HIDE_X, 0, 0);
            img_bg.rectTransform.localScale = Vector3.one;
            // The base enter step runs only when the 0.2 s slide finishes.
            img_bg.rectTransform.DOAnchorPos3D(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.OutBack).OnComplete(base._PlayEnterAnim);
        }

        protected override void _PlayHideAnim()
        {
            img_bg.rectTransform.DOAnchorPos3D(new Vector3(HIDE_X, 0, 0), 0.2f).SetEase(Ease.Linear).OnComplete(base._PlayHideAnim);
        }

        public void ShakeAnim()
        {
            //先预先显示
            _onPreShow?.Invoke();
            //再播放动画
            img_bg.rectTransform.DOShakeScale(0.2f).OnComplete(()=> {
                // Scale is restored to one so later shakes and entries start from normal size.
                img_bg.rectTransform.localScale = Vector3.one;
            }).Play();
        }
    }
}
