/*
 * Switches the building materials between a day and a night look, driven by the hour reported by
 * LanvozaDayTimeSystem. Update runs every frame, in the editor as well because of
 * ExecuteInEditMode. Freash picks day or night from the configured window. The isDay flag makes
 * the material write happen only when the state flips, not on every frame.
 */
using UnityEngine;
[ExecuteInEditMode]
public class BuildLightmapDayTimeHandle : MonoBehaviour {


    public Material[] buildMaterials; //建筑的MAT
    private void Update()
    {
        Freash();
    }


    /// <summary>
    /// The window is exclusive at both ends: with 9 and 18, a time of exactly 9.0 or 18.0 counts as
    /// night.
    /// </summary>
    public float dayTimeStart = 9;//白天的时间段开始
    public float dayTimeEnd = 18; //白天的时间段结束
    /// <summary>
    /// Because this starts true, the first night check writes 1 to the materials. If the scene
    /// starts during the day, nothing is written until the next flip.
    /// </summary>
    public bool isDay = true;

    void Freash(){
        if (LanvozaDayTimeSystem.GetSington() == null)
            return;
        if (LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
        {
            ChangeToDay();
        }
        else
        {
            ChangeToNight();
        }


    }

    private void ChangeToDay()
    {
        if (!isDay)
        {
            isDay = true;
            for (int i = 0; i < buildMaterials.Length; i++)
            {
                // A _LightValue of 0 marks day here, and 1 marks night in ChangeToNight.
                buildMaterials[i].SetFloat("_LightValue", 0);
            }
        }
    }

    private void ChangeToNight()
    {
       
        if (isDay)
        {
            isDay = false;
            for (int i = 0; i < buildMaterials.Length; i++)
            {
                buildMaterials[i].SetFloat("_LightValue", 1);
            }
        }
    }
}
