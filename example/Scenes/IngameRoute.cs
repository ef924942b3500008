using UnityEngine;

public static partial class Scenes
{
    public static void IngameRoute(CarParkGameRule rule, CarParkUICtrl ui)
    {
    }
}
