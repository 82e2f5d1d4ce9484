/*
 * Banner that, each time it is shown, plays a sound and pops in one of two images chosen by
 * cacheIndex, fading from transparent and shrinking from ten times size with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LTGame;
using LTGame.UI;

namespace MainGame {
public class UI_Checkpoint : BaseUGUI {
    public const string OPEN_ID = "OPEN_UI_Checkpoint";
    public const string CLOSE_ID = "CLOSE_UI_Checkpoint";

    public Image img_jingyu;
    public Image img_chengchuan;

    public int cacheIndex;

    public UI_Checkpoint() {
        _uiData.uiName = "UI_Checkpoint";
        _uiData.pkgName = "Assets/data/ui/ui_checkpoint.prefab";
    }

    protected override void _OnLoaded() {
        base._OnLoaded();
        _uiSeeker = new UISeeker(_uiData.rootObj.transform);
        img_jingyu = _uiSeeker.SeekUI<Image>("*img_jingyu");
        img_chengchuan = _uiSeeker.SeekUI<Image>("*img_chengchuan");
    }

    protected override void _OnShowed() {
        base._OnShowed();
        GlobalUnit.audioManager.PlayOneShot(7200039);
        // Both images are hidden first so only the chosen one shows.
        img_jingyu.gameObject.SetActive(false);
        img_chengchuan.gameObject.SetActive(false);

        Transform node = null;
        // 2 picks img_chengchuan; 1 and any other value pick img_jingyu.
        switch (this.cacheIndex) {
            case 1:
                node = img_jingyu.transform;
                break;
            case 2:
                node = img_chengchuan.transform;
                break;
            default:
                node = img_jingyu.transform;
                break;
        }


        var color = node.GetComponent<Image>().color;
        // Alpha is reset to 0 so the 0.3 s fade starts from invisible on every show.
        color.a = 0;
        node.GetComponent<Image>().color = color;
        node.GetComponent<Image>().DOFade(1, 0.3f);
        node.gameObject.SetActive(true);
        // Scale goes from 10 to 1 over 0.2 s, finishing before the fade.
        node.localScale = Vector3.one * 10;
        node.DOScale(Vector3.one, 0.2f);
    }
}
}
