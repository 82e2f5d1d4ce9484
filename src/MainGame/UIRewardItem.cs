/*
 * Shows one chest reward as an icon and a count. An id of 0 is drawn with the coin icon, and any
 * other id with the icon of the ride found for that id. ChangeToCoin can later switch a ride entry
 * to the coin icon and the ride's coin value.
 */
using LTGame.Res;
using UnityEngine;
using UnityEngine.UI;

namespace MainGame
{
    class UIRewardItem : MonoBehaviour
    {
        public Text m_count;
        public Image m_icon;
        public ChestReward rewardData;

        RideData _cacheRideData;
        public void Refresh(ChestReward reward)
        {
            rewardData = reward;
            if (reward.id == 0) {
                m_icon.sprite = LTABLoader.instance.LoadDataImmediate<Sprite>("Assets/data/ui/[ui_top]/icon_jinbi.png");
                m_count.text = reward.number + "";
                return;
            }

            _cacheRideData = RideManager.instance.GetRideData(rewardData.id);
            if (_cacheRideData != null) {
                m_icon.sprite = LTABLoader.instance.LoadDataImmediate<Sprite>(_cacheRideData.iconPath);
            } else {
                m_icon.sprite = null;
            }
            m_count.text = reward.number + "";
        }

        /// <summary>
        /// Reads _cacheRideData from the last Refresh, so it needs a nonzero id whose ride data was
        /// found.
        /// </summary>
        public void ChangeToCoin()
        {
            m_count.text = _cacheRideData.valueCoin + "";
            m_icon.sprite = LTABLoader.instance.LoadDataImmediate<Sprite>("Assets/data/ui/[ui_top]/icon_jinbi.png");
        }
    }
}
