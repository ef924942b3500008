using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Heyzap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestRun
{
    // Player.Reset stands for a new run of the game, and Unity starts each run with the scripts' static
    // fields fresh: HeyzapAdsManager makes its manager once a run (static firstInit); no scene switch is pending.
    [ModuleInitializer]
    internal static void FreshStaticsOnReset()
    {
        Action fresh = () =>
        {
            foreach (string field in new[] { "firstInit", "isBannerWantShowNow", "bannerLoaded" })
                typeof(HeyzapAdsManager).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, field == "firstInit");
            HeyzapAdsManager.preShowOptions = new HZBannerShowOptions();
            ZallalinDemoScene.count = 0;
            Loading.targetScene = null;
        };
        typeof(Player).GetEvent("Resetting", BindingFlags.Static | BindingFlags.NonPublic).GetAddMethod(true).Invoke(null, new object[] { fresh });
    }
}
