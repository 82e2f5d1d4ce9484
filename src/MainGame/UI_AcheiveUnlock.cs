/*
 * Popup that shows a player's unlock description and its progress toward the unlock threshold as
 * current/target, filled in each time before it is shown. The OK button forwards to onClick_btn_ok
 * when one is assigned; cacheItem must be set before showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LTGame;
using LTGame.UI;
using MainGame;

namespace MainGame {
public class UI_AcheiveUnlock : BaseUGUI {
    public const string OPEN_ID = "OPEN_UI_AcheiveUnlock";
    public const string CLOSE_ID = "CLOSE_UI_AcheiveUnlock";

    public Image img_bg;
    public Text text_content;
    public Text text_progress;
    public Button btn_ok;

    public Action onClick_btn_ok;
    /// <summary>
    /// Item to display; only items with a playerConfig fill in the text.
    /// </summary>
    public ShopItem cacheItem;

    public UI_AcheiveUnlock() {
        _uiData.uiName = "UI_AcheiveUnlock";
        _uiData.pkgName = "Assets/data/ui/ui_acheiveUnlock.prefab";
    }

    protected override void _OnLoaded() {
        _uiSeeker = new UISeeker(_uiData.rootObj.transform);
        img_bg = _uiSeeker.SeekUI<Image>("*img_bg");
        text_content = _uiSeeker.SeekUI<Text>("*img_bg/*text_content");
        text_progress = _uiSeeker.SeekUI<Text>("*img_bg/*text_progress");
        btn_ok = _uiSeeker.SeekUI<Button>("*img_bg/*btn_ok");
        // The null check lets the button exist with no handler assigned.
        btn_ok.onClick.AddListener(() => { if (this.onClick_btn_ok != null) this.onClick_btn_ok(); });
    }

    protected override void _OnPreShow() {
        // Text is filled before base._OnPreShow so it is in place when shown.
        _HandleDisplayPlayer();
        base._OnPreShow();
    }

    private void _HandleDisplayPlayer() {
        // Items without a playerConfig leave both texts as they were from the previous show.
        if (cacheItem.playerConfig == null) {
            return;
        }

        text_content.text = cacheItem.desc;
        var formatStr = "{0}/{1}";
        // Same type codes and counters as ShopManager._RefreshShopItems; e.g. 1005 with gameCount
        // 7 and numb 20 shows "7/20". Codes without a case leave the progress text unchanged.
        switch (cacheItem.playerConfig.unlock_type) {
            case 1002:
                // highestScore and reliveScore are cast to int so the text shows a whole number.
                text_progress.text = string.Format(formatStr, (int)GameManager.instance.highestScore, cacheItem.playerConfig.numb);
                break;
            case 1003:
                text_progress.text = string.Format(formatStr, GameManager.instance.throughCircleCount, cacheItem.playerConfig.numb);
                break;
            case 1004:
                text_progress.text = string.Format(formatStr, GameManager.instance.throughCircleCenterCount, cacheItem.playerConfig.numb);
                break;
            case 1005:
                text_progress.text = string.Format(formatStr, GameManager.instance.gameCount, cacheItem.playerConfig.numb);
                break;
            case 1006:
                text_progress.text = string.Format(formatStr, GameManager.instance.continueCircleCount, cacheItem.playerConfig.numb);
                break;
            case 1007:
                text_progress.text = string.Format(formatStr, GameManager.instance.continueCircleCenterCount, cacheItem.playerConfig.numb);
                break;
            case 1008:
                text_progress.text = string.Format(formatStr, GameManager.instance.continueOpenDay, cacheItem.playerConfig.numb);
                break;
            case 1009:
                text_progress.text = string.Format(formatStr, GameManager.instance.reliveCount, cacheItem.playerConfig.numb);
                break;
            case 1010:
                text_progress.text = string.Format(formatStr, (int)GameManager.instance.reliveScore, cacheItem.playerConfig.numb);
                break;
            case 1011:
                text_progress.text = string.Format(formatStr, ShopManager.instance.playedItemCount, cacheItem.playerConfig.numb);
                break;
        }
    }



}
}
