using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colour gradient over the day: keys at times in hours (0..24), sampled with linear
/// interpolation that wraps from the last key of the day round to the first.
/// </summary>
[Serializable]
public class ColorCurveData
{
    [Serializable]
    public class ColorKey
    {
        public float time;
        public Color color;
    }

    public List<ColorKey> keys = new List<ColorKey>();

    /// <summary>
    /// Adds a key, replacing one at the same time; keys stay sorted by time.
    /// </summary>
    public void AddColor(Color color, float time)
    {
        time = Wrap(time);
        for (int i = 0; i < keys.Count; i++)
        {
            if (keys[i].time == time)
            {
                keys[i].color = color;
                return;
            }
        }
        ColorKey key = new ColorKey();
        key.time = time;
        key.color = color;
        int at = 0;
        while (at < keys.Count && keys[at].time < time)
        {
            at++;
        }
        keys.Insert(at, key);
    }

    public void Clear()
    {
        keys.Clear();
    }

    public Color GetColor(float time)
    {
        if (keys.Count == 0)
        {
            return Color.white;
        }
        if (keys.Count == 1)
        {
            return keys[0].color;
        }
        time = Wrap(time);
        // prev = last key at or before time (wrapping to the day's last key), next = the one after.
        int next = 0;
        while (next < keys.Count && keys[next].time <= time)
        {
            next++;
        }
        ColorKey a = keys[(next - 1 + keys.Count) % keys.Count];
        ColorKey b = keys[next % keys.Count];
        float span = b.time - a.time;
        if (span <= 0)
        {
            span += 24;
        }
        float passed = time - a.time;
        if (passed < 0)
        {
            passed += 24;
        }
        return Lerp(a.color, b.color, passed / span);
    }

    static float Wrap(float time)
    {
        time = time % 24;
        return time < 0 ? time + 24 : time;
    }

    static Color Lerp(Color a, Color b, float t)
    {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}
