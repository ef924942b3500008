/*
 * Runs a 24-hour day clock that drives the scene's sun light, ambient sky colour and skybox tint.
 * FixedUpdate steps the clock on frames whose count is a multiple of 10. It uses one of two paths.
 * EditorMode applies colours typed into the inspector. NormalMode advances the time and samples
 * them from the curves in datas[index]. SettingNowValue and ClearNowCurveData author those curves
 * from the inspector values at the current hour. Init picks the starting hour from local clock,
 * PlayerPrefs or the field, and OnDestroy saves it and restores the inspector value.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[ExecuteInEditMode]
public class LanvozaDayTimeSystem : MonoBehaviour
{
    public float changeSpeed = 1;
    public float nowTime;
    /// <summary>
    /// Holds the inspector's nowTime from before Init overwrote it, so OnDestroy can put it back.
    /// </summary>
    private float _nowTime; //记录使用后不改变的值

    public bool isEditorMode; //编辑模式与正常模式采用的2个运算，编辑是直接改值，正常是算出来赋值
    public Light sun;//太阳
    /// <summary>
    /// 这些是editor模式下赋值
    /// </summary>
    public Color sunColor;
    public Color skyBoxColor;
    public Color skyColor;
    public float shadowStrength;

    public List<DayTimeData> datas = new List<DayTimeData>();
    public int index;
    public DayTimeData nowData;


    public Vector3 nowLightAngle;

    public TimeInitType timeInitType; //初始化时间点的类型
    public enum TimeInitType
    {
        LocalTime,
        LastTime, //上次关游戏的时间
        FieldValue, //用面板设置的时间
    }

    private static LanvozaDayTimeSystem sington;
    private bool _initFlag;

    public void Init()
    {
        // Init runs at most once, and only in play mode. An edit-mode call returns without setting
        // the flag, so a later play-mode call still initialises.
        if (_initFlag)
        {
            return;
        }

        if (!Application.isPlaying)
        {
            return;
        }

        _initFlag = true;


        if (this.timeInitType != TimeInitType.FieldValue)
        {
            _nowTime = nowTime;
            if (this.timeInitType == TimeInitType.LocalTime)
            {
                // Converts the wall clock to fractional hours. For example, 14:30 gives 14 + 30/60
                // = 14.5.
                nowTime = Mathf.Repeat(DateTime.Now.Hour, 24) + DateTime.Now.Minute * 1f / 60;
            }
            else if (this.timeInitType == TimeInitType.LastTime)
            {
                // Falls back to the current field value when no hour has been saved yet.
                this.nowTime = GetPlayerPrefsNowTime(nowTime);
            }
        }

        NormalMode();
    }
    void Awake()
    {
        // The static reference is set before Init, so GetSington works for any caller after this
        // Awake.
        sington = this;
        if (!isEditorMode)
            Init();
    }
    float GetPlayerPrefsNowTime(float defaultValue)
    {
        return PlayerPrefs.GetFloat("LanvozaDayTimeSystem_NowTime", defaultValue);
    }
    void SetPlayerPrefsNowTime(float targetValue)
    {
        PlayerPrefs.SetFloat("LanvozaDayTimeSystem_NowTime", targetValue);
    }

    void FixedUpdate()
    {
        // Only fixed steps taken on every tenth frame do work. Inside FixedUpdate, Unity's
        // Time.deltaTime is the fixed step, so the clock gains changeSpeed times that step per
        // qualifying call.
        if (Time.frameCount % 10 == 0)
        {
            if (isEditorMode)
            {
                EditorMode();
            }
            else
            {
                NormalMode();
            }
        }
    }

    public void AddTime()
    {
        // Adds one hour and applies it at once. Values past 24 are then wrapped by NormalMode.
        this.nowTime += 1;
        NormalMode();
    }
    void EditorMode()
    {
        // Out-of-range hours wrap instead of taking a modulo. For example, 24.3 becomes 0 and -0.2
        // becomes 24.
        if (nowTime > 24)
        {
            nowTime = 0;
        }
        if (nowTime < 0)
        {
            nowTime = 24;
        }

        // The sun casts soft shadows and is lit only strictly between hours 6 and 18. Outside that
        // window its intensity is 0 and it casts no shadows.
        if (nowTime > 6 && nowTime < 18)
        {

            sun.shadows = LightShadows.Soft;
            sun.shadowStrength = shadowStrength;
            sun.intensity = 1;
        }
        else
        {
            sun.shadows = LightShadows.None;
            sun.intensity = 0f;
        }

        sun.color = sunColor;
        // 0.0417 is about 1/24, so the hour maps onto a -90 to 270 degree sweep. For example, hour
        // 12 gives 0.5004, which gives about 90 degrees, and hour 0 gives -90.
        nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
        sun.transform.eulerAngles = nowLightAngle;

        sun.color = sunColor;
        RenderSettings.ambientSkyColor = skyColor;
        RenderSettings.skybox.SetColor("_Tint", skyBoxColor);
    }
    public void SettingNowValue()
    {
        // Each call adds a colour sample at the current hour to the curves of the selected entry,
        // so index must be a valid position in datas.
        datas[index].lightColorCurve.AddColor(sunColor, nowTime);//添加当前状态的颜色
        datas[index].skyColorCurve.AddColor(skyColor, nowTime);//添加当前状态的颜色
        datas[index].skyBoxColorCurve.AddColor(skyBoxColor, nowTime);//添加当前状态的颜色
        Keyframe k = new Keyframe();
        k.tangentMode = 1 | 4 | 16;
        k.value = shadowStrength;
        k.time = nowTime;
        datas[index].shadowCurve.AddKey(k);//添加阴影控制的数据
    }

    public void ClearNowCurveData()
    {
        datas[index].lightColorCurve.Clear();
        datas[index].skyColorCurve.Clear();
        datas[index].skyBoxColorCurve.Clear();
        // The shadow curve is replaced with a new empty AnimationCurve, while the three colour
        // curves are cleared in place.
        datas[index].shadowCurve = new AnimationCurve();
    }

    public void NormalMode()
    {
        nowTime += changeSpeed * Time.deltaTime;
        if (nowTime > 24)
        {
            nowTime = 0;
        }
        if (nowTime < 0)
        {
            nowTime = 24;
        }

        if (nowTime > 6 && nowTime < 18)
        {
            sun.shadows = LightShadows.Soft;
            // During daylight the shadow strength comes from the selected entry's curve at the
            // current hour, not from the inspector field.
            sun.shadowStrength = datas[index].shadowCurve.Evaluate(nowTime);
            sun.intensity = 1;
        }
        else
        {
            sun.shadows = LightShadows.None;
            sun.intensity = 0f;
        }
        sun.color = sunColor;
        nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
        sun.transform.eulerAngles = nowLightAngle;

        // This overwrites the inspector colour assigned a few lines earlier, so the curve value is
        // what the sun shows.
        sun.color = datas[index].lightColorCurve.GetColor(nowTime);
        RenderSettings.ambientSkyColor = datas[index].skyColorCurve.GetColor(nowTime);
        RenderSettings.skybox.SetColor("_Tint", datas[index].skyBoxColorCurve.GetColor(nowTime));
    }

    public void AddNewData()
    {
        DayTimeData data = new DayTimeData();
        // Names are numbered by the list length before the add. The first entry becomes NewData0.
        data.name = "NewData" + datas.Count;
        datas.Add(data);
    }

    public static LanvozaDayTimeSystem GetSington()
    {
        // In edit mode Awake may not have run, so the scene is searched on every call. In play
        // mode the cached reference is returned, and it is null until an Awake has run.
        if (!Application.isPlaying)
        {
            sington = FindObjectOfType<LanvozaDayTimeSystem>();
            return sington;
        }
        return sington;
    }

    void OnDestroy()
    {
        // Only LastTime persists the hour. The restore below undoes the runtime overwrite for both
        // LocalTime and LastTime, so the inspector keeps its authored value.
        if (timeInitType == TimeInitType.LastTime)
        {
            SetPlayerPrefsNowTime(this.nowTime);
        }

        if (timeInitType != TimeInitType.FieldValue)
        {
            nowTime = _nowTime;
        }
    }
}

/// <summary>
/// Holds one named lighting preset: three colour curves and a shadow-strength curve, all sampled by
/// hour in NormalMode.
/// </summary>
[System.Serializable]
public class DayTimeData
{
    public string name;
    public ColorCurveData skyColorCurve = new ColorCurveData();
    public ColorCurveData skyBoxColorCurve = new ColorCurveData();
    public ColorCurveData lightColorCurve = new ColorCurveData();
    public AnimationCurve shadowCurve = new AnimationCurve();
}
