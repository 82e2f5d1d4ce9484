/*
 * Chest detail popup that lays out its buttons and timer from the chest's state on each show, and
 * while the chest is opening keeps the remaining time and cost text current through two callbacks
 * handed to _AutoAddTimer. All five buttons forward to optional actions set by the caller.
 * cacheItem must be a chest item, since Refresh reads its chestData and chest icon path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LTGame;
using LTGame.UI;
using MainGame;
using LTGame.Res;

namespace MainGame {
public class UI_ChestDetail : BaseUGUI {
    public const string OPEN_ID = "OPEN_UI_ChestDetail";
    public const string CLOSE_ID = "CLOSE_UI_ChestDetail";

    public Image bg;
    public Text text_title;
    public Image img_time;
    public Text text_time;
    public Image img_tick;
    public Image img_box;
    public Button btn_start;
    public Button btn_openNow;
    public Button btn_watchAD;
    public Button btn_close;
    public Button btn_open;

    public Action onClick_btn_start;
    public Action onClick_btn_openNow;
    public Action onClick_btn_watchAD;
    public Action onClick_btn_close;
    public Action onClick_btn_open;
    public ShopItem cacheItem;

    public UI_ChestDetail() {
        _uiData.uiName = "UI_ChestDetail";
        _uiData.pkgName = "Assets/data/ui/ui_chestDetail.prefab";
    }

    protected override void _OnLoaded() {
        base._OnLoaded();
        _uiSeeker = new UISeeker(_uiData.rootObj.transform);
        bg = _uiSeeker.SeekUI<Image>("*bg");
        text_title = _uiSeeker.SeekUI<Text>("img_bg/*text_title");
        img_time = _uiSeeker.SeekUI<Image>("img_bg/*img_time");
        text_time = _uiSeeker.SeekUI<Text>("img_bg/*img_time/*text_time");
        img_tick = _uiSeeker.SeekUI<Image>("img_bg/*img_time/img_fixed/*img_tick");
        img_box = _uiSeeker.SeekUI<Image>("img_bg/*img_box");
        btn_start = _uiSeeker.SeekUI<Button>("img_bg/*btn_start");
        btn_openNow = _uiSeeker.SeekUI<Button>("img_bg/*btn_openNow");
        btn_watchAD = _uiSeeker.SeekUI<Button>("img_bg/*btn_watchAD");
        btn_close = _uiSeeker.SeekUI<Button>("img_bg/*btn_close");
        btn_open = _uiSeeker.SeekUI<Button>("img_bg/*btn_open");
        btn_start.onClick.AddListener(() => { if (this.onClick_btn_start != null) this.onClick_btn_start(); });
        btn_openNow.onClick.AddListener(() => { if (this.onClick_btn_openNow != null) this.onClick_btn_openNow(); });
        btn_watchAD.onClick.AddListener(() => { if (this.onClick_btn_watchAD != null) this.onClick_btn_watchAD(); });
        btn_close.onClick.AddListener(() => { if (this.onClick_btn_close != null) this.onClick_btn_close(); });
        btn_open.onClick.AddListener(() => { if (this.onClick_btn_open != null) this.onClick_btn_open(); });
    }

    protected override void _OnPreShow() {
        this.Refresh();
        base._OnPreShow();
    }

    public void Refresh() {
        text_title.text = cacheItem.name;
        // The open button starts hidden; only _PerSecondUpdate reveals it.
        btn_open.gameObject.SetActive(false);
        this.img_box.sprite = LTABLoader.instance.LoadDataImmediate<Sprite>(cacheItem.imagePath);
        // States other than the three below change only the title, icon and open button, leaving
        // the rest as before.
        switch (cacheItem.chestData.state) {
            // Not yet started: only the start button shows, labelled needTime / 60 with an H, e.g.
            // 180 gives "3H".
            case EChestState.NEW_GET:
            case EChestState.NO_OPEN:
                this.text_time.text = string.Empty;
                this.btn_openNow.gameObject.SetActive(false);
                this.btn_start.gameObject.SetActive(true);
                this.btn_start.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}H", cacheItem.chestData.needTime / 60);
                this.btn_watchAD.gameObject.SetActive(false);
                this.img_time.gameObject.SetActive(false);
                break;
            // Opening: the remaining time, a pay-to-open button with remainCoin, the ad button and
            // the timer icon show.
            case EChestState.OPENING:
                this.text_time.text = cacheItem.chestData.remainTime;
                this.btn_openNow.gameObject.SetActive(true);
                this.btn_openNow.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}", cacheItem.chestData.remainCoin);
                this.btn_start.gameObject.SetActive(false);
                this.btn_watchAD.gameObject.SetActive(true);
                this.img_time.gameObject.SetActive(true);
                // These callbacks refresh the time and cost text and spin the tick icon while the
                // chest opens.
                _AutoAddTimer(0.1f, this._PerSecondUpdate);
                _AutoAddTimer(0.5f, this._PerFrameUpdate);
                break;
        }
    }

    private void _PerFrameUpdate() {
        // Turns the tick icon 15 degrees clockwise about z on each call.
        this.img_tick.transform.Rotate(new Vector3(0, 0, -15f));
    }

    private void _PerSecondUpdate() {
        this.text_time.text = cacheItem.chestData.remainTime;
        // Once remainCoin reaches 0 or below, the ad and pay buttons give way to the open button;
        // until then only the cost label is updated. The time text is updated on every call.
        if (cacheItem.chestData.remainCoin <= 0) {
            this.btn_open.gameObject.SetActive(true);
            this.btn_watchAD.gameObject.SetActive(false);
            this.btn_openNow.gameObject.SetActive(false);
        }
        else {
            this.btn_openNow.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}", cacheItem.chestData.remainCoin);
        }
    }
}
}
