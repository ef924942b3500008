using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily-bonus calendar. dayList[i] is the reward of the (i+1)-th day claimed in a row of visits;
/// each calendar day one reward can be taken, either the normal one or, after a rewarded ad, the ad
/// one. PlayerPrefs: "NowDay" = day of year of the last visit, "HasGotReward" = today's reward
/// taken (1), "DailyBonusTaken" = rewards taken so far (the next day item is that count modulo
/// the list length).
/// </summary>
public class DailyBonusControl : SDKComponent
{
    public List<OneDayItem> dayList = new List<OneDayItem>();
    public int todayIndex;
    public bool hasGotToday;

    void Start()
    {
        Fresh();
    }

    /// <summary>
    /// Starts a new day when the date changed, then marks the items: earlier days taken, today's
    /// chosen (and taken if so), later days plain.
    /// </summary>
    public void Fresh()
    {
        int today = DateTime.Now.DayOfYear;
        if (PlayerPrefs.GetInt("NowDay", -1) != today)
        {
            PlayerPrefs.SetInt("NowDay", today);
            PlayerPrefs.SetInt("HasGotReward", 0);
        }
        hasGotToday = PlayerPrefs.GetInt("HasGotReward", 0) == 1;
        if (dayList.Count == 0)
        {
            return;
        }
        int taken = PlayerPrefs.GetInt("DailyBonusTaken", 0);
        todayIndex = ((hasGotToday ? taken - 1 : taken) % dayList.Count + dayList.Count) % dayList.Count;
        for (int i = 0; i < dayList.Count; i++)
        {
            dayList[i].Int();
            if (i < todayIndex)
            {
                dayList[i].SetToHasGet();
            }
        }
        dayList[todayIndex].SetTodayChoosed();
        if (hasGotToday)
        {
            dayList[todayIndex].SetToHasGet();
        }
        else
        {
            dayList[todayIndex].SetWatchAds();
        }
    }

    /// <summary>
    /// Button: take today's normal reward.
    /// </summary>
    public void GetTodayReward()
    {
        if (!CanTake())
        {
            return;
        }
        OneDayItem item = dayList[todayIndex];
        item.SetGetNomalReward(true);
        item.GetNomalReward(Taken);
    }

    /// <summary>
    /// Button: watch a rewarded ad instead, for the ad reward.
    /// </summary>
    public void WatchAdReward()
    {
        if (!CanTake())
        {
            return;
        }
        if (!SDKManager.Instance().IsRewardAdReady())
        {
            Debug.Log("Daily bonus: no ad available");
            return;
        }
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        if (!CanTake())
        {
            return;
        }
        OneDayItem item = dayList[todayIndex];
        item.SetGetNomalReward(false);
        item.GetADsReward(Taken);
    }

    bool CanTake()
    {
        Fresh();
        if (dayList.Count == 0 || hasGotToday)
        {
            Debug.Log("Daily bonus: already taken today");
            return false;
        }
        return true;
    }

    void Taken()
    {
        PlayerPrefs.SetInt("HasGotReward", 1);
        PlayerPrefs.SetInt("DailyBonusTaken", PlayerPrefs.GetInt("DailyBonusTaken", 0) + 1);
        Debug.Log("Daily bonus: day " + (todayIndex + 1) + " taken");
        Fresh();
    }
}
