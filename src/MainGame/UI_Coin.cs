/*
 * HUD showing coin and token counts from GameManager, refreshed on show, on game start and on the
 * UPDATE_COIN and UPDATE_TOKEN events; coin changes also shake the coin text with DOTween. When
 * IOSHelper.CheckIsIPhoneX is true, both panels are moved by IOSHelper.
 */
using UnityEngine;
using UnityEngine.UI;
using LTGame;
using LTGame.UI;
using DG.Tweening;

namespace MainGame {
public class UI_Coin : BaseUGUI {
    public const string OPEN_ID = "OPEN_UI_Coin";
    public const string CLOSE_ID = "CLOSE_UI_Coin";

    public Image img_coin;
    public Text text_coin;
    public Image icon_coin;

    public Image img_token;
    public Text text_token;

    public UI_Coin() {
        _uiData.uiName = "UI_Coin";
        _uiData.pkgName = "Assets/data/ui/ui_coin.prefab";
    }

    protected override void _OnLoaded() {
        base._OnLoaded();
        _uiSeeker = new UISeeker(_uiData.rootObj.transform);
        img_coin = _uiSeeker.SeekUI<Image>("*img_coin");
        text_coin = _uiSeeker.SeekUI<Text>("*img_coin/*text_coin");
        icon_coin = _uiSeeker.SeekUI<Image>("*img_coin/*icon_coin");
        img_token = _uiSeeker.SeekUI<Image>("*img_token");
        text_token = _uiSeeker.SeekUI<Text>("*img_token/*text_token");
        _eventContainer.BindEvent("UPDATE_COIN", this._HandleCoinChange);
        _eventContainer.BindEvent("UPDATE_TOKEN", this._HandleTokenChange);
        _eventContainer.BindEvent("START_GAME", this._HandleGameStart);

        if (IOSHelper.CheckIsIPhoneX()) {
            IOSHelper.MoveRectTransform(img_coin.GetComponent<RectTransform>());
            IOSHelper.MoveRectTransform(img_token.GetComponent<RectTransform>());
        }
    }

    protected override void _OnPreShow() {
        text_coin.text = GameManager.instance.coinStr;
        this._HandleTokenChange();
        base._OnPreShow();
    }

    private void _HandleGameStart() {
        // Appending string.Empty turns the count into text.
        text_token.text = GameManager.instance.tokenCount + string.Empty;
        text_coin.text = GameManager.instance.coinStr;
    }

    private void _HandleTokenChange() {
        // Scale is reset before the new text is written.
        text_token.rectTransform.localScale = Vector3.one;
        text_token.text = GameManager.instance.tokenCount + string.Empty;

    }

    private void _HandleCoinChange() {
        text_coin.text = GameManager.instance.coinStr;
        // Shakes for 0.2 s with strength 1, 10 vibrations and randomness 90; on completion the
        // scale returns to one and the text is read again so coins changed during the shake show.
        text_coin.rectTransform.DOShakeScale(0.2f, 1, 10, 90).OnComplete(() => {
            text_coin.rectTransform.localScale = Vector3.one;
            text_coin.text = GameManager.instance.coinStr;
        }).Play();
    }
}
}
