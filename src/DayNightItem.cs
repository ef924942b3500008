/*
 * Toggles two groups of scene objects so that only the day set or the night set is active,
 * following LanvozaDayTimeSystem's current hour. Freash runs on every Update and also in OnEnable,
 * so the groups are correct the moment the component turns on. Unlike the lightmap handler, there
 * is no cached state, so SetActive is applied to every listed object each frame.
 */
using UnityEngine;

public class DayNightItem : MonoBehaviour {

    public GameObject[] nightItem;
    public GameObject[] dayItem;
    private void Update()
    {
        Freash();
    }

    private void OnEnable()
    {
        Freash();
    }

    public float dayTimeStart = 9;//白天的时间段开始
    public float dayTimeEnd = 18; //白天的时间段结束

    void Freash()
    {
        if (LanvozaDayTimeSystem.GetSington() == null)
            return;
        // The test is strict, so the boundary hours themselves count as night. Returning early
        // while no time system exists leaves the objects in whatever state they last had.
        if (LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
        {
            ChangeToDay();
        }
        else
        {
            ChangeToNight();
        }


    }

    /// <summary>
    /// ContextMenu lets the state be forced from the inspector. The next Freash call overrides it
    /// once a time system exists.
    /// </summary>
    [ContextMenu("ChangeToDay")]
    private void ChangeToDay()
    {
        for (int i = 0; i < nightItem.Length; i++)
        {
            nightItem[i].SetActive(false);
        }
        for (int i = 0; i < dayItem.Length; i++)
        {
            dayItem[i].SetActive(true);
        }
    }


    [ContextMenu("ChangeToNight")]
    private void ChangeToNight()
    {
        for (int i = 0; i < nightItem.Length; i++)
        {
            nightItem[i].SetActive(true);
        }
        for (int i = 0; i < dayItem.Length; i++)
        {
            dayItem[i].SetActive(false);
        }
    }
}
