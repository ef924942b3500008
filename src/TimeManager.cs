using UnityEngine;

/// <summary>
/// Game time scale: 0 paused, 0.5 slow motion, 1 normal.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
