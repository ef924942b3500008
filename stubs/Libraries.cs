// Stand-in for the libraries' runtime plumbing (their main-thread callback dispatch and static state): runs their callbacks on later frames, clears them on Player.Reset.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal static class Libraries
{
    static int generation;

#pragma warning disable CA2255 // subscribing to the engine's reset is what a library's initializer is for here
    [ModuleInitializer]
    internal static void Init()
    {
        Player.Resetting += Reset;
    }
#pragma warning restore CA2255

    static void Reset()
    {
        generation++;
        DG.Tweening.DOTween.ResetAll();
        Heyzap.HeyzapAds.ResetAll();
        PromotSystem.PromotSystemManagers.Enabled = true;
        GoogleAnalyticsV4.ResetAll();
        Billing.Store.ResetAll();
    }

    // The scene's T, else a new one on a hidden object kept across scene loads.
    internal static T Single<T>(ref T field) where T : MonoBehaviour
    {
        if (field == null)
            field = UnityEngine.Object.FindObjectOfType<T>();
        if (field == null)
        {
            GameObject go = new GameObject("[" + typeof(T).Name + "]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            field = go.AddComponent<T>();
        }
        return field;
    }

    // Runs action at the start of the next frame, unless the world is reset first.
    internal static void Later(Action action)
    {
        int g = generation;
        Player.Defer(() => { if (g == generation) action(); });
    }

    // Runs action on the first later frame at which `seconds` of unscaled time have passed.
    internal static void After(float seconds, Action action)
    {
        int g = generation;
        float due = Time.unscaledTime + seconds;
        Action step = null;
        step = () =>
        {
            if (g != generation)
                return;
            if (Time.unscaledTime >= due - 0.0001f)
                action();
            else
                Player.Defer(step);
        };
        Player.Defer(step);
    }
}
