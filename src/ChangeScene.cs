using DG.Tweening;
using UnityEngine;

/// <summary>
/// Loads a scene after a delay in seconds (real time), or at once when the delay is not positive.
/// </summary>
public static class ChangeScene
{
    public static void StartChange(string sceneName, float time)
    {
        if (time > 0)
        {
            DOVirtual.DelayedCall(time, () => Application.LoadLevel(sceneName));
        }
        else
        {
            Application.LoadLevel(sceneName);
        }
    }
}
