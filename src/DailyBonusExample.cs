/*
 * Test helpers for the daily bonus: OnOpen spawns the DailyBonusCanvas prefab from Resources, and
 * OneDayLater clears the reward flag and stores a day-of-year d days back, raising d on each call.
 */
using UnityEngine;

public class DailyBonusExample : MonoBehaviour {
    public int d;
    public void OnOpen()
    {
      GameObject _thisgo = (GameObject)Instantiate(Resources.Load("DailyBonusCanvas"));
    }
    public void OneDayLater()
    {
        System.DateTime _thisday = System.DateTime.Now;
        System.DateTime next = _thisday.AddDays(-(d++));
        PlayerPrefs.SetInt("HasGotReward", 0);
        PlayerPrefs.SetInt("NowDay", next.DayOfYear);
        Debug.Log("OneDayLater" );
    }
}
