/*
 * Runs the chest-opening screen, and cacheItem must be set before it is shown. _OnPreShow resets
 * it to the closed chest variant for cacheItem's chest level, with only the open button visible.
 * OpenChest plays the chest animation and its marked effects, and sends a coin trail toward the
 * UI_Coin icon. It then hands _OnHandleOpen to _AutoAddTimer. _OnHandleOpen clones the first child
 * of rewardCotent once per reward, reveals the clones 0.3 s apart, and turns maxed rides into
 * coins. It then shows the collect button, which only forwards to onClick_btn_collect.
 */
using DG.Tweening;
using LTGame;
using LTGame.Res;
using LTGame.UI;
using SuperScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MainGame
{
    public class UI_OpenChest : BaseUGUI
    {
        public const string OPEN_ID = "OPEN_UI_OpenChest";
        public const string CLOSE_ID = "CLOSE_UI_OpenChest";      

        public Image bg;
        public Image img_chest;
        public GameObject baoxiang_ani;
        public GameObject baoxiang_jin;
        public GameObject baoxiang_mu;
        public GameObject baoxiang_shi;
        public GameObject jinbi_guiji;
        public Button btn_open;
        public Image scrollView;
        public GameObject rewardCotent;
        public Button btn_collect;

        public Action onClick_btn_open;
        public Action onClick_btn_collect;

        public ShopItem cacheItem;

        /// <summary>
        /// Rewards from the last OpenChest call, read by _OnHandleOpen and its delayed callbacks.
        /// </summary>
        List<ChestReward> _rewardList;
        /// <summary>
        /// Every LTMarkObj under baoxiang_ani, gathered once on load. Those with markStr "effect"
        /// are hidden when the chest resets and shown when it opens.
        /// </summary>
        LTGame.LTMarkObj[] _markObjs;
        public UI_OpenChest()
        {
            _uiData.uiName = "UI_OpenChest";
            _uiData.pkgName = "Assets/data/ui/ui_openChest.prefab";
        }
        protected override void _OnLoaded()
        {
            base._OnLoaded();

            _uiSeeker = new LTGame.UI.UISeeker(_uiData.rootObj.transform);
            bg = _uiSeeker.SeekUI<Image>("*bg");
            img_chest = _uiSeeker.SeekUI<Image>("*img_chest");
            baoxiang_ani = _uiSeeker.SeekUI<GameObject>("*img_chest/*baoxiang_ani");
            baoxiang_jin = _uiSeeker.SeekUI<GameObject>("*img_chest/*baoxiang_ani/*baoxiang_jin");
            baoxiang_mu = _uiSeeker.SeekUI<GameObject>("*img_chest/*baoxiang_ani/*baoxiang_mu");
            baoxiang_shi = _uiSeeker.SeekUI<GameObject>("*img_chest/*baoxiang_ani/*baoxiang_shi");
            jinbi_guiji = _uiSeeker.SeekUI<GameObject>("*img_chest/*baoxiang_ani/*jinbi_guiji");
            btn_open = _uiSeeker.SeekUI<Button>("*btn_open");
            scrollView = _uiSeeker.SeekUI<Image>("*scrollView");
            rewardCotent = _uiSeeker.SeekUI<GameObject>("*scrollView/Viewport/*rewardCotent");
            btn_collect = _uiSeeker.SeekUI<Button>("*btn_collect");

            // The handlers read the delegate at click time, so onClick_btn_open and
            // onClick_btn_collect may be assigned or replaced after loading.
            btn_open.onClick.AddListener(()=> {
                if (onClick_btn_open != null) {
                    onClick_btn_open();
                }
            });
            btn_collect.onClick.AddListener(()=> { 
                if (onClick_btn_collect != null) {
                    onClick_btn_collect();
                }
            });
            _markObjs = baoxiang_ani.GetComponentsInChildren<LTGame.LTMarkObj>();
        }

        protected override void _OnPreShow()
        {           
            scrollView.gameObject.SetActive(false);

            btn_open.gameObject.SetActive(true);

            btn_collect.gameObject.SetActive(false);

            // For the three listed levels exactly one chest object stays active; any other level
            // leaves all three as they were.
            switch (cacheItem.chestData.level) {
                case EChestType.HIGH: {
                        baoxiang_jin.SetActive(true);
                        baoxiang_shi.SetActive(false);
                        baoxiang_mu.SetActive(false);
                    }
                    break;
                case EChestType.MIDDLE: {
                        baoxiang_jin.SetActive(false);
                        baoxiang_shi.SetActive(true);
                        baoxiang_mu.SetActive(false);
                    }
                    break;
                case EChestType.NORMAL: {
                        baoxiang_jin.SetActive(false);
                        baoxiang_shi.SetActive(false);
                        baoxiang_mu.SetActive(true);
                    }
                    break;
            }

            img_chest.sprite = LTABLoader.instance.LoadDataImmediate<Sprite>(cacheItem.imagePath);

            base._OnPreShow();

            // Playing, rewinding the baoxian_ani state to time 0, sampling and stopping poses the
            // chest at the clip's first frame. A reopened screen therefore starts unopened rather
            // than at the end pose of the last opening.
            baoxiang_ani.GetComponent<Animation>().Play();
            baoxiang_ani.GetComponent<Animation>()["baoxian_ani"].time = 0;
            baoxiang_ani.GetComponent<Animation>().Sample();
            baoxiang_ani.GetComponent<Animation>().Stop();

            foreach (var markObj in _markObjs) {
                if (markObj.markStr == "effect") {
                    markObj.gameObject.SetActive(false);
                }
            }
            jinbi_guiji.gameObject.SetActive(false);
            bg.gameObject.SetActive(true);
        }

        public void OpenChest(List<ChestReward> rewardList)
        {
            _rewardList = rewardList;

            btn_open.gameObject.SetActive(false);

            baoxiang_ani.GetComponent<Animation>().Play();
            foreach (var markObj in _markObjs) {
                if (markObj.markStr == "effect") {
                    markObj.gameObject.SetActive(true);
                }
            }
            // The coin icon's world position is read once here, so the trail flies to where the
            // icon is when opening starts.
            Transform target_icon = UIManager.instance.Get<UI_Coin>().icon_coin.transform;
            Vector3 pos = target_icon.position;
            // Timeline: the trail appears at 0.6 s and moves to the icon from 0.6 to 1.4 s. The
            // icon's particle plays at 1.2 s, while the trail is still moving. At 1.5 s the trail
            // is hidden and its local position is reset to zero for the next opening.
            DOTween.Sequence().AppendInterval(0.6f).AppendCallback(() => {
                jinbi_guiji.gameObject.SetActive(true);
            }).Append(jinbi_guiji.transform.DOMove(pos, 0.8f)).InsertCallback(1.2f, () => {
                UIManager.instance.Get<UI_Coin>().icon_coin.GetComponentInChildren<ParticleSystem>().Play();
            }).AppendInterval(0.1f).AppendCallback(() => {
                jinbi_guiji.gameObject.SetActive(false);
                jinbi_guiji.transform.localPosition = Vector3.zero;
            }).Play();

            _AutoAddTimer(1, _OnHandleOpen, 1);
        }

        public void CollectChest(Action onFinished)
        {            
            onFinished?.Invoke();
        }

        void _DeActiveAll()
        {            
            scrollView.gameObject.SetActive(false);
            bg.gameObject.SetActive(false);
            btn_collect.gameObject.SetActive(false);
            baoxiang_jin.SetActive(false);
            baoxiang_shi.SetActive(false);
            baoxiang_mu.SetActive(false);

            foreach (var markObj in _markObjs) {
                if (markObj.markStr == "effect") {
                    markObj.gameObject.SetActive(false);
                }
            }
        }

        void _OnHandleOpen()
        {
            scrollView.gameObject.SetActive(true);

            // DestroyImmediate is required because Destroy is deferred to the end of the frame, so
            // childCount would never drop and this loop would not end.
            while (rewardCotent.transform.childCount > 1) {//移除子节点，保留模板
                UnityEngine.GameObject.DestroyImmediate(rewardCotent.transform.GetChild(1).gameObject);
            }

            // The first child is the template. It is kept inactive, so clones made from it also
            // start inactive until their timers turn them on.
            var sampleObj = rewardCotent.transform.GetChild(0).gameObject;
            sampleObj.SetActive(false);

            for (int i = 0; i < _rewardList.Count; i++) {
                ChestReward data = _rewardList[i];
                GameObject newItem = Instantiate(sampleObj);
                newItem.transform.SetParent(sampleObj.transform.parent, false);
                newItem.GetComponent<UIRewardItem>().Refresh(data);

                // Item i is revealed after i * 0.3 s, so three rewards appear at 0, 0.3 and 0.6 s.
                // newItem is declared inside the loop, so each callback turns on its own clone.
                LTTimeManager.instance.AddTimer(i * 0.3f, () => {
                    newItem.SetActive(true);
                    LTTimeManager.instance.AddTimer(0.01f, () => {//延迟一帧，才能提早体验滑动
                        scrollView.GetComponent<ScrollRect>().horizontalNormalizedPosition = 1;
                    }, 1);

                }, 1);
            }
            // Runs at Count * 0.3 s, after the last reveal (three rewards: at 0.9 s, after the one
            // at 0.6 s). It walks the children from index 1 so the template is skipped.
            LTTimeManager.instance.AddTimer(_rewardList.Count * 0.3f, () => {
                for (int i = 1; i < rewardCotent.transform.childCount; i++) {
                    var item = rewardCotent.transform.GetChild(i).GetComponent<UIRewardItem>();
                    ChestReward data = item.rewardData;
                    if (data.id != 0) {//id是0的时候，是鹏币。ride数据库的id不包含0的情况
                        RideData rideData = RideManager.instance.GetRideData(data.id);
                        if (rideData != null) {
                            // A ride that is over its required count, or a complete (PERFECTIVE) ride,
                            // is shown as its coin value.
                            if (rideData.currentCount > rideData.maxRequireCount || rideData.rideType == ERideState.PERFECTIVE) {//骑行器满级了，就变成鹏币
                                item.ChangeToCoin();                                
                            }
                        }
                    }
                }
                // The collect button appears only once every item has been revealed and checked.
                btn_collect.gameObject.SetActive(true);
            }, 1);
        }

    }
}
