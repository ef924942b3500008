// Stand-in for the Unity engine (UnityEngine): AnimationCurve, Keyframe, LayerMask
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public int tangentMode { get; set; }
    }

    // Keys sorted by time; Evaluate interpolates linearly between keys and holds the end values outside them.
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] List<Keyframe> m_Keys = new List<Keyframe>();

        // As Unity: returns the index of the new key, or -1 when a key already sits at that time.
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
            if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
            m_Keys.Insert(i, key);
            return i;
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            for (int i = 1; i < n; i++)
            {
                Keyframe b = m_Keys[i];
                if (time <= b.time)
                {
                    Keyframe a = m_Keys[i - 1];
                    float span = b.time - a.time;
                    if (span <= 0f) return b.value;
                    return a.value + (b.value - a.value) * ((time - a.time) / span);
                }
            }
            return m_Keys[n - 1].value;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        static int s_NextUserLayer = 8;

        int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        // Built-in layers keep Unity's numbers; any other name gets a stable user layer from 8 up.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_Layers)
            {
                int layer;
                if (s_Layers.TryGetValue(layerName, out layer)) return layer;
                if (s_NextUserLayer > 31) return -1;
                layer = s_NextUserLayer++;
                s_Layers[layerName] = layer;
                return layer;
            }
        }
    }
}
