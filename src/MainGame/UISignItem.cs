using UnityEngine;
using UnityEngine.UI;

namespace MainGame
{
    /// <summary>
    /// One day of the sign-in popup: its day number, its coins (day 5 gives the sign-in character
    /// instead), and whether it is today's reward or one already claimed.
    /// </summary>
    public class UISignItem : MonoBehaviour
    {
        public void Refresh(int coin, int dayNo, int signDay)
        {
            transform.Find("*text_day").GetComponent<Text>().text = "Day " + dayNo;
            transform.Find("*text_coin").GetComponent<Text>().text = coin > 0 ? "+" + coin : "";
            transform.Find("*img_player").gameObject.SetActive(coin == 0);
            transform.Find("*img_today").gameObject.SetActive(dayNo == signDay);
            transform.Find("*img_signed").gameObject.SetActive(dayNo < signDay);
        }
    }
}
