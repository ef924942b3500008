using UnityEngine;

public static partial class Scenes
{
    public static void IngameWorld(CarParkGameRule rule, CarParkUICtrl ui)
    {
    }
}
