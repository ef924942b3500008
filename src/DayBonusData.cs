/*
 * Holds per-day reward data and copies it onto the daily bonus control's day list; Start looks the
 * control up when it is not assigned.
 */
using UnityEngine;

public class DayBonusData : MonoBehaviour {
    public DailyBonusControl dailyBonusControl;
    public dayData[] datDatas;
    [System.Serializable]
    public class dayData
    {
        public Sprite moneyicon;
        public int money;
        public int aDMoney;
        public string dayname = "DAY1";

    }
    // Use this for initialization
    void Start () {
        if (dailyBonusControl == null)
        {
            dailyBonusControl = FindObjectOfType<DailyBonusControl>();
        }
	}
    [ContextMenu("FreshData")]
    public void FreshData()
    {
       
        // Entry i of datDatas fills item i of dayList, so datDatas needs at least as many entries,
        // and every list item must be a CoinItem.
        for (int i = 0; i < dailyBonusControl.dayList.Count; i++)
        {
            CoinItem _it = dailyBonusControl.dayList[i] as CoinItem;
            _it.icon.sprite = datDatas[i].moneyicon;
            _it.icon.SetNativeSize();
            _it.nomalReward.text = "+" + datDatas[i].money.ToString();
            _it.ADReward.text = "+" + datDatas[i].aDMoney.ToString();
        }

    }
}
